/*
 * Booster pack shop with one scroll list per payment tab. Init fills both lists once from the
 * booster rows of the store sheet. It shows a row's linked free offer instead of the row when one
 * exists, free gacha is open for that currency and no tutorial is running. Later UpdateUI calls
 * only refresh the free marker. _OnChangeTab shows one list, hides the other and swaps the banner.
 */
using UnityEngine;

public class UIShopBoosterPack : UIBase {

	public enum TAB
	{
		WM = 0,
		SP = 1
	};



	public UIShopListCtrl[]	scrollLists;
	public UIBanner			bannerBooster;

	public UISprite sprSelected;

	public UISprite sprFree;

	TAB m_curTab;
	bool m_inited = false;

	public override void UpdateUI()
	{
		UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.BOOSTER_PACK_SHOP, true );

		if( !m_inited )
		{
			Init();
		}

		NGUITools.SetActive( sprFree.gameObject, SelectorData.MyData.EnableFreeGacha(CURRENCY.SP) );
	}

	public override void DisableUI()
	{
	}
	void Init()
	{
		Store_Data_Sheet sheet = SelectorDB.Instance.GetSheet<Store_Data_Sheet>();
		foreach( var param in sheet.list )
		{
			if( param.store_type != (int)SHOP_TYPE.BOOSTER_PACK )
			{
				continue;
			}

			GameObject obj;
			CURRENCY currency;
			// bill_type names the tab, so WM rows go to scrollLists[0] and SP rows to
			// scrollLists[1].
			TAB tab = (TAB)System.Enum.Parse( typeof( TAB ), param.bill_type );
			if( tab == TAB.WM )
			{
				obj = scrollLists[(int)tab].AddChildGrid();
				currency = CURRENCY.WM;
			}
			else
			{
				obj = scrollLists[(int)tab].AddChildGrid();
				currency = CURRENCY.SP;
			}
			UIItemBooster item = obj.GetComponent<UIItemBooster>();

			if( param.cp_goods_id != -1
				&& SelectorData.MyData.EnableFreeGacha( currency ) && !TutorialMng.IsProgressing )
			{
				Store_Data_Param freeParam = SelectorDB.Instance.GetParam<Store_Data_Param>( param.cp_goods_id );
				item.SetItem( freeParam.count, currency, freeParam.price, freeParam.ID.ToString(), true );
			}
			else
			{
				item.SetItem( param.count, currency, param.price, param.ID.ToString(), false );
			}
			// E.g. ID 7 names the object 007.Item.
			obj.name =  string.Format( "{0:D3}.Item", param.ID );
		}

		m_inited = true;

		_OnChangeTab( TAB.WM );
	}

	void _Reposition()
	{
		scrollLists[0].Reposition();
		scrollLists[1].Reposition();
	}
	void _OnChangeTab( object obj )
	{
		m_curTab = (TAB)System.Enum.Parse( typeof( TAB ), obj.ToString() );
		NGUITools.SetActive( scrollLists[(int)m_curTab].gameObject, true );
		// 1 - tab picks the other of the two lists.
		NGUITools.SetActive( scrollLists[1 - (int)m_curTab].gameObject, false );

		BannerParam param = BannerManager.Instance.GetBannerParam( BANNER_POS.Shop, 2, (int)m_curTab + 1 );
		bannerBooster.Set( param );

		// Repositioning is delayed slightly and covers both lists.
		Invoke( "_Reposition", 0.01f);
	}

	void _OnShowLineUp()
	{
		UIPopupLineUp popup = UIManager.Instance.GetPopupUI<UIPopupLineUp>();
		popup.Set( m_curTab );
	}
}
