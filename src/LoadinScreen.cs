using UnityEngine;

public class LoadinScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Turns -1 full rotation about z at linear speed, looping forever.
		iTween.RotateBy(this.gameObject,iTween.Hash ("z",-1,"easeType","linear","loopType","loop","speed",150.0f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
