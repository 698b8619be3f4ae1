/*
 * Reports the outcome of a final-stage battle and builds InGameData._FinalResultData for the
 * result screen. Generate sends the outcome code and the kill list, and stores the code in
 * m_result. Excute reads that code back to decide how the winning streak changes, so Generate must
 * run before Excute on the same instance.
 */
using LitJson;

public class ReqFinalResult : NetBase
{
    /// <summary>
    /// Outcome code saved by Generate; Excute treats 1 as a win and any other value as a loss.
    /// </summary>
    int m_result;
    public override bool IsEncrypt
    {
        get
        {
            return false;
        }
    }

    public override string Generate(params object[] param)
    {
        Repo.FinalResult_CS packet = new Repo.FinalResult_CS();

        packet.cmd = "final_result";

        // param[0] must parse as an int, or int.Parse throws.
        m_result = packet.result = int.Parse(param[0].ToString());

        //죽은 리스트 전달
        if (SelectorData.InGameData._UnitKillList.Count > 0)
        {
            // Each kill-list entry's _Idx and _Level must print as numbers. With an empty list,
            // drop_card is never assigned.
            packet.drop_card = new Repo.FinalResult_CS.Card_killedlist[SelectorData.InGameData._UnitKillList.Count];

            for (int i = 0; i < SelectorData.InGameData._UnitKillList.Count; ++i)
            {
                long card_idx = long.Parse(SelectorData.InGameData._UnitKillList[i]._Idx.ToString());
                int card_lv = int.Parse(SelectorData.InGameData._UnitKillList[i]._Level.ToString());

                packet.drop_card[i] = new Repo.FinalResult_CS.Card_killedlist();
                packet.drop_card[i].card_idx = card_idx;
                packet.drop_card[i].card_lv = card_lv;
            }
        }
        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.FinalResult_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.FinalResult_SC res = m_resData as Repo.FinalResult_SC;

            //결과창 증표 전달
            SelectorData.InGameData._FinalResultData = new FinalResult();            

            //순위
            SelectorData.MyData.InfiniteBattleRank = SelectorData.InGameData._FinalResultData._nRanking = res.ranking;

            // On a win, the server's consecutive count becomes both the stored and the shown
            // streak. On any other code, the screen shows the streak held before this battle, and
            // then MyData's streak is reset. For example, a streak of 4 followed by a loss shows 4
            // and stores 0; swapping the two assignments would show 0.
            if(m_result == 1)
            {
                SelectorData.MyData.InfiniteBattleNowWinningStreak = SelectorData.InGameData._FinalResultData._nWinCnt = res.consecutive;
            }
            else
            {
                SelectorData.InGameData._FinalResultData._nWinCnt = SelectorData.MyData.InfiniteBattleNowWinningStreak;
                SelectorData.MyData.InfiniteBattleNowWinningStreak = 0;
            }

            SelectorData.InGameData._FinalResultData._nNowItemIdx = res.now_item_idx;
            SelectorData.InGameData._FinalResultData._nNowItemCnt = res.now_item_cnt;
        }

        return result;
    }
}
