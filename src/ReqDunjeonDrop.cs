using UnityEngine;

/// <summary>
/// Sends a battle_drop command with the battle kind in param[0]. When the reply state is DROPPED it
/// only writes a debug log and changes no player data.
/// </summary>
public class ReqDunjeonDrop : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.DunjeonDrop_CS CS = new Repo.DunjeonDrop_CS();
		CS.cmd = "battle_drop";
		CS.battle_kind = int.Parse(param[0].ToString());

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.DunjeonDrop_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.DunjeonDrop_SC SC = m_resData as Repo.DunjeonDrop_SC;

			if(SC.state == (int)DUNJEON_DROP.DROPPED)
				Debug.Log("DropDunjeon...");
		}

		return bResult;
	}
}
