/*
 * Fills the daily-battle screen for the current weekday. It posts the shared header notifications,
 * then for each difficulty looks up that day's stage and shows its cleared marker, its cost and
 * the stage ID on its button. Finally it sets the battle type to DAILY, which
 * UIBattle._OnSelectDeck uses to send the dungeon start request.
 */
using UnityEngine;

public class UIDaysBattle : UIBase {

	public UISprite daysTitle;
	public string daysSprFmt;

	public GameObject[] goCleards;
	public UILabel[] labelSTPs;

	public UIButtonClick[] btnNotices;

	public override void UpdateUI() {
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.DAILY_QUEST, true);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_MAINMENU, true);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_PROPERTY, UIProperty.MODE.STORY);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 4);

		daysTitle.spriteName = daysSprFmt + SelectorData.MyData.ServerTime.DayOfWeek.ToString();

		int dungeonId;
		// The three arrays are indexed by difficulty, so each needs at least DIFFICULT.MAX
		// entries; a missing stage skips its row and leaves that row unchanged.
		for(int i = 0; i < (int)DIFFICULT.MAX; ++i) {
			// clear status
			dungeonId = UIUtil.GenerateDaysDungeonId(SelectorData.MyData.DayOfWeek, i);
			Stages_Data_Param param = SelectorDB.Instance.GetParam<Stages_Data_Param>(dungeonId);
            if (param == null) continue;

            NGUITools.SetActive(goCleards[i], SelectorData.MyData.IsCleared((DIFFICULT)i));
			labelSTPs[i].text = param.cost.ToString();

			btnNotices[i].m_EventParam = param.ID.ToString();
		}

		SelectorData.InGameData._BattleType = BATTLE_TYPE.DAILY;
	}

	public override void DisableUI() {
	}
}
