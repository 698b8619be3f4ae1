/*
 * Sends get_user_info with an empty id and no other fields. Excute applies nothing from the reply
 * and only returns base.Excute's result.
 */
using LitJson;

public class ReqGetUserInfo : NetBase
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
        Repo.GetUserInfo_CS packet = new Repo.GetUserInfo_CS();

        packet.cmd = "get_user_info";
        packet.id = string.Empty;

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.GetUserInfo_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
        }

        return result;
    }
}
