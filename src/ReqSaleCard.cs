/*
 * Sells cards by unique index and shows the SP gained. Generate turns the long[] in param[0] into
 * card_list entries. On success, Excute shows the SP difference and then sets SP to the server's
 * remaining amount.
 */
using LitJson;

public class ReqSaleCard : NetBase
{
    public override bool IsEncrypt
    {
        get
        {
            return false;
        }
    }

    public override string Generate(params object[] param)
    {
        Repo.SaleCard_CS packet = new Repo.SaleCard_CS();

        packet.cmd = "sale_card";

        // param[0] must be a long[]; anything else gives null here, and uid.Length throws. An
        // empty array sends an empty card_list.
        long[] uid = param[0] as long[];

        packet.card_list = new Repo.SaleCard_CS.Card_listData[uid.Length];
        for (int i = 0; i < uid.Length; ++i)
        {
            long card_uidx = long.Parse(uid[i].ToString());
            packet.card_list[i] = new Repo.SaleCard_CS.Card_listData();
            packet.card_list[i].card_uidx = card_uidx;
        }

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.SaleCard_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.SaleCard_SC res = m_resData as Repo.SaleCard_SC;

            // The delta uses the SP held before the SetCurrency call below. For example, 1000 held
            // and remain_game_point 1300 show 300.
            long deltaSp = res.remain_game_point - SelectorData.MyData.GetCurrency(CURRENCY.SP);
            string text = UIUtil.GetText(SYSTEM_STRING.INCREASE_SP, deltaSp);

            UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.SELL), text, MSG_BOX_TYPE.OK);
            SelectorData.MyData.SetCurrency(CURRENCY.SP, res.remain_game_point);
        }

        return result;
    }
}
