/*
 * Lists medal packs from the medal sheet, creating one item per id the first time that id appears.
 * Rows already shown keep their items and are not refreshed. The grid and scroll view are then
 * reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopMedal : UIBase {

	public GameObject prefabMedalItem;
	public UIScrollView scrollView;
	public UIGrid grid;

	Dictionary<int, UIItemMedal> m_listItems = new Dictionary<int, UIItemMedal>();

	public override void UpdateUI()
	{
		UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.WIXROS_MEDAL_BUY, true );

		Medal_Data_Sheet sheet = SelectorDB.Instance.GetSheet<Medal_Data_Sheet>();
		foreach( Medal_Data_Param param in sheet.list )
		{
			UIItemMedal item = null;

			if( !m_listItems.TryGetValue( param.id, out item ) )
			{
				GameObject obj = NGUITools.AddChild( grid.gameObject, prefabMedalItem );
				item = obj.GetComponent<UIItemMedal>();
				// E.g. id 3 with 500 medals gives 03Item_00000500.
				obj.name = string.Format( "{0:D2}Item_{1:D8}", param.id, param.wm_amount );
				m_listItems.Add( param.id, item );

				item.SetItem( param.wm_amount, param.price, param.bonus, param.id.ToString() );
			}
		}
		grid.Reposition();
		scrollView.ResetPosition();
	}

	public override void DisableUI()
	{
	}
}
