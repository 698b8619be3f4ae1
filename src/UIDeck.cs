using UnityEngine;

/// <summary>
/// Deck scene (SCENE_TYPE.UIDeck). Its sub-scenes are the deck picker UIDeckSubMenu (0) and the
/// deck editor UIDeckShiguni (1), so GO_SCENE 3001 or CHANGE_SUBSCENE 1 opens the editor on
/// MyData.CurDeckIndex. The sub-scenes set the title and take their own events.
/// </summary>
public class UIDeck : UIScene
{
	public override void UpdateUI()
	{
		base.UpdateUI();

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, (int)BACKGROUND.DECK);
	}
}
