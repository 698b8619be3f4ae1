// Stand-in for NGUI: UILabel, a text widget; keeps the text and its look, draws nothing.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] FontStyle mFontStyle = FontStyle.Normal;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] bool mEncoding = true;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] NGUIText.SymbolStyle mSymbols = NGUIText.SymbolStyle.Normal;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] bool mApplyGradient = false;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mSpacingY = 0;

	/// <summary>The text as set; null becomes "".</summary>
	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value) return;
			mText = value ?? "";
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value < 0 ? 0 : (value > 256 ? 256 : value); }
	}

	public bool supportEncoding
	{
		get { return mEncoding; }
		set { mEncoding = value; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}

	public Vector2 effectDistance
	{
		get { return mEffectDistance; }
		set { mEffectDistance = value; }
	}

	/// <summary>Copies this label's settings into NGUIText's shared state.</summary>
	public void UpdateNGUIText ()
	{
		NGUIText.fontSize = mFontSize;
		NGUIText.fontStyle = mFontStyle;
		NGUIText.rectWidth = mWidth;
		NGUIText.rectHeight = mHeight;
		NGUIText.gradient = mApplyGradient;
		NGUIText.gradientTop = mGradientTop;
		NGUIText.gradientBottom = mGradientBottom;
		NGUIText.encoding = mEncoding;
		// This stub fixes premultiply here, and fontScale and pixelDensity below, at set values;
		// NGUI works them out from the label's font, its size and its material.
		NGUIText.premultiply = false;
		NGUIText.symbolStyle = mSymbols;
		NGUIText.maxLines = mMaxLineCount;
		NGUIText.spacingX = mSpacingX;
		NGUIText.spacingY = mSpacingY;
		NGUIText.fontScale = 1f;
		NGUIText.pixelDensity = 1f;
		NGUIText.bitmapFont = mFont;

		if (mAlignment == NGUIText.Alignment.Automatic)
		{
			Pivot p = pivot;
			if (p == Pivot.Left || p == Pivot.TopLeft || p == Pivot.BottomLeft) NGUIText.alignment = NGUIText.Alignment.Left;
			else if (p == Pivot.Right || p == Pivot.TopRight || p == Pivot.BottomRight) NGUIText.alignment = NGUIText.Alignment.Right;
			else NGUIText.alignment = NGUIText.Alignment.Center;
		}
		else NGUIText.alignment = mAlignment;

		NGUIText.Update();
	}

	/// <summary>Length of the colour or style tag starting at index, 0 when there is none.</summary>
	public static int TagLengthAt (string text, int index)
	{
		if (text == null || index < 0 || index >= text.Length || text[index] != '[') return 0;
		int close = text.IndexOf(']', index + 1);
		if (close > index && IsTag(text.Substring(index + 1, close - index - 1))) return close - index + 1;
		return 0;
	}

	static bool IsTag (string inner)
	{
		switch (inner)
		{
			case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
			case "sub": case "/sub": case "sup": case "/sup": case "c": case "/c": case "/url":
				return true;
		}
		if (inner.StartsWith("url=")) return true;
		if (inner.Length == 6 || inner.Length == 8)
		{
			foreach (char ch in inner) if (!System.Uri.IsHexDigit(ch)) return false;
			return true;
		}
		return false;
	}
}
