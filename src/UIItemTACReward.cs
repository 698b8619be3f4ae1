/*
 * Displays one reward row from either a reward table entry or a drop table entry, showing an item
 * icon and text and, for reward entries, an obtained marker.
 */
using UnityEngine;

public class UIItemTACReward : MonoBehaviour {
	public UILabel labelRanks;
	public UILabel labelItemName;
	public UIItemMSReward rewardIcon;

	public UISprite[] diffults;
	public GameObject goGet;

	public string[] spriteNames;

	public void SetReward(string _title, Reward_Data_Param param, bool isCleared = false) {
		// In this overload the labels and goGet may be left unassigned, while rewardIcon must be
		// set.
		if(labelRanks != null) labelRanks.text = _title;
		if(labelItemName != null) labelItemName.text = param.desc_jp;
		// EXP_STONE items show the icon for item_0_main_param instead of the item ID.
		if(param.item_0_id == (int)ITEM_KEY.EXP_STONE) {
			rewardIcon.SetItem(param.item_0_main_param);
		} else {
			rewardIcon.SetItem(param.item_0_id);
		}
		if(goGet != null) NGUITools.SetActive(goGet, isCleared);
	}

	public void SetReward(string _title, TAC_drop_Data_Param param) {
		if(labelRanks != null) labelRanks.text = _title;
		if(labelItemName != null) labelItemName.text = param.desc_jp;
		if(param.item_0_id == (int)ITEM_KEY.EXP_STONE) {
			rewardIcon.SetItem(param.item_0_main_param);
		} else {
			rewardIcon.SetItem(param.item_0_id);
		}
		// Drop entries always hide the obtained marker.
		NGUITools.SetActive(goGet, false);
	}
}
