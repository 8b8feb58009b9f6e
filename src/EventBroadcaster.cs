/*
 * Relays game events through static events. A caller on any object invokes an instance method such
 * as EnemyDestroyed or SoldierBulletCollidePlayer, and every subscriber to the matching static
 * event runs, as GameControllerScript does for its kill counters.
 */
using UnityEngine;

public class EventBroadcaster : MonoBehaviour {

    public delegate void EventAction();
    /// <summary>
    /// The events are static, so subscribers add handlers on the class itself and need no reference
    /// to the broadcaster object, which callers find by name.
    /// </summary>
    public static event EventAction HeliDestroyedEventMsg;
    public static event EventAction TankDestroyedEventMsg;
    public static event EventAction EnemySoldierDestroyedEventMsg;
    public static event EventAction BulletCollidingPlayer;
    public static event EventAction SoldierBulletCollidingPlayerEvent;
    public static event EventAction TankBulletCollidingPlayerEvent;

    public static event EventAction NewLevelStartedEvent;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void HeliDestroyed()
    {
        HeliDestroyedEventMsg();
    }

    public void TankDestroyed()
    {
        TankDestroyedEventMsg();
    }

    public void EnemyDestroyed()
    {
        EnemySoldierDestroyedEventMsg();
    }

    public void BulletCollidePlayer()
    {
        BulletCollidingPlayer();
    }
    public void SoldierBulletCollidePlayer()
    {
        SoldierBulletCollidingPlayerEvent();
    }

    public void TankBulletCollidePlayer()
    {
        TankBulletCollidingPlayerEvent();
    }

    public void NewLevelStarted()
    {
        NewLevelStartedEvent();
    }
}
