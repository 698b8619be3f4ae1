/*
 * Fetches the card inventory with no arguments and hands the whole reply to player data to rebuild
 * the card list.
 */
using UnityEngine;

public class ReqCardInven : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.CardInven_CS CS = new Repo.CardInven_CS();
		CS.cmd = "card_inven";

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.CardInven_SC>(json); 
	}


	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.CardInven_SC SC = m_resData as Repo.CardInven_SC;
			SelectorData.MyData.SetCard(SC);
		}

		return bResult;
	}
}
