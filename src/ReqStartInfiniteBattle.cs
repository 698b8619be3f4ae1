/*
 * Starts an Infinite Tower battle and loads the AI opponent from the reply. Generate adds fields
 * according to the battle type stored in InGameData, so that type must be set before the request
 * is built. On success, Excute clears the previous opponent and updates stamina, except on later
 * time-attack rounds. It then stores the AI Lrig index, name and stage, and builds AI cards the
 * same way as the dungeon start.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 무한의 탑 대전 (예선전 / 7전 / 타임어택 통합)
/// </summary>
public class ReqStartInfiniteBattle : NetBase
{
    public override bool IsEncrypt {
        get {
            return false;
        }
    }

    public ReqStartInfiniteBattle()
    {

    }

	public override string Generate( params object[] param )
	{
		Repo.StartInfiniteBattle_CS cs = new Repo.StartInfiniteBattle_CS();
		cs.cmd = "start_infinite_battle";
		cs.battle_kind = int.Parse( param[0].ToString() );
		// param[1] is the difficulty. param[2] is read only for a preliminary, so other battle
		// types can pass just two arguments.
		cs.battle_diff= int.Parse(param[1].ToString());
		// 예선전이라면 스테이지 설정
		if(SelectorData.InGameData._BattleType == BATTLE_TYPE.PRELIMINARY)
		{
			cs.stage_idx = int.Parse( param[2].ToString() );		
		}		
		if(SelectorData.InGameData._BattleType == BATTLE_TYPE.TIMEATTACK)
		{
			// The round is taken from InGameData, not from a param, so it must be up to date
			// before Generate runs.
			cs.tac_round = SelectorData.InGameData._TimeAttackRound;
		}
		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.StartInfiniteBattle_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			Repo.StartInfiniteBattle_SC SC = m_resData as Repo.StartInfiniteBattle_SC;
			// Reset before the reply is read, so a null ai_deck leaves no opponent from an earlier
			// battle.
			SelectorData.InGameData._AILrigIdx = 0;
			SelectorData.InGameData._AILrigName = string.Empty;
			SelectorData.InGameData._AILrig = null;
			SelectorData.InGameData._AIDeckList.Clear();
			// In a time attack, stamina is only charged on round 1, so later rounds keep the local
			// stamina as is.
			if(SelectorData.InGameData._BattleType != BATTLE_TYPE.TIMEATTACK || SelectorData.InGameData._TimeAttackRound == 1)
			{
				// 스테미너 갱신
				SelectorData.MyData.StaminaCur = (SC.remain_stamina);
				SelectorData.MyData.StpCargeRemainTime = SC.remain_time;
			}

			// AI Lrig Idx
			SelectorData.InGameData._AILrigIdx = SC.lrig_idx;
			// AI Lrig Name
			SelectorData.InGameData._AILrigName = SC.lrig_name;
			// Dunjeon Idx
			SelectorData.InGameData._StageIdx = SC.dunjeon_idx;
			// AI Deck 및 Lrig 생성
			if(SC.ai_deck != null)
			{
				foreach(Repo.StartInfiniteBattle_SC.Infinite_AIData aiData in SC.ai_deck)
				{
					CardBase aiCard = null;	
					CARD_TYPE cardType = CARD_TYPE.UNKNOWN;
					// An unlisted or differently cased ai_type keeps UNKNOWN and is skipped by the
					// continue below.
					switch(aiData.ai_type)
					{						
						case "SIGN":
						{
							cardType = CARD_TYPE.SHIGUNI;
						}
						break;

						case "LRIG":
						{
							cardType = CARD_TYPE.RULIGU;
						}
						break;

						case "SPELL":
						{
							cardType = CARD_TYPE.SPELL;
						}
						break;

						case "ARTS":
						{
							cardType = CARD_TYPE.ARTS;
						}
						break;
					}					
					switch(cardType)
					{
						case CARD_TYPE.RULIGU:
						{
							aiCard = new RuliguCard(0,aiData.ai_idx,aiData.ai_level,0,aiData.ai_skill_idx,0);
						}
						break;
						case CARD_TYPE.SHIGUNI:
						{
							aiCard = new ShiguniCard(0,aiData.ai_idx,aiData.ai_level,0,aiData.ai_skill_idx,aiData.ai_skill_lv,0,0);
						}
						break;
						case CARD_TYPE.ARTS:
						case CARD_TYPE.SPELL:
						{
							aiCard = new SpellCard(0,aiData.ai_idx,aiData.ai_level,0);
						}
						break;
						default:
						continue;						
					}
					// Unlike the dungeon start, no card type string is set on these cards.
					if(cardType == CARD_TYPE.RULIGU)
					{
						// 루리구는 따로 관리
						SelectorData.InGameData._AILrig = aiCard;
					}
					else
					{
						SelectorData.InGameData._AIDeckList.Add(aiCard);
					}
				}			
			}
		}
		
		return bFlag;
	}
}
