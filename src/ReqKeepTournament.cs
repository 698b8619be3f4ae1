/*
 * Sends keep_tournament with no arguments, and any values passed to Generate are ignored. A
 * successful reply changes no local state, so Excute just returns base.Excute's result.
 */
using LitJson;

public class ReqKeepTournament : NetBase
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
        Repo.KeepTournament_CS packet = new Repo.KeepTournament_CS();

        packet.cmd = "keep_tournament";

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.KeepTournament_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.KeepTournament_SC res = m_resData as Repo.KeepTournament_SC;
        }

        return result;
    }
}
