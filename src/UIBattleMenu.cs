/*
 * Sets up the battle menu each time it is shown. It posts notifications for the shared menu,
 * title, background and property bar, picks a weekday sprite, and fills the top banner and a
 * battle button from BannerManager. The battle button reflects the battle currently running, and
 * clicking it posts a sub-scene change that UIBattle's SUB_SCENE values identify.
 */
using UnityEngine;
using System.Collections;

public class UIBattleMenu : UIBase {
	public UIBanner topBanner;
	public UIBanner battleBtn;
	public UIButtonClick btnEvent;

	public UISprite sprDaily;

	public string daysSprFmt;

	public override IEnumerator CR_LoadRes() {
		yield return null;
	}
	
	public override void UpdateUI() {
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_MAINMENU, true);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.EVENT, true);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 4);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_PROPERTY, UIProperty.MODE.OFF);
		
		// DayOfWeek.ToString yields the English day name, so a prefix of "day_" becomes
		// "day_Monday" on a Monday in server time.
		sprDaily.spriteName = daysSprFmt + SelectorData.MyData.ServerTime.DayOfWeek.ToString();
		sprDaily.MakePixelPerfect();

		topBanner.Set(BannerManager.Instance.GetBannerParam(BANNER_POS.Battle, 1, 1));
		if(SelectorData.MyData.NowBattle == BATTLE_TYPE.UNKNOWN) {
			NGUITools.SetActive(battleBtn.gameObject, false);
		} else {
			NGUITools.SetActive(battleBtn.gameObject, true);
		}

		// PRELIMINARY and FINAL both lead to the MUGEN_BATTLE sub-scene, and TIMEATTACK leads to
		// TAC_MENU. Any other type that isn't UNKNOWN shows the button with whatever banner and
		// event it already had.
		switch(SelectorData.MyData.NowBattle) {
			case BATTLE_TYPE.PRELIMINARY:
				battleBtn.Set(BannerManager.Instance.GetBannerParam(BANNER_POS.Battle, 3, 2));
				btnEvent.m_EventName = NOTIFICATION.CHANGE_SUBSCENE;
				btnEvent.m_EventParam = ((int)UIBattle.SUB_SCENE.MUGEN_BATTLE).ToString();
				break;
			case BATTLE_TYPE.FINAL:
				battleBtn.Set(BannerManager.Instance.GetBannerParam(BANNER_POS.Battle, 3, 3));
				btnEvent.m_EventParam = ((int)UIBattle.SUB_SCENE.MUGEN_BATTLE).ToString();
				btnEvent.m_EventName = NOTIFICATION.CHANGE_SUBSCENE;
				break;
			case BATTLE_TYPE.TIMEATTACK:
				battleBtn.Set(BannerManager.Instance.GetBannerParam(BANNER_POS.Battle, 3, 1));
				btnEvent.m_EventParam = ((int)UIBattle.SUB_SCENE.TAC_MENU).ToString();
				btnEvent.m_EventName = NOTIFICATION.CHANGE_SUBSCENE;
				break;
		}
	}
	
	public override void DisableUI() {
	}
}
