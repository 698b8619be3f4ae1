using UnityEngine;

/// <summary>
/// Sends param[0] as edit_text in an edit_introduce request; success changes no local state and
/// only the base error handling applies.
/// </summary>
public class ReqEditIntroduce : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.EditIntroduce_CS CS = new Repo.EditIntroduce_CS();
		CS.cmd = "edit_introduce";
		CS.edit_text = param[0].ToString();

		return CS.ToJson();
	}

	public override Repo.ReceiveBase  Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.EditIntroduce_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);

		return bResult;
	}
}
