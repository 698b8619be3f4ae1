/*
 * Revives a signi card by its uidx with the wake_up_sign command. On success it writes the reply's
 * limit count into that card's rebirth counter, sets SP to the remaining game point and posts
 * UPDATE_PROPERTY.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 시구니 부활
/// </summary>
public class ReqWakeUpSign : NetBase
{
    public override bool IsEncrypt {
        get {
            return false;
        }
    }

    public ReqWakeUpSign()
    {

    }

	public override string Generate( params object[] param )
	{
		Repo.WakeUpSign_CS cs = new Repo.WakeUpSign_CS();
		cs.cmd = "wake_up_sign";
		cs.wake_card_uidx = long.Parse( param[0].ToString() );
		
		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.WakeUpSign_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			Repo.WakeUpSign_SC SC = m_resData as Repo.WakeUpSign_SC;
            // The card is found by the reply's card_uidx, not by the uidx sent in Generate.
            ShiguniCard card = SelectorData.MyData.GetCard(SC.card_uidx) as ShiguniCard;
			card._rebirthCount = SC.limit_cnt;
			// SetCurrency replaces the SP balance with the server's total, instead of subtracting
			// a cost locally.
			SelectorData.MyData.SetCurrency(CURRENCY.SP, SC.remain_game_point );
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_PROPERTY);
		}
		
		return bFlag;
	}
}
