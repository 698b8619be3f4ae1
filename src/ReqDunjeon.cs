/*
 * Fetches dungeon information with no arguments and passes the whole reply to player data.
 */
using UnityEngine;

public class ReqDunjeon : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.Dunjeon_CS CS = new Repo.Dunjeon_CS();
		CS.cmd = "dunjeon";

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.Dunjeon_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.Dunjeon_SC SC = m_resData as Repo.Dunjeon_SC;
			SelectorData.MyData.SetDunjeonInfos(SC);
		}

		return bResult;
	}
}
