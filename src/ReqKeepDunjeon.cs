/*
 * Sends keep_dunjeon with no arguments. On success, it sets the WM currency to res.remain_cash.
 */
using LitJson;

public class ReqKeepDunjeon : NetBase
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
        Repo.KeepDunjen_CS packet = new Repo.KeepDunjen_CS();

        packet.cmd = "keep_dunjeon";

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.KeepDunjen_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.KeepDunjen_SC res = m_resData as Repo.KeepDunjen_SC;

            // The server's remaining balance replaces the local one; no cost is subtracted here.
            SelectorData.MyData.SetCurrency(CURRENCY.WM, res.remain_cash);            
        }

        return result;
    }
}
