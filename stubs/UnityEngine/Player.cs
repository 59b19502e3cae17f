// Stands in for the Unity engine: the player's frame loop and scenes, time, input, screen and the
// application, as far as the game's scripts and the example that plays the host need them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum KeyCode { None, Escape }

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// The host's side: the scenes it can build, the frames it runs, the tap and key it delivers,
	/// the console lines the engine logged and what the last frame drew.
	/// </summary>
	public static class Player
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<string> log = new List<string>();
		public static List<GUI.Drawn> drawn = new List<GUI.Drawn>();
		public static Vector2? tap;
		public static KeyCode keyUp;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static string sceneToLoad;

		// Every object not kept by DontDestroyOnLoad goes, then the scene's objects are made with
		// their fields set, and Awake runs on each that is still there.
		public static void LoadScene(string scene)
		{
			sceneToLoad = null;
			objects.RemoveAll(o => !o.kept);
			int first = objects.Count;
			scenes[scene]();
			foreach (GameObject gameObject in objects.GetRange(first, objects.Count - first))
				foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>())
					if (objects.Contains(gameObject)) script.Call("Awake", null);
			log.Add("Scene loaded: " + scene);
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			drawn = new List<GUI.Drawn>();
			// Coroutines started in an earlier frame resume first, so one started by this frame's
			// Start waits for the next frame.
			foreach (MonoBehaviour script in Scripts())
				if (script.coroutine != null && Live(script) && !script.coroutine.MoveNext()) script.coroutine = null;
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.started || !Live(script)) continue;
				script.started = true;
				script.coroutine = script.Call("Start", null) as IEnumerator;
				if (script.coroutine != null && !script.coroutine.MoveNext()) script.coroutine = null;
			}
			foreach (MonoBehaviour script in Scripts())
				if (Live(script)) script.Call("Update", null);
			foreach (MonoBehaviour script in Scripts())
				if (Live(script)) script.Call("OnGUI", null);
			tap = null;
			keyUp = KeyCode.None;
			if (sceneToLoad != null) LoadScene(sceneToLoad);
		}

		private static List<MonoBehaviour> Scripts()
		{
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		private static bool Live(Component component)
		{
			return objects.Contains(component.gameObject);
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityPlayer");

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}

		// The scene switches after the frame, as in the engine.
		public static void LoadLevel(string name)
		{
			Player.sceneToLoad = name;
		}

		public static void Quit()
		{
			Player.quit = true;
			Debug.Log("Application quits");
		}

		public static void OpenURL(string url)
		{
			Debug.Log("URL opened: " + url);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key)
		{
			return Player.keyUp == key;
		}
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets()
		{
			Debug.Log("Unused assets unloaded");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Player.log.Add(message.ToString());
		}
	}
}
