/*
 * Keeps the helicopter sound playing while fewer helicopters are destroyed than the level target,
 * and stops it once the target is reached.
 */
using UnityEngine;

public class HeliSound : MonoBehaviour
{
    public GameControllerScript Gamecontroller;

    // Use this for initialization
    void Start()
    {
        audio.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (Gamecontroller.noOfHelisDestroyed < Gamecontroller.targetNoOfLevelHelis)
        {
            Debug.Log("coming inside audio play ");
            // Restarts the clip whenever it has finished, so even a non-looping clip plays
            // continuously.
            if (!audio.isPlaying)
            {
                audio.Play();
            }
        }
        else
        {
            Debug.Log("coming inside audio stop ");
            audio.Stop();
        }
    }
}
