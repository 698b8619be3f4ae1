/*
 * Switches the endless battle screen between its final and preliminary info panels. The choice
 * depends on whether the player's current battle is the final. It also records that battle type
 * for the game, picks the matching banner and shows or hides the property bar. uiModeInfos[0] is
 * the preliminary panel and uiModeInfos[1] is the final panel, and only the active one is
 * refreshed.
 */
using UnityEngine;

public class UIMugenBattle : UIBase
{
	public UIBanner bannerTACSmall;
	public enum MODE
	{
		PRELIMINARY=0,
		FINAL,
	}
	
	public UIBase[] uiModeInfos;

    public override void UpdateUI()
    {
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.MUGEN_BATTLE,true);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, (int)Global.BACKGROUND_TYPE.TITLE_MUGEN);
		
		//FINAL
		if(SelectorData.MyData.NowBattle == BATTLE_TYPE.FINAL)
		{
			SelectorData.InGameData._BattleType = BATTLE_TYPE.FINAL;
			bannerTACSmall.Set(BannerManager.Instance.GetBannerParam(BANNER_POS.Battle,2,3));
			
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_PROPERTY,UIProperty.MODE.MUGEN_BATTLE);
			NGUITools.SetActive(uiModeInfos[0].gameObject, false);
			NGUITools.SetActive(uiModeInfos[1].gameObject, true);
			uiModeInfos[1].UpdateUI();
			// Returning early keeps the preliminary settings below from overwriting the final
			// ones.
			return;
		}

		//Preliminary
		SelectorData.InGameData._BattleType = BATTLE_TYPE.PRELIMINARY;
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_PROPERTY,UIProperty.MODE.OFF);
		
		bannerTACSmall.Set(BannerManager.Instance.GetBannerParam(BANNER_POS.Battle,2,2));

		NGUITools.SetActive(uiModeInfos[1].gameObject, false);
		NGUITools.SetActive(uiModeInfos[0].gameObject, true);
		uiModeInfos[0].UpdateUI();
    }

    public override void DisableUI()
    {
    }
}
