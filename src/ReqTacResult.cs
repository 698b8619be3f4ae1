/*
 * Reports a time-attack round result and applies the rewards in the reply. Generate sends the
 * result code, the elapsed time, a retry flag and one drop entry for each killed unit in
 * InGameData. Excute creates a fresh TimeAttackResult and adds the received cards to the
 * collection. It records their indices along with the message-card indices and time records, and
 * computes level-up differences. It then adds experience, increases ENA and SP, stores the round,
 * and marks the dungeon cleared on a win in round 3.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 타임어택 리ザルト
/// </summary>
public class ReqTacResult : NetBase
{
    public override bool IsEncrypt {
        get {
            return false;
        }
    }

    public ReqTacResult()
    {

    }

	public override string Generate( params object[] param )
	{
		Repo.TacResult_CS cs = new Repo.TacResult_CS();
		cs.cmd = "tac_result";
		cs.game_result = int.Parse( param[0].ToString() );
		cs.time = long.Parse(param[1].ToString());
		if(SelectorData.InGameData._TimeAttackRetry)
		{
			cs.game_continue = 1;
		}
		else
		{
			cs.game_continue = 0;
		}

		// drop_card is assigned only when at least one unit was killed. Each entry copies that
		// unit's _Idx and _Level in list order.
		if(SelectorData.InGameData._UnitKillList.Count > 0)
		{
			cs.drop_card = new Repo.TacResult_CS.Drop_cardData[SelectorData.InGameData._UnitKillList.Count];
			for(int i=0;i<SelectorData.InGameData._UnitKillList.Count;i++)
			{
				cs.drop_card[i] = new Repo.TacResult_CS.Drop_cardData();				
				cs.drop_card[i].card_idx = SelectorData.InGameData._UnitKillList[i]._Idx;				
				cs.drop_card[i].card_lv = SelectorData.InGameData._UnitKillList[i]._Level;
			}
		}

        string s = cs.ToJson();

        return s;
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.TacResult_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			Repo.TacResult_SC SC = m_resData as Repo.TacResult_SC;
			// A new object for each reply, so card lists and time records from an earlier round do
			// not pile up.
			SelectorData.InGameData._TimeAttackResultData = new TimeAttackResult();
			if(SC.get_card != null)
			{
				foreach(Repo.TacResult_SC.Get_cardData cardData in SC.get_card)
				{					
					// 카드 시그니 얻기 
					// 1. 타입을 알아온다. (정수 자릿수로 판단함)
					CARD_TYPE cardType = UIUtil.GetCardType(cardData.card_idx);
					CardBase newCard = null;

					switch(cardType)
					{
						case CARD_TYPE.RULIGU:
						{
							newCard = new RuliguCard(cardData.card_uidx, cardData.card_idx,cardData.card_lv,cardData.card_exp,cardData.card_skl_kind,0);
						}
						break;
						case CARD_TYPE.SHIGUNI:
						{
							newCard = new ShiguniCard(cardData.card_uidx, cardData.card_idx,cardData.card_lv,cardData.card_exp,cardData.card_skl_kind,cardData.card_skl_lv,cardData.limit_cnt,0);
						}
						break;
						case CARD_TYPE.ARTS:
						case CARD_TYPE.SPELL:
						{
							newCard = new SpellCard(cardData.card_uidx, cardData.card_idx,cardData.card_lv,0);
						}
						break;

						default:
						{
							// Cards of unknown type are logged and skipped, so they reach neither
							// the collection nor the result list.
							Debug.LogError(string.Format("Invalid Card Type : {0} ( {1} )",cardData.card_idx, cardType));
							continue;
						}
					}

					// 카드 생성
					SelectorData.MyData.AddCard(newCard, true, true);
					// Message cards below are only listed for display; they are not added to the
					// collection here.
					SelectorData.InGameData._TimeAttackResultData._GetCardList.Add(cardData.card_idx);				
				}
			}
			if(SC.msg_card != null)
			{
				foreach(Repo.TacResult_SC.Msg_cardData msgCardData in SC.msg_card)
				{
					SelectorData.InGameData._TimeAttackResultData._GetCardList.Add(msgCardData.card_idx);	
				}
			}
			if(SC.time != null)
			{
				SelectorData.InGameData._TimeAttackResultData._TimeRecord.AddRange(SC.time);
			}
			// 레벨업
			if(SelectorData.MyData.AccountLevel < SC.user_lv)
			{
				SelectorData.InGameData._NormalResultData._nLvelUp = SC.user_lv - SelectorData.MyData.AccountLevel;
				SelectorData.InGameData._NormalResultData._nCardSlot = SC.slot_max - SelectorData.MyData.CardSlotCount;
				SelectorData.InGameData._NormalResultData._nMaxStamina = SC.stamina_max - SelectorData.MyData.StaminaMax;
			}
			// user_exp is added as a gain, not set as a new total.
			SelectorData.MyData.AccountExpCur += SC.user_exp;
			SelectorData.MyData.IncreaseCurrency(CURRENCY.ENA, SC.lrig_exp);
			SelectorData.MyData.IncreaseCurrency(CURRENCY.SP, SC.game_point);
			SelectorData.InGameData._TimeAttackResultData._nUserExp = SC.user_exp;
			SelectorData.InGameData._TimeAttackResultData._nLrigExp = SC.lrig_exp;
			SelectorData.InGameData._TimeAttackResultData._nGamePoint = SC.game_point;
			SelectorData.InGameData._TimeAttackResultData._nRound = SC.round;
			// The round from the reply replaces the local round, which ReqStartInfiniteBattle's
			// Generate sends as tac_round for the next battle.
			SelectorData.InGameData._TimeAttackRound = SelectorData.InGameData._TimeAttackResultData._nRound;
			// A dungeon clear needs both the local win flag and round 3 from the server.
			if(SelectorData.InGameData._bIsGameWin && SC.round == 3)
			{
				SelectorData.MyData.ClearDungeon(SelectorData.InGameData._StageIdx);
			}
		}
		
		return bFlag;
	}
}
