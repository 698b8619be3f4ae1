// Stand-in for NGUI: UILabel, a text widget; keeps the text and its look, draws nothing.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8,
	}

	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	public enum Crispness
	{
		Never,
		OnDesktop,
		Always,
	}

	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] FontStyle mFontStyle = FontStyle.Normal;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] bool mEncoding = true;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] NGUIText.SymbolStyle mSymbols = NGUIText.SymbolStyle.Normal;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] bool mApplyGradient = false;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mSpacingY = 0;

	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;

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

	/// <summary>The text without NGUI's [colour] and [b] style tags.</summary>
	public string processedText { get { return StripTags(mText); } }

	public UIFont bitmapFont
	{
		get { return mFont; }
		set { mFont = value; }
	}

	public UIFont font
	{
		get { return mFont; }
		set { mFont = value; }
	}

	public int defaultFontSize { get { return (mFont != null) ? mFont.defaultSize : 16; } }

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value < 0 ? 0 : (value > 256 ? 256 : value); }
	}

	public FontStyle fontStyle
	{
		get { return mFontStyle; }
		set { mFontStyle = value; }
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { mAlignment = value; }
	}

	public bool applyGradient
	{
		get { return mApplyGradient; }
		set { mApplyGradient = value; }
	}

	public Color gradientTop
	{
		get { return mGradientTop; }
		set { mGradientTop = value; }
	}

	public Color gradientBottom
	{
		get { return mGradientBottom; }
		set { mGradientBottom = value; }
	}

	public int spacingX
	{
		get { return mSpacingX; }
		set { mSpacingX = value; }
	}

	public int spacingY
	{
		get { return mSpacingY; }
		set { mSpacingY = value; }
	}

	public bool supportEncoding
	{
		get { return mEncoding; }
		set { mEncoding = value; }
	}

	public NGUIText.SymbolStyle symbolStyle
	{
		get { return mSymbols; }
		set { mSymbols = value; }
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { mOverflow = value; }
	}

	public bool multiLine
	{
		get { return mMaxLineCount != 1; }
		set { mMaxLineCount = value ? 0 : 1; }
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { mMaxLineCount = value; }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; }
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

	/// <summary>The estimated printed size of the text (see NGUIText.CalculatePrintedSize).</summary>
	public Vector2 printedSize
	{
		get
		{
			UpdateNGUIText();
			return NGUIText.CalculatePrintedSize(processedText);
		}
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

	public void ProcessText () { }

	public void AssumeNaturalSize () { }

	public bool Wrap (string text, out string final) { return Wrap(text, out final, 1000000); }

	public bool Wrap (string text, out string final, int height)
	{
		UpdateNGUIText();
		return NGUIText.WrapText(text, out final);
	}

	public void SetCurrentProgress () { }

	public void SetCurrentPercent () { }

	public void SetCurrentSelection () { }

	/// <summary>Removes [RRGGBB], [-], [b], [/b], [i], [/i], [u], [/u], [s], [/s], [sub], [/sub], [sup], [/sup], [c], [/c] tags.</summary>
	public static string StripTags (string text)
	{
		if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0) return text ?? "";
		System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
		int i = 0;
		while (i < text.Length)
		{
			char c = text[i];
			if (c == '[')
			{
				int close = text.IndexOf(']', i + 1);
				if (close > i && IsTag(text.Substring(i + 1, close - i - 1)))
				{
					i = close + 1;
					continue;
				}
			}
			sb.Append(c);
			++i;
		}
		return sb.ToString();
	}

	/// <summary>Length of the style tag starting at index (see StripTags), 0 when there is none.</summary>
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
