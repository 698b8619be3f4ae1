/*
 * Starts a dungeon run for the given dungeon index and, on success, updates stamina and rebuilds
 * the AI opponent from the reply. Each ai_deck entry's ai_type string is mapped to a card type. A
 * card is then built from the entry's index, level and skill fields, and it goes either to the
 * single AI Lrig slot or to the AI deck list.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 던전게임 시작
/// </summary>
public class ReqStartDunjeon : NetBase
{
    public override bool IsEncrypt {
        get {
            return false;
        }
    }

    public ReqStartDunjeon()
    {

    }

	public override string Generate( params object[] param )
	{
		Repo.StartDunjeon_CS cs = new Repo.StartDunjeon_CS();
		cs.cmd = "start_dunjeon";
        cs.dunjeon_idx = int.Parse(param[0].ToString());
		
		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.StartDunjeon_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			Repo.StartDunjeon_SC SC = m_resData as Repo.StartDunjeon_SC;
			// 나머지 스태미너
			SelectorData.MyData.StaminaCur = (SC.remain_stamina);
			SelectorData.MyData.StpCargeRemainTime = SC.remain_time;			
			// Cleared first, so a reply with a null ai_deck leaves no opponent from an earlier
			// run.
			SelectorData.InGameData._AILrig = null;
			SelectorData.InGameData._AIDeckList.Clear();

			// AI Deck 및 Lrig 생성
			if(SC.ai_deck != null)
			{
				foreach(Repo.StartDunjeon_SC.Dunjeon_AIData aiData in SC.ai_deck)
				{
					CardBase aiCard = null;	
					CARD_TYPE cardType = CARD_TYPE.UNKNOWN;
					// Matching is case-sensitive. Any other string leaves the type UNKNOWN, and
					// the next switch skips that entry with continue.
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
							aiCard = new RuliguCard(0,aiData.ai_idx,aiData.ai_level,0,aiData.ai_skill_idx ,0);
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
							// ARTS and SPELL share the SpellCard class; the type string set below
							// keeps them apart.
							aiCard = new SpellCard(0,aiData.ai_idx,aiData.ai_level,0);
						}
						break;
						default:
						continue;						
					}	
					// The type is lower-cased, so "SIGN" is stored as "sign".
					aiCard.SetCardType(aiData.ai_type.ToLower());					
					// If several LRIG entries arrive, the last one overwrites the Lrig slot.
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
