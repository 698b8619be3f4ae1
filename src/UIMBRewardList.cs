/*
 * Builds a scrollable reward list for one battle reward type. SetReward selects the
 * Reward_Data_Sheet for that type and shows the player's matching current value: points for the
 * preliminary, the winning streak for the final, and nothing for rank. It then adds one prefab
 * item per sheet row, giving each item its row and the following row. Reposition lays out the grid
 * and resets the scroll, so call it after SetReward.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMBRewardList : MonoBehaviour 
{
	public GameObject prefabItem;
	public UIGrid grid;
	public UIScrollView scrollView;
	public UILabel labelCurPointType;
	public UILabel labelCurPoint;
	
	private BATTLE_REWARD m_reward;
	private Reward_Data_Sheet m_sheet;
	/// <summary>
	/// Created items keyed by reward row ID. Add throws if two rows share an ID or if SetReward
	/// runs twice on the same sheet.
	/// </summary>
	private Dictionary<int, UIItemMBReward> m_itemList = new Dictionary<int, UIItemMBReward>();
	
	public void SetReward(BATTLE_REWARD reward)
	{
		m_reward = reward;

		switch (reward) {
		case BATTLE_REWARD.PRELIMINARY:
			m_sheet = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>("Preliminary"); 
			labelCurPointType.text = UIUtil.GetText(SYSTEM_STRING.PRELIMINARY_POINT);
			labelCurPoint.text = SelectorData.MyData.InfiniteBattlPoint.ToString();
			break;
		case BATTLE_REWARD.FINAL:
			m_sheet = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>("Final"); 
			labelCurPointType.text = UIUtil.GetText(SYSTEM_STRING.FINAL_WINNIG);
			labelCurPoint.text = SelectorData.MyData.InfiniteBattleWinningStreak.ToString();
			break;
		case BATTLE_REWARD.RANK:
			m_sheet = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>("Rank");
			break;
		}

		if(m_sheet == null)
			return;
		
		for(int i = 0; i < m_sheet.list.Count; ++i)
		{
			Reward_Data_Param newParam = m_sheet.list[i];
			// The last row has no following row, so it receives null.
			Reward_Data_Param nextParam = i < m_sheet.list.Count-1 ? m_sheet.list[i+1] : null;
            
			GameObject go = NGUITools.AddChild(grid.gameObject,prefabItem);
			UIItemMBReward item = go.GetComponent<UIItemMBReward>();
			item.SetReward(m_reward,newParam, nextParam);
			
			m_itemList.Add(newParam.ID, item);
		}
	}

	
	public void Reposition()
	{
		grid.Reposition();
		scrollView.ResetPosition();
	}

}
