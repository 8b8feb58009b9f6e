using UnityEngine;

/// <summary>
/// While MoveFire is set, the fire effect is moved to FirePosition every frame.
/// </summary>
public class DestroyHeli : MonoBehaviour {
	private bool MoveFire=false;
	public GameObject fireandsmoke;
	public GameObject FirePosition;
	public GameObject FullFirePosition;
	private GameObject fire;
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	if(MoveFire)
	{
		fire.transform.position=FirePosition.transform.position;
	}
	}
}
