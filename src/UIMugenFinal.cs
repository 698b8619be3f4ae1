/*
 * Fills the final battle panel. It shows a date range derived from the server day of week, the
 * player's rank and streak, and the next reward row the streak has not yet reached. It also
 * chooses between the start button and the buy-ticket button.
 */
using UnityEngine;
using System;

public class UIMugenFinal : UIBase
{
	public UILabel labelDates;
	public UILabel labelRank;
	public UILabel labelWin;
	public UILabel labelRewardPoint;
	public UILabel labelRewardDesc;
	public UIItemMSReward rewardItem;
	
	public GameObject goFinalStartBtn;
	public GameObject goFinalButTicketBtn;
	public GameObject goReward;

    public override void UpdateUI()
    {
		// For DayOfWeek 6, offDay is 0, so the first date is the server time and the second is one
		// day later. For DayOfWeek 0, offDay is 1, so the first date is one day earlier and the
		// second is the server time.
		int offDay = (SelectorData.MyData.DayOfWeek + 6) % 7 - 5;
		DateTime sundayDt =SelectorData.MyData.ServerTime.AddDays(-offDay);
		DateTime saturdayDt =SelectorData.MyData.ServerTime.AddDays(1- offDay);

		//내 순위 및 연승수 : 서버전달 받은 값으로 표시
		labelRank.text = SelectorData.MyData.InfiniteBattleRank+"rank";
		labelWin.text = SelectorData.MyData.InfiniteBattleWinningStreak + "win";

		//보상
		Reward_Data_Sheet reward = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>("Final");
		Reward_Data_Param curParam = null;
		// Takes the first row in sheet order whose PT is higher than the winning streak; if no row
		// qualifies, the reward area is hidden.
		foreach(Reward_Data_Param param in reward.list)
		{
			if(param.PT > SelectorData.MyData.InfiniteBattleWinningStreak)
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
			labelRewardDesc.text = curParam.desc_ready_jp;
			// The remaining count uses InfiniteBattleNowWinningStreak: PT 10 with a value of 7
			// shows "3".
			labelRewardPoint.text = (curParam.PT-SelectorData.MyData.InfiniteBattleNowWinningStreak).ToString();
		}
		else
		{
			NGUITools.SetActive(goReward, false);
		}
		

		// The buy-ticket button appears only when the player has not entered the final and holds
		// no tickets.
		if(!SelectorData.MyData.IsFinalBattleEntered && SelectorData.MyData.GetCurrency(CURRENCY.TICKET) <= 0)
		{
			NGUITools.SetActive(goFinalStartBtn, false);
			NGUITools.SetActive(goFinalButTicketBtn, true);
		}
		else
		{
			NGUITools.SetActive(goFinalStartBtn, true);
			NGUITools.SetActive(goFinalButTicketBtn, false);
		}

		labelDates.text = UIUtil.GetText(SYSTEM_STRING.FINAL_BATTLE_DATES,sundayDt.Month,sundayDt.Day,saturdayDt.Month,saturdayDt.Day);
    }

	/// <summary>
	/// Refreshes only the rank label, using the same value UpdateUI shows.
	/// </summary>
	void _OnUpateRank()
	{
		labelRank.text = SelectorData.MyData.InfiniteBattleRank+ "rank";
	}
}
