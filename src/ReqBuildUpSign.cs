/*
 * Upgrades the card uidx in param[0] using the build list in param[1]. On success it stores the
 * result and the level, skill-level and exp gains for display, writes the new values onto the
 * local card, recalculates stats and sets SP to the remaining amount.
 */
using UnityEngine;

public class ReqBuildUpSign : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.BuildUpSign_CS CS = new Repo.BuildUpSign_CS();
		CS.cmd = "build_up_sign";
		CS.build_up_card_uidx = long.Parse(param[0].ToString());
		// The as cast yields null unless param[1] is exactly a Build_listData array.
		CS.build_list = param[1] as Repo.BuildUpSign_CS.Build_listData[];

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.BuildUpSign_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.BuildUpSign_SC SC = m_resData as Repo.BuildUpSign_SC;

			ShiguniCard card = SelectorData.MyData.GetCard(SC.card_uidx) as ShiguniCard;

			SelectorData.MyData.UpgradeResult = SC.build_up_pro;
			// All gains are taken before the card fields are overwritten. Example: exp 120 to 150
			// gives IncreasedExp 30.
			SelectorData.MyData.IncreasedLevel = SC.card_lv - card._level;
			SelectorData.MyData.IncreasedSkillLevel = SC.card_skl_lv - card._skillLevel;
			SelectorData.MyData.IncreasedExp = SC.card_exp - card._exp;
			
			card._skillLevel = SC.card_skl_lv;
			card._level = SC.card_lv;
			card._exp = SC.card_exp;
			card.CalulateUnitStatus();

			SelectorData.MyData.SetCurrency(CURRENCY.SP, SC.remain_game_point);
		}

		return bResult;
	}
}
