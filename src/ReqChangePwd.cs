using UnityEngine;

/// <summary>
/// Sends param[0] as pw and param[1] as ch_pw in an encrypted request; a successful reply changes
/// no local state here.
/// </summary>
public class ReqChangePwd : NetBase
{
	public override bool IsEncrypt { get { return true; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.ChangePwd_CS CS = new Repo.ChangePwd_CS();
		CS.cmd = "change_pwd";
		CS.pw = param[0].ToString();
		CS.ch_pw = param[1].ToString();

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.ChangePwd_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.ChangePwd_SC SC = m_resData as Repo.ChangePwd_SC;
		}

		return bResult;
	}
}
