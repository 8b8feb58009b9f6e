/*
 * Fire plays the gun sound, spawns the projectile at the M4GunBulletSpawn object and launches it;
 * Update only logs screen touches.
 */
using UnityEngine;

public class Gun2ShootBullet : MonoBehaviour {
	
	public GameObject projectile;
	internal float nextFire;
    public float fireRate = 10;
    public float speed = 100;
    private RaycastHit hit;

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () 
	{

        if(Input.touchCount > 0)
        {
            Debug.Log("Screen touched");
        }
    }


    public void Fire()
    {
        GameObject.Find("SoundManager").SendMessage("PlayPlayerGunSound");
        GameObject bulletSpawn = GameObject.Find("M4GunBulletSpawn");
        // The bullet takes this gun's rotation, not the spawn point's, so it flies where the gun
        // points.
        GameObject playerBullet = Instantiate(projectile, bulletSpawn.transform.position, transform.rotation) as GameObject;
        // TransformDirection turns local -z into world space, so the bullet travels backwards
        // along its own z axis at speed units per second, for example 100.
        playerBullet.rigidbody.velocity = playerBullet.transform.TransformDirection(new Vector3(0, 0, -speed));
    }
}
