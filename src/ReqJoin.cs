/*
 * Registers an account, with IsEncrypt true. Generate sends id, pw and email from param[0] to
 * param[2], so three arguments are required. Excute changes no local state on either outcome and
 * returns base.Excute's result.
 */
using UnityEngine;
using LitJson;

public class ReqJoin : NetBase
{
    public override bool IsEncrypt
    {
        get
        {
            return true;
        }
    }

    public override string Generate(params object[] param) {
        Repo.Join_CS packet = new Repo.Join_CS();

        packet.cmd = "join";
        packet.id = param[0].ToString();
        packet.pw = param[1].ToString();
        packet.email = param[2].ToString();

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
		return JsonMapper.ToObject<Repo.Join_SC>(json);
	}

    public override bool Excute(string json) {
        bool result = base.Excute(json);

        if (result == false)
        {
            
        }

        return result;
    }
}
