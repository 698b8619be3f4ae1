/*
 * Requests gacha_free_info with no arguments. On success, it passes the whole reply to
 * MyData.SetGachaEvent; nothing else changes, and the base result is returned.
 */
using LitJson;

public class ReqGachaFreeInfo : NetBase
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
        Repo.GachaFreeInfo_CS packet = new Repo.GachaFreeInfo_CS();

        packet.cmd = "gacha_free_info";

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.GachaFreeInfo_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.GachaFreeInfo_SC res = m_resData as Repo.GachaFreeInfo_SC;

            SelectorData.MyData.SetGachaEvent(res);
        }

        return result;
    }
}
