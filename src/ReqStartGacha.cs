/*
 * Runs the encrypted start_gacha draw and turns the single card in the reply into the player's
 * first gacha card. It resets the gacha result list and builds the card by type. It records the
 * card's index and skill in firstData, queues a conversation tutorial and saves that data. Then it
 * adds the card to the collection and the result list, and posts the first-in event and a scene
 * change to the gacha screen.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 가챠 실행 (프리미엄 추가 뽑기)
/// </summary>
public class ReqStartGacha : NetBase
{
    public override bool IsEncrypt {
        get {
            return true;
        }
    }

    public ReqStartGacha()
    {

    }

	public override string Generate( params object[] param )
	{
		Repo.StartGacha_CS cs = new Repo.StartGacha_CS();
		cs.cmd = "start_gacha";
		
		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.StartGacha_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			Repo.StartGacha_SC SC = m_resData as Repo.StartGacha_SC;
			SelectorData.MyData.gatChaCards.Clear();
			// 웜스톤 가차!
			SelectorData.MyData.gatChaType = CURRENCY.WM;

			CardBase card = null;
			// The card type is worked out from card_idx alone.
			CARD_TYPE type = UIUtil.GetCardType(SC.card_idx);
			switch(type)
			{
				case CARD_TYPE.RULIGU:
				{
					// -100 is passed as the card uidx for all three card kinds, with level 1.
					card = new RuliguCard(-100,SC.card_idx,1,0,SC.card_skill,0);
				}
				break;
				case CARD_TYPE.SHIGUNI:
				{
					card = new ShiguniCard(-100,SC.card_idx,1,0,SC.card_skill,1,0,0);
				}
				break;
				case CARD_TYPE.ARTS:
				case CARD_TYPE.SPELL:
				{
					card = new SpellCard(-100,SC.card_idx,1,0);
				}
				break;
				default:
				break;
			}

			SelectorData.MyData.firstData.cardIdx = SC.card_idx;
			SelectorData.MyData.firstData.cardSkillIdx = SC.card_skill;
			// 튜토리얼 대화 필요!!
			SelectorData.MyData.firstData.proTutorialType = TUTORIAL_TYPE.CONVERSATION_SCENE;
			// 대화명은 그냥 넣어줌
			SelectorData.MyData.firstData.proTutorial = "Tutorial_E";
			// Saved before the notifications, so the stored first data already holds the drawn
			// card when listeners react.
			SelectorData.MyData.SaveFirstData();

			SelectorData.MyData.AddCard(card, true, false);
			SelectorData.MyData.gatChaCards.Add(card);

			UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT,UIPopUpFirstInScript.WAIT_EVENT.GACHA);
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE,SCENE_TYPE.UIGatCha);
		}
		
		return bFlag;
	}
}
