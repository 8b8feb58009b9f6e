/*
 * Shrinks a health bar's x scale each time the player is hit, listening to static hit events on
 * EventBroadcaster; once the game is over, a hit hides the bar instead.
 */
using UnityEngine;

public class HealthBarManager : MonoBehaviour
{

    public GameObject HealthBar;
    private Renderer renderer;
    // Use this for initialization
    void Start()
    {
        renderer = HealthBar.GetComponent<Renderer>();
        
            // Helicopter, soldier and tank hits all shrink the bar, each by its own damage factor.
            EventBroadcaster.BulletCollidingPlayer += ManageHealthBar;
            // Helicopter and soldier events share one handler, so both cost the soldier factor;
            // only tank hits use a separate factor.
            EventBroadcaster.SoldierBulletCollidingPlayerEvent += ManageHealthBar;
            EventBroadcaster.TankBulletCollidingPlayerEvent += ManageHealthBarOnTankHit;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The events are static and outlive this object, so the handlers are removed here; otherwise a
    /// later hit would call into a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        EventBroadcaster.BulletCollidingPlayer -= ManageHealthBar;
        EventBroadcaster.SoldierBulletCollidingPlayerEvent -= ManageHealthBar;
        EventBroadcaster.TankBulletCollidingPlayerEvent -= ManageHealthBarOnTankHit;
    }
    public void ManageHealthBar()
    {
        // The step is this hit's share of total player health, taken off the bar's x scale.
        float scaleFactor = Constants.SoldierBulletHitPlayerHealthFactor / Constants.playerTotalHealth;
        // Unity's object check skips hits that arrive after the bar object has been destroyed.
        if (HealthBar)
        {
            if (!Constants.isGameOver)
            {
                HealthBar.transform.localScale += new Vector3(-scaleFactor, 0, 0);
            }
            else
            {

                HealthBar.SetActive(false);
            }

        }
    }
        public void ManageHealthBarOnTankHit()
        {
            // Same steps as ManageHealthBar, using the tank factor instead.
            float scaleFactor = Constants.TankBulletHitPlayerHealthFactor / Constants.playerTotalHealth;
            if (HealthBar)
            {
                if (!Constants.isGameOver)
                {
                    HealthBar.transform.localScale += new Vector3(-scaleFactor, 0, 0);
                }
                else
                {

                    HealthBar.SetActive(false);
                }

            }
        
    }

}
