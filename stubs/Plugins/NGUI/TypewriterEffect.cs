// Stand-in for NGUI: TypewriterEffect, reveals the label's text a few characters per second, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	/// <summary>The effect whose onFinished list is running.</summary>
	public static TypewriterEffect current;

	public int charsPerSecond = 20;
	public float delayOnPeriod = 0f;
	public float delayOnNewLine = 0f;
	public UIScrollView scrollView;
	public bool keepFullDimensions = false;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[System.NonSerialized] UILabel mLabel;
	[System.NonSerialized] string mFullText = "";
	[System.NonSerialized] int mCurrentOffset = 0;
	[System.NonSerialized] float mTime = 0f;
	[System.NonSerialized] float mNextChar = 0f;
	[System.NonSerialized] bool mReset = true;
	[System.NonSerialized] bool mActive = false;

	/// <summary>True while the text is still being revealed.</summary>
	public bool isActive { get { return mActive; } }

	/// <summary>Finishes the current run (see Finish), then starts revealing the label's current text from nothing.</summary>
	public void ResetToBeginning ()
	{
		Finish();
		mReset = true;
		mActive = true;
		mNextChar = 0f;
		mCurrentOffset = 0;
		Update();
	}

	/// <summary>Shows the whole text at once and runs onFinished (only while active).</summary>
	public void Finish ()
	{
		if (mActive)
		{
			mActive = false;

			if (!mReset)
			{
				mCurrentOffset = mFullText.Length;
				if (mLabel != null) mLabel.text = mFullText;
			}

			if (keepFullDimensions && scrollView != null) scrollView.UpdatePosition();

			TypewriterEffect before = current;
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = before; }
		}
	}

	void OnEnable ()
	{
		mReset = true;
		mActive = true;
	}

	void Update ()
	{
		if (!mActive) return;

		if (mReset)
		{
			mCurrentOffset = 0;
			mReset = false;
			mTime = 0f;
			mNextChar = 0f;
			mLabel = GetComponent<UILabel>();
			mFullText = mLabel != null ? (mLabel.text ?? "") : "";
			if (keepFullDimensions && scrollView != null) scrollView.UpdatePosition();
		}
		else mTime += RealTime.deltaTime;

		if (mLabel == null)
		{
			mActive = false;
			return;
		}

		while (mCurrentOffset < mFullText.Length && mNextChar <= mTime)
		{
			if (charsPerSecond < 1) charsPerSecond = 1;

			// Style tags ([ff0000], [-], [b], ...) are skipped: they appear with the next character.
			int tag;
			while ((tag = UILabel.TagLengthAt(mFullText, mCurrentOffset)) > 0) mCurrentOffset += tag;

			int lastOffset = mCurrentOffset;
			++mCurrentOffset;
			if (mCurrentOffset > mFullText.Length) break;

			// Full stops and line ends wait longer.
			float delay = 1f / charsPerSecond;
			char c = (lastOffset < mFullText.Length) ? mFullText[lastOffset] : '\n';

			if (c == '\n')
			{
				delay += delayOnNewLine;
			}
			else if (lastOffset + 1 == mFullText.Length || mFullText[lastOffset + 1] <= ' ')
			{
				if (c == '.')
				{
					if (lastOffset + 2 < mFullText.Length && mFullText[lastOffset + 1] == '.' && mFullText[lastOffset + 2] == '.')
					{
						delay += delayOnPeriod * 3f;
					}
					else delay += delayOnPeriod;
				}
				else if (c == '!' || c == '?')
				{
					delay += delayOnPeriod;
				}
			}

			mNextChar += delay;
			mLabel.text = mFullText.Substring(0, mCurrentOffset);
		}

		if (mCurrentOffset >= mFullText.Length)
		{
			mLabel.text = mFullText;
			mActive = false;
			TypewriterEffect before = current;
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = before; }
		}
	}
}
