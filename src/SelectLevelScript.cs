using UnityEngine;

/// <summary>
/// Level select. A tap on the button tagged "Level" + n starts main_scene at level n, if n is no
/// more than the stored count of unlocked levels; a locked level does nothing.
/// </summary>
public class SelectLevelScript : MonoBehaviour {

	public Camera camera1;    //reference to the level select camera

	// Buttons act on release, as in the main menu.
	void Update () {
		if(Input.GetMouseButtonUp(0))
		{
			RaycastHit hit;
			Ray ray = camera1.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				Debug.Log("button hit "+hit.collider.tag);
				for(int n = 1; n <= PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED); n++)
				{
					if(hit.collider.tag == "Level" + n)
					{
						Constants.LevelCount = n;
						Application.LoadLevel("main_scene");
					}
				}
			}
		}
	}
}
