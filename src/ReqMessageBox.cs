/*
 * Either lists the player's messages or receives one. Generate sends param[0] as idx and remembers
 * it in m_idx. On a successful reply, Excute stores res.message_list when the index is -1. For any
 * other index, it turns res.card_list into owned cards and adds each to MyData and to gatChaCards.
 */
using LitJson;

public class ReqMessageBox : NetBase
{
    /// <summary>
    /// Index from Generate; Excute branches on it, so Generate must come first on this instance.
    /// </summary>
    long m_idx;

    public override bool IsEncrypt
    {
        get
        {
            return false;
        }
    }

    public override string Generate(params object[] param)
    {
        Repo.MessageBox_CS packet = new Repo.MessageBox_CS();

        packet.cmd = "message_box";
        m_idx = packet.idx = long.Parse(param[0].ToString());    //-1:조회

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.MessageBox_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.MessageBox_SC res = m_resData as Repo.MessageBox_SC;

            //조회
            if (m_idx == -1)
            {
                SelectorData.MyData.SetMessageList(res.message_list);
            }
            //수신
            else
            {
                // When card_list is null, gatChaCards keeps its old contents. Otherwise it is
                // cleared first, so it holds only this reply's cards.
                if(res.card_list != null)
                {
                    SelectorData.MyData.gatChaCards.Clear();
                    foreach( var card in res.card_list)
                    {                        
                        CardBase ownCard = null;

                        // The type comes from card_kind here, not from card_idx as in the dungeon
                        // result. SHIGUNI cards get 0 for the limit count.
                        switch (UIUtil.CardTypeFromKind(card.card_kind))
                        {
                            case CARD_TYPE.RULIGU:
                                ownCard = new RuliguCard(card.card_uidx, card.card_idx, card.card_lv, card.card_exp, card.card_skl_kind, 0);
                                break;

                            case CARD_TYPE.SHIGUNI:
                                ownCard = new ShiguniCard(card.card_uidx, card.card_idx, card.card_lv, card.card_exp, card.card_skl_kind, card.card_skl_lv, 0, 0);
                                break;

                            case CARD_TYPE.ARTS:
                            case CARD_TYPE.SPELL:
                                ownCard = new SpellCard(card.card_uidx, card.card_idx, card.card_lv, 0);
                                break;

                            default:
                                // Cards of any other type are skipped with no log, so they appear
                                // in neither MyData nor gatChaCards.
                                continue;
                        }

                        SelectorData.MyData.AddCard(ownCard, true, true);
                        SelectorData.MyData.gatChaCards.Add(ownCard);
                    }
                }
            }
        }

        return result;
    }
}
