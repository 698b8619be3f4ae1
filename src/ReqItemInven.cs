/*
 * Fetches the item inventory with item_inven; Generate takes no arguments. On success, it gives
 * the reply's item data to MyData.SetItem, and no other reply field is read.
 */
using LitJson;

public class ReqItemInven : NetBase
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
        Repo.ItemInven_CS packet = new Repo.ItemInven_CS();

        packet.cmd = "item_inven";

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.ItemInven_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.ItemInven_SC res = m_resData as Repo.ItemInven_SC;

            SelectorData.MyData.SetItem(res.item);
        }

        return result;
    }
}
