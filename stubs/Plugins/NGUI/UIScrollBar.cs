// Stand-in for NGUI: UIScrollBar, a slider whose foreground size (barSize) shows the visible part.
using UnityEngine;

public class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	/// <summary>The visible part of the content, 0..1.</summary>
	public float barSize
	{
		get { return mSize; }
		set
		{
			float val = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (mSize != val)
			{
				mSize = val;
				if (current == null && NGUITools.GetActive(this) && EventDelegate.IsValid(onChange))
				{
					current = this;
					try { EventDelegate.Execute(onChange); }
					finally { current = null; }
				}
			}
		}
	}

	public override void ForceUpdate () { }
}
