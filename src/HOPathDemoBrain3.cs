/*
 * Runs a timed intro: mission text shows first, and at 8 seconds the text hides and the player
 * starts a 10-second walk along its HOPath. At 12 seconds the buttons appear. When the walk ends,
 * PlayShow turns this object, plays the Show animation and spins Playerpos.
 */
using Holoville.HOTween.Path;
using UnityEngine;

public class HOPathDemoBrain3 : MonoBehaviour
{
    public Transform Player;
    public GameObject PlayerAnimation;

    public GameObject Mission;
    public GameObject Statement;
    public GameObject Playerpos;
    private bool isRun;
   
    public GameObject Buttons;
    public GameObject Objective;

    private bool onetimesound = true;

    // ===================================================================================

    void Start()
    {
        Holoville.HOTween.HOTween.Init(true, true, true);
     
       
        PlayerAnimation.SetActive(false);
        Mission.SetActive(true);
        Statement.SetActive(true);

       
        // Both callbacks are due at the same 8-second mark; Invoke finds methods by name string,
        // so a rename must update these strings too.
        Invoke("WaitforText", 8f);
        Invoke("StartMoving", 8f);
       Invoke("WaitforButton", 12f);
        

    }

    void PlayShow()
    {  
        SwingOpen();
        isRun = false;
        PlayerAnimation.animation.Play("Show");
        // iTween RotateBy counts in full turns, so -0.25 on y spins Playerpos a quarter turn, -90
        // degrees, over 0.2 seconds.
        iTween.RotateBy(Playerpos, iTween.Hash("y", -0.25, "easeType", "easeOutExpo", "time", 0.2, "loopType", "none", "delay", 0));
 
    }

    void Update()
    {
    }

    void WaitforText()
    {
        Mission.SetActive(false);
        Statement.SetActive(false);
        Objective.SetActive(false);
    }

    void WaitforButton()
    {
        Buttons.SetActive(true);
    }


    void StartMoving()
    {


        PlayerAnimation.SetActive(true);
        isRun = true;
        

        // Linear easing with OrientToPath gives a constant speed and turns Player along the path;
        // OnComplete hands off to PlayShow.
        Holoville.HOTween.HOTween.To(Player, 10, new Holoville.HOTween.TweenParms()
                                                     .Prop("position", Player.GetComponent<HOPath>().MakePlugVector3Path().OrientToPath()
                                          ).OnComplete(PlayShow)

                                                     .Ease(Holoville.HOTween.EaseType.Linear)
                                                     );

    }

    private void SwingOpen()
    {
        Quaternion rotation = new Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w);
        rotation *= Quaternion.Euler(90, 90, 90);

        // This Slerp runs once, not every frame, so the object turns only part of the way: at 60
        // fps, 0.0167 times 20 gives about a third of the full turn.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 20);
    }
}
