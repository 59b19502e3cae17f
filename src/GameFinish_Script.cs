/*
 * Ends a level: a trigger entry raises the static gameFinished flag, and the next Update freezes
 * time, removes the timer object, reports a game-over state to SettingsGame and loads the
 * game-over scene. On a win it also scores the run and records stars per level through
 * ReadWriteFile.
 */
using System;
using UnityEngine;

[Serializable]
public class GameFinish_Script : MonoBehaviour
{
	public GUISkin mainSkin;
	/// <summary>
	/// Static so it is shared with GameStart_Script, which clears it on each start.
	/// </summary>
	[NonSerialized]
	public static bool gameFinished;
	
	private SettingsGame settingsGame;
	private bool Adbool;

	public virtual void Start()
	{
		Adbool = true;
		settingsGame = (SettingsGame)UnityEngine.Object.FindObjectOfType(typeof(SettingsGame));
	}
	
	public virtual void Update()
	{
		if (gameFinished)
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("Timer"));
			Time.timeScale = 0;
			
			// State 1 when the bar fell below 250, half its starting 500; otherwise 3 while
			// Timer_Script.timeLimit is not negative, else 2. Only state 3 awards stars.
			if (PlayerCar_Script.packageBarWidth < 250)
			{
				settingsGame.SendMessage("SetGameOverState", 1);
			}
			else
			{
				if (Timer_Script.timeLimit >= 0)
				{
					settingsGame.SendMessage("SetGameOverState", 3);
					GiveStarsForThisLevel(SettingsGame.GetGameLevel());
				}
				else
				{
					settingsGame.SendMessage("SetGameOverState", 2);
				}
			}
			
			Application.LoadLevel("GameOverScene");
		}
	}
	
	public virtual void OnTriggerEnter(Collider collision)
	{
		gameFinished = true;
	}
	
	public virtual void GiveStarsForThisLevel(int level)
	{
		// Maps the level into 1..30, so level 30 gives 30 and level 31 gives 1; level 30 then
		// allows 300 - 105 = 195.
		int performanceLimit = level % 30 == 0 ? 30 : level % 30;
		int totalTime = (int)(300f - performanceLimit * 3.5f);
		int timeRemaining = (int)(totalTime - Timer_Script.timeLimit);
		
		print("GameFinish_Script - TotalTime: " + totalTime + "  Time: " + Timer_Script.timeLimit);
		
		settingsGame.SendMessage("SetThisLevelTimeRemaining", timeRemaining);
		
		// The bar is scaled against its full 500 to 50, the timer against totalTime to 25, and the
		// hurdle count, which starts at 25, is added as is.
		float performancePackage = PlayerCar_Script.packageBarWidth / 500 * 50;		
		float performanceTime = Timer_Script.timeLimit / totalTime * 25;
		
		print("Performance Package-50: " + performancePackage + "  Time-25: " + performanceTime + "  HurdleCount-25: " + PlayerCar_Script.countHurdleCollision);
		
		int performanceThisLevel = (int)(performancePackage + performanceTime + PlayerCar_Script.countHurdleCollision);
		
		settingsGame.SendMessage("SetThisLevelPerformance", performanceThisLevel);
		
		// Thresholds 75, 50 and 25 give 3, 2 and 1 stars; below 25 nothing is written to the file.
		if (performanceThisLevel >= 75)
		{
			settingsGame.SendMessage("SetThisLevelStars", 3);
			StarsOnThisPerformance(3, level);
		}
		else if (50 <= performanceThisLevel && performanceThisLevel < 75)
		{
			settingsGame.SendMessage("SetThisLevelStars", 2);
			StarsOnThisPerformance(2, level);
		}
		else if (25 <= performanceThisLevel && performanceThisLevel < 50)
		{
			settingsGame.SendMessage("SetThisLevelStars", 1);
			StarsOnThisPerformance(1, level);
		}
		else
		{
			settingsGame.SendMessage("SetThisLevelStars", 0);
		}
	}
	
	/// <summary>
	/// Raises the count on the level's line to the new stars by single increments and never lowers
	/// it; a stored 3 or more is left alone.
	/// </summary>
	public virtual void StarsOnThisPerformance(int stars, int level)
	{
		switch (stars)
		{
			case 3:
			    if (ReadWriteFile.GetTextOfLineNumber(level) == 0)
				{
					ReadWriteFile.AddOneToLineNumber(level);
					ReadWriteFile.AddOneToLineNumber(level);
					ReadWriteFile.AddOneToLineNumber(level);
				}else if (ReadWriteFile.GetTextOfLineNumber(level) == 1)
				{
					ReadWriteFile.AddOneToLineNumber(level);
					ReadWriteFile.AddOneToLineNumber(level);
				}else if (ReadWriteFile.GetTextOfLineNumber(level) == 2)
				{
					ReadWriteFile.AddOneToLineNumber(level);
				}
			break;
			case 2:
			    if (ReadWriteFile.GetTextOfLineNumber(level) == 0)
				{
					ReadWriteFile.AddOneToLineNumber(level);
					ReadWriteFile.AddOneToLineNumber(level);
				}else if (ReadWriteFile.GetTextOfLineNumber(level) == 1)
				{
					ReadWriteFile.AddOneToLineNumber(level);
				}else if (ReadWriteFile.GetTextOfLineNumber(level) == 2)
				{
				}
			break;
			case 1:
			    if (ReadWriteFile.GetTextOfLineNumber(level) == 0)
				{
					ReadWriteFile.AddOneToLineNumber(level);
				}else
				{
					if (ReadWriteFile.GetTextOfLineNumber(level) == 1)
					{
					}else if (ReadWriteFile.GetTextOfLineNumber(level) == 2)
					{
					}
				}
			break;
			default:
			print("----- GameFinish_Script - should not run -----");
			break;
		}
	}
}
