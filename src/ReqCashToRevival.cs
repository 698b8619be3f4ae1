using UnityEngine;

/// <summary>
/// Sends the cash_to_revival command with no arguments; a successful reply changes no local state
/// here.
/// </summary>
public class ReqCashToRevival : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.CashToRevival_CS CS = new Repo.CashToRevival_CS();
		CS.cmd = "cash_to_revival";

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.CashToRevival_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.CashToRevival_SC SC = m_resData as Repo.CashToRevival_SC;
		}

		return bResult;
	}
}
