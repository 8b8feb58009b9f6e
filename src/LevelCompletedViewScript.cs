/*
 * Switches off the sound manager and helicopter sound when the view starts. On each left click it
 * raycasts from HudCamera: NextButton loads SelectLevel and HomeButton loads MainMenuScene.
 */
using UnityEngine;

public class LevelCompletedViewScript : MonoBehaviour {
	public Camera HudCamera;
	public GameObject SoundManager;
	public GameObject HeliSound;
	// Use this for initialization
	void Start () {
		
		SoundManager.SetActive(false);
		HeliSound.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = HudCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				Debug.Log("hello");
				//play button
				if(hit.collider.tag  == "NextButton")
				{
					Debug.Log("Play Next Level Button hit");
					Application.LoadLevel("SelectLevel");
				} 
			}
			// If the raycast missed, hit keeps its default value with a null collider, so control
			// falls to the else branch and logs.
			if(hit.collider != null && hit.collider.tag  == "HomeButton")
			{
		  			Application.LoadLevel("MainMenuScene");
			}
		   else
			{
				Debug.Log("Hit Nothing");
			}
		}
	
	}
}
