/*
 * Fire hides the visible missile, spawns a projectile clone at LauncherSpawn with this object's
 * rotation and gives it forward velocity. A coroutine then shows the missile again one second
 * later.
 */
using UnityEngine;
using System.Collections;

public class LauncherFireScriptRPG : MonoBehaviour {
	public GameObject projectile;
	public float fireRate = 1.0f;
	public float speed = 300.0f;
	internal float nextFire = 0.0f;
	RaycastHit hit;
	Ray ray;
	public GameObject missileProjectile;
	public GameObject LauncherSpawn;
	// Use this for initialization
	void Start () {
	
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
		// nextFire is the earliest time of the next shot. For example, firing at time 10 with
		// fireRate 1 gives 11.
		nextFire = Time.time+fireRate;
		GameObject clone;
		clone = Instantiate (projectile, LauncherSpawn.transform.position, transform.rotation) as GameObject;
		clone.rigidbody.velocity = clone.transform.TransformDirection(Vector3.forward * speed);	
		
		StartCoroutine(ResetMissileRoutine());
	}
}
