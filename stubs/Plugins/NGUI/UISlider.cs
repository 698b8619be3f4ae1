// Stand-in for NGUI: UISlider, a draggable progress bar; a drag moves the value, the host's release ends it.
using UnityEngine;

public class UISlider : UIProgressBar
{
	/// <summary>The end of a press on the slider is the end of a drag.</summary>
	public virtual void OnPress (bool isPressed)
	{
		if (!isPressed) OnDragFinishedNotify();
	}

	/// <summary>Moves the value by the part of the background's length the drag covers, as dragging the thumb does.</summary>
	public virtual void OnDrag (Vector2 delta)
	{
		if (mBG == null) return;
		float moved = isHorizontal ? delta.x / mBG.width : delta.y / mBG.height;
		if (mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom) moved = -moved;
		value = mValue + moved;
	}
}
