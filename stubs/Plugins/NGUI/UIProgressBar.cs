// Stand-in for NGUI: UIProgressBar, a 0..1 value (optionally stepped) that drives its foreground widget.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public enum FillDirection
	{
		LeftToRight,
		RightToLeft,
		BottomToTop,
		TopToBottom,
	}

	public delegate void OnDragFinished ();

	/// <summary>The bar whose onChange list is running.</summary>
	public static UIProgressBar current;

	[System.NonSerialized] public OnDragFinished onDragFinished;

	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

	public int numberOfSteps = 0;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>The value, clamped to 0..1 and snapped to numberOfSteps when that is over 1.</summary>
	public float value
	{
		get
		{
			if (numberOfSteps > 1) return (float)System.Math.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float val = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (mValue != val)
			{
				float before = this.value;
				mValue = val;
				if (before != this.value)
				{
					ForceUpdate();
					if (current == null && NGUITools.GetActive(this) && EventDelegate.IsValid(onChange))
					{
						current = this;
						try { EventDelegate.Execute(onChange); }
						finally { current = null; }
					}
				}
			}
		}
	}

	protected bool isHorizontal { get { return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft; } }

	/// <summary>Runs the onChange list once, so what it drives shows the starting value, as NGUI does.</summary>
	protected virtual void Start ()
	{
		if (current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
		ForceUpdate();
	}

	/// <summary>Runs the drag-finished callback, as the end of a drag does.</summary>
	public virtual void OnDragFinishedNotify ()
	{
		if (onDragFinished != null) onDragFinished();
	}

	/// <summary>Shows the value: a filled sprite takes it as fillAmount, else the foreground is sized.</summary>
	public virtual void ForceUpdate ()
	{
		if (mFG == null) return;
		UIBasicSprite sprite = mFG as UIBasicSprite;
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
		{
			sprite.fillAmount = value;
		}
		else if (mBG != null)
		{
			if (isHorizontal) mFG.width = (int)System.Math.Round(mBG.width * value);
			else mFG.height = (int)System.Math.Round(mBG.height * value);
		}
	}
}
