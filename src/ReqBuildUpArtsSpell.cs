/*
 * Requests an upgrade for the card uidx in param[0] and, only when the result is SUCESSED, records
 * the level gain and writes the new level onto the local card.
 */
using UnityEngine;

public class ReqBuildUpArtsSpell : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.BuildUpArtsSpell_CS CS = new Repo.BuildUpArtsSpell_CS();
		CS.cmd = "build_up_arts_spell";
		CS.card_uidx = long.Parse(param[0].ToString());

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.BuildUpArtsSpell_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.BuildUpArtsSpell_SC SC = m_resData as Repo.BuildUpArtsSpell_SC;

			if(SC.build_up_result == (int)UPGRADE_RESULT.SUCESSED)
			{
				SpellCard card = SelectorData.MyData.GetCard(SC.card_uidx) as SpellCard;
				// The gain must be computed before the level is overwritten. Example: level 3 to 5
				// gives IncreasedLevel 2.
				SelectorData.MyData.IncreasedLevel = SC.card_lv - card._level;
				card._level = SC.card_lv;
			}
		}

		return bResult;
	}
}
