/*
 * Starter pack shop that builds its list once, on the first update, from the starter-pack rows of
 * the store sheet. It then lays out the grid and resets the scroll view.
 */
using UnityEngine;

public class UIShopStarterPack : UIBase {

	public GameObject prefabItem;
	public UIScrollView scrollView;
	public UIGrid grid;

	bool m_isInited = false;

	public override void UpdateUI()
	{
		UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.STARTER_PACK_SHOP, true );
		if( !m_isInited )
		{
			_Init();
		}

	}
	void _Init()
	{
		Store_Data_Sheet sheet = SelectorDB.Instance.GetSheet<Store_Data_Sheet>();
		foreach( var param in sheet.list )
		{
			if( param.store_type != (int)SHOP_TYPE.STARTER_PACK )
			{
				continue;
			}

			GameObject obj = NGUITools.AddChild( grid.gameObject, prefabItem );
			// bill_type must be a CURRENCY name, or Enum.Parse throws.
			CURRENCY currency  = (CURRENCY)System.Enum.Parse( typeof( CURRENCY ), param.bill_type );
			UIItemStarter item = obj.GetComponent<UIItemStarter>();
			item.SetItem( currency, param.price, param.image_id, param.ID.ToString() );
			// Setting a component's name renames its GameObject, e.g. ID 7 gives Item_007.
			item.name = string.Format( "Item_{0:D3}", param.ID );
		}

		grid.Reposition();
		scrollView.ResetPosition();

		m_isInited = true;
	}
	public override void DisableUI()
	{
	}

}
