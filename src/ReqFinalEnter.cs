/*
 * Sends final_enter with no arguments. On a successful reply, it sets the TICKET currency to
 * res.remain_ticket.
 */
using LitJson;

public class ReqFinalEnter : NetBase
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
        Repo.FinalEnter_CS packet = new Repo.FinalEnter_CS();

        packet.cmd = "final_enter";

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.FinalEnter_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.FinalEnter_SC res = m_resData as Repo.FinalEnter_SC;

            // The ticket count is set to the server's remaining value rather than decremented
            // locally.
            SelectorData.MyData.SetCurrency(CURRENCY.TICKET, res.remain_ticket);
        }

        return result;
    }
}
