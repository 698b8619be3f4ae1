/*
 * Displays one reward row. The first SetReward fills it from a reward table entry and wires its
 * button to a take-reward notification, while the second fills only the rank range, icon and text
 * from plain values. Rank rows show a range that ends just before the next tier's start.
 */
using UnityEngine;

public class UIItemMBReward : MonoBehaviour {
	public UILabel labelRank;
	public UILabel labelItemNames;
	public UIItemMSReward rewardIcon;

	public GameObject goGet;

	UIButtonClick btnEvent;

	/// <summary>
	/// The table-entry overload of SetReward uses this button, so Awake must run first.
	/// </summary>
	void Awake() {
		btnEvent = gameObject.GetComponent<UIButtonClick>();
	}

	public void SetReward(BATTLE_REWARD reward, Reward_Data_Param param, Reward_Data_Param nextParam = null) {
		this.name = string.Format("Item_{0:D8}", param.ID);
		btnEvent.m_EventName = NOTIFICATION.TAKE_REWARD;
		// The parameter joins the enum name and the ID, for example "PRELIMINARY,5".
		btnEvent.m_EventParam = string.Format("{0},{1}", reward, param.ID);

		switch(reward) {
			case BATTLE_REWARD.PRELIMINARY:
				labelRank.text = string.Format("{0}ポイント", param.ID);
				// The obtained marker shows once the player's points reach the entry's PT, or, for
				// FINAL, once the winning streak does.
				NGUITools.SetActive(goGet, SelectorData.MyData.InfiniteBattlPoint >= param.PT);
				break;
			case BATTLE_REWARD.FINAL:
				labelRank.text = string.Format("{0}連勝", param.ID);
				NGUITools.SetActive(goGet, SelectorData.MyData.InfiniteBattleWinningStreak >= param.PT);
				break;
			case BATTLE_REWARD.RANK:
				if(nextParam != null) {
					// ID 4 with next ID 5 gives the single rank 4, and ID 4 with next ID 11 gives
					// ranks 4 to 10. Without a next entry the range is open-ended.
					if(param.ID == nextParam.ID - 1){
						labelRank.text = string.Format("{0}位", param.ID);
					}else{
						labelRank.text = string.Format("{0}位 ~ {1}位", param.ID, nextParam.ID - 1);
					}
				} else {
					labelRank.text = string.Format("{0}位 ~", param.ID);
				}

				NGUITools.SetActive(goGet, false);
				break;
		}

		// An EXP_STONE reward shows the icon for its main parameter rather than its item ID.
		if(param.item_0_id == (int)ITEM_KEY.EXP_STONE) {
			rewardIcon.SetItem(param.item_0_main_param);
		} else {
			rewardIcon.SetItem(param.item_0_id);
		}
		labelItemNames.text = param.desc_jp;
	}

	public void SetReward(BATTLE_REWARD reward, int curRank, int nextRank, int param0, int param1, string desc) {
		// nextRank -1 means there is no following tier, giving an open-ended range. This overload
		// neither renames the object nor sets the button event.
		if(nextRank != -1) {
			if(curRank == nextRank - 1){
				labelRank.text = string.Format("{0}位", curRank);
			}else{
				labelRank.text = string.Format("{0}位 ~ {1}位", curRank, nextRank - 1);
			}
		} else {
			labelRank.text = string.Format("{0}位 ~", curRank);
		}

		NGUITools.SetActive(goGet, false);

		if(param0 == (int)ITEM_KEY.EXP_STONE) {
			rewardIcon.SetItem(param1);
		} else {
			rewardIcon.SetItem(param0);
		}
		labelItemNames.text = desc;
	}
}
