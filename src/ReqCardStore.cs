using UnityEngine;
using System;

/// <summary>
/// Buys from the card store and applies the results. Generate records the store index, currency and
/// shop type for Excute. Excute rebuilds the gacha result list from the reply, adds each card to
/// the inventory, and advances card missions. It then either switches to the gacha scene or opens a
/// purchase popup, and writes the remaining currency, the free gacha time and any ENA gained.
/// </summary>
public class ReqCardStore : NetBase
{
	private int m_storeIdx;
	private CURRENCY m_currency = CURRENCY.WM;
	private SHOP_TYPE m_shopType = SHOP_TYPE.BOOSTER_PACK;

	public override bool IsEncrypt { get { return true; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.CardStore_CS CS = new Repo.CardStore_CS();
		CS.cmd = "card_store";
		m_storeIdx = CS.idx = int.Parse(param[0].ToString());
		// Enum.Parse accepts either the member name or its numeric value as text.
		m_currency = (CURRENCY)Enum.Parse(typeof(CURRENCY), param[1].ToString());
		m_shopType = (SHOP_TYPE)Enum.Parse(typeof(SHOP_TYPE), param[2].ToString());

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.CardStore_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.CardStore_SC SC = m_resData as Repo.CardStore_SC;

			// The previous gacha results are discarded, so gatChaCards holds only this purchase.
			SelectorData.MyData.gatChaCards.Clear();
			SelectorData.MyData.gatChaType = m_currency;

			foreach(Repo.CardStore_SC.CardData data in SC.card)
			{
				CardBase card = null;

				switch(UIUtil.CardTypeFromKind(data.c_kind))
				{
				case CARD_TYPE.RULIGU:
					card = new RuliguCard(data.c_uidx, data.c_idx, data.c_lv, data.c_exp, data.c_skl_kind, 0);
					break;
				case CARD_TYPE.SHIGUNI:
					card = new ShiguniCard(data.c_uidx, data.c_idx, data.c_lv, data.c_exp, data.c_skl_kind, data.c_skl_lv, 
						data.limit_cnt, 0);
					break;
				case CARD_TYPE.ARTS:
				case CARD_TYPE.SPELL:
					card = new SpellCard(data.c_uidx, data.c_idx, data.c_lv, 0);
					break;
				// Cards of an unknown type skip both the inventory and the result list, so they do
				// not count toward missions.
				default:
					continue;
				}

				// The third argument is true only for starter packs.
				SelectorData.MyData.AddCard(card, true, m_shopType == SHOP_TYPE.STARTER_PACK);
				SelectorData.MyData.gatChaCards.Add(card);

			}

			// 혼연일체용 카드 획득 미션 카운트 업
			MissionManager.UpdateMission(MISSION_TYPE.GET_CARD, 0, SelectorData.MyData.gatChaCards.Count, false);

			if(m_shopType == SHOP_TYPE.BOOSTER_PACK || m_shopType == SHOP_TYPE.FREE_BOOSTER)
			{
				UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIGatCha);
				// BUY_CARD progress goes to sub-id 0 when the currency's numeric value equals
				// WIXOS_MEDAL and to sub-id 1 otherwise.
				if ((int)m_currency == (int)INVENTORY_CASH.WIXOS_MEDAL )
					MissionManager.UpdateMission(MISSION_TYPE.BUY_CARD, 0, SelectorData.MyData.gatChaCards.Count, false);
				else
					MissionManager.UpdateMission(MISSION_TYPE.BUY_CARD, 1, SelectorData.MyData.gatChaCards.Count, false);
			}
			else
			{
				// Other shop types show a popup titled with the store row's name and listing the
				// cards just bought.
				Store_Data_Param param = SelectorDB.Instance.GetParam<Store_Data_Param>(m_storeIdx, 0);
				UIPopupBuyCardResult popup = UIManager.Instance.GetPopupUI<UIPopupBuyCardResult>();
				popup.SetCardList(UIUtil.GetText(SYSTEM_STRING.PURCHASED, param.name), SelectorData.MyData.gatChaCards.ToArray());
				popup.OpenUI();
			}

			// remain_cash is written to WM for WM purchases and to SP for every other currency.
			if (m_currency == CURRENCY.WM)
				SelectorData.MyData.SetCurrency(CURRENCY.WM, SC.remain_cash);
			else
				SelectorData.MyData.SetCurrency(CURRENCY.SP, SC.remain_cash);

			if (m_shopType == SHOP_TYPE.FREE_BOOSTER)
				SelectorData.MyData.SetFreeGaChaDate(m_currency, SelectorData.MyData.ServerTime);

			if (SC.ena > 0)
			{
				// The gain shown is the server total minus the local ENA before the update, so it
				// must be computed before SetCurrency. Example: 100 held and a reply of 150 shows
				// 50.
				UIManager.Instance.MessageQue(UIUtil.GetText(SYSTEM_STRING.NOTICE), 
					UIUtil.GetText(SYSTEM_STRING.DUP_LRIG_CHANGE_ENA, SC.ena - SelectorData.MyData.GetCurrency(CURRENCY.ENA)), 
					MSG_BOX_TYPE.OK);
				SelectorData.MyData.SetCurrency(CURRENCY.ENA, SC.ena);
			}
		}

		return bResult;
	}
}
