/*
 * Sends preliminary_drop_out with no arguments, and any values passed to Generate are ignored. A
 * successful reply changes no local state, so Excute only returns base.Excute's result.
 */
using LitJson;

public class ReqPreliminaryDropOut : NetBase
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
        Repo.PreliminaryDropOut_CS packet = new Repo.PreliminaryDropOut_CS();

        packet.cmd = "preliminary_drop_out";

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.PreliminaryDropOut_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.PreliminaryDropOut_SC res = m_resData as Repo.PreliminaryDropOut_SC;
        }

        return result;
    }
}
