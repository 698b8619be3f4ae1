/*
 * Builds the final reward popup with two tabbed lists. UpdateUI fills grids[0] from the Rank sheet
 * with one item per non-zero item slot of each row, and fills grids[1] from the Final sheet with
 * one item per row. It then shows the player's rank and streak and opens tab 0. Every UpdateUI
 * call adds new children without removing the old ones. SetRewardLists builds one list from any
 * named sheet into the grid at idx.
 */
using UnityEngine;

public class UIPopUpMBFReward : UIPopUp
{
	public GameObject[] goRewardLists;
	public GameObject prefabItem;
	public UIGrid[] grids;
	public UIScrollView[] scrollViews;
	public UILabel[] labelToggleNames;
	public Vector3[] localPos;
	public int[] fontSizes;
	
	public UILabel labelRank;
	public UILabel labelWin;
	
	public override void UpdateUI()
	{
		Reward_Data_Sheet sheetRank = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>("Rank"); 
		for(int i = 0; i < sheetRank.list.Count; ++i)
		{			
			Reward_Data_Param newParam = sheetRank.list[i];
			Reward_Data_Param nextParam = i < sheetRank.list.Count-1 ? sheetRank.list[i+1] : null;
			
			int nextID = nextParam != null ? nextParam.ID : -1;
			
			// The split is on the two characters backslash and n. Every slot with an item id above
			// zero needs a description piece at the same index, or the lookup goes out of range.
			string[] DESCs = newParam.desc_jp.Split(new string[]{"\\n"}, System.StringSplitOptions.None);
			
			if(newParam.item_0_id > 0)
			{
				GameObject go = NGUITools.AddChild(grids[0].gameObject,prefabItem);
				UIItemMBReward item = go.GetComponent<UIItemMBReward>();
				item.SetReward(BATTLE_REWARD.RANK, newParam.ID, nextID, newParam.item_0_id, newParam.item_0_main_param, DESCs[0]);
				
				// Names are the row ID times ten plus the slot number, padded to eight digits, so
				// row 12 slot 3 becomes "Item_00000123". Names therefore run in row order and then
				// slot order.
				go.name = string.Format("Item_{0:D8}", newParam.ID * 10);
			}
			
			if(newParam.item_1_id > 0)
			{
				GameObject go = NGUITools.AddChild(grids[0].gameObject,prefabItem);
				UIItemMBReward item = go.GetComponent<UIItemMBReward>();
				item.SetReward(BATTLE_REWARD.RANK, newParam.ID, nextID, newParam.item_1_id, newParam.item_1_main_param, DESCs[1]);
				
				go.name = string.Format("Item_{0:D8}", newParam.ID * 10 + 1);
			}
			
			if(newParam.item_2_id > 0)
			{
				GameObject go = NGUITools.AddChild(grids[0].gameObject,prefabItem);
				UIItemMBReward item = go.GetComponent<UIItemMBReward>();
				item.SetReward(BATTLE_REWARD.RANK, newParam.ID, nextID, newParam.item_2_id, newParam.item_2_main_param, DESCs[2]);
				go.name = string.Format("Item_{0:D8}", newParam.ID * 10 + 2);
			}
			if(newParam.item_3_id > 0)
			{
				GameObject go = NGUITools.AddChild(grids[0].gameObject,prefabItem);
				UIItemMBReward item = go.GetComponent<UIItemMBReward>();
				item.SetReward(BATTLE_REWARD.RANK, newParam.ID, nextID, newParam.item_3_id, newParam.item_3_main_param, DESCs[3]);
				
				go.name = string.Format("Item_{0:D8}", newParam.ID * 10 + 3);
			}
			
			if(newParam.item_4_id > 0)
			{
				GameObject go = NGUITools.AddChild(grids[0].gameObject,prefabItem);
				UIItemMBReward item = go.GetComponent<UIItemMBReward>();
				item.SetReward(BATTLE_REWARD.RANK, newParam.ID, nextID, newParam.item_4_id, newParam.item_4_main_param, DESCs[4]);
				
				go.name = string.Format("Item_{0:D8}", newParam.ID * 10 + 4);
			}
			
		}
		
		Reward_Data_Sheet sheetFianl = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>("Final"); 
		for(int i = 0; i < sheetFianl.list.Count; ++i)
		{			
			Reward_Data_Param newParam = sheetFianl.list[i];
			Reward_Data_Param nextParam = i < sheetFianl.list.Count-1 ? sheetFianl.list[i+1] : null;
			
			GameObject go = NGUITools.AddChild(grids[1].gameObject,prefabItem);
			UIItemMBReward item = go.GetComponent<UIItemMBReward>();
			item.SetReward(BATTLE_REWARD.FINAL,newParam, nextParam);
		}

		labelRank.text = SelectorData.MyData.InfiniteBattleRank.ToString();
		labelWin.text = SelectorData.MyData.InfiniteBattleWinningStreak.ToString();

		
		_OnSelectTab(0);
	}
	
	
	public void SetRewardLists(int idx, BATTLE_REWARD reward, string sheetName)
	{
		Reward_Data_Sheet sheet = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>(sheetName); 
		
		for(int i = 0; i < sheet.list.Count; ++i)
		{
			Reward_Data_Param newParam = sheet.list[i];
			Reward_Data_Param nextParam = i < sheet.list.Count-1 ? sheet.list[i+1] : null;
			
			GameObject go = NGUITools.AddChild(grids[idx].gameObject,prefabItem);
			UIItemMBReward item = go.GetComponent<UIItemMBReward>();
			item.SetReward(reward,newParam, nextParam);
		}
		
	}
	
	
	public override void DisableUI()
	{
	}


	/// <summary>
	/// idx must be 0 or 1, because 1-idx addresses the other tab. The chosen tab gets fontSizes[0]
	/// and localPos[0], and the other tab gets fontSizes[1] and localPos[1].
	/// </summary>
	void _OnSelectTab(object obj)
	{
		int idx = int.Parse(obj.ToString());
		
		NGUITools.SetActive(goRewardLists[idx], true);
		labelToggleNames[idx].fontSize = fontSizes[0];
		labelToggleNames[idx].transform.localPosition = localPos[0];
		
		NGUITools.SetActive(goRewardLists[1-idx], false);
		labelToggleNames[1-idx].fontSize = fontSizes[1];
		labelToggleNames[1-idx].transform.localPosition = localPos[1];

		grids[idx].Reposition();
		scrollViews[idx].ResetPosition();
	}
}
