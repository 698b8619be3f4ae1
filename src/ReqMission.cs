/*
 * Either loads mission data or clears one mission. Generate sends param[0] as idx and keeps it in
 * m_missionIdx. On success, Excute passes the reply to MissionManager.SetMissionDatas when the
 * index is -1. For any other index, it marks that index cleared via ClearMission.
 */
using LitJson;

public class ReqMission : NetBase
{
    int m_missionIdx;

    public override bool IsEncrypt
    {
        get
        {
            return false;
        }
    }

    public override string Generate(params object[] param)
    {
        Repo.Mission_CS packet = new Repo.Mission_CS();

        packet.cmd = "mission";
        m_missionIdx = packet.idx = int.Parse(param[0].ToString());

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.Mission_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.Mission_SC res = m_resData as Repo.Mission_SC;

            if(m_missionIdx == -1)
                MissionManager.SetMissionDatas(res);
            else
                MissionManager.ClearMission(m_missionIdx);
        }

        return result;
    }
}
