/*
 * Shows the card binder and deck slot extension offers, each read from the store row named by its
 * item's storeID.
 */
using UnityEngine;

public class UIShopSlotExtend : UIBase {

	public UIItemSlotExtend cardBinderExtend;
	public UIItemSlotExtend deckExtend;

	public override void UpdateUI()
	{
		UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.CARD_BINDER_DECK_SLOT_BUY, true );
		string slotText = string.Empty;

		Store_Data_Param param = SelectorDB.Instance.GetParam<Store_Data_Param>( cardBinderExtend.storeID );
		// The slot text shows the current and resulting counts, e.g. 100 slots plus 20 gives
		// 100>120. The last argument is true while the purchase count is under the row's limit.
		slotText = string.Format( "{0}>{1}", SelectorData.MyData.CardSlotCount, SelectorData.MyData.CardSlotCount + param.count );
		cardBinderExtend.SetItem( param.name, param.price, param.description, slotText, (SelectorData.MyData.GetBuyCount( LIMIT_TYPE.SLOT ) < param.exchange_limit_num) );


		param = SelectorDB.Instance.GetParam<Store_Data_Param>( deckExtend.storeID);
		slotText = string.Format( "{0}>{1}", SelectorData.MyData.DeckCount, SelectorData.MyData.DeckCount + param.count );
		deckExtend.SetItem( param.name, param.price, param.description, slotText, (SelectorData.MyData.GetBuyCount( LIMIT_TYPE.DECK ) < param.exchange_limit_num) );
	}

	public override void DisableUI()
	{
	}
}
