/*
 * Fills the three difficulty buttons of the level select screen. UpdateUI reads three
 * Mugen_Data_Param rows into m_dicStages as stage and weight lists, then picks one stage per
 * difficulty by weighted random choice. For that stage it reads the LRIG element from the stage's
 * AI deck sheet and fills the button at the difficulty's index. DisableUI empties m_dicStages, and
 * it must run between two UpdateUI calls, because Dictionary.Add throws when the same difficulty
 * key is added twice.
 */
using System.Collections.Generic;
using UnityEngine;


public class UILevelSelect : UIBase
{
	public UIItemBattleDif[] battleDifficultBtn;

	/// <summary>
	/// Candidate stages for each difficulty. Once a stage has been drawn, each StageInfo.rate holds
	/// a running total instead of its own weight.
	/// </summary>
	private Dictionary<DIFFICULT, List<StageInfo>> m_dicStages = new Dictionary<DIFFICULT, List<StageInfo>>();

	public override void UpdateUI()
	{		
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.MUGEN_BATTLE, true);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 4);

		List<Mugen_Data_Param> mList = new List<Mugen_Data_Param>();
		mList.Add(SelectorDB.Instance.GetParam<Mugen_Data_Param>(1, 0));
		mList.Add(SelectorDB.Instance.GetParam<Mugen_Data_Param>(2, 0));
		mList.Add(SelectorDB.Instance.GetParam<Mugen_Data_Param>(3, 0));
		
		foreach(Mugen_Data_Param data in mList)
		{
			DIFFICULT diff = (DIFFICULT)data.from;
			List<StageInfo> sList = new List<StageInfo>();
			string[] strStageIds = data.stage_id.Split('/');
			string[] strStageRates = data.stage_rate.Split('/');
			
			// stage_id and stage_rate are parallel slash-separated lists, so stage_rate needs at
			// least as many entries as stage_id. Entries whose weight is zero or less are dropped.
			for(int i = 0; i < strStageIds.Length; ++i)
			{
				int stageId = int.Parse(strStageIds[i]); 
				int rate = int.Parse(strStageRates[i]); 
				if(rate > 0)
					sList.Add(new StageInfo(stageId, rate));
			}
			
			m_dicStages.Add(diff, sList);
		}
		
		foreach (KeyValuePair<DIFFICULT, List<StageInfo>> item in m_dicStages)
		{
			if(item.Value == null || item.Value.Count <= 0)
			{
				Debug.LogError(string.Format("Stage Not Found[{0}]!!!",item.Key));
				continue;
			}
			
			int stageID = 0;
			int totalRate = 0;
			foreach(StageInfo info in item.Value)
			{
				// Weights 2 and 3 become running totals of 200 and 500. Random.Range never returns
				// 500, so a draw from 0 to 200 selects the first stage and a draw from 201 to 499
				// selects the second.
				totalRate += info.rate*100;
				info.rate = totalRate;
			}
			
			int nRand = Random.Range(0,totalRate);
			stageID = item.Value.Find(rhs => (nRand <= rhs.rate)).idx;
			
			Stages_Data_Param sData = SelectorDB.Instance.GetParam<Stages_Data_Param>(stageID, 0);
			AIDecks_Data_Sheet s = SelectorDB.Instance.GetSheet<AIDecks_Data_Sheet>(sData.ID.ToString());
			
			string lrigType = string.Empty;
			
			foreach(AIDecks_Data_Param aiDeck in s.list)
			{
				// Only the first LRIG row that appears in one of the two unit tables sets the
				// element; rows found in neither table are logged and skipped.
				if(aiDeck.type == "LRIG")
				{
					Units_Data_Param units_Data_Param = SelectorDB.Instance.GetParam<Units_Data_Param>(aiDeck.card_id, 0);
					CardUnit_Data_Param cardUnit_Data_Param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(aiDeck.card_id, 0);
					if(cardUnit_Data_Param == null && units_Data_Param == null)
					{
						Debug.LogError(string.Format("Can not Found Lrig({0}) in Units Table!!!", aiDeck.card_id));
						continue;
					}

					lrigType = cardUnit_Data_Param != null ? cardUnit_Data_Param.elemetal : units_Data_Param.elemental;
					// Keeps the first letter upper case and lowers the rest, so "FIRE" becomes
					// "Fire".
					lrigType = lrigType.Substring(0,1).ToUpper() + lrigType.Substring(1, lrigType.Length-1).ToLower();
					break;
				}
			}
			
			// The button index is the numeric value of the difficulty, and the event parameter
			// joins the difficulty name and the stage id with a comma.
			battleDifficultBtn[(int)item.Key].SetItem(sData.chara_name, lrigType, sData.reward_exp,sData.chara_res,  string.Format("{0},{1}",item.Key,stageID));
		}
	}
	
	public override void DisableUI()
	{
		m_dicStages.Clear();
	}
	
}
