/*
 * Reports the outcome of a preliminary-stage battle and fills InGameData._PreliminaryResultData
 * for the result screen. Generate sends the outcome code from param[0] and the kill list. On
 * success, Excute copies the current and next item index, count and point values from the reply.
 * Unlike the final-stage result, the outcome code is not kept and MyData is not changed.
 */
using LitJson;

public class ReqPreliminaryResult : NetBase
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
        Repo.PreliminaryResult_CS packet = new Repo.PreliminaryResult_CS();

        packet.cmd = "preliminary_result";

        // param[0] must parse as an int, or int.Parse throws.
        packet.result = int.Parse(param[0].ToString());

        //죽은 리스트 전달
        if (SelectorData.InGameData._UnitKillList.Count > 0)
        {
            // Each kill-list entry's _Idx and _Level must print as numbers. With an empty list,
            // drop_card is never assigned.
            packet.drop_card = new Repo.PreliminaryResult_CS.Card_killedlist[SelectorData.InGameData._UnitKillList.Count];

            for (int i = 0; i < SelectorData.InGameData._UnitKillList.Count; ++i)
            {
                long card_idx = long.Parse(SelectorData.InGameData._UnitKillList[i]._Idx.ToString());
                int card_lv = int.Parse(SelectorData.InGameData._UnitKillList[i]._Level.ToString());

                packet.drop_card[i] = new Repo.PreliminaryResult_CS.Card_killedlist();
                packet.drop_card[i].card_idx = card_idx;
                packet.drop_card[i].card_lv = card_lv;
            }
        }

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.PreliminaryResult_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.PreliminaryResult_SC res = m_resData as Repo.PreliminaryResult_SC;

            //결과창 증표 전달
            SelectorData.InGameData._PreliminaryResultData = new PreliminaryResult();
            // A new PreliminaryResult is created just before these assignments. Fields not set
            // here keep its defaults rather than a previous battle's values.
            SelectorData.InGameData._PreliminaryResultData._nNowItemIdx = res.now_item_idx;
            SelectorData.InGameData._PreliminaryResultData._nNowItemCnt = res.now_item_cnt;
            SelectorData.InGameData._PreliminaryResultData._nNowPT = res.now_pt;

            SelectorData.InGameData._PreliminaryResultData._nNextItemIdx = res.next_item_idx;
            SelectorData.InGameData._PreliminaryResultData._nNextItemCnt = res.next_item_cnt;
            SelectorData.InGameData._PreliminaryResultData._nNextPT = res.next_pt;            
        }

        return result;
    }
}
