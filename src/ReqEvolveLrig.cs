/*
 * Evolves a stored RuliguCard from the server's reply. Generate sends the card's unique index and
 * the chosen skill index. Excute updates that card in place in MyData and records its new card
 * index in the collection.
 */
using UnityEngine;
using LitJson;

public class ReqEvolveLrig : NetBase
{
    public override bool IsEncrypt
    {
        get
        {
            return false;
        }
    }

    public override string Generate(params object[] param) {
        Repo.EvolveLrig_CS packet = new Repo.EvolveLrig_CS();

        packet.cmd = "evolve_lrig";
        packet.evolve_card_uidx = long.Parse(param[0].ToString()); //진화할 리그디 카드 고유번호
        packet.card_skl = int.Parse(param[1].ToString()); //리그디 카드 진화 패널 스킬 선택 인덱스
        
        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
		return JsonMapper.ToObject<Repo.EvolveLrig_SC>(json);
	}

    public override bool Excute(string json) {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.EvolveLrig_SC res = m_resData as Repo.EvolveLrig_SC;

            RuliguCard card = SelectorData.MyData.GetCard(res.card_uidx) as RuliguCard;

            // The card keeps its current _Lock state while its idx, level and skill are replaced.
            // The new idx is also passed to AddCardCollection.
            card.SetInfo(res.card_uidx, res.card_idx, res.card_lv, card._Lock);
            card._skillIdx = res.card_skl_kind;

            SelectorData.MyData.AddCardCollection(res.card_idx);
        }

        return result;
    }
}
