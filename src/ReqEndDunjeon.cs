/*
 * Reports the outcome of a dungeon run and applies what the server grants for it. Generate sends
 * the outcome code from param[0] and every unit in InGameData._UnitKillList as an index and level
 * pair. When base.Excute succeeds, Excute reads the reply from m_resData and rebuilds
 * InGameData._NormalResultData for the result screen. It also adds the granted cards, items,
 * experience and currencies to MyData. The level-up deltas are taken from MyData values that this
 * method reads but never changes.
 */
using UnityEngine;
using LitJson;

public class ReqEndDunjeon : NetBase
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
        Repo.EndDunjeon_CS packet = new Repo.EndDunjeon_CS();

        packet.cmd = "end_dunjeon";
        // param[0] must be present and its text must parse as an int; otherwise int.Parse throws
        // and no JSON is produced.
        packet.game_result = int.Parse(param[0].ToString());

        //죽은 리스트 전달
        if (SelectorData.InGameData._UnitKillList.Count > 0)
        {
            // The array length equals the list count, so index i lines up with each kill entry.
            // Each entry's _Idx and _Level go through ToString and back through Parse, so their
            // text must be numeric. With an empty kill list this block is skipped and drop_card is
            // never assigned here.
            packet.drop_card = new Repo.EndDunjeon_CS.Card_killedlist[SelectorData.InGameData._UnitKillList.Count];

            for (int i = 0; i < SelectorData.InGameData._UnitKillList.Count; ++i)
            {
                long card_idx = long.Parse(SelectorData.InGameData._UnitKillList[i]._Idx.ToString());
                int card_lv = int.Parse(SelectorData.InGameData._UnitKillList[i]._Level.ToString());

                packet.drop_card[i] = new Repo.EndDunjeon_CS.Card_killedlist();
                packet.drop_card[i].card_idx = card_idx;
                packet.drop_card[i].card_lv = card_lv;
            }
        }

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.EndDunjeon_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            // A fresh NormalResult then replaces the previous one, so the result screen holds only
            // this run's rewards.
            Repo.EndDunjeon_SC res = m_resData as Repo.EndDunjeon_SC;

            //결과창 증표 전달
            SelectorData.InGameData._NormalResultData = new NormalResult();

            //획득 카드
            if (res.get_card != null)
            {
                // Each granted card's type comes from its card_idx. RULIGU and SHIGUNI cards carry
                // experience and skill kind, and only SHIGUNI also gets a skill level and
                // limit_cnt. ARTS and SPELL both become a SpellCard built from uidx, idx and level
                // alone.
                foreach (var item in res.get_card)
                {
                    CARD_TYPE eType = UIUtil.GetCardType(item.card_idx);

                    CardBase card = null;

                    switch(eType)
                    {
                        case CARD_TYPE.RULIGU:
                            card = new RuliguCard(item.card_uidx, item.card_idx, item.card_lv, item.card_exp, item.card_skl_kind, 0);
                            break;

                        case CARD_TYPE.SHIGUNI:
                            card = new ShiguniCard(item.card_uidx, item.card_idx, item.card_lv, item.card_exp, item.card_skl_kind, item.card_skl_lv, item.limit_cnt, 0);
                            break;

                        case CARD_TYPE.ARTS:
                        case CARD_TYPE.SPELL:
                            card = new SpellCard(item.card_uidx, item.card_idx, item.card_lv, 0);
                            break;

                        default:
                            // A card of any other type is logged and skipped by continue, so it is
                            // neither added to MyData nor listed on the result screen.
                            Debug.LogError(string.Format("Invalid Card Type : {0} ( {1} )", item.card_idx, eType));
                            continue;
                    }

                    SelectorData.MyData.AddCard(card, true, true);
                    SelectorData.InGameData._NormalResultData._GetCardList.Add(item.card_idx);
                }
            }
            // Cards in msg_card are only listed on the result screen; unlike get_card, they are
            // not added to MyData here.
            if(res.msg_card != null)
            {
                foreach (var item in res.msg_card)
                {
                    SelectorData.InGameData._NormalResultData._GetCardList.Add(item.card_idx);
                }
            }
            //획득 아이템
            if (res.get_item != null)
            {
                // Each item goes both to the result screen list and, by index and count, into
                // MyData's inventory.
                foreach (var item in res.get_item)
                {
                    SelectorData.InGameData._NormalResultData._Item.Add(item);
                    SelectorData.MyData.AddItem(item.item_idx, item.item_cnt);
                }
            }

            // Runs before AccountExpCur changes, and only when the server level is higher. Each
            // delta is the server value minus the local value. For example, AccountLevel 5 and
            // user_lv 7 give _nLvelUp 2, and 40 local slots against slot_max 45 give _nCardSlot 5.
            // Without a level rise, the three fields keep NormalResult's defaults.
            if (SelectorData.MyData.AccountLevel < res.user_lv)
            {
                SelectorData.InGameData._NormalResultData._nLvelUp = res.user_lv - SelectorData.MyData.AccountLevel;
                SelectorData.InGameData._NormalResultData._nCardSlot = res.slot_max - SelectorData.MyData.CardSlotCount;
                SelectorData.InGameData._NormalResultData._nMaxStamina = res.stamina_max - SelectorData.MyData.StaminaMax;
            }

            // Experience is added to the stored amount rather than replacing it. lrig_exp and
            // coin_point raise the ENA and SP currencies by those amounts.
            SelectorData.MyData.AccountExpCur += res.user_exp;
            SelectorData.MyData.IncreaseCurrency(CURRENCY.ENA, res.lrig_exp);
            SelectorData.MyData.IncreaseCurrency(CURRENCY.SP, res.coin_point);

            SelectorData.InGameData._NormalResultData._nUserExp = res.user_exp;
            SelectorData.InGameData._NormalResultData._nLrigExp = res.lrig_exp;
            SelectorData.InGameData._NormalResultData._nCoinPoint = res.coin_point;
        }

        return result;
    }
}
