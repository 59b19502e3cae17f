// The example: plays the part of the Unity player and of the scene files. It builds the scenes,
// runs frames, and passes taps, keys and the finish trigger to the scripts.
using System;
using System.Globalization;
using UnityEngine;

public class Program
{
	public const float FrameTime = 0.02f;

	// The game's scenes, with their objects and inspector fields. Art is a blank
	// placeholder with a name.
	public static void RegisterScenes()
	{
		Player.scenes["Mainmenu"] = delegate
		{
			// A copy kept from an earlier visit removes this scene's new one in Awake, so the menu
			// is handed the kept one.
			ManagerSound keptSound = (ManagerSound)UnityEngine.Object.FindObjectOfType(typeof(ManagerSound));
			ManagerMusic keptMusic = (ManagerMusic)UnityEngine.Object.FindObjectOfType(typeof(ManagerMusic));
			new GameObject("SettingsGame").AddComponent<SettingsGame>();
			GameObject sound = new GameObject("ManagerSound") { tag = "GameSound" };
			ManagerSound soundManager = sound.AddComponent<ManagerSound>();
			soundManager.btnClick = new AudioClip { name = "btnClick" };
			soundManager.btnGameStart = new AudioClip { name = "btnGameStart" };
			sound.AddComponent<MemoyManager>();
			ManagerMusic musicManager = new GameObject("ManagerMusic") { tag = "GameMusic" }.AddComponent<ManagerMusic>();
			musicManager.bgMenuMusic = new AudioClip { name = "bgMenuMusic" };
			musicManager.bgGameMusic = new AudioClip { name = "bgGameMusic" };
			MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
			menu.mainSkin = new GUISkin();
			menu.bgTexture = new Texture { name = "bgMainMenu" };
			menu.mySoundManager = keptSound ?? soundManager;
			menu.myMusicManager = keptMusic ?? musicManager;
			AddAds().MainMenu_Banner = true;
		};
		Player.scenes["SelectLevel"] = delegate { };
		Player.scenes["GamePlayScene"] = delegate
		{
			new GameObject("SettingsGame").AddComponent<SettingsGame>();
			GameStart_Script start = new GameObject("GameStart").AddComponent<GameStart_Script>();
			start.mainSkin = new GUISkin();
			start.bgInstructions = new Texture { name = "bgInstructions" };
			start.textFont = new Font { name = "textFont" };
			PauseController_Script pause = new GameObject("PauseController").AddComponent<PauseController_Script>();
			pause.mainSkin = new GUISkin();
			pause.bgPause = new Texture { name = "bgPause" };
			new GameObject("Timer") { tag = "Timer" }.AddComponent<Timer_Script>();
			new GameObject("Finish").AddComponent<GameFinish_Script>().mainSkin = new GUISkin();
		};
		Player.scenes["GameOverScene"] = delegate
		{
			new GameObject("SettingsGame").AddComponent<SettingsGame>();
			GameOver gameOver = new GameObject("GameOver").AddComponent<GameOver>();
			gameOver.mainSkin = new GUISkin();
			gameOver.textFont = new Font { name = "textFont" };
			AddAds().GameOver_Interstitial = true;
		};
	}

	private static AdmobAdds AddAds()
	{
		AdmobAdds ads = new GameObject("AdmobAdds").AddComponent<AdmobAdds>();
		ads.BannerID = "banner-unit-id";
		ads.InterstitialID = "interstitial-unit-id";
		return ads;
	}

	public static void Main()
	{
		Start();
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null && Command(line))
		{
		}
	}

	// Android at 1280x720, starting at the main menu.
	public static void Start()
	{
		RegisterScenes();
		Screen.width = 1280;
		Screen.height = 720;
		Application.platform = RuntimePlatform.Android;
		Player.LoadScene("Mainmenu");
		RunFrames(3);
	}

	// Plays one command (see README.md); false on quit.
	public static bool Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		if (words[0] == "quit") return false;
		try
		{
			int frames = 3;
			switch (words[0])
			{
				case "click": Player.tap = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
				case "key": Player.keyUp = Enum.Parse<KeyCode>(words[1], true); break;
				case "wait": frames = Math.Max(1, (int)(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime)); break;
				case "finish": ((Component)UnityEngine.Object.FindObjectOfType(typeof(GameFinish_Script))).SendMessage("OnTriggerEnter", new Collider { name = "PlayerCar" }); break;
				case "memory": GameObject.FindWithTag("GameSound").SendMessage("ReceivedMemoryWarning", "low memory"); break;
				case "load": Application.LoadLevel(words[1]); break;
				default: Console.WriteLine("commands: click X Y, key escape, wait SECONDS, finish, memory, load SCENE, quit"); return true;
			}
			RunFrames(frames);
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + e.Message);
		}
		return true;
	}

	// Runs the frames, then prints what the engine logged and what the last frame drew.
	private static void RunFrames(int frames)
	{
		for (int i = 0; i < frames; i++) Player.Frame(FrameTime);
		foreach (string logged in Player.log) Console.WriteLine(logged);
		Player.log.Clear();
		foreach (GUI.Drawn drawn in Player.drawn) Console.WriteLine("  draws " + drawn);
	}
}
