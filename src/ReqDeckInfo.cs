/*
 * Fetches deck information with no arguments and passes the whole reply to player data.
 */
using UnityEngine;

public class ReqDeckInfo : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.DeckInfo_CS CS = new Repo.DeckInfo_CS();
		CS.cmd = "deck_info";

		return CS.ToJson();
	}


	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.DeckInfo_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.DeckInfo_SC SC = m_resData as Repo.DeckInfo_SC;
			SelectorData.MyData.SetDeckInfo(SC);
		}

		return bResult;
	}
}
