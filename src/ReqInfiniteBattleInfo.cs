/*
 * Requests infinite_battle_info with no arguments. On success, it hands only the reply's
 * battle_kind and battle_end to MyData.SetCurrentBattle, and returns the base result.
 */
using LitJson;

public class ReqInfiniteBattleInfo : NetBase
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
        Repo.InfiniteBattleInfo_CS packet = new Repo.InfiniteBattleInfo_CS();

        packet.cmd = "infinite_battle_info";

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.InfiniteBattleInfo_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.InfiniteBattleInfo_SC res = m_resData as Repo.InfiniteBattleInfo_SC;

            //kind = 0 , big, challenge 가능
            //kind = 1 , final기간이 끝남 , 집계중
            //kind = 2 , 명전이 끝나고 버튼 누르면 기간 변경됨
            SelectorData.MyData.SetCurrentBattle(res.battle_kind, res.battle_end);
        }

        return result;
    }
}
