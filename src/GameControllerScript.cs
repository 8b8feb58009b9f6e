/*
 * Runs a level from start to end. It resets shared Constants values, sets the kill targets and
 * wave time from Constants.LevelCount, and spawns that many soldier prefabs. Kill counts rise
 * through handlers subscribed to EventBroadcaster's static events in OnEnable. Each Update counts
 * down the wave time, refreshes the HUD text and checks the outcome: meeting all three targets
 * with health left starts the level-completion path, while zero health or an expired wave runs
 * GameOver once. Pause, resume, reload, menu and level-transition methods switch UI layers and
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameControllerScript : MonoBehaviour {

    /// <summary>
    /// Kept on this object rather than in Constants, so it starts from zero when the scene reloads;
    /// GameOver compares it with the stored best score.
    /// </summary>
    public float Score=0;
    public float BestScore = 0;
	public int targetNoOfLevelHelis;
    public int TargetNoOfLevelEnemies;
    public int TargetNoOfLevelTanks;
	public int noOfHelisDestroyed;
	public int noofTanksDestroyed;
    public int NoOfEnemiesDestroyed;


    public bool MiniGunUnLocked=false;
    public bool LauncherUnLocked=false;
	
	public GameObject LevelCompletionLayer;

    public GameObject HudLayer;

    public GameObject onScreenBlood;
	public GameObject prefab_timer;
	/// <summary>
	/// Its Toggle result gates the low-health blood overlay in Update. Start creates it with a 3
	/// second duration and starts it.
	/// </summary>
	private Timer BloodScreenTimer;
	
	// Gun Types - Gun Striker
	public int TotalLaunchersAvailable = 3;
	public GameObject LauncherMissile;
	public GameObject Bazooka;
    public GameObject MiniGun;

    public GameObject HeliPrefab;
    public GameObject GameOverLayer;

    public GameObject WaveCompletedLayer;
      
    public GameObject GamePausedLayer;

    private int currentLevel;

    public GameObject Enemies;

    public TextMesh EnemyKilledText;
    public TextMesh HeliDestroyedText;
    public TextMesh TanksDestroyedText;

    public GameObject[] LevelObjectives;

    public GameObject ImageMapCamera;

    enum ENEMY_TYPE
    {
        ENEMY_SOLDIER,
        HELI,
        TANK
    }
	// Use this for initialization
	void Start () {
        
		HudLayer.SetActive(true);
		BloodScreenTimer = CreateTimer(3.0f);
		BloodScreenTimer.StartTimer();
		
        

        // Game values are reset before InitializeLevel, which also clears the level flags and
        // counters and reads Constants.LevelCount.
        InitializeGameValues();
        InitializeLevel();
	}

    public void InitializeGameValues()
    {
        Constants.CurrentGunType = GUN_TYPE.MINIGUN;
        Constants.PlayerHealth = Constants.playerTotalHealth;
        noOfHelisDestroyed = 0;
        
        Constants.isGameOver = false;
        Constants.isGamePaused = false;
    }
    /// <summary>
    /// Only helis (200) and soldiers (100) add score; TANK is accepted but adds nothing. For
    /// example, three soldiers and one heli give 500.
    /// </summary>
    private void CalculateScore(ENEMY_TYPE type)
    {
        if (type == ENEMY_TYPE.HELI)
        {
            Score = Score + Constants.HELI_DESTROY_SCORE;
        }
        else if (type == ENEMY_TYPE.ENEMY_SOLDIER)
        {
            Score = Score + Constants.ENEMY_SOLDIER_SCORE;
        }
    }

    /// <summary>
    /// Subscribing in OnEnable and removing in OnDisable keeps the static events from holding
    /// handlers of a disabled or destroyed controller.
    /// </summary>
    void OnEnable()
    {
        EventBroadcaster.HeliDestroyedEventMsg += HeliDestroyed;
        EventBroadcaster.TankDestroyedEventMsg += TanksDestroyed;
        EventBroadcaster.EnemySoldierDestroyedEventMsg += EnemyDestroyed;
        EventBroadcaster.NewLevelStartedEvent += NewLevelStarted;
    }

    private void NewLevelStarted()
    { 
    }

    void OnDisable()
    {
        EventBroadcaster.HeliDestroyedEventMsg -= HeliDestroyed;
        EventBroadcaster.TankDestroyedEventMsg -= TanksDestroyed;
        EventBroadcaster.EnemySoldierDestroyedEventMsg -= EnemyDestroyed;
        EventBroadcaster.NewLevelStartedEvent -= NewLevelStarted;
    }
    void Update () 
    {
        // Time.deltaTime is 0 when timeScale is 0, so the countdown stops while the game is
        // paused, over or on the completion layer.
        Constants.TimeForWave -= Time.deltaTime;

        EnemyKilledText.text = "Enemy :" + NoOfEnemiesDestroyed + "/" + TargetNoOfLevelEnemies;
        HeliDestroyedText.text = "Heli :" + noOfHelisDestroyed + "/"+targetNoOfLevelHelis;
        TanksDestroyedText.text = "Tanks :" + noofTanksDestroyed + "/" + TargetNoOfLevelTanks;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenuScene");
        }
		
		// When health is below one third of the total, under about 166.7 of 500, the blood overlay
		// shows each time the timer's Toggle returns true.
		if ((Constants.PlayerHealth < Constants.playerTotalHealth/3) && BloodScreenTimer.Toggle())
		{
            ShowHeadShot();
			Debug.Log("Firing bullet new ");
			
		}
        // Completion needs exact equality on all three counts; level 1, for example, needs 5
        // soldiers, 0 helis and 0 tanks. IsLevelCompleted keeps this from firing again each frame
        // until InitializeLevel clears it.
        if (Constants.PlayerHealth > 0 && !Constants.IsLevelCompleted && (noOfHelisDestroyed == targetNoOfLevelHelis) && (noofTanksDestroyed == TargetNoOfLevelTanks) && (NoOfEnemiesDestroyed == TargetNoOfLevelEnemies))
		{

            Constants.IsLevelCompleted = true;
			StartNewLevel();
		}
		else if (Constants.PlayerHealth <= 0 || 
			(Constants.TimeForWave <= 0.5f))
        {
			// The isGameOver check keeps GameOver from running more than once when health is at or below
			// zero or the wave timer is at 0.5 s or less.
			if(Constants.isGameOver == false)
            {
                GameOver();
            }
		}
        
	}

    void InitializeGame()
    {

    }
    public void InitializeLevel()
    { 
        Debug.Log("Level is initialized");
        Debug.Log("Level count value is " + Constants.LevelCount);
        Constants.IsLevelCompleted = false;
        Constants.isGameOver = false;
        noOfHelisDestroyed = 0;
        noofTanksDestroyed = 0;
        NoOfEnemiesDestroyed = 0;

        // Uses LevelCount as a 1-based index, so it must be between 1 and the length of
        // LevelObjectives.
        LevelObjectives[Constants.LevelCount-1].SetActive(true);

        // Restores normal time, which GameOver, GamePaused and LevelComp set to 0.
        Time.timeScale = 1;
        // Levels 1 to 10 each set heli, tank and soldier targets and the wave time in seconds. Any
        // other LevelCount keeps the previous targets and time.
        if (Constants.LevelCount == 1)
        {
            targetNoOfLevelHelis = 0;
            TargetNoOfLevelTanks = 0;
            TargetNoOfLevelEnemies = 5;
            Constants.TimeForWave = 300;
        }
        if (Constants.LevelCount == 2)
        {
            targetNoOfLevelHelis = 1;
            TargetNoOfLevelTanks = 0;
            TargetNoOfLevelEnemies = 7;
            Constants.TimeForWave = 300;
            Debug.Log("coming inside target variable");
        }
        if (Constants.LevelCount == 3)
        {
            targetNoOfLevelHelis = 1;
            TargetNoOfLevelTanks = 1;
            TargetNoOfLevelEnemies = 8;
            Constants.TimeForWave = 240;
        }
        if (Constants.LevelCount == 4)
        {
            targetNoOfLevelHelis = 2;
            TargetNoOfLevelTanks = 2;
            TargetNoOfLevelEnemies = 10;
            Constants.TimeForWave = 240;
        }
        if (Constants.LevelCount == 5)
        {
            targetNoOfLevelHelis = 3;
            TargetNoOfLevelTanks = 2;
            TargetNoOfLevelEnemies = 12;
            Constants.TimeForWave = 240;
        }
        if (Constants.LevelCount == 6)
        {
            targetNoOfLevelHelis = 3;
            TargetNoOfLevelTanks = 3;
            TargetNoOfLevelEnemies = 15;
            Constants.TimeForWave = 240;
        }
        if (Constants.LevelCount == 7)
        {
            targetNoOfLevelHelis = 5;
            TargetNoOfLevelTanks = 2;
            TargetNoOfLevelEnemies = 18;
            Constants.TimeForWave = 300;
        }
        if (Constants.LevelCount == 8)
        {
            targetNoOfLevelHelis = 5;
            TargetNoOfLevelTanks = 3;
            TargetNoOfLevelEnemies = 20;
            Constants.TimeForWave = 300;
        }
        if (Constants.LevelCount == 9)
        {
            targetNoOfLevelHelis = 6;
            TargetNoOfLevelTanks = 2;
            TargetNoOfLevelEnemies = 25;
            Constants.TimeForWave = 300;
        }
        if (Constants.LevelCount == 10)
        {
            targetNoOfLevelHelis = 7;
            TargetNoOfLevelTanks = 3;
            TargetNoOfLevelEnemies = 30;
            Constants.TimeForWave = 300;
        }

        Debug.Log("Target Level helis" + TargetNoOfLevelEnemies);
        // Spawns one soldier prefab per soldier target. Each spawned soldier claims its own free
        // position slot in Start, so the scene needs at least that many free slots.
        for (int i = 0; i < TargetNoOfLevelEnemies; i++)
        {
            if (Enemies != null)
            {
                Instantiate(Enemies);
            }
        }
    }

    /// <summary>
    /// Called through HeliDestroyedEventMsg; the counter feeds both the HUD text and the completion
    /// check.
    /// </summary>
    public void HeliDestroyed()
    {
        noOfHelisDestroyed++;
        CalculateScore(ENEMY_TYPE.HELI);
    }

    public void TanksDestroyed()
    {
        noofTanksDestroyed++;
    }

    public void EnemyDestroyed()
    {
        CalculateScore(ENEMY_TYPE.ENEMY_SOLDIER);
        NoOfEnemiesDestroyed++;
    }
    
    /// <summary>
    /// Checks only heli kills, unlike the three-way test in Update.
    /// </summary>
    public void CheckLevelCompleted()
    {
        if (Constants.PlayerHealth > 0 && noOfHelisDestroyed == targetNoOfLevelHelis)
        {

            Constants.IsLevelCompleted = true;
            StartNewLevel();
        }
    }

    /// <summary>
    /// Shows the object that matches Constants.CurrentGunType and hides the other; any other gun
    /// type leaves both as they are.
    /// </summary>
    public void SetCurrentGun()
    {
        if (Constants.CurrentGunType == GUN_TYPE.MINIGUN)
        {
            Bazooka.SetActive(false);
            MiniGun.SetActive(true);
        }
        if (Constants.CurrentGunType == GUN_TYPE.RPG_LAUNCHER)
        {
            Bazooka.SetActive(true);
            MiniGun.SetActive(false);
        }
    }
    
    
    public void GameOver()
    {
        ImageMapCamera.SetActive(false);
        HudLayer.SetActive(false);
        Constants.isGameOver = true;
        
        GameOverLayer.SetActive(true);
        // Setting timeScale to 0 freezes the wave countdown and time-based motion while the
        // game-over layer is shown.
        Time.timeScale = 0;
        AdMob.showInterstitial();
        // PlayerPrefs.GetFloat returns 0 for a missing key, so the first positive score is saved
        // as the best.
        if(Score > PlayerPrefs.GetFloat(Constants.BEST_SCORE))
        {
            PlayerPrefs.SetFloat(Constants.BEST_SCORE, Score);
            BestScore = Score;
        }
    }

    public void GamePaused()
    {
        ImageMapCamera.SetActive(false);
        HudLayer.SetActive(false);
        Constants.isGamePaused = true;
        
        GamePausedLayer.SetActive(true);
        Time.timeScale = 0;
        AdMob.showInterstitial();
    }

    public void GameResume()
    {
        HudLayer.SetActive(true);
        ImageMapCamera.SetActive(true);
        Constants.isGamePaused = false;
        GamePausedLayer.SetActive(false);
        Time.timeScale = 1;
    }
    public void GameReload()
    {
        // The flag is cleared before reloading because Constants fields are static and keep their
        // values across scene loads.
        Constants.isGameOver = false;
        Application.LoadLevel("main_scene");
    }

    public void GoToMainMenu()
    {
        Application.LoadLevel("MainMenuScene");
    }

    public void RateApp()
    {
        Debug.Log("Rate App Clicked");
    }
    private void StartNewLevel()
    {
        HudLayer.SetActive(false);

        // Unlocks one more level only when the finished level is the highest unlocked one.
        // Replaying an earlier level, such as level 2 with 5 unlocked, changes nothing.
        if (PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) == Constants.LevelCount)
        {
            PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, (PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) + 1));
            
        }

        StartCoroutine(LevelComp());
    }

    IEnumerator LevelComp()
    {
        // The 2 second wait uses scaled time and runs before timeScale is set to 0, so play
        // continues briefly before the completion layer appears.
        yield return new WaitForSeconds(2.0f);
        ImageMapCamera.SetActive(false);
        HudLayer.SetActive(false);
        Time.timeScale = 0;
        LevelCompletionLayer.SetActive(true);
        AdMob.showInterstitial();
    }
	
	public void StartNewLevelAnimation()
	{

        GameObject LevelCompletionText = GameObject.Find("WaveCompleted");
        // Slides the WaveCompleted text 11.2 units left after 1.2 s. iTween then calls
        // StopAnimationAndStartNewLevel on this object, which slides the text back and then calls
        // InitializeLevel, so the next level starts only after both moves.
        iTween.MoveBy(LevelCompletionText, iTween.Hash("x", -11.2f, "easeType", "easeInOutExpo", "loopType", "none", "delay", 1.2f, "oncomplete", "StopAnimationAndStartNewLevel", "oncompletetarget", gameObject));
        
	}
	public void StopAnimationAndStartNewLevel()
	{

        GameObject LevelCompletionText = GameObject.Find("WaveCompleted");

        iTween.MoveBy(LevelCompletionText, iTween.Hash("x", 11.2f, "easeType", "easeInOutExpo", "loopType", "none", "delay", 2.0f, "oncomplete", "InitializeLevel", "oncompletetarget", gameObject));
        
	}


    private void ShowHeadShot()
    {
        onScreenBlood.SetActive(true);
        // Sets alpha to 0 at once, fades to 1 over 0.2 s after a 0.1 s delay, then fades back to 0
        // after 0.6 s, giving a short flash.
        iTween.FadeTo(onScreenBlood, iTween.Hash("alpha", 0, "time", 0));
        iTween.FadeTo(onScreenBlood, iTween.Hash("alpha", 1, "oncompletetarget", gameObject, "delay", 0.1, "time", 0.2));
        iTween.FadeTo(onScreenBlood, iTween.Hash("alpha", 0, "oncompletetarget", gameObject, "delay", 0.6));
    }
    
    Timer CreateTimer( float delay_ )
    {
        // Each timer is its own object, instantiated from prefab_timer and given the requested
        // duration.
        GameObject obj =  (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
        Timer timer = obj.GetComponent<Timer> ();
        timer.SetTimeDuration(delay_);
        return timer;
    }
}
