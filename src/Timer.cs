using UnityEngine;

/// <summary>
/// Repeating tick on scaled time, so it holds while timeScale is 0. Each user instantiates the timer
/// prefab and keeps this component.
/// </summary>
public class Timer : MonoBehaviour {

	private float duration;
	private float lastTick;
	private bool isRunning;

	public void SetTimeDuration(float seconds)
	{
		duration = seconds;
	}

	/// <summary>
	/// Starting a running timer changes nothing, so callers may call this every frame.
	/// </summary>
	public void StartTimer()
	{
		if (!isRunning)
		{
			isRunning = true;
			lastTick = Time.time;
		}
	}

	public void Stop()
	{
		isRunning = false;
	}

	/// <summary>
	/// True once each time the duration has passed since the start or the last tick.
	/// </summary>
	public bool Toggle()
	{
		if (!isRunning || Time.time - lastTick < duration)
		{
			return false;
		}
		lastTick = Time.time;
		return true;
	}
}
