/*
 * Sends preliminary_enter with no arguments, and any values passed to Generate are ignored. A
 * successful reply changes no local state, so Excute only returns base.Excute's result.
 */
using LitJson;

public class ReqPreliminaryEnter : NetBase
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
        Repo.PreliminaryEnter_CS packet = new Repo.PreliminaryEnter_CS();

        packet.cmd = "preliminary_enter";

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.PreliminaryEnter_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.PreliminaryEnter_SC res = m_resData as Repo.PreliminaryEnter_SC;
        }

        return result;
    }
}
