// Stand-in for the Unity engine: the immediate-mode GUI (GUI, GUIContent, GUISkin, GUIStyle, GUIStyleState). State only: nothing is drawn and no control is ever clicked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public class GUIContent
	{
		public GUIContent() { text = ""; tooltip = ""; }
		public GUIContent(string text) { this.text = text; tooltip = ""; }
		public GUIContent(Texture image) { this.image = image; text = ""; tooltip = ""; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; tooltip = ""; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }
		public GUIContent(GUIContent src) { if (src != null) { text = src.text; image = src.image; tooltip = src.tooltip; } }

		public string text { get; set; }
		public Texture image { get; set; }
		public string tooltip { get; set; }

		/// <summary>
		/// A new object is built on each read here, while Unity's none is one shared static
		/// instance.
		/// </summary>
		public static GUIContent none { get { return new GUIContent(""); } }
	}

	[Serializable]
	public sealed class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;
	}

	[Serializable]
	public sealed class GUIStyle
	{
		public GUIStyle() { }
		/// <summary>
		/// Only the fields below and the normal state are copied here, so active keeps a fresh
		/// state; Unity's copy constructor copies the whole style.
		/// </summary>
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
			wordWrap = other.wordWrap; richText = other.richText; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
			normal.background = other.normal.background; normal.textColor = other.normal.textColor;
		}

		public string name { get; set; } = "";
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }

		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public sealed class GUISettings
	{
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
		public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
		public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
		public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
		public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
		public GUIStyle scrollView { get; set; } = new GUIStyle { name = "scrollview" };
		public GUISettings settings { get; } = new GUISettings();
	}

	// Calls are counted (so a host can see that OnGUI drew) and return "not clicked" / the value given.
	public static class GUI
	{
		static GUISkin s_Skin;

		public static GUISkin skin
		{
			get { if (s_Skin == null) s_Skin = new GUISkin(); return s_Skin; }
			set { s_Skin = value; }
		}
		public static bool enabled { get; set; } = true;
		public static string tooltip { get; set; } = "";
		public static int drawCalls { get; set; }

		public static void Box(Rect position, GUIContent content) { drawCalls++; }
	}
}
