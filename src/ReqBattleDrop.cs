/*
 * Sends a battle_drop request for the battle kind in param[0] and, for the infinite kind, stores
 * the server's final rank and resets the winning streak to zero.
 */
using UnityEngine;

public class ReqBattleDrop : NetBase
{
	public int m_battleKind;

	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.BattleDrop_CS CS = new Repo.BattleDrop_CS();
		CS.cmd = "battle_drop";
		// Kept on the instance so Excute can branch on it, which requires Generate to run before
		// Excute on the same object.
		m_battleKind = CS.battle_kind = int.Parse(param[0].ToString());

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.BattleDrop_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.BattleDrop_SC SC = m_resData as Repo.BattleDrop_SC;

			// Other battle kinds change no local state on success.
			if(m_battleKind == (int)BATTLE_DROP_KIND.INFINITE)
			{
				SelectorData.MyData.InfiniteBattleRank = SC.final_rank;
				SelectorData.MyData.InfiniteBattleNowWinningStreak = 0;
			}
		}

		return bResult;
	}
}
