// Stands in for the Unity engine's immediate GUI: what the game's scripts draw is kept per frame
// for the host to print, and the host's tap goes to the first Button or Toggle that holds it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleCenter }

	public enum ScaleMode { StretchToFill }

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString()
		{
			return string.Format("({0:0}, {1:0}, {2:0}, {3:0})", x, y, width, height);
		}
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public Font font;
		public TextAnchor alignment;
	}

	// The skin's styles are art that is not in this code: a style is made the first time it is asked for.
	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle button = new GUIStyle { name = "button" };
		private Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.ContainsKey(styleName)) styles[styleName] = new GUIStyle { name = styleName };
			return styles[styleName];
		}
	}

	public static class GUI
	{
		public static GUISkin skin;

		public class Drawn
		{
			public string kind;
			public string name;
			public bool on;
			public Rect rect;

			public override string ToString()
			{
				return kind + " " + name + (kind == "Toggle" ? (on ? " on " : " off ") : " ") + rect;
			}
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Draw("Texture", image.name, false, position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("Label", text, false, position);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("Button", text == "" ? style.name : text, false, position);
			return Tapped(position);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			return Toggle(position, value, text, skin.GetStyle("toggle"));
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Draw("Toggle", text == "" ? style.name : text, value, position);
			return Tapped(position) ? !value : value;
		}

		private static void Draw(string kind, string name, bool on, Rect position)
		{
			Player.drawn.Add(new Drawn { kind = kind, name = name, on = on, rect = position });
		}

		private static bool Tapped(Rect position)
		{
			if (Player.tap == null || !position.Contains(Player.tap.Value)) return false;
			Player.tap = null;
			return true;
		}
	}
}
