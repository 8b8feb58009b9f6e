using UnityEngine;
using System.Collections;

public class LightningScript : MonoBehaviour {
	public GameObject EffectLight;
	bool LightningStatus;
	// Use this for initialization
	void Start () {
		// First strike after one second, then every 15 seconds.
		InvokeRepeating("RepeatingFunction",1.0f,15.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void RepeatingFunction()
	{
		GameObject.Find("SoundManager").SendMessage("Play_Thunder_Sound");
		StartCoroutine(Lightning());
	}
	/// <summary>
	/// Three flashes, each wait 0.05 to 0.2 seconds, so a strike lasts 0.25 to 0.7 seconds and
	/// always ends dark.
	/// </summary>
	IEnumerator Lightning ()
	{
			EffectLight.SetActive(true);
	
			yield return new WaitForSeconds (Random.Range(0.05f,0.1f)); //random time till the next change
	
			EffectLight.SetActive(false);
	   
			yield return new WaitForSeconds (Random.Range(0.05f,0.15f)); //random time the lightning is off
	
			EffectLight.SetActive(true);
	  
			yield return new WaitForSeconds (Random.Range(0.05f,0.2f)); //random time till the next change
	
			EffectLight.SetActive(false);
			
			yield return new WaitForSeconds (Random.Range(0.05f,0.15f)); //random time till the next change
			
			EffectLight.SetActive(true);
			
			yield return new WaitForSeconds (Random.Range(0.05f,0.1f)); //random time till the next change

			EffectLight.SetActive(false);
	}
}
