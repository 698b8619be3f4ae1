/*
 * Fills the preliminary battle panel. It shows a date range derived from the server day of week,
 * the player's points, and the first reward row whose PT is above those points, along with how
 * many points are still needed.
 */
using UnityEngine;
using System;

public class UIMugenPreliminary : UIBase 
{
	public UILabel labelDates;
	public UILabel labelPoint;
	public UILabel labelRewardPoint;
	public UILabel labelRewardDesc;
	public UIItemMSReward rewardItem;
	
	public GameObject goReward;
	
    public override void UpdateUI()
    {
		// For DayOfWeek 3, the offset is -2, so the first date is two days before the server time
		// and the second date is four days after the first.
		int dateOffs = 1 - SelectorData.MyData.DayOfWeek;
		DateTime mondayDT = SelectorData.MyData.ServerTime.AddDays(dateOffs);
		DateTime fridayDT = SelectorData.MyData.ServerTime.AddDays(4 + dateOffs);

		//예선 포인트 : 서버전달 받은 값으로 표시
		labelPoint.text = SelectorData.MyData.InfiniteBattlPoint+"pt";

		Reward_Data_Sheet reward = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>("Preliminary");
		Reward_Data_Param curParam = null;
		foreach(Reward_Data_Param param in reward.list)
		{
			if(param.PT > SelectorData.MyData.InfiniteBattlPoint)
			{
				curParam = param;
				break;
			}
		}
		
		if(curParam != null)
		{
			NGUITools.SetActive(goReward, true);
			if(curParam.item_0_id == 1500034)
			{
				//엔젤의 가호				
				rewardItem.SetItem(curParam.item_0_main_param);
			}
			else
			{
				//캐릭터
				rewardItem.SetItem(curParam.item_0_id);
			}
			labelRewardDesc.text = curParam.desc_jp;
			// PT 500 with 320 points shows "180pt".
			labelRewardPoint.text = (curParam.PT-SelectorData.MyData.InfiniteBattlPoint).ToString() + "pt";
		}
		else
		{
			NGUITools.SetActive(goReward, false);
		}
		

		labelDates.text = UIUtil.GetText(SYSTEM_STRING.FINAL_BATTLE_DATES,mondayDT.Month, mondayDT.Day, fridayDT.Month, fridayDT.Day);
    }
}
