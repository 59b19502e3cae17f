/*
 * Prepares a play session: Start resets the static car and finish state and the results held by
 * SettingsGame, and switches the background music; OnGUI then shows an instructions panel until
 * the start button sets startGame, which PauseController_Script waits on.
 */
using System;
using UnityEngine;

[Serializable]
public class GameStart_Script : MonoBehaviour
{
	public GUISkin mainSkin;
	public Texture bgInstructions;
	
	public Font textFont;
	
	private ManagerMusic myMusicManager;
	private SettingsGame settingsGame;
	[NonSerialized]        
    public static bool startGame;
	
	public virtual void Start()
	{
		// 500 is the full bar and 25 the full hurdle share that GameFinish_Script scores against.
		PlayerCar_Script.packageBarWidth = 500;
		PlayerCar_Script.countHurdleCollision = 25;
		
		PlayerCar_Script.disableControls = false;
		
		GameFinish_Script.gameFinished = false;
		
		// Undoes the zero timeScale left by GameFinish_Script or a pause.
		Time.timeScale = 1;
		
		myMusicManager = (ManagerMusic)UnityEngine.Object.FindObjectOfType(typeof(ManagerMusic));
		myMusicManager.SendMessage("ChangeBgMusic", 2);
		
		settingsGame = (SettingsGame)UnityEngine.Object.FindObjectOfType(typeof(SettingsGame));
		settingsGame.SendMessage("SetGameOverState", 0);
		settingsGame.SendMessage("SetThisLevelPerformance", 0);
		settingsGame.SendMessage("SetThisLevelTimeRemaining", 0);
		settingsGame.SendMessage("SetThisLevelStars", 0);
		
		startGame = false;
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = mainSkin;
		GUI.skin.GetStyle("NormalTextFont").font = textFont;
		
		// Sizes follow screen width, e.g. 1920 px gives 64 for labels and 54 for buttons.
		GUI.skin.label.fontSize = Screen.width / 30;
		GUI.skin.button.fontSize = Screen.width / 35;
		
		if (!startGame)
		{
			GUI.DrawTexture(new Rect(Screen.width / 6,  Screen.height / 6, Screen.width / 1.5f, Screen.height / 1.5f), bgInstructions, ScaleMode.StretchToFill, true, 10.0F);
			
			GUI.Label(new Rect(Screen.width / 4.8f,  Screen.height / 4, Screen.width / 1.7f, Screen.height / 2.2f), "DELIVER 50% PACKAGE IN TIME AT THE REQUIRED PLACE", GUI.skin.GetStyle("NormalTextFont"));
			
			if (GUI.Button(new Rect((Screen.width / 3.1f),(Screen.height / 1.62f),(Screen.width / 2.8f),(Screen.height / 6)),"",GUI.skin.GetStyle("btnStart")))
			{
				startGame = true;
			}
		}
	}
}
