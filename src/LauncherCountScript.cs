using UnityEngine;

/// <summary>
/// Holds only a TextMesh reference; Start and Update do nothing.
/// </summary>
public class LauncherCountScript : MonoBehaviour {
	public TextMesh LauncherCountText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
