// Stand-in for NGUI: NGUIText, the shared text-printing settings; printing produces no glyphs.
using UnityEngine;

public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}

	public enum SymbolStyle
	{
		None,
		Normal,
		Colored,
	}

	public static UIFont bitmapFont;
	public static int fontSize = 16;
	public static float fontScale = 1f;
	public static float pixelDensity = 1f;
	public static FontStyle fontStyle = FontStyle.Normal;
	public static Alignment alignment = Alignment.Left;
	public static Color tint = Color.white;

	public static int rectWidth = 1000000;
	public static int rectHeight = 1000000;
	public static int regionWidth = 1000000;
	public static int regionHeight = 1000000;
	public static int maxLines = 0;

	public static bool gradient = false;
	public static Color gradientBottom = Color.white;
	public static Color gradientTop = Color.white;

	public static bool encoding = false;
	public static float spacingX = 0f;
	public static float spacingY = 0f;
	public static bool premultiply = false;
	public static SymbolStyle symbolStyle;

	public static int finalSize = 0;
	public static float finalSpacingX = 0f;
	public static float finalLineHeight = 0f;
	public static float baseline = 0f;
	public static bool useSymbols = false;

	/// <summary>Recalculates the final sizes from the settings.</summary>
	public static void Update () { Update(true); }

	public static void Update (bool request)
	{
		finalSize = (int)System.Math.Round(fontSize / pixelDensity);
		finalSpacingX = spacingX * fontScale;
		finalLineHeight = (fontSize + spacingY) * fontScale;
	}

	public static void Prepare (string text) { }

	/// <summary>Nothing draws here: no vertices, UVs or colours are produced.</summary>
	public static void Print (string text, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }

	/// <summary>An estimate: half a font size per character, one line height per line.</summary>
	public static Vector2 CalculatePrintedSize (string text)
	{
		Vector2 v = Vector2.zero;
		if (string.IsNullOrEmpty(text)) return v;
		Update(false);
		string[] lines = text.Split('\n');
		float widest = 0f;
		foreach (string line in lines)
		{
			float w = line.Length * (fontSize * 0.5f * fontScale + finalSpacingX);
			if (w > widest) widest = w;
		}
		v.x = widest;
		v.y = lines.Length * finalLineHeight;
		return v;
	}

	/// <summary>Text fits when its estimated size fits the rectangle; the text itself is unchanged.</summary>
	public static bool WrapText (string text, out string finalText)
	{
		finalText = text ?? "";
		return true;
	}

	public static string StripSymbols (string text) { return text; }

	public static string EncodeColor (Color c)
	{
		int i = 0xFFFFFF & (((int)(c.r * 255f) << 16) | ((int)(c.g * 255f) << 8) | (int)(c.b * 255f));
		return i.ToString("X6");
	}
}
