/*
 * A helicopter bullet that removes itself after 2 seconds. It also removes itself at once on
 * hitting an object tagged Player, after taking HeliBulletHitPlayerHealthFactor from player health
 * and raising BulletCollidePlayer.
 */
using UnityEngine;

public class HeliGunProjectileHandler : MonoBehaviour
{
    public GameObject fireandsmoke;
    private GameObject heli;
	bool test;
	GameObject fire2;
	// Use this for initialization
	void Start () {
        Object.Destroy(gameObject, 2.0f);
        heli = GameObject.Find("Gunship");
	}

	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter(Collision collision){

        if (collision.transform.tag == "Player")
        {
            Constants.PlayerHealth = Constants.PlayerHealth - Constants.HeliBulletHitPlayerHealthFactor;
            GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().BulletCollidePlayer();
            if (Constants.PlayerHealth <= 0)
            {

            }
            // Only Player hits destroy the bullet early; other collisions leave it until the
            // 2-second timeout.
            Object.Destroy(gameObject);
        }
	}
}
