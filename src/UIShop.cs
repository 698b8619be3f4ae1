/*
 * Shop scene that checks a purchase and sends the matching server request. _OnBuyItem checks the
 * selected store row against currency, card slot and extension limits, then asks for confirmation.
 * _FnBuyCard sends a card or item request; starter packs need a second confirmation, handled by
 * _FnBuyCardCheckLrig. storeItem and m_currency carry the selection from the checks to these
 * callbacks, so a newer selection replaces it.
 */
using UnityEngine;

public class UIShop : UIScene {
	public enum SUB_SCENE {
		UNKNOWN = -1,

		SHOP_MENU,
		SHOP_MEDAL,
		SHOP_BOOSTERPACK,
		SHOP_STARTERPACK,
		SHOP_SLOT_EXTEND,
	};

	UIPopUpFirstInScript m_popup;
	CURRENCY m_currency;
	Store_Data_Param storeItem;


	public override void UpdateUI()
	{
		base.UpdateUI();

		UINotificationCenter.Instance.PostNotification( NOTIFICATION.CHANGE_BACKGROUND, 2 );
		UINotificationCenter.Instance.PostNotification( NOTIFICATION.MISSON_CHECK );
		if( TutorialMng.IsProgressing )
		{
			m_popup = UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>();
			m_popup.StartFirstIn( "Gacha", 0 );
		}
	}

	public override void DisableUI()
	{
	}

	void _OnBuyItem( object obj )
	{
		// During the tutorial, the gacha request is sent directly, skipping the row lookup, the
		// checks and the confirmation.
		if( TutorialMng.IsProgressing )
		{
			NetManager.Instance.Send( eReq.StartGacha );
			return;
		}
		else
		{
			int goundIdx = int.Parse( obj.ToString() );
			storeItem = SelectorDB.Instance.GetParam<Store_Data_Param>( goundIdx );
			if( storeItem == null )
			{
				Debug.LogError( string.Format( "Invalid Goods IDX({0})!!", (goundIdx) ) );
				return;
			}


			// bill_type must be a CURRENCY name; Enum.Parse throws on any other text.
			m_currency = (CURRENCY)System.Enum.Parse( typeof( CURRENCY ), storeItem.bill_type );
			if( !SelectorData.MyData.IsEnoughCurrency( m_currency, storeItem.price ) )
			{
				// Not enough currency ends the purchase without a message from this method.
				return;
			}
			if( storeItem.store_type == (int)SHOP_TYPE.BOOSTER_PACK || storeItem.store_type == (int)SHOP_TYPE.STARTER_PACK )
			{
				// E.g. 95 cards plus a 10-card pack against 100 slots gives 105 > 100, so the
				// purchase is refused.
				if( SelectorData.MyData.CardCount + storeItem.count > SelectorData.MyData.CardSlotCount )
				{
					UIManager.Instance.Message( SYSTEM_STRING.ERROR, SYSTEM_STRING.NOT_ENOUGH_CARD_SLOT, MSG_BOX_TYPE.OK );
					return;
				}
			}
			else if( storeItem.store_type == (int)SHOP_TYPE.EXTENSION )
			{
				if( storeItem.goods_id == (int)CLASS_TYPE.BINDER_CLASS )
				{
					// Buying is refused once the purchase count reaches the row's limit.
					// UIShopSlotExtend enables its buttons by the same rule.
					if( SelectorData.MyData.GetBuyCount( LIMIT_TYPE.SLOT ) >= storeItem.exchange_limit_num )
					{
						UIManager.Instance.Message( SYSTEM_STRING.ERROR, SYSTEM_STRING.MAX_EXTENDED, MSG_BOX_TYPE.OK );
						return;
					}
				}
				else if( storeItem.goods_id == (int)CLASS_TYPE.DECK_SLOT_EXTEND )
				{
					if( SelectorData.MyData.GetBuyCount( LIMIT_TYPE.DECK ) >= storeItem.exchange_limit_num )
					{
						UIManager.Instance.Message( SYSTEM_STRING.ERROR, SYSTEM_STRING.MAX_EXTENDED, MSG_BOX_TYPE.OK );
						return;
					}
				}
			}

			// Currencies other than WM and SP leave the name empty in the confirmation text.
			string currencyName = string.Empty;
			switch( m_currency )
			{
			case CURRENCY.WM:
				currencyName = UIUtil.GetText( SYSTEM_STRING.CURRENCY_WIXOSS_MEDAL );
				break;
			case CURRENCY.SP:
				currencyName = UIUtil.GetText( SYSTEM_STRING.CURRENCY_SELECTOR_POINT );
				break;
			}
			string description = string.Format( UIUtil.GetText( SYSTEM_STRING.BUY_ITEM_CONFIRM ), storeItem.name, currencyName, storeItem.price );
			UIManager.Instance.Message( UIUtil.GetText( SYSTEM_STRING.CONFIRM ), description, MSG_BOX_TYPE.OKCANCEL, _FnBuyCard );
		}
	}
	void _OnShowDetail( object obj )
	{
		int goundIdx = int.Parse( obj.ToString() );
		Store_Data_Param itemInfo = SelectorDB.Instance.GetParam<Store_Data_Param>( goundIdx );
		UIPopupLineUpStarter popup = UIManager.Instance.GetPopupUI<UIPopupLineUpStarter>();
		popup.Set( itemInfo.itemID );
	}
	void _OnBuyWM( object obj )
	{
		int goundIdx = int.Parse( obj.ToString() );
		Medal_Data_Param itemInfo = SelectorDB.Instance.GetParam<Medal_Data_Param>( goundIdx );
		// The price comes from the medal sheet row with the same index.
		NetManager.Instance.Send( eReq.StoreChk, null, goundIdx, itemInfo.price );
	}
	void _FnBuyCard( MSG_BOX_RETURN ret )
	{
		if( ret != MSG_BOX_RETURN.YES )
		{
			return;
		}

		// Booster and free booster packs send a card purchase at once. Types other than starter
		// pack and booster go through the item request.
		switch( (SHOP_TYPE)storeItem.store_type )
		{
		case SHOP_TYPE.STARTER_PACK:
			string text = UIUtil.GetText( SYSTEM_STRING.STARTER_PACK_CONFIRM );
			UIManager.Instance.MessageQue( UIUtil.GetText( SYSTEM_STRING.CONFIRM ), text, MSG_BOX_TYPE.OKCANCEL, _FnBuyCardCheckLrig );
			break;
		case SHOP_TYPE.BOOSTER_PACK:
		case SHOP_TYPE.FREE_BOOSTER:
			NetManager.Instance.Send( eReq.CardStore, null, storeItem.goods_id, m_currency, storeItem.store_type );
			break;
		default:
			NetManager.Instance.Send( eReq.ItemStore, null, storeItem.goods_id );
			break;
		}
	}
	void _FnBuyCardCheckLrig( MSG_BOX_RETURN ret )
	{
		if( ret != MSG_BOX_RETURN.YES )
		{
			return;
		}
		NetManager.Instance.Send( eReq.CardStore, null, storeItem.goods_id, m_currency, storeItem.store_type );
	}
}
