// Stands in for the Unity engine: objects, components and scripts, with only the members the
// game's scripts call and what the example needs to play the host.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject gameObject in Player.objects)
				foreach (Component component in gameObject.components)
					if (type.IsInstanceOfType(component)) return component;
			return null;
		}

		// Only whole objects are destroyed here; null is allowed and does nothing.
		public static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			// Removal is immediate here, while Unity destroys the object only after the current
			// Update loop.
			if (gameObject != null) Player.objects.Remove(gameObject);
		}

		/// <summary>
		/// A component passed here throws InvalidCastException, while Unity keeps that component's
		/// whole GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Player.objects.Add(this);
		}

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public static GameObject FindWithTag(string tag)
		{
			return Player.objects.Find(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.objects.FindAll(o => o.tag == tag).ToArray();
		}

		// Calls the method of that name, public or not, on every script of the object.
		public void SendMessage(string methodName, object value = null)
		{
			// When no script has the method, nothing is logged here, while Unity's SendMessage by
			// default logs an error for a message without a receiver.
			foreach (Component component in components.ToArray())
				component.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}

		internal object Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return null;
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal System.Collections.IEnumerator coroutine;

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Collider : Component
	{
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Font : Object
	{
	}

	public class AudioSource : Component
	{
		public bool loop;
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Debug.Log(name + " plays " + clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log(name + " stops");
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Debug.Log(name + " plays once " + oneShot.name);
		}
	}
}
