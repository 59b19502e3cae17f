/*
 * Runs the main menu, which draws a full-screen background, a play button that opens level
 * selection, a button that opens an external store page, and a sound toggle. Start loads the saved
 * sound setting and, one frame later, switches the background music. OnGUI compares the toggle
 * with that cached setting and passes each change on to SettingsGame, the music manager and the
 * sound manager.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu : MonoBehaviour
{
	public GUISkin mainSkin;
	public Texture bgTexture;
	public Font textFont;
	public GUIStyle exitButtonStyle;
	/// <summary>
	/// Unlike settingsGame, the two managers are not looked up at runtime and must be assigned in
	/// the Inspector.
	/// </summary>
	public ManagerSound mySoundManager;
	public ManagerMusic myMusicManager;
	private SettingsGame settingsGame;
	private bool soundValue;
	
	/// <summary>
	/// True until Start replaces it with the saved setting.
	/// </summary>
	public MainMenu()
	{
		soundValue = true;
	}
	
	public virtual System.Collections.IEnumerator Start()
	{
		settingsGame = (SettingsGame)UnityEngine.Object.FindObjectOfType(typeof(SettingsGame));
		soundValue = SettingsGame.GetIsSound();
		// Resumes on the next frame, after the Start methods of the scene's objects have run, and
		// only then sends ChangeBgMusic.
		yield return null;
		myMusicManager.SendMessage("ChangeBgMusic", 1);
	}

	public virtual void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = mainSkin;
		GUI.skin.GetStyle("HeadingTextFont").fontSize = Screen.width / 16;
		GUI.skin.GetStyle("NormalTextFont").fontSize = Screen.width / 24;
		// Labels use the same size as the normal text style. For example, at 960 pixels wide both
		// are 40.
		GUI.skin.label.fontSize = GUI.skin.GetStyle("NormalTextFont").fontSize;
		GUI.skin.button.fontSize = Screen.width / 35;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgTexture, ScaleMode.StretchToFill, true, 10);
		if (GUI.Button(new Rect(Screen.width / 14, Screen.height / 1.65f, Screen.width / 5, Screen.height / 7.5f), string.Empty, GUI.skin.GetStyle("btnPlayGame")))
		{
			Application.LoadLevel("SelectLevel");
			mySoundManager.SendMessage("BtnClickSoundPlay");
		}
		if (GUI.Button(new Rect(Screen.width / 15, Screen.height / 1.2f, Screen.width / 5, Screen.height / 12), string.Empty, GUI.skin.GetStyle("btnMoreGames")))
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			mySoundManager.SendMessage("BtnClickSoundPlay");
		}
		bool sndBool = GUI.Toggle(new Rect(Screen.width / 3.65f, Screen.height / 1.22f, Screen.width / 9, Screen.width / 15), soundValue, string.Empty);
		// A difference from soundValue means this event's click flipped the toggle. Storing the
		// new value at the end ensures each flip sends its messages once.
		if (sndBool != soundValue)
		{
			// This branch means sound was just turned on. SetIsSound takes 1 for on and 0 for off.
			if (sndBool)
			{
				print("Sound: " + !soundValue);
				settingsGame.SendMessage("SetIsSound", 1);
				print("MM_Sound Enabled: " + SettingsGame.GetIsSound());
				myMusicManager.SendMessage("PlayBgMusic");
				mySoundManager.SendMessage("BtnClickSoundPlay");
			}
			else
			{
				print("Sound: " + !soundValue);
				settingsGame.SendMessage("SetIsSound", 0);
				print("MM_Sound Disabled: " + SettingsGame.GetIsSound());
				myMusicManager.SendMessage("StopBgMusic");
				mySoundManager.SendMessage("BtnClickSoundPlay");
			}
			soundValue = sndBool;
		}
	}
}
