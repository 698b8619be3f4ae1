/*
 * On each UI update, runs the base update and then posts a background change with value 1.
 */
using UnityEngine;

public class UIFriend : UIScene {

	public override void UpdateUI()
	{
		base.UpdateUI();
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, new object[] {1});
	}

	public override void DisableUI()
	{
		
	}
}
