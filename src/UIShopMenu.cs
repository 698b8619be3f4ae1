/*
 * Shop top menu: on each update it shows the main menu and the shop title and requests the Shop
 * banner with arguments 1 and 1.
 */
using UnityEngine;

public class UIShopMenu : UIBase {

	public UIBanner bannerTop;

	public override void UpdateUI()
	{
		UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_MAINMENU, true );
		UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.SHOPING, true );

		BannerParam param = BannerManager.Instance.GetBannerParam( BANNER_POS.Shop, 1, 1 );
		bannerTop.Set( param );
	}

	public override void DisableUI()
	{
		
	}

}
