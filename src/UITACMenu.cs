/*
 * Fills the time attack menu. It groups TAC stage rows by difficulty name in upper case. Then, for
 * difficulties 0 to 2, it shows a cleared marker, the stage cost and the button parameter. It also
 * sets the title, background, property bar, banner and the game's battle type.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITACMenu : UIBase
{	
	
	public UIBanner bannerTACSmall;
	public GameObject[] goCleards;
	public UILabel[] labelSTPs;
	public UIButtonClick[] btnNotices;

	private Dictionary<string, List<TAC_Stages_Data_Param>> m_stageLists = new Dictionary<string, List<TAC_Stages_Data_Param>>();

	public override void UpdateUI()
	{
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.TIME_ATTACK_CHALLENGE, true);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, (int)Global.BACKGROUND_TYPE.TITLE_MUGEN);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_PROPERTY    , UIProperty.MODE.TIME_RECORD);

		TAC_Stages_Data_Sheet sheet = SelectorDB.Instance.GetSheet<TAC_Stages_Data_Sheet>(0);
		
		foreach(TAC_Stages_Data_Param param in sheet.list)
		{
			List<TAC_Stages_Data_Param> list = null;
			// A row is stored only when its difficulty is new, so each list holds only the first
			// row seen for that difficulty. The dictionary is never cleared, so later calls add
			// nothing.
			if(m_stageLists.TryGetValue(param.difficult.ToUpper(), out list) == false)
			{
				list = new List<TAC_Stages_Data_Param>();
				m_stageLists.Add(param.difficult.ToUpper(), list);
				list.Add(param);
			}
		}
			
		DIFFICULT curDiff = SelectorData.MyData.GetCurTACDiff();
		
		for(int i = 0; i < 3; ++i)
		{
			List<TAC_Stages_Data_Param> list = null;
			// The lookup key is the DIFFICULT enum name, so a difficult column in upper case must
			// match it exactly.
			if(m_stageLists.TryGetValue(((DIFFICULT)i).ToString(), out list) == false)
			{
				continue;
			}
			
			if(list.Count <= 0)
			{
				continue;
			}

			// A difficulty shows as cleared when its index is below the player's current TAC
			// difficulty.
			NGUITools.SetActive(goCleards[i], i < (int)curDiff);
			labelSTPs[i].text = list[0].cost.ToString();
			btnNotices[i].m_EventParam = list[0].ID.ToString();
		}
	
		bannerTACSmall.Set(BannerManager.Instance.GetBannerParam(BANNER_POS.Battle,2,1));
		
		SelectorData.InGameData._BattleType = BATTLE_TYPE.TIMEATTACK;
	}
	
	public override void DisableUI()
	{
	}
}
