/*
 * Sends the final_drop_out command with no arguments, and any values passed to Generate are
 * ignored. A successful reply changes no local state, so Excute only returns base.Excute's result.
 */
using LitJson;

public class ReqFinalDropOut : NetBase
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
        Repo.FinalDropOut_CS packet = new Repo.FinalDropOut_CS();

        packet.cmd = "final_drop_out";

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.FinalDropOut_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.FinalDropOut_SC res = m_resData as Repo.FinalDropOut_SC;           
        }

        return result;
    }
}
