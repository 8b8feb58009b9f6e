using UnityEngine;

public class EnemyTypeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Overwrites the attached GUIText every frame, so a GUIText component is required.
        GetComponent<GUIText>().text = "Hello";
	}
}
