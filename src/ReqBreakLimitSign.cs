/*
 * Requests a limit break for the card uidx in param[0]. On success it writes the new rebirth count
 * onto the local card, sets the Rebirth flag, updates SP to the server's remaining value, and
 * posts a property-update notification.
 */
using UnityEngine;

public class ReqBreakLimitSign : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		Repo.BreakLimitSign_CS CS = new Repo.BreakLimitSign_CS();
		CS.cmd = "break_limit_sign";
		CS.limit_card_uidx = long.Parse(param[0].ToString());

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.BreakLimitSign_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.BreakLimitSign_SC SC = m_resData as Repo.BreakLimitSign_SC;

			// The card is looked up by the uidx the server returns, not the one sent.
			ShiguniCard card = SelectorData.MyData.GetCard(SC.card_uidx) as ShiguniCard;
			card._rebirthCount = SC.limit_cnt;
			SelectorData.MyData.Rebirth = true;

			SelectorData.MyData.SetCurrency(CURRENCY.SP, SC.remain_game_point);
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_PROPERTY);
		}

		return bResult;
	}
}
