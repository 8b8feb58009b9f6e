/*
 * Main menu controller. On start it sets up the ad plugins, waits for an ad to become ready,
 * restores normal time scale and seeds the unlocked-level count. Each frame, Escape opens the exit
 * panel and shows an interstitial. A mouse release raycasts from camera1 and picks an action by
 * the hit collider's tag: level select, rating, quitting, closing the exit panel, or the developer
 * page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
public class MainMenuScript : MonoBehaviour {

	public GameObject PlayButton; //reference to play button
	public GameObject RateButton; //get reference to app rating button
	public Camera camera1;    //reference to MainMenucamera 
	bool isMusicOn = true;
	bool isSoundOn = true;
	public GameObject ExitBackGround;
	// Use this for initialization
	void Start () {
	
		AdNetwork.loadAdNetwork();  //Init AdNetwork plugin
		Advertisement.Initialize("UNITY_ADS_GAME_ID",false); //Init Unitiy Ads Plugin
		StartCoroutine(ShowAdWhenReady());
		// Restores normal speed on entering the menu, in case an earlier scene left the time scale
		// at another value.
		Time.timeScale = 1.0f;
		// This only writes on first run, so an existing unlocked count is never reset to 1.
		if(!PlayerPrefs.HasKey(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED,1);
		}
	}
	
	/// <summary>
	/// When a key is missing, it stores 1 (on) and leaves the matching flag at its default true, so
	/// both cases agree.
	/// </summary>
	void GetGameSettingValues()
	{
		if(!PlayerPrefs.HasKey(Constants.LEVELS_UNLOCKED))
		{
            PlayerPrefs.SetInt(Constants.LEVELS_UNLOCKED, 1);
		}
		//Music
		if(PlayerPrefs.HasKey(Constants.GAME_MUSIC))
		{
			if(PlayerPrefs.GetInt(Constants.GAME_MUSIC) == 1)
			{
				isMusicOn = true;
			}
			else
			{
				isMusicOn = false;
			}
		}
		else
		{
			PlayerPrefs.SetInt(Constants.GAME_MUSIC,1);
		}
		//sounds
		if(PlayerPrefs.HasKey(Constants.GAME_SOUNDS))
		{
			if(PlayerPrefs.GetInt(Constants.GAME_SOUNDS) == 1)
			{
				isSoundOn = true;
			}
			else
			{
				isSoundOn = false;
			}
		}
		else
		{
			PlayerPrefs.SetInt(Constants.GAME_SOUNDS,1);
		}
		
	}
	// Update is called once per frame


	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ExitBackGround.SetActive(true);
			HZInterstitialAd.show("default");
		}
	if(Input.GetMouseButtonUp(0))
		{
			RaycastHit hit;
			Ray ray = camera1.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				Debug.Log("button hit "+hit.collider.tag);
				//play button
				if(hit.collider.tag  == "PlayButton")
				{
					Application.LoadLevel("SelectLevel");
					
				} 
			
				if(hit.collider.tag  == "RateButton")
				{
					
					Debug.Log("Rate button Click");
					RateApp();
			    }
				
				
							
				// Yes quits the app and No hides ExitBackGround, the panel that Escape shows.
				if(hit.collider.tag  == "Yes")
				{
					Application.Quit();
			    }
				if(hit.collider.tag  == "No")
				{
					ExitBackGround.SetActive(false);
			    }
				//More Games 
				if(hit.collider.tag  == "MoreGames")
				{
					Debug.Log("Rate button Click");
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
				}
			}
		}
	}
	private void RateApp()
	{
		Application.OpenURL("market://details?id=" + Constants.GAME_PACKAGE_NAME); //opens app rating dialog
		// Records that rating was offered and hides the button, so it cannot be pressed again
		// while this menu is open.
		PlayerPrefs.SetInt(Constants.RATE,1);  //condition for rating
		RateButton.SetActive(false);           //set rate button false
	} 
	
	IEnumerator ShowAdWhenReady() //add show 
    {
        // Checks once per frame until the ad is ready, so Show is called at most once per
        // coroutine run.
        while (!Advertisement.isReady())
            yield return null;
        Advertisement.Show();
    }
	
	
			
}
