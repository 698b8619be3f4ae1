/*
 * Sends the friend command with idx fixed at 0 and an empty f_id, ignoring any arguments. A
 * successful reply leaves local state unchanged, so Excute only passes on base.Excute's result.
 */
using LitJson;

public class ReqFriend : NetBase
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
        Repo.Friend_CS packet = new Repo.Friend_CS();

        packet.cmd = "friend";
        packet.idx = 0;     //deleteIdx
        packet.f_id = string.Empty;

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.Friend_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.Friend_SC res = m_resData as Repo.Friend_SC;
        }

        return result;
    }
}
