/*
 * Drives one enemy rifle soldier. On Start it claims a random free spawn slot from the shared
 * EnemyPositionController dictionary, moves there and creates two Timer objects. Each Update
 * measures the distance to the player-tagged target. Within 200 units it faces the player, plays
 * the rifle clip and, when the fire timer toggles and the game is running, plays a shot sound,
 * lowers Constants.PlayerHealth and broadcasts a soldier-hit event. Beyond 200 units it patrols in
 * a loop: MoveEnemyRandomly tweens to a point near its spawn, stopanimation plays an idle clip,
 * and ResetMovementPosition re-arms MoveCompleted five seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CivilFighterEnemyScript : MonoBehaviour {
	
	

	/// <summary>
	/// Starts at Constants.SoldierHealth, which is 2, when the component is created.
	/// </summary>
	public float SoldierHealth = Constants.SoldierHealth;
	public Camera CivilFighterCamera;

	/// <summary>
	/// Clip slots are filled in the inspector and played by name through CrossFade, so each clip
	/// the code uses must be assigned: ShortRifle, WalkRifle, Death and at least three
	/// IdleAnimations.
	/// </summary>
	[System.Serializable]
	public class Anim
	{
		public AnimationClip walk;
		public AnimationClip[] IdleAnimations;
		public AnimationClip StrafeRight;
		public AnimationClip StrafeLeft;
		public AnimationClip Talk;
		public AnimationClip Sit;
		public AnimationClip IdleRifle;
		public AnimationClip Down;
		public AnimationClip Run;
        public AnimationClip Idle;
        public AnimationClip WalkRifle;
        public AnimationClip RunRifle;
        public AnimationClip LookingAround;
        public AnimationClip Death;
        public AnimationClip Crawl;
        public AnimationClip StandUp;
        public AnimationClip Jump;
        public AnimationClip Check;
        public AnimationClip crouch;
        public AnimationClip Sleep;
        public AnimationClip ShortRifle;
	}
	
	public Anim anim;
	public Animation aniBody;
	
	public Transform  Player;
	
	//Rifle fire prefab

	public GameObject projectile;
	/// <summary>
	/// Start overwrites this with the array held by EnemyPositionController, so both use the same
	/// slot indexes.
	/// </summary>
	public Transform[] EnemySoldierInitialpositions;
    private int EnemyPositionIndex;
    int EnemyInitialPositionIndex;
	public GameObject prefab_timer;


	private bool IsSoldierFiring=false;
	private bool EndAnimation=false;
	private Timer SoldierFireTimer;
	private Timer SoldierFireDurationTimer;

    public bool isDestroyed;
	
	private bool isTutorialSoldierKilled=false;
	
	private bool isFiring = false;
	//--------Enemy Movments ----------------
	public Transform target;
    public float width = 5.0f;
    public float Range = 5.0f;
    public float newWidth = 1;
    public int moveSpeed;
	public int rotationSpeed;
	public bool MoveCompleted;
	public bool HitBullet;

    private Vector3 EnemyFirstPosition;
	
	private float rx;
	private float rz;
    /// <summary>
    /// Guards the slot release in Update so it happens once per soldier, even though isDestroyed
    /// stays true.
    /// </summary>
    private bool EnemyDestroyedMsgSent;
	//-------------------------------
	public Camera DieCamera;
	private GameObject HUDLAYER;

	void Start()
	{
		
		HUDLAYER=GameObject.Find("HUDLayer");
        target = GameObject.FindGameObjectWithTag("Player").transform;
		MoveCompleted = true;
		
		
		Player = GameObject.Find("Player").transform;

        EnemySoldierInitialpositions = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositions;
        
        // Keeps drawing random indexes until it finds one still marked true (free) in the shared
        // dictionary. This relies on EnemyPositionController.Start having filled the dictionary
        // and on at least one slot being free.
        EnemyInitialPositionIndex = Random.Range(0, EnemySoldierInitialpositions.Length);
        while (!GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex])
        {
            EnemyInitialPositionIndex = Random.Range(0, EnemySoldierInitialpositions.Length);
        }

        // Marks the slot as taken so later soldiers draw a different one; Update sets it back to
        // true when this soldier is destroyed.
        GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex] = false;

		gameObject.transform.position = new Vector3
            (EnemySoldierInitialpositions[EnemyInitialPositionIndex].position.x,
            EnemySoldierInitialpositions[EnemyInitialPositionIndex].position.y,
            EnemySoldierInitialpositions[EnemyInitialPositionIndex].position.z);
		// Patrol targets are offsets from this point, so the soldier stays within 4 units per axis
		// of its slot.
		EnemyFirstPosition=gameObject.transform.position;
		SoldierFireTimer=CreateTimer(1.0f);
		SoldierFireDurationTimer=CreateTimer(2.0f);
	}


	void Update()
	{

        float distance = Vector3.Distance(target.transform.position, gameObject.transform.position);
        // Within 200 units the soldier stops patrolling and fires. At exactly 200 neither branch
        // runs. Out of range it holds its fire.
        isFiring = false;
        if (distance < 200)
        {
            gameObject.transform.LookAt(Player);
            isFiring = true;
            MoveCompleted = true;
            if (!isDestroyed)
            {
                looktowardsplayer();
            }
        }
        // MoveCompleted blocks a new patrol while a tween or the five-second idle is running. The
        // close-range branch forces it true, so patrol resumes at once when the player moves away.
        if (distance > 200 && !isDestroyed && MoveCompleted)
        {
            MoveEnemyRandomly();
            MoveCompleted = false;
        }
		
		// -------Change enemy position on destroy

        if (isDestroyed && !EnemyDestroyedMsgSent)
        {
            Debug.Log("Enemy Position Index" + EnemyInitialPositionIndex);
            GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex] =true;
            EnemyDestroyedMsgSent = true;
        }

		// A shot that passes the fire timer always hits and no projectile is spawned. Each shot
		// lowers health by SoldierBulletHitPlayerHealthFactor, which is 1 of the 500 total.
		if(!isDestroyed && isFiring && !Constants.isGameOver  && !Constants.isGamePaused && SoldierFireTimer.Toggle() && !Constants.isGameSlow)
		{
            GameObject.Find("SoundManager").SendMessage("Play_EnemyFire_Sound");
			
            Constants.PlayerHealth = Constants.PlayerHealth - Constants.SoldierBulletHitPlayerHealthFactor;
            GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().SoldierBulletCollidePlayer();

		}
	}
	
	void looktowardsplayer()
	{
			// Runs every frame the player is in range, so the crossfade and StartTimer on both
			// timers repeat each frame.
			animation.CrossFade(anim.ShortRifle.name, 0.1f);
			EnemyStartFiring();
			
	}
	
	void EnemyStartFiring()
	{
        SoldierFireTimer.StartTimer();
		SoldierFireDurationTimer.StartTimer();
        IsSoldierFiring = true;
	}
	
	
	private void MoveEnemyRandomly()
	{
		if(!isDestroyed)
		{
			
            // Integer Random.Range excludes the upper bound, so each offset runs from -4 to 3. For
            // a first position of (10, 0, 20) with rx -4 and rz 3, the target is (6, 0, 23).
            rx = Random.Range(-4, 4);
            rz = Random.Range(-4, 4);

			Vector3 Newpos = this.EnemyFirstPosition;
			Newpos.x = Newpos.x + rx;
			Newpos.z = Newpos.z + rz;
			
			gameObject.transform.LookAt(Newpos);
				
			// When the move ends, iTween sends stopanimation to this object, which continues the
			// patrol cycle.
			iTween.MoveTo(gameObject, iTween.Hash("position", Newpos,"EaseType", "linear", "speed", 6.0f, "oncomplete","stopanimation"));
				
			animation.CrossFade(anim.WalkRifle.name, 0.1f);
		}
	}
	
	void stopanimation()
	{
		if(!isDestroyed)
		{
			
			// Picks index 0 to 2, so IdleAnimations needs at least three clips.
			int i = Random.Range(0, 3);
			animation.CrossFade(anim.IdleAnimations[i].name, 0.1f);
			StartCoroutine(ResetMovementPosition());
			
		}
	}
    IEnumerator ResetMovementPosition()
    {
        yield return new WaitForSeconds(5.0f);
        MoveCompleted = true;
    }
	
	private void InitializeDeath()
	{
		// Hides the HUD layer; OnDestroy turns it back on if any soldier, heli or tank is still in
		// the scene.
		HUDLAYER.SetActive(false);
		animation.CrossFade(anim.Death.name, 0.1f);
        GameObject.Find("SoundManager").SendMessage("Play_EnemyDie_Sound");
        GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().EnemyDestroyed();
	}
	
	Timer CreateTimer( float delay_ )
    {
        GameObject obj =  (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
        Timer timer = obj.GetComponent<Timer> ();
        timer.SetTimeDuration(delay_);
        return timer;
    }
	
    private void OnDestroy()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("SoldierEnemy");
        GameObject[] helies = GameObject.FindGameObjectsWithTag("EnemyHeli");
        GameObject[] Tanks = GameObject.FindGameObjectsWithTag("Tank");
        // Counts the tagged objects present when this soldier is destroyed; if none are left, the
        // HUD stays hidden.
        if (enemies.Length >= 1 || helies.Length >=1 || Tanks.Length >=1) { HUDLAYER.SetActive(true); }
    }

}
