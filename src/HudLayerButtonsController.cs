/*
 * On a left click, casts a ray from HudCamera and, if it hits a collider tagged with a GUN_TYPE
 * member name, stores that gun type in Constants.CurrentGunType and then asks the GameController
 * object to apply it through SetCurrentGun.
 */
using UnityEngine;

public class HudLayerButtonsController : MonoBehaviour {
	public Camera HudCamera;
	RaycastHit hit;
	Ray ray;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			ray = HudCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
			   // Tags are matched against the enum names, so a button's tag must read exactly, for
			   // example, "M4A1". The type is stored before the message is sent, so SetCurrentGun
			   // sees the new value.
			   if(hit.collider.tag == GUN_TYPE.RPG_LAUNCHER.ToString())
			   {
				   Debug.Log("Bazooka Button hit");
				   Constants.CurrentGunType = GUN_TYPE.RPG_LAUNCHER;
				   GameObject.Find("GameController").SendMessage("SetCurrentGun");
			   }
			   if(hit.collider.tag == GUN_TYPE.M4A1.ToString())
			   {
				   Debug.Log("Gun2 Button hit");
				   Constants.CurrentGunType = GUN_TYPE.M4A1;
				   GameObject.Find("GameController").SendMessage("SetCurrentGun");
			   }
			   if(hit.collider.tag == GUN_TYPE.MINIGUN.ToString())
			   {
				   Debug.Log("MiniGun Button hit");
				   Constants.CurrentGunType = GUN_TYPE.MINIGUN;
				   GameObject.Find("GameController").SendMessage("SetCurrentGun");
			   }
			}
		}
	}
}
