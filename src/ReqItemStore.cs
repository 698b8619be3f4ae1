/*
 * Buys a store product chosen by param[0] and applies the purchase locally, with IsEncrypt true.
 * The product code stays in m_itemType between Generate and Excute. Codes 0 to 3 update card
 * slots, decks, stamina or tickets. For every code, the WM currency is then set from
 * res.cash_point and UPDATE_SHOPINFO is posted.
 */
using System;
using LitJson;

public class ReqItemStore : NetBase
{
    /// <summary>
    /// Product code from Generate; Excute branches on it, so Generate must run first on this
    /// instance.
    /// </summary>
    int m_itemType;

    public override bool IsEncrypt
    {
        get
        {
            return true;
        }
    }

    public override string Generate(params object[] param)
    {
        Repo.ItemStore_CS packet = new Repo.ItemStore_CS();

        packet.cmd = "item_store";
        m_itemType = packet.idx = int.Parse(param[0].ToString());

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.ItemStore_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.ItemStore_SC res = m_resData as Repo.ItemStore_SC;

            switch (m_itemType)
            {
                case 0:
                    // The message is built before CardSlotCount is updated, so its second value is
                    // the number of slots added. For example, 50 slots and res.result 55 show 55
                    // and 5.
                    UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.NOTICE), UIUtil.GetText(SYSTEM_STRING.EXTENDED_CARD_SLOT, res.result, res.result - SelectorData.MyData.CardSlotCount), MSG_BOX_TYPE.OK);
                    SelectorData.MyData.CardSlotCount = res.result;
                    SelectorData.MyData.AddBuyCount(LIMIT_TYPE.SLOT, 1);                    
                    break;
                case 1:
                    UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.ADDED_NEW_DECK, MSG_BOX_TYPE.OK);
                    // The new deck is added as -1, the index ReqFormDeck's comment gives a new
                    // deck.
                    SelectorData.MyData.AddNewDeck(-1);
                    SelectorData.MyData.AddBuyCount(LIMIT_TYPE.DECK, 1);                    
                    break;
                case 2:
                    UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.RECHARGED_STAMINA, MSG_BOX_TYPE.OK);
                    // Stamina is set to the server's value, and the recharge countdown restarts at
                    // the full STAMINA_RECHARGE_TIME.
                    SelectorData.MyData.StaminaCur = res.result;
                    SelectorData.MyData.StpCargeRemainTime = SelectorData.GC.STAMINA_RECHARGE_TIME;
                    break;
                case 3:
                    SelectorData.MyData.SetCurrency(CURRENCY.TICKET, res.result);
                    break;
            }

            // Runs for any code, including one outside 0 to 3 that gets no per-product handling.
            SelectorData.MyData.SetCurrency(CURRENCY.WM, res.cash_point);
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_SHOPINFO);
        }

        return result;
    }
}
