/*
 * Draws the pause button and pause menu once startGame is set. Pressing pause sets paused and
 * disables car controls; while paused, each OnGUI pass shows one interstitial ad, holds timeScale
 * at 0 and draws resume, replay and menu buttons whose flags are handled in the same pass. Resume
 * restores time and controls, while replay and menu also reset the package bar and load another
 * scene.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseController_Script : MonoBehaviour
{
	public GUISkin mainSkin;
	
	public bool paused;
	public bool resumed;
	public bool restarted;
	public bool called_mainMenu;
	
	public Texture bgPause;	
	
	private bool Adbool;
	
	private int iAdSpace;

    public PauseController_Script()
    {
		// Extra vertical offset in pixels for the pause button, added below a fifth of the screen
		// height.
		iAdSpace = 30;
    }

	public virtual void Start()
	{
		Adbool = true;
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = mainSkin;
		
		GUI.skin.GetStyle("HeadingTextFont").fontSize = Screen.width / 16;
		GUI.skin.GetStyle("NormalTextFont").fontSize = Screen.width / 24;
		GUI.skin.label.fontSize = GUI.skin.GetStyle("NormalTextFont").fontSize;
		GUI.skin.button.fontSize = Screen.width / 35;
		
		if (GameStart_Script.startGame)
		{
			if (this.paused)
			{
				// The ad shows once per pause. Adbool is re-armed only on resume.
				if(Adbool)
				{
					HZInterstitialAd.show(string.Empty);
					Adbool = false;
			    }
			
				Time.timeScale = 0;
				
				GUI.DrawTexture(new Rect(Screen.width / 6,  Screen.height / 6, Screen.width / 1.5f, Screen.height / 1.5f), bgPause, ScaleMode.StretchToFill, true, 10.0F);
				
				if (GUI.Button(new Rect((Screen.width / 3.1f),(Screen.height / 3.1f),(Screen.width / 3),(Screen.height / 7)),"", GUI.skin.GetStyle("btnResume")))
				{
					this.resumed = true;
				}
				
				if (GUI.Button(new Rect((Screen.width / 3.1f),(Screen.height / 2.1f),(Screen.width / 3),(Screen.height / 7)),"", GUI.skin.GetStyle("btnReplay")))
				{
					this.restarted = true;
				}
				
				if (GUI.Button(new Rect((Screen.width / 3.1f),(Screen.height / 1.55f),(Screen.width / 3),(Screen.height / 7)),"", GUI.skin.GetStyle("btnMenu")))
				{
					this.called_mainMenu = true;
				}

				if (this.resumed)
				{
					Time.timeScale = 1;
					PlayerCar_Script.disableControls = false;
					
					this.resumed = false;
					Adbool = true;
					this.paused = false;
				}
				
				if (this.restarted)
				{
					// timeScale is reset before loading because it is global and would keep the
					// next scene frozen.
					Time.timeScale = 1;
					PlayerCar_Script.disableControls = false;					
					
					Application.LoadLevel("GamePlayScene");
					this.restarted = false;
					this.paused = false;
					PlayerCar_Script.packageBarWidth = 500;
				}
				
				if (this.called_mainMenu)
				{
					Time.timeScale = 1;
					PlayerCar_Script.disableControls = false;					
					
					Application.LoadLevel("Mainmenu");
					this.called_mainMenu = false;
					this.paused = false;
					PlayerCar_Script.packageBarWidth = 500;
				}
			}
			else
			{
				// The pause button is hidden whenever controls are disabled.
				if (!PlayerCar_Script.disableControls)
				{
					// Width and height both derive from screen width, keeping it near square: at
					// 1920 px it is 200 by about 209, starting about 237 px from the right edge.
					if (GUI.Button(new Rect(Screen.width - Screen.width / 8.1f, Screen.height / 5 + iAdSpace, Screen.width / 9.6f, Screen.width / 9.2f),"", GUI.skin.GetStyle("btnPause")))
					{
						this.paused = true;
						PlayerCar_Script.disableControls = true;						
					}
				}
			}
		}
	}
}
