using UnityEngine;


public class HeliImageMovement : MonoBehaviour
{
    public GameObject Heli;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Follows the helicopter along z only, while x and y stay fixed.
        this.gameObject.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, Heli.transform.position.z);
    }
}
