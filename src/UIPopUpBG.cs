using UnityEngine;

/// <summary>
/// 팝업 배경. The owner sizes it to its content.
/// </summary>
public class UIPopUpBG : MonoBehaviour
{
	public UIWidget widget;

	public void SetSize(int height)
	{
		widget.height = height;
		// The collider that blocks taps behind the popup follows the new size.
		NGUITools.UpdateWidgetCollider(widget.gameObject);
	}
}
