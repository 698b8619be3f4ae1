/*
 * Fills the event-battle screen with fixed content. After posting the header notifications it sets
 * a hard-coded title, marks the first two entries cleared and the third not, and labels their
 * costs 1, 2 and 3 without reading any game data.
 */
using UnityEngine;

public class UIEventBattle : UIBase {
	public UIQuestMenuBtn eventTitle;
	public GameObject[] goCleards;
	public UILabel[] labelSTPs;
	
	public override void UpdateUI() {
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.EVENT_QUEST, true);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_MAINMENU, true);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_PROPERTY, UIProperty.MODE.TIME_RECORD);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 4);

		eventTitle.SetLabel("オープン イベント", "8/20~9/30");
		NGUITools.SetActive(goCleards[0], true);
		NGUITools.SetActive(goCleards[1], true);
		NGUITools.SetActive(goCleards[2], false);
		labelSTPs[0].text = "1";
		labelSTPs[1].text = "2";
		labelSTPs[2].text = "3";
	}

	public override void DisableUI() {
	}
}
