// Stand-in for NGUI: UISlider, a draggable progress bar; the host's release ends a drag.
using UnityEngine;

public class UISlider : UIProgressBar
{
	/// <summary>The end of a press on the slider is the end of a drag.</summary>
	public virtual void OnPress (bool isPressed)
	{
		if (!isPressed) OnDragFinishedNotify();
	}
}
