/*
 * Sends send_friend_point with an empty f_game_id, ignoring any arguments passed to Generate. A
 * successful reply changes no local state, so Excute only returns base.Excute's result.
 */
using LitJson;

public class ReqSendFriendPoint : NetBase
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
        Repo.SendFriendPoint_CS packet = new Repo.SendFriendPoint_CS();

        packet.cmd = "send_friend_point";
        packet.f_game_id = string.Empty;

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.SendFriendPoint_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.SendFriendPoint_SC res = m_resData as Repo.SendFriendPoint_SC;
        }

        return result;
    }
}
