using UnityEngine;

/// <summary>
/// Plays the clip for each sound message the scripts send to the object named "SoundManager", on
/// that object's AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip EnemyFireSound;
	public AudioClip EnemyDieSound;
	public AudioClip PlayerGunSound;
	public AudioClip HeliGunSound;
	public AudioClip HeliBlastSound;
	public AudioClip LauncherFireSound;
	public AudioClip ThunderSound;

	void Play_EnemyFire_Sound()
	{
		audio.PlayOneShot(EnemyFireSound);
	}

	void Play_EnemyDie_Sound()
	{
		audio.PlayOneShot(EnemyDieSound);
	}

	void PlayPlayerGunSound()
	{
		audio.PlayOneShot(PlayerGunSound);
	}

	void PlayHeliGunSound()
	{
		audio.PlayOneShot(HeliGunSound);
	}

	void Play_HeliBlast_Sound()
	{
		audio.PlayOneShot(HeliBlastSound);
	}

	void PlayLauncherFireSound()
	{
		audio.PlayOneShot(LauncherFireSound);
	}

	void Play_Thunder_Sound()
	{
		audio.PlayOneShot(ThunderSound);
	}
}
