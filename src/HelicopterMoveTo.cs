/*
 * Moves a helicopter through a cycle shared with the others in the scene: spawn at a random start
 * point, fly to a free hover slot, face the player, fire a burst, then claim another slot and
 * repeat. Slots come from HeliPositionsController's dictionary, where true means free, and a
 * helicopter holds its slot until it moves on or is destroyed. iTween oncomplete callbacks chain
 * the steps: MoveTo calls LookAtPlayer, which calls HeliStartFiring, and Update ends each burst
 * through HeliMoveToNextPosition.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class HelicopterMoveTo : MonoBehaviour
{
    public GameObject helispawn;
    public Transform[] heliPositions;
    private int heliPositionIndex;

    private Transform Player;
    public AudioClip HeliGunSound;

   /// <summary>
   /// Field initializer gives each helicopter Constants.EnemyHealth, and BulletHit takes one point
   /// per call.
   /// </summary>
   public  float Health = Constants.EnemyHealth;

    private bool isheliFacingPlayer; 

    private bool isHeliFiring;

    #region Holders

    public GameObject prefab_timer;

    private Timer heliFireTimer;
    private Timer heliFireDurationTimer;
    public GameObject heliBulletPrefeb;

    public GameObject HeliFireDamage;
    public GameObject HeliFireDestroy;
    public GameObject HeliDestroyBlast;
    bool isTutorialHeliDestroyed = false;

    public Transform[] heliInitialPositions;
    public bool isDestroyed = false;
    bool isFiringSoundPlaying = false;

     Dictionary<int, bool> heliPositionsDictionary = new Dictionary<int,bool>();
    #endregion


    // Use this for initialization
    void Start()
    {
        
        Debug.Log("Heli health is " + Health);
            

            heliPositions = GameObject.Find("HeliPositions").GetComponent<HeliPositionsController>().heliPositions;
            // Dictionary is a reference type, so this field now points at the controller's map
            // rather than a copy, and claims are seen by every helicopter.
            heliPositionsDictionary =  GameObject.Find("HeliPositions").GetComponent<HeliPositionsController>().heliPositionsDictionary;

        Player = GameObject.Find("Player").transform;
        heliInitialPositions = GameObject.Find("HeliPositions").GetComponent<HeliPositionsController>().heliInitialPositions;

        // Each helicopter gets its own two timer objects: a 0.1-second shot interval and a
        // 2-second burst length.
        heliFireTimer = CreateTimer(0.1f);
        heliFireDurationTimer = CreateTimer(2);

        // Integer Random.Range excludes its maximum, so the index always falls inside the array.
        int heliInitialPositionsIndex = UnityEngine.Random.Range(0, heliInitialPositions.Length);
        this.gameObject.transform.position = heliInitialPositions[heliInitialPositionsIndex].position;

        // Example: with four slots the roll is 0 to 3, and it repeats until it lands on a free
        // slot.
        heliPositionIndex = UnityEngine.Random.Range(0, heliPositionsDictionary.Count);
        // Needs at least one free slot. Otherwise this loop never ends.
        while (heliPositionsDictionary[heliPositionIndex] == false)
        {
            heliPositionIndex = UnityEngine.Random.Range(0, heliPositionsDictionary.Count);
            Debug.Log("inside hereeeeeeeeeeeeeeeeeeeee");
        }
        
       
        // The claim is made before the flight starts, so a helicopter whose Start runs later skips
        // this slot.
        heliPositionsDictionary[heliPositionIndex] = false;
        GameObject.Find("HeliPositions").GetComponent<HeliPositionsController>().heliPositionsDictionary[heliPositionIndex]= false;

        this.gameObject.transform.LookAt(heliPositions[heliPositionIndex].position);
        // Flies at 75 units per second, and on arrival iTween calls LookAtPlayer on this object.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", heliPositions[heliPositionIndex], "EaseType", "linear", "speed", 75f, "oncomplete", "LookAtPlayer"));
        
    }

    // Update is called once per frame
    void Update()
    {

        if (isDestroyed == true)
        {
            // Keeps the destroy fire effect active every frame once the helicopter is down.
            HeliFireDestroy.SetActive(true);
        }

        if (isDestroyed == false)
        {
            if (isHeliFiring)
            {
                // The gun sound starts once per burst, and the flag is reset when the burst ends.
                if (isFiringSoundPlaying == false)
                {
                    isFiringSoundPlaying = true;
                    GameObject.Find("SoundManager").SendMessage("PlayHeliGunSound");
                }

                if (heliFireTimer.Toggle())
                {
                    GameObject newHeliBullet = Instantiate(heliBulletPrefeb, helispawn.transform.position, this.transform.rotation) as GameObject;
                    // The bullet heads to where the player was at the moment of firing and arrives
                    // in 0.5 seconds; it does not follow later movement.
                    iTween.MoveTo(newHeliBullet, iTween.Hash("position", Player.position, "EaseType", "linear", "time", 0.5f));

                }

                // When the burst timer toggles, firing stops and the helicopter leaves for another
                // slot, which restarts the cycle.
                if (heliFireDurationTimer.Toggle())
                {
                    isHeliFiring = false;
                    isFiringSoundPlaying = false;
                    HeliMoveToNextPosition();
                }
            }
        }
  
        
    }


    void LookAtPlayer()
    {
        // Turns to face the player and only then starts firing, through the oncomplete callback.
        iTween.LookTo(this.gameObject, iTween.Hash("looktarget", Player, "oncomplete", "HeliStartFiring"));
    }

    void HeliStartFiring()
    {
        // Both timers restart together, so every burst has the same shot interval and length.
        heliFireTimer.StartTimer();
        heliFireDurationTimer.StartTimer();

        isHeliFiring = true;

    }

    void HeliMoveToNextPosition()
    {
        heliFireTimer.Stop();
        heliFireDurationTimer.Stop();

        // The current slot stays claimed while the new one is picked, so the helicopter cannot
        // reselect its own position unless no other slot is free.
        int prevIndex = heliPositionIndex;
        heliPositionIndex = UnityEngine.Random.Range(0, heliPositionsDictionary.Count);

        while (heliPositionsDictionary[heliPositionIndex] == false && heliPositionsDictionary.ContainsValue(true))
        {
            heliPositionIndex = UnityEngine.Random.Range(0, heliPositionsDictionary.Count);
        }
        // If no other slot is free, the loop exits on a claimed index and the helicopter keeps its
        // current slot.
        if (heliPositionsDictionary[heliPositionIndex] == false) heliPositionIndex = prevIndex;

        // Order matters: if the new index equals prevIndex, freeing first and claiming second
        // leaves the slot claimed. Example with three slots, this helicopter on 1, another on 0
        // and slot 2 free: the loop rerolls until it gets 2, then 1 is freed and 2 is claimed.
        heliPositionsDictionary[prevIndex] = true;
        heliPositionsDictionary[heliPositionIndex] = false;
        GameObject.Find("HeliPositions").GetComponent<HeliPositionsController>().heliPositionsDictionary[prevIndex] = true;
        GameObject.Find("HeliPositions").GetComponent<HeliPositionsController>().heliPositionsDictionary[heliPositionIndex] = false;
    
      
        
        iTween.LookTo(this.gameObject, heliPositions[heliPositionIndex].position, 2f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", heliPositions[heliPositionIndex], "EaseType", "linear", "speed", 75f, "oncomplete", "LookAtPlayer", "time", 0.5f));
        
    }
    void InitializeHeliDamageFire()
    {
        HeliFireDamage.SetActive(true);
    }

    private void InitializeFullFire()
    {
        HeliFireDamage.SetActive(false);
        isDestroyed = true;
        isTutorialHeliDestroyed = true;
        // Stopping all tweens cancels a pending move or turn, so its callback cannot restart the
        // firing cycle on the wreck.
        iTween.Stop(this.gameObject);
        // The wreck frees its slot once, so others can take it.
        GameObject.Find("HeliPositions").GetComponent<HeliPositionsController>().heliPositionsDictionary[heliPositionIndex] = true;
        GameObject.Find("SoundManager").SendMessage("Play_HeliBlast_Sound");
        Instantiate(HeliDestroyBlast, this.gameObject.transform.position, transform.rotation);

        // Other scripts learn of the kill through the broadcaster's HeliDestroyed event.
        GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().HeliDestroyed();

        HeliFireDestroy.SetActive(true);

    }

    private Timer CreateTimer(float delay_)
    {
        GameObject timerObject = Instantiate(prefab_timer, Vector3.zero, Quaternion.identity) as GameObject;

        Timer timer = timerObject.GetComponent<Timer>();

        timer.SetTimeDuration(delay_);

        return timer;
    }

    private void BulletHit()
    {

        // Each call lowers Health by one point.
        Health--;
    }
}
