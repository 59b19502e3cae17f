using System;
using UnityEngine;

[Serializable]
public class Timer_Script : MonoBehaviour
{
	// Seconds left in the level; below zero once time is over.
	[NonSerialized]
	public static float timeLimit;

	public virtual void Start()
	{
		// The level's time, as GameFinish_Script.GiveStarsForThisLevel computes totalTime.
		int performanceLimit = SettingsGame.GetGameLevel() % 30 == 0 ? 30 : SettingsGame.GetGameLevel() % 30;
		timeLimit = (int)(300f - performanceLimit * 3.5f);
	}

	public virtual void Update()
	{
		// deltaTime is 0 while Time.timeScale is 0, so the timer stands while time is stopped.
		timeLimit -= Time.deltaTime;
	}
}
