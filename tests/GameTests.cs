/*
 * Each test drives the game only through Program.Command and Tap, then checks three things: the
 * console lines captured since the last Clear, what the last frame drew in Player.drawn, and the
 * SettingsGame getters or the progress file. The constructor restores every mutable static, points
 * the progress folder at a new temporary directory, captures the console and starts at the main
 * menu, in that order. Tap finds a drawn item by name and clicks the centre of its rectangle.
 * Dispose removes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Plays the game through the example's scenes and commands, as a user would. The game keeps
// static state, so each test starts from fresh statics, a fresh progress folder and the main menu.
public class GameTests : IDisposable
{
	/// <summary>
	/// Because each test gets its own empty folder, LevelsData.txt starts absent, which
	/// ReadWriteFile reads as 0 stars.
	/// </summary>
	private readonly string dataPath = Directory.CreateTempSubdirectory().FullName;
	private readonly StringWriter output = new StringWriter();

	// Every static of the game and the engine as it was at first, read before any test ran.
	private static readonly List<KeyValuePair<FieldInfo, object>> statics = typeof(SettingsGame).Assembly.GetTypes().Concat(typeof(Player).Assembly.GetTypes())
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

	/// <summary>
	/// Player.scenes comes back as an empty dictionary here, and Program.Start fills it again
	/// before loading the menu.
	/// </summary>
	public GameTests()
	{
		// Values are put back as they were; lists and dictionaries are made anew.
		foreach (KeyValuePair<FieldInfo, object> field in statics)
			field.Key.SetValue(null, field.Value == null || field.Value is string || field.Key.FieldType.IsValueType ? field.Value : Activator.CreateInstance(field.Key.FieldType));
		Application.persistentDataPath = dataPath;
		// The console is redirected before Start, so the lines logged in the menu's first three
		// frames, such as the menu music starting, are there for the first asserts.
		Console.SetOut(output);
		Program.Start();
	}

	public void Dispose()
	{
		Directory.Delete(dataPath, true);
	}

	private string[] Printed()
	{
		// Splitting leaves an empty last element after the final line break, which the counted
		// non-empty lines never match.
		return output.ToString().Split(Environment.NewLine);
	}

	private int Count(string line)
	{
		// This matches whole lines only. Engine log lines print unindented and drawn items print
		// behind two spaces and "draws", so the log lines passed here never match a drawn line.
		return Printed().Count(l => l == line);
	}

	private void Clear()
	{
		// The same writer is kept and emptied, so later Printed and Count calls see only lines
		// from later commands.
		output.GetStringBuilder().Clear();
	}

	private static GUI.Drawn Drawn(string name)
	{
		// Player.Frame replaces the list each frame, so only the last frame's items are searched.
		// Buttons and toggles without text go by their style name. The result is null when nothing
		// by that name was drawn.
		return Player.drawn.Find(d => d.name == name);
	}

	/// <summary>
	/// For Rect (10, 20, 100, 40) this sends click 60 40. Player.Frame drops the tap after the
	/// first of the three frames, and GUI gives it to the first Button or Toggle drawn that frame
	/// whose rect holds the point. This throws if nothing by that name was drawn.
	/// </summary>
	private static void Tap(string name)
	{
		Rect rect = Drawn(name).rect;
		Program.Command("click " + (rect.x + rect.width / 2) + " " + (rect.y + rect.height / 2));
	}

	/// <summary>
	/// The value goes into SettingsGame's statics, so it still holds after the next scene load.
	/// </summary>
	private static void Send(string message, int value)
	{
		((Component)UnityEngine.Object.FindObjectOfType(typeof(SettingsGame))).SendMessage(message, value);
	}

	private string[] ProgressFile()
	{
		// The file is read directly instead of through ReadWriteFile, which pads missing lines
		// with 0, so the test sees exactly what was written; this throws if the file was never
		// written.
		return File.ReadAllLines(Path.Combine(dataPath, "LevelsData.txt"));
	}

	// A round of level 1 ending with time stopped at 0, so its performance is the package's share
	// plus the hurdle share.
	private void FinishWith(float package, int hurdles)
	{
		Clear();
		Program.Command("load GamePlayScene");
		Tap("btnStart");
		PlayerCar_Script.packageBarWidth = package;
		PlayerCar_Script.countHurdleCollision = hurdles;
		// With timeScale 0, deltaTime is 0, so the timer stays at exactly 0 through the finish
		// frames and the time share adds nothing.
		Time.timeScale = 0;
		Timer_Script.timeLimit = 0;
		// The finish frames run, and in them the scene changes to GameOverScene.
		Program.Command("finish");
	}

	[Fact]
	public void MainMenuPlaysMenuMusicAndPlayLoadsSelectLevel()
	{
		Assert.Equal(1, Count("ManagerMusic plays bgMenuMusic"));
		Assert.NotNull(Drawn("bgMainMenu"));
		Assert.NotNull(Drawn("btnMoreGames"));
		// The toggle is on because the restored statics start with sound on.
		Assert.True(Drawn("toggle").on);
		Clear();
		Tap("btnPlayGame");
		Assert.Equal(1, Count("ManagerSound plays once btnClick"));
		Assert.Equal(1, Count("Scene loaded: SelectLevel"));
	}

	[Fact]
	public void MainMenuMoreGamesOpensTheStoreAndBackKeyQuits()
	{
		Tap("btnMoreGames");
		Assert.Contains(Printed(), l => l.StartsWith("URL opened: https://play.google.com/store/apps/developer"));
		Assert.False(Player.quit);
		Program.Command("key escape");
		// The Escape key is delivered for one frame only; Application.Quit sets Player.quit, which
		// ends Main's loop.
		Assert.True(Player.quit);
	}

	[Fact]
	public void SoundToggleStopsAndPlaysMusicAndClicksOnlyWithSoundOn()
	{
		Clear();
		Tap("toggle");
		Assert.False(SettingsGame.GetIsSound());
		Assert.Equal(1, Count("ManagerMusic stops"));
		Program.Command("load GamePlayScene");
		// Reloading the menu must not restart its music or click sounds while sound is off, on the
		// kept music and sound objects.
		Program.Command("load Mainmenu");
		Assert.Equal(0, Count("ManagerSound plays once btnClick"));
		Assert.DoesNotContain(Printed(), l => l.StartsWith("ManagerMusic plays"));
		Assert.False(Drawn("toggle").on);
		Tap("toggle");
		Assert.True(SettingsGame.GetIsSound());
		Assert.Equal(1, Count("ManagerMusic plays bgMenuMusic"));
		// Both the restarted menu music and this tap's click are expected, so sound counts as on
		// by the time the click sound plays.
		Assert.Equal(1, Count("ManagerSound plays once btnClick"));
	}

	[Fact]
	public void SoundAndMusicCopiesBroughtAgainRemoveThemselves()
	{
		GameObject sound = GameObject.FindWithTag("GameSound");
		GameObject music = GameObject.FindWithTag("GameMusic");
		Program.Command("load GamePlayScene");
		Program.Command("load Mainmenu");
		// Only the first objects remain, because each new tagged copy finds two objects in Awake
		// and removes itself, as ManagerMusic's Awake shows.
		Assert.Equal(new[] { sound }, GameObject.FindGameObjectsWithTag("GameSound"));
		Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("GameMusic"));
		Clear();
		Program.Command("wait 1");
		Tap("btnPlayGame");
		// The click comes from the kept sound object that Program handed the menu, since the
		// removed copy never ran Start.
		Assert.Equal(1, Count("ManagerSound plays once btnClick"));
	}

	[Fact]
	public void LevelStartResetsTheRoundAndStartShowsThePauseButton()
	{
		// Every value is changed first, so the asserts after the load show that the gameplay scene
		// resets each one.
		PlayerCar_Script.packageBarWidth = 10;
		PlayerCar_Script.countHurdleCollision = 3;
		PlayerCar_Script.disableControls = true;
		GameFinish_Script.gameFinished = true;
		Time.timeScale = 0;
		Send("SetGameOverState", 2);
		Send("SetThisLevelPerformance", 60);
		Send("SetThisLevelTimeRemaining", 40);
		Send("SetThisLevelStars", 2);
		Program.Command("load GamePlayScene");
		Assert.Equal(500, PlayerCar_Script.packageBarWidth);
		Assert.Equal(25, PlayerCar_Script.countHurdleCollision);
		Assert.False(PlayerCar_Script.disableControls || GameFinish_Script.gameFinished);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, SettingsGame.GetGameOverState() + SettingsGame.GetThisLevelPerformance() + SettingsGame.GetThisLevelTimeRemaining() + SettingsGame.GetThisLevelStars());
		Assert.Equal(1, Count("ManagerMusic plays bgGameMusic"));
		Assert.NotNull(Drawn("DELIVER 50% PACKAGE IN TIME AT THE REQUIRED PLACE"));
		Assert.Null(Drawn("btnPause"));
		Tap("btnStart");
		Assert.Null(Drawn("btnStart"));
		Assert.NotNull(Drawn("btnPause"));
	}

	/// <summary>
	/// Level 2 gives 300 - 2 * 3.5 = 293, and level 30, whose remainder 0 counts as 30, gives 300 -
	/// 105 = 195.
	/// </summary>
	[Theory]
	[InlineData(2, 293)]
	[InlineData(30, 195)]
	public void TimerCountsDownFromTheLevelTimeAndStandsWhileTimeIsStopped(int level, float levelTime)
	{
		Send("SetGameLevel", level);
		Program.Command("load GamePlayScene");
		// Two of the load's three frames ran in the new scene.
		Assert.Equal(levelTime - 2 * Program.FrameTime, Timer_Script.timeLimit, 0.001f);
		Program.Command("wait 1");
		// wait 1 is 1 / 0.02 = 50 frames, so 52 frames have now run in the scene; the wider
		// tolerance allows for float error summed over them.
		Assert.Equal(levelTime - 52 * Program.FrameTime, Timer_Script.timeLimit, 0.01f);
		Time.timeScale = 0;
		float stopped = Timer_Script.timeLimit;
		Program.Command("wait 1");
		// Equality is exact because each paused frame subtracts a deltaTime of exactly 0.
		Assert.Equal(stopped, Timer_Script.timeLimit);
	}

	[Fact]
	public void PauseStopsTimeAndShowsOneInterstitialPerPauseAndResumeRunsTime()
	{
		Program.Command("load GamePlayScene");
		Tap("btnStart");
		Tap("btnPause");
		Assert.True(PlayerCar_Script.disableControls);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Drawn("bgPause"));
		Program.Command("wait 1");
		// Fifty paused frames still show a single interstitial; the second pause shows another.
		Assert.Equal(1, Count("HeyZap interstitial shown"));
		Tap("btnResume");
		Assert.False(PlayerCar_Script.disableControls);
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Drawn("btnPause"));
		Tap("btnPause");
		Assert.Equal(2, Count("HeyZap interstitial shown"));
	}

	[Theory]
	[InlineData("btnReplay", "GamePlayScene")]
	[InlineData("btnMenu", "Mainmenu")]
	public void PauseReplayAndMenuLoadTheirScenesWithTimeRunning(string button, string scene)
	{
		Program.Command("load GamePlayScene");
		Tap("btnStart");
		Tap("btnPause");
		Clear();
		Tap(button);
		Assert.Equal(1, Count("Scene loaded: " + scene));
		// Time is static, so a timeScale left at 0 would carry into the loaded scene.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FinishStoresTheCompletedRoundAndItsStars()
	{
		Program.Command("load GamePlayScene");
		Tap("btnStart");
		Program.Command("wait 10");
		Program.Command("finish");
		float timeLeft = Timer_Script.timeLimit;
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(3, SettingsGame.GetGameOverState());
		// Time used is what gets stored: level 1's time is (int)(300 - 3.5) = 296, minus the time
		// left.
		Assert.Equal((int)(296 - timeLeft), SettingsGame.GetThisLevelTimeRemaining());
		// The full package gives 50, the time left gives its share of 25 and the untouched hurdle
		// share gives 25. With about 10 s used, that is close to 50 + 24 + 25 = 99, which earns 3
		// stars.
		Assert.Equal((int)(50 + timeLeft / 296 * 25 + 25), SettingsGame.GetThisLevelPerformance());
		Assert.Equal(3, SettingsGame.GetThisLevelStars());
		Assert.Equal("3", ProgressFile()[0]);
		Assert.Equal(1, Count("Scene loaded: GameOverScene"));
	}

	/// <summary>
	/// A bar of 249 is under half, which gives state 1. Waiting 300 s passes level 1's 296 s, which
	/// gives state 2.
	/// </summary>
	[Theory]
	[InlineData(249, 0, 1)]
	[InlineData(500, 300, 2)]
	public void FinishWithPackageDroppedOrTimeOverGivesNoStars(float package, int wait, int state)
	{
		Program.Command("load GamePlayScene");
		Tap("btnStart");
		PlayerCar_Script.packageBarWidth = package;
		Program.Command("wait " + wait);
		Program.Command("finish");
		Assert.Equal(state, SettingsGame.GetGameOverState());
		Assert.Equal(0, SettingsGame.GetThisLevelStars());
		// An absent file also reads as 0 here.
		Assert.Equal(0, ReadWriteFile.GetTextOfLineNumber(1));
	}

	/// <summary>
	/// The expected stars fit a package share of one tenth of the bar width. So 500 with 25 is 75
	/// and earns 3 stars, 50 + 24 and 50 + 0 earn 2, 490 gives 49 and earns 1, and 250 gives 25 or,
	/// with hurdles at -1, 24 and no stars.
	/// </summary>
	[Theory]
	[InlineData(500, 25, 3)]
	[InlineData(500, 24, 2)]
	[InlineData(500, 0, 2)]
	[InlineData(490, 0, 1)]
	[InlineData(250, 0, 1)]
	[InlineData(250, -1, 0)]
	public void FinishGivesStarsAt75And50And25(float package, int hurdles, int stars)
	{
		FinishWith(package, hurdles);
		Assert.Equal(stars, SettingsGame.GetThisLevelStars());
		Assert.Equal(stars, ReadWriteFile.GetTextOfLineNumber(1));
	}

	[Fact]
	public void SavedStarsAreRaisedAndNeverLowered()
	{
		ReadWriteFile.AddOneToLineNumber(1);
		FinishWith(500, 25);
		Assert.Equal(3, ReadWriteFile.GetTextOfLineNumber(1));
		FinishWith(250, 0);
		Assert.Equal(1, SettingsGame.GetThisLevelStars());
		Assert.Equal(3, ReadWriteFile.GetTextOfLineNumber(1));
	}

	[Fact]
	public void GameOverShowsTheCompletedLevelUnlocksTheNextAndNextPlaysIt()
	{
		FinishWith(500, 25);
		Assert.Equal(1, Count("ManagerMusic plays bgMenuMusic"));
		Assert.Equal(2, SettingsGame.GetGameLevelsUnlocked());
		// Unlocking level 2 pads the file with a "0" line for it.
		Assert.Equal(new[] { "3", "0" }, ProgressFile());
		Assert.NotNull(Drawn("Completed"));
		Assert.NotNull(Drawn("75 / 100"));
		// 296 s used shows as 4 minutes and 56 seconds.
		Assert.NotNull(Drawn("04:56:00"));
		Assert.Equal(new[] { true, true, true }, Player.drawn.FindAll(d => d.name == "btnStar").Select(d => d.on));
		Clear();
		Tap("btnNext");
		Assert.Equal(2, SettingsGame.GetGameLevel());
		Assert.Equal(0, SettingsGame.GetGameOverState());
		Assert.Equal(1, Count("Scene loaded: GamePlayScene"));
	}

	[Fact]
	public void GameOverReplayMenuAndBackKeyLeaveTheScreen()
	{
		FinishWith(249, 25);
		// A bar of 249 ends in state 1, shown with no stars lit.
		Assert.NotNull(Drawn("Packages Dropped"));
		Assert.Equal(new[] { false, false, false }, Player.drawn.FindAll(d => d.name == "btnStar").Select(d => d.on));
		Clear();
		Tap("btnReplay");
		Assert.Equal(0, SettingsGame.GetGameOverState());
		Assert.Equal(1, Count("Scene loaded: GamePlayScene"));
		FinishWith(249, 25);
		Tap("btnMenu");
		Assert.Equal(1, Count("Scene loaded: Mainmenu"));
		FinishWith(249, 25);
		Program.Command("key escape");
		// FinishWith clears the output, so each count covers only its own round.
		Assert.Equal(1, Count("Scene loaded: Mainmenu"));
	}

	/// <summary>
	/// State 2 is not a completion, so nothing unlocks and there is no Next. Level 30 is completed
	/// but unlocks nothing yet still shows Next. Level 2, with 5 already unlocked, changes nothing.
	/// </summary>
	[Theory]
	[InlineData(2, 1, 1, false)]
	[InlineData(3, 30, 30, true)]
	[InlineData(3, 2, 5, true)]
	public void GameOverUnlocksOnlyACompletedLevelBelow30WhoseNextIsLocked(int state, int level, int unlocked, bool next)
	{
		Send("SetGameOverState", state);
		Send("SetGameLevel", level);
		Send("SetGameLevelsUnlocked", unlocked);
		Program.Command("load GameOverScene");
		Assert.Equal(unlocked, SettingsGame.GetGameLevelsUnlocked());
		// With nothing unlocked, the progress file is never written.
		Assert.False(File.Exists(Path.Combine(dataPath, "LevelsData.txt")));
		Assert.Equal(next, Drawn("btnNext") != null);
	}

	[Fact]
	public void ProgressFileIsReadBackAfterItWasWritten()
	{
		Assert.Equal(0, ReadWriteFile.GetTextOfLineNumber(1));
		ReadWriteFile.AddOneToLineNumber(2);
		ReadWriteFile.AddOneToLineNumber(2);
		ReadWriteFile.NewlyUnlockedLineNumber(3);
		ReadWriteFile.NewlyUnlockedLineNumber(2);
		Assert.Equal(new[] { "0", "2", "0" }, ProgressFile());
		Assert.Equal(2, ReadWriteFile.GetTextOfLineNumber(2));
		Assert.Equal(0, ReadWriteFile.GetTextOfLineNumber(4));
	}

	[Fact]
	public void AdmobShowsTheMenuBannerAndTheGameOverInterstitialOnce()
	{
		Program.Command("wait 1");
		// The logged banner carries AdSize's 320x50 and the Top position; the menu sets no
		// interstitial.
		Assert.Equal(1, Count("Ad banner banner-unit-id (320x50, Top): shown"));
		Assert.Equal(0, Count("Ad interstitial interstitial-unit-id: shown"));
		AdmobAdds.Hide_Banner();
		Program.Command("load GameOverScene");
		Program.Command("wait 1");
		Assert.Equal(1, Count("Ad banner banner-unit-id (320x50, Top): hidden"));
		Assert.Equal(1, Count("Ad interstitial interstitial-unit-id: shown"));
		Clear();
		AdmobAdds.Hide_Interstitial();
		Program.Command("wait 1");
		Assert.Equal(1, Count("Ad interstitial interstitial-unit-id: destroyed"));
	}

	[Fact]
	public void LowMemoryWarningFreesAssetsInEveryScene()
	{
		Program.Command("load GamePlayScene");
		Clear();
		// The warning goes to the GameSound-tagged object, which is kept from the menu and still
		// present in the gameplay scene.
		Program.Command("memory");
		Assert.Equal(1, Count("Memory Manager RECEIVED LOW MEMORY WARNING!"));
		Assert.Equal(1, Count("Unused assets unloaded"));
	}
}
