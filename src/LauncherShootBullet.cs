/*
 * Fire hides the visible missile and asks SoundManager to play the launcher sound. It then spawns
 * a projectile clone at the spawn object found in Start and launches it, and a coroutine shows the
 * missile again after one second.
 */
using UnityEngine;
using System.Collections;

public class LauncherShootBullet : MonoBehaviour {
	public GameObject projectile;
	public GameObject PlayerCamera;
	public float fireRate = 1.0f;
	public float speed = 300.0f;
	internal float nextFire = 0.0f;
	RaycastHit hit;
	Ray ray;
	public GameObject missileProjectile;
	GameObject spawn;
	// Use this for initialization
	void Start () {
		// Fire relies on this lookup having run. The spawn object is found once, by its exact
		// name.
		spawn = GameObject.Find("LaucherBulletSpawn");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButton("Fire1") && Time.time > nextFire) 
		{
		}
	}
	IEnumerator ResetMissileRoutine()
	{
		Debug.Log("Reset missile called");
		yield return new WaitForSeconds(1.0f);
		missileProjectile.SetActive(true);
	}
	public void Fire()
	{
		missileProjectile.SetActive(false);
		GameObject.Find("SoundManager").SendMessage("PlayLauncherFireSound");
		nextFire = Time.time+fireRate;
		GameObject clone;
		clone = Instantiate (projectile, spawn.transform.position, transform.rotation) as GameObject;
		// The velocity is the clone's local backward axis (-forward) times speed, turned into
		// world space. The clone therefore travels opposite to the way it faces.
		clone.rigidbody.velocity = clone.transform.TransformDirection(-Vector3.forward * speed);	
		
		StartCoroutine(ResetMissileRoutine());
	}
}
