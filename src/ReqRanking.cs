/*
 * Fetches one page of infinite battle ranking. Generate sends param[0] as offset and keeps it in
 * m_curPage. On success, Excute stores the reply with SetInfiniteBattleRankData, records the page
 * in MBCurRankPage, and only then posts UPDATE_RANK.
 */
using LitJson;

public class ReqRanking : NetBase
{
    int m_curPage = 0;

    public override bool IsEncrypt
    {
        get
        {
            return false;
        }
    }

    public override string Generate(params object[] param)
    {
        Repo.Ranking_CS packet = new Repo.Ranking_CS();

        packet.cmd = "ranking";
        m_curPage = packet.offset = int.Parse(param[0].ToString());

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.Ranking_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.Ranking_SC res = m_resData as Repo.Ranking_SC;

            SelectorData.MyData.SetInfiniteBattleRankData(res);

            SelectorData.MyData.MBCurRankPage = m_curPage;

            // Posted after the rank data and page are stored, so listeners see the new page.
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_RANK);
        }

        return result;
    }
}
