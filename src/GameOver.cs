/*
 * Shows the end-of-level screen and lets the player go back to the main menu, replay the level, or
 * go on to the next one. Start looks up the music, sound and settings objects, switches the
 * background music, and unlocks the next level when the stored end state is 3. OnGUI reads the end
 * state, score, remaining time and star count from SettingsGame's static getters on every GUI
 * event and draws them. Player choices are sent back with SendMessage on the settings object
 * before a new scene is loaded.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOver : MonoBehaviour
{
	public GUISkin mainSkin;
	public Font textFont;
	/// <summary>
	/// These three are looked up by type in Start, so each must exist in the scene.
	/// FindObjectOfType returns null when none is found, and the SendMessage calls made through
	/// these fields would then throw.
	/// </summary>
	private ManagerSound mySoundManager;
	private ManagerMusic myMusicManager;
	private SettingsGame settingsGame;
	/// <summary>
	/// Rebuilt from the remaining time on every OnGUI call, so it keeps nothing from one call to
	/// the next.
	/// </summary>
	private String timeLimitText;

	public virtual void Start()
	{
		myMusicManager = (ManagerMusic)UnityEngine.Object.FindObjectOfType(typeof(ManagerMusic));
		mySoundManager = (ManagerSound)UnityEngine.Object.FindObjectOfType(typeof(ManagerSound));
		settingsGame = (SettingsGame)UnityEngine.Object.FindObjectOfType(typeof(SettingsGame));
		// SendMessage calls ChangeBgMusic by name on the music object's GameObject and passes 1.
		// The main menu sends the same value.
		myMusicManager.SendMessage("ChangeBgMusic", 1);
		print("GameOver - TimeRemaining: " + SettingsGame.GetThisLevelTimeRemaining());
		// Unlocks only after a completed level, only when the next level is not yet unlocked, and
		// only below level 30. For example, finishing level 5 with 5 levels unlocked gives 5 < 6
		// and 5 < 30, so the count becomes 6. Replaying level 5 with 8 unlocked changes nothing.
		if (SettingsGame.GetGameOverState() == 3 && SettingsGame.GetGameLevelsUnlocked() < SettingsGame.GetGameLevel() + 1 && SettingsGame.GetGameLevel() < 30)
		{
			settingsGame.SendMessage("SetGameLevelsUnlocked", SettingsGame.GetGameLevel() + 1);
			// Reads the count again after the SendMessage, which runs synchronously, rather than
			// reusing GetGameLevel() + 1.
			ReadWriteFile.NewlyUnlockedLineNumber(SettingsGame.GetGameLevelsUnlocked());
		}
		// Drops assets that nothing references any more, then forces a managed garbage collection.
		// This frees memory left over from the previous scene.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public virtual void OnGUI()
	{
		// On Android the hardware back key arrives as KeyCode.Escape, and it leads to the main
		// menu.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				Application.LoadLevel("Mainmenu");
			}
		}
		GUI.skin = mainSkin;
		// Text sizes follow screen width. At 1200 pixels wide the heading is 100, normal text and
		// labels are 40, and buttons are 34, because integer division drops the fraction.
		GUI.skin.GetStyle("HeadingTextFont").fontSize = Screen.width / 12;
		GUI.skin.GetStyle("NormalTextFont").fontSize = Screen.width / 30;
		GUI.skin.GetStyle("NormalTextFont").font = textFont;
		GUI.skin.label.fontSize = Screen.width / 30;
		GUI.skin.label.font = textFont;
		GUI.skin.button.fontSize = Screen.width / 35;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		// Only states 1, 2 and 3 have a heading; any other value draws none. The x offsets differ
		// so each of the three strings sits roughly centred.
		if (SettingsGame.GetGameOverState() == 1)
		{
			GUI.Label(new Rect(Screen.width - (Screen.width / 1.4f), Screen.height / 4.2f, Screen.width / 1.4f, Screen.height / 4), "Packages Dropped", GUI.skin.GetStyle("NormalTextFont"));
		}
		else if (SettingsGame.GetGameOverState() == 2)
		{
			GUI.Label(new Rect(Screen.width - (Screen.width / 1.93f), Screen.height / 4.2f, Screen.width / 1.6f, Screen.height / 4), "Time Over", GUI.skin.GetStyle("NormalTextFont"));
		}
		else if (SettingsGame.GetGameOverState() == 3)
		{
			GUI.Label(new Rect(Screen.width - (Screen.width / 1.88f), Screen.height / 4.2f, Screen.width / 1.6f, Screen.height / 4), "Completed", GUI.skin.GetStyle("NormalTextFont"));
		}
		int thisPerformance = SettingsGame.GetThisLevelPerformance();
		GUI.Label(new Rect(Screen.width / 5.95f, Screen.height / 3.7f, Screen.width / 3.8f, Screen.height / 2), thisPerformance + " / 100", GUI.skin.GetStyle("NormalTextFont"));
		int timeRemaining = SettingsGame.GetThisLevelTimeRemaining();
		// Splits whole seconds into minutes and seconds. For example, 125 gives 2 and 5, shown as
		// "02:05" followed by the third field.
		int mins = timeRemaining / 60;
		int secs = timeRemaining % 60;
		int msecs = (timeRemaining * 100) % 100;
		timeLimitText = string.Format("{0:00}:{1:00}:{2:00}", mins, secs, msecs);
		GUI.Label(new Rect(Screen.width - (Screen.width / 3.15f), Screen.height / 3.7f, Screen.width / 3.8f, Screen.height / 2), timeLimitText, GUI.skin.GetStyle("NormalTextFont"));
		// The stars are redrawn on every GUI event from the stored count, not from any state kept
		// here.
		this.StarsOnThisPerformance(SettingsGame.GetThisLevelStars());
		if (GUI.Button(new Rect(5, Screen.height / 1.22f, Screen.width / 5.5f, Screen.height / 10.5f), string.Empty, GUI.skin.GetStyle("btnMenu")))
		{
			mySoundManager.SendMessage("BtnClickSoundPlay");
			Application.LoadLevel("Mainmenu");
		}
		// Sets the end state back to 0 before reloading the gameplay scene, so the level number is
		// left unchanged.
		if (GUI.Button(new Rect(Screen.width / 2.45f, Screen.height / 1.25f, Screen.width / 5.5f, Screen.height / 8.8f), string.Empty, GUI.skin.GetStyle("btnReplay")))
		{
			mySoundManager.SendMessage("BtnClickSoundPlay");
			settingsGame.SendMessage("SetGameOverState", 0);
			Application.LoadLevel("GamePlayScene");
		}
		// Next appears only after a completed level. It clears the end state, adds one to the
		// level, and then loads the gameplay scene.
		if (SettingsGame.GetGameOverState() == 3)
		{
			if (GUI.Button(new Rect(Screen.width - (Screen.width / 5.4f), Screen.height / 1.25f, Screen.width / 5.5f, Screen.height / 9.5f), string.Empty, GUI.skin.GetStyle("btnNext")))
			{
				mySoundManager.SendMessage("BtnClickSoundPlay");
				settingsGame.SendMessage("SetGameOverState", 0);
				settingsGame.SendMessage("SetGameLevel", SettingsGame.GetGameLevel() + 1);
				Application.LoadLevel("GamePlayScene");
			}
		}
	}

	/// <summary>
	/// Draws a row of three star toggles where the first `stars` are filled. The return values are
	/// ignored, so clicking a star changes nothing. At 1280 pixels wide the middle star's left edge
	/// is at 1280/2.25 ≈ 569, and its neighbours are about 135 to either side. Each star is 128
	/// pixels square.
	/// </summary>
	public virtual void StarsOnThisPerformance(int stars)
	{
		if (stars == 3)
		{
			// Screens taller than 868 pixels put the row at height/1.55 instead of height/1.6. For
			// example, at 900 high it sits at about 581, and at 720 high at 450.
			if (Screen.height > 868)
			{
				GUI.Toggle(new Rect((Screen.width / 2.25f) - (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect((Screen.width / 2.25f) + (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
			}
			else
			{
				GUI.Toggle(new Rect((Screen.width / 2.25f) - (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect((Screen.width / 2.25f) + (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
			}
		}
		else if (stars == 2)
		{
			if (Screen.height > 868)
			{
				GUI.Toggle(new Rect((Screen.width / 2.25f) - (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect((Screen.width / 2.25f) + (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
			}
			else
			{
				GUI.Toggle(new Rect((Screen.width / 2.25f) - (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect((Screen.width / 2.25f) + (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
			}
		}
		else if (stars == 1)
		{
			if (Screen.height > 868)
			{
				GUI.Toggle(new Rect((Screen.width / 2.25f) - (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect((Screen.width / 2.25f) + (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
			}
			else
			{
				GUI.Toggle(new Rect((Screen.width / 2.25f) - (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect((Screen.width / 2.25f) + (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
			}
		}
		else if (stars == 0)
		{
			if (Screen.height > 868)
			{
				GUI.Toggle(new Rect((Screen.width / 2.25f) - (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect((Screen.width / 2.25f) + (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
			}
			else
			{
				GUI.Toggle(new Rect((Screen.width / 2.25f) - (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				GUI.Toggle(new Rect((Screen.width / 2.25f) + (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width / 10, Screen.width / 10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
			}
		}
		else
		{
			// Star counts outside 0 to 3 draw no stars and only write this log line.
			print("----- GameOver - should not run -----");
		}
	}
}
