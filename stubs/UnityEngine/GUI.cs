// Stand-in for the Unity engine: the immediate-mode GUI (GUI, GUILayout, GUIContent, GUISkin, GUIStyle, GUIStyleState). State only: nothing is drawn and no control is ever clicked.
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
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
			wordWrap = other.wordWrap; richText = other.richText; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
			normal.background = other.normal.background; normal.textColor = other.normal.textColor;
		}

		public string name { get; set; } = "";
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public GUIStyleState focused { get; set; } = new GUIStyleState();
		public GUIStyleState onNormal { get; set; } = new GUIStyleState();
		public GUIStyleState onHover { get; set; } = new GUIStyleState();
		public GUIStyleState onActive { get; set; } = new GUIStyleState();
		public GUIStyleState onFocused { get; set; } = new GUIStyleState();
		public RectOffset border { get; set; } = new RectOffset();
		public RectOffset margin { get; set; } = new RectOffset();
		public RectOffset padding { get; set; } = new RectOffset();
		public RectOffset overflow { get; set; } = new RectOffset();
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; }
		public bool stretchWidth { get; set; } = true;
		public bool stretchHeight { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }
		public float lineHeight { get { return fontSize > 0 ? fontSize : 16f; } }

		public static GUIStyle none { get { return new GUIStyle(); } }

		// Every character is lineHeight/2 wide (no font is measured).
		public Vector2 CalcSize(GUIContent content)
		{
			string t = content != null ? content.text ?? "" : "";
			return new Vector2(t.Length * lineHeight * 0.5f + padding.horizontal, lineHeight + padding.vertical);
		}
		public float CalcHeight(GUIContent content, float width) { return CalcSize(content).y; }
		public static implicit operator GUIStyle(string str) { return new GUIStyle { name = str }; }
	}

	public sealed class GUISettings
	{
		public bool doubleClickSelectsWord { get; set; } = true;
		public bool tripleClickSelectsLine { get; set; } = true;
		public Color cursorColor { get; set; } = Color.white;
		public float cursorFlashSpeed { get; set; } = -1f;
		public Color selectionColor { get; set; } = new Color(0.5f, 0.5f, 1f);
	}

	public sealed class GUISkin : ScriptableObject
	{
		public Font font { get; set; }
		public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
		public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
		public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
		public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea" };
		public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
		public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
		public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
		public GUIStyle horizontalSlider { get; set; } = new GUIStyle { name = "horizontalslider" };
		public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle { name = "horizontalsliderthumb" };
		public GUIStyle verticalSlider { get; set; } = new GUIStyle { name = "verticalslider" };
		public GUIStyle verticalSliderThumb { get; set; } = new GUIStyle { name = "verticalsliderthumb" };
		public GUIStyle horizontalScrollbar { get; set; } = new GUIStyle { name = "horizontalscrollbar" };
		public GUIStyle verticalScrollbar { get; set; } = new GUIStyle { name = "verticalscrollbar" };
		public GUIStyle scrollView { get; set; } = new GUIStyle { name = "scrollview" };
		public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];
		public GUISettings settings { get; } = new GUISettings();

		public GUIStyle GetStyle(string styleName) { return FindStyle(styleName) ?? new GUIStyle { name = styleName }; }
		public GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle s in new[] { box, label, textField, textArea, button, toggle, window, scrollView })
				if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			foreach (GUIStyle s in customStyles)
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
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
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static string tooltip { get; set; } = "";
		public static int drawCalls { get; set; }

		public static void Box(Rect position, string text) { drawCalls++; }
		public static void Box(Rect position, Texture image) { drawCalls++; }
		public static void Box(Rect position, GUIContent content) { drawCalls++; }
		public static void Box(Rect position, string text, GUIStyle style) { drawCalls++; }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { drawCalls++; }
		public static void Label(Rect position, string text) { drawCalls++; }
		public static void Label(Rect position, Texture image) { drawCalls++; }
		public static void Label(Rect position, GUIContent content) { drawCalls++; }
		public static void Label(Rect position, string text, GUIStyle style) { drawCalls++; }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { drawCalls++; }
		public static void DrawTexture(Rect position, Texture image) { drawCalls++; }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { drawCalls++; }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { drawCalls++; }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { drawCalls++; }
		public static bool Button(Rect position, string text) { drawCalls++; return false; }
		public static bool Button(Rect position, Texture image) { drawCalls++; return false; }
		public static bool Button(Rect position, GUIContent content) { drawCalls++; return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { drawCalls++; return false; }
		public static bool RepeatButton(Rect position, string text) { drawCalls++; return false; }
		public static bool Toggle(Rect position, bool value, string text) { drawCalls++; return value; }
		public static string TextField(Rect position, string text) { drawCalls++; return text; }
		public static string TextField(Rect position, string text, int maxLength) { drawCalls++; return text; }
		public static string TextField(Rect position, string text, GUIStyle style) { drawCalls++; return text; }
		public static string TextArea(Rect position, string text) { drawCalls++; return text; }
		public static string PasswordField(Rect position, string password, char maskChar) { drawCalls++; return password; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { drawCalls++; return value; }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { drawCalls++; return value; }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void FocusControl(string name) { }
		public static void SetNextControlName(string name) { }
		public static string GetNameOfFocusedControl() { return ""; }
		public static void DragWindow() { }
		public static void DragWindow(Rect position) { }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.drawCalls++; }
		public static void Label(Texture image, params GUILayoutOption[] options) { GUI.drawCalls++; }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.drawCalls++; }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.drawCalls++; }
		public static bool Button(string text, params GUILayoutOption[] options) { GUI.drawCalls++; return false; }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.drawCalls++; return false; }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { GUI.drawCalls++; return value; }
		public static string TextField(string text, params GUILayoutOption[] options) { GUI.drawCalls++; return text; }
		public static string TextArea(string text, params GUILayoutOption[] options) { GUI.drawCalls++; return text; }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
	}

	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}
}
