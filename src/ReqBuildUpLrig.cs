/*
 * Spends param[0] experience units on the card uidx in param[1]. On success it writes the server's
 * remaining ENA, the card's new level and exp, and the level gain, then recalculates the card's
 * stats.
 */
using UnityEngine;

public class ReqBuildUpLrig : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.BuildUpLrig_CS CS = new Repo.BuildUpLrig_CS();
		CS.cmd = "build_up_lrig";
		CS.exp_cnt = int.Parse(param[0].ToString());
		CS.lrig_uidx = long.Parse(param[1].ToString());

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.BuildUpLrig_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.BuildUpLrig_SC SC = m_resData as Repo.BuildUpLrig_SC;

			SelectorData.MyData.SetCurrency(CURRENCY.ENA, SC.remine_exp);

			RuliguCard card = SelectorData.MyData.GetCard(SC.item_uidx) as RuliguCard;
			// Computed before _level is replaced; otherwise the difference would always be zero.
			SelectorData.MyData.IncreasedLevel = SC.item_lv - card._level;
			card._level = SC.item_lv;
			card._exp = SC.item_exp;
			// Stats are recalculated after level and exp are both set, so they reflect the new
			// values.
			card.CalulateUnitStatus();
		}

		return bResult;
	}
}
