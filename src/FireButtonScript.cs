/*
 * Fires the current weapon when a touch lands on the striker button. Each touch is cast as a ray
 * through the HUD camera, and a hit on a collider tagged Striker sends Fire to the gun objects
 * found by name, limited by per-gun cooldowns.
 */
using UnityEngine;

public class FireButtonScript : MonoBehaviour
{
    public Camera HudCamera;
    RaycastHit hit;
    Ray ray;

    /// <summary>
    /// The earliest Time.time at which each gun may fire again; after each shot it is set to the
    /// current time plus that gun's fire rate.
    /// </summary>
    internal float Minigun_nextFire = 0.0F;
    internal float RocketLauncher_nextFire = 0.0F;

    public float Minigun_fireRate = 0.1f;
    public float RocketLauncher_fireRate = 1.0f;
    
    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {

        if (Input.touchCount > 0)
        {
            int TouchCount = Input.touchCount;
            for (int i = 0; i < TouchCount; i++)
            {
                ray = HudCamera.ScreenPointToRay(Input.GetTouch(i).position);

                Debug.Log("Hello");
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.tag == "Striker")
                    {
                        Debug.Log("Striker Button hit");
                        Debug.Log("GUN TYPE " + Constants.CurrentGunType.ToString());
                        // With Minigun_fireRate 0.1, a shot at 5.0 s blocks the next one until
                        // after 5.1 s, even for a second touch on the button in the same frame.
                        // Both minigun objects fire together.
                        if (Time.time > Minigun_nextFire && (Constants.CurrentGunType==GUN_TYPE.MINIGUN))
                        {

                            Minigun_nextFire = Time.time + Minigun_fireRate;
                            GameObject.Find("Minigun1").SendMessage("Fire");
                            GameObject.Find("Minigun2").SendMessage("Fire");
                        }
                        else if (Time.time > RocketLauncher_nextFire && (Constants.CurrentGunType == GUN_TYPE.RPG_LAUNCHER))
                        {
                            RocketLauncher_nextFire = Time.time + RocketLauncher_fireRate;
                            GameObject.Find("RocketLauncher").SendMessage("Fire");
                        }
                    }
                }
            }
        }
    }
}
