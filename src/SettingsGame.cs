using System;
using UnityEngine;

/// <summary>
/// Settings and the last level's result, kept in statics for the whole run. Scripts read them by
/// the static getters and change them by SendMessage to the scene's SettingsGame.
/// </summary>
[Serializable]
public class SettingsGame : MonoBehaviour
{
	private static bool isSound = true;
	private static float soundVolume = 1;
	private static int gameLevel = 1;
	private static int gameLevelsUnlocked = 1;
	private static int gameOverState;
	private static int thisLevelPerformance;
	private static int thisLevelTimeRemaining;
	private static int thisLevelStars;

	public static bool GetIsSound()
	{
		return isSound;
	}

	public static float GetSoundVolume()
	{
		return soundVolume;
	}

	public static int GetGameLevel()
	{
		return gameLevel;
	}

	public static int GetGameLevelsUnlocked()
	{
		return gameLevelsUnlocked;
	}

	public static int GetGameOverState()
	{
		return gameOverState;
	}

	public static int GetThisLevelPerformance()
	{
		return thisLevelPerformance;
	}

	public static int GetThisLevelTimeRemaining()
	{
		return thisLevelTimeRemaining;
	}

	public static int GetThisLevelStars()
	{
		return thisLevelStars;
	}

	// 1 turns sound on and 0 turns it off, as MainMenu sends it.
	public virtual void SetIsSound(int sound)
	{
		isSound = sound == 1;
	}

	public virtual void SetGameOverState(int state)
	{
		gameOverState = state;
	}

	public virtual void SetThisLevelPerformance(int performance)
	{
		thisLevelPerformance = performance;
	}

	public virtual void SetThisLevelTimeRemaining(int timeRemaining)
	{
		thisLevelTimeRemaining = timeRemaining;
	}

	public virtual void SetThisLevelStars(int stars)
	{
		thisLevelStars = stars;
	}

	public virtual void SetGameLevelsUnlocked(int levelsUnlocked)
	{
		gameLevelsUnlocked = levelsUnlocked;
	}

	public virtual void SetGameLevel(int level)
	{
		gameLevel = level;
	}
}
