/*
 * Holds game-wide state as static fields that every script shares: player health and score, the
 * pause, game-over, slow and level-complete flags, the wave countdown, the level number and the
 * selected gun, plus PlayerPrefs key names and fixed tuning values.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

	public static float PlayerHealth;
	public static float Score;

	private static int targetNoOfLevelHelis;
	private static int noOfHelisDestroyed;

	public static bool isGameOver;

	public static bool IsLevelCompleted;

	
	
	public static bool isGamePaused;
	
	public static bool IsWaveCompleted;
	public static bool isGameSlow;
	
	public static int LevelCount;
	public static float TimeForWave;

    public static float HELI_DESTROY_SCORE = 200;
    public static float ENEMY_SOLDIER_SCORE = 100;

    public static string PLAY_FIRST_TIME            =   "play_first_time";
    public static string LEVELS_UNLOCKED            =   "levels_unlocked";
    public static string PLAYER_PREF_LEVELS_UNLOCKED=   "player_pref_levels_unlocked";
    public static string GAME_PACKAGE_NAME          =   "com.belneza.gunship.gunner.battle.blackout";
    public static string GAME_SOUNDS                =   "game_sound";
    public static string GAME_MUSIC                 =   "game_music";
    public static string BEST_SCORE                 =   "best_score";
    public static string RATE = "rate";

	public static float EnemyHealth=25;
	
	/// <summary>
	/// PlayerHealth is reset to this at game start, and GameControllerScript shows the blood
	/// overlay when health drops below one third of it, about 166.7.
	/// </summary>
	public static float playerTotalHealth=500;
	
	public static float SoldierHealth=2;
	
	/// <summary>
	/// Health lost per hit by source. With 500 total health, it takes 500 soldier hits but only 20
	/// tank hits to drain it.
	/// </summary>
	public static float HeliBulletHitPlayerHealthFactor=1;
	public static float SoldierBulletHitPlayerHealthFactor=1;
	public static float TankBulletHitPlayerHealthFactor=25;
	
	public static GUN_TYPE CurrentGunType;
}
