/*
 * Fetches the card book with no arguments and passes the whole reply to player data as the card
 * collection.
 */
using UnityEngine;

public class ReqCardBook : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.CardBook_CS CS = new Repo.CardBook_CS();
		CS.cmd = "card_book";

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.CardBook_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.CardBook_SC SC = m_resData as Repo.CardBook_SC;
			SelectorData.MyData.SetCardCollection(SC);
		}

		return bResult;
	}
}
