/*
 * Flies a helicopter straight at Target until it is within 300 units. It then alternates between
 * hovering while firing and flying forward, switching whenever MovementTimer toggles. While
 * firing, each toggle of heliFireTimer plays the gun sound, takes health from the player and
 * raises the broadcaster's soldier-bullet event. Start creates both timers as separate prefab
 * objects, and setting isDestroyed halts all behaviour.
 */
using UnityEngine;

public class HeliAI : MonoBehaviour {
	/// <summary>
	/// Field initializer, so each helicopter starts at Constants.EnemyHealth unless the Inspector
	/// sets another value.
	/// </summary>
	public float Health = Constants.EnemyHealth;
	CharacterController Controller;
	Vector3 Forward;
	public GameObject Target;
	Timer MovementTimer;
	bool isTargetInRange = false;
    
    bool isfiring = false;
    
    #region Holders

    public GameObject prefab_timer;
    private Timer heliFireTimer;
    public GameObject HeliGunMuzzle;
    public bool isDestroyed = false;
    public GameObject HeliDestroyBlast;

    #endregion

    

	
	// Use this for initialization
	void Start () {
		// Aims at the target's x and z but keeps its own height, so early moves stay level.
		transform.LookAt(new Vector3(Target.transform.position.x,transform.position.y,Target.transform.position.z));
		Controller = this.gameObject.GetComponent<CharacterController>();
		// Integer Random.Range excludes its maximum, so the movement timer's duration is 3 or 4,
		// never 5.
		MovementTimer = CreateTimer(Random.Range(3,5));
        heliFireTimer = CreateTimer(0.5f);
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if(isDestroyed == false)
		{
            // The muzzle effect plays only when the target is in range and the helicopter is in
            // the firing phase; in every other case it is stopped.
            if (isTargetInRange == true && isfiring == true)
            {
                if (!HeliGunMuzzle.particleSystem.isPlaying)
                {
                    HeliGunMuzzle.particleSystem.Play();
                }

            }
            else
            {
                if (HeliGunMuzzle.particleSystem.isPlaying)
                {
                    HeliGunMuzzle.particleSystem.Stop();
                }

            }
            

        
			
            if (isTargetInRange == true)
			{
				MovementTimer.StartTimer();
                
				if(isfiring == true)
				{
					// While firing, it aims at the full target position, height included.
					transform.LookAt(new Vector3(Target.transform.position.x,Target.transform.position.y,Target.transform.position.z));

                    heliFireTimer.StartTimer();
                    // Each fire-timer toggle costs the player HeliBulletHitPlayerHealthFactor. It raises
                    // the soldier-bullet event so the health bar shrinks too.
                    if (heliFireTimer.Toggle() == true)
                    {
                        GameObject.Find("SoundManager").SendMessage("PlayHeliGunSound");
                      
                        Constants.PlayerHealth -= Constants.HeliBulletHitPlayerHealthFactor;
                        GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().SoldierBulletCollidePlayer();

                    }
                    
				}
				else
				{
                    // Moving phase: the fire timer stops and the helicopter moves one unit along
                    // its forward axis each frame, so speed depends on frame rate.
                    heliFireTimer.Stop();
					Forward = transform.TransformDirection(Vector3.forward);
					Controller.Move(Forward);
				}
				if(MovementTimer.Toggle() == true)
				{
					// Flipping isfiring swaps phases, and the level LookAt clears the pitch left
					// by the firing aim.
					isfiring = !isfiring;
					transform.LookAt(new Vector3(Target.transform.position.x,transform.position.y,Target.transform.position.z));
				}
			}
			else
			{
				transform.LookAt(new Vector3(Target.transform.position.x,transform.position.y,Target.transform.position.z));
				Forward = transform.TransformDirection(Vector3.forward);
				Controller.Move(Forward);
			}
            // The range check runs after movement, so a change takes effect on the next frame.
            if (Vector3.Distance(this.gameObject.transform.position, Target.transform.position) < 300)
			{
				isTargetInRange = true;
                
			}
			else
			{
				isTargetInRange = false;
			}
		}

	}



    private Timer CreateTimer(float delay_)
    {
        GameObject timerObject = Instantiate(prefab_timer, Vector3.zero, Quaternion.identity) as GameObject;

        Timer timer = timerObject.GetComponent<Timer>();

        timer.SetTimeDuration(delay_);

        return timer;
    }

    private void InitializeFullFire()
    {
        // Setting isDestroyed first halts Update; the blast effect is removed after 2 seconds, and
        // HeliDestroyed is raised on the broadcaster.
        isDestroyed = true;
        GameObject.Find("SoundManager").SendMessage("Play_HeliBlast_Sound");

        GameObject heliBlastSmoke = Instantiate(HeliDestroyBlast, this.gameObject.transform.position, transform.rotation) as GameObject;
        Object.Destroy(heliBlastSmoke, 2.0f);
        GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().HeliDestroyed();
    }
}
