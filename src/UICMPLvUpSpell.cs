/*
 * Builds the level-up panel for a spell or arts card: level, type name, card name, colour-limit
 * text and a description whose placeholders are filled from master data. Each numeric placeholder
 * is interpolated between its base and max value at the card's current and previous level, and
 * gets colour tags when it grew.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class UICMPLvUpSpell : MonoBehaviour
{
    public UICMPLvUpLabel labelLv;
    public UILabel labelType;

    public UIScrollLabel scrollLabel;
    
    readonly string m_fmIncreased = "[FF0000]{0:F2}[000000]";
    readonly string m_fmNormal = "{0:F2}";

    public StringBuilder m_strDesc = new StringBuilder();

    public void Setinfo(CardBase card)
    {
        // 마스터 데이터
        var param = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(card._idx);
        var mMaxLv = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>((int)card.Rarity, "ArtSpellMaxLv");

		var enumColorLimit = SYSTEM_STRING.COLOR_LIMIT_NONE;
		// The uppercased colorlimit must name an ELEMENTAL member and have a matching COLOR_LIMIT_
		// entry in SYSTEM_STRING, or Enum.Parse throws; otherwise COLOR_LIMIT_NONE stays.
		if(Enum.IsDefined(typeof(ELEMENTAL), param.colorlimit.ToUpper()))
		{
			enumColorLimit = (SYSTEM_STRING)Enum.Parse(typeof(SYSTEM_STRING), "COLOR_LIMIT_" + param.colorlimit.ToUpper());
		}

        labelLv.Set(card._level, mMaxLv.maxLv, SelectorData.MyData.IncreasedLevel);

        // Growth places the card between level 1 and max as 0..1, and prevGrow uses the level
        // before IncreasedLevel was added; e.g. level 5, increase 2, max 11 gives curGrow 4/10 =
        // 0.4 and prevGrow 2/10 = 0.2.
        float prevGrow = ((card._level - 1) - SelectorData.MyData.IncreasedLevel) / (mMaxLv.maxLv - 1f);
        float curGrow = (card._level - 1) / (mMaxLv.maxLv - 1f);

        // m_strDesc is reused between calls, so it is emptied before the new text is built.
        m_strDesc.Remove(0, m_strDesc.Length);
        m_strDesc.Append("[000000]"); // black
        m_strDesc.Append(param.description_jp);

        m_strDesc.Replace("[max_hit]", param.max_hit.ToString());

        // Mathf.Lerp clamps growth into 0..1; with range 10 to 20 the example above gives 14 now
        // and 12 before, so "[range]" becomes a tagged 14.00.
        float stConstant = Mathf.Lerp(param.range, param.range_max, curGrow);
        float nxConstant = Mathf.Lerp(param.range, param.range_max, prevGrow);
        m_strDesc.Replace("[range]", _GetValeString(stConstant, nxConstant));

        stConstant = Mathf.Lerp(param.duration, param.duration_max, curGrow);
        nxConstant = Mathf.Lerp(param.duration, param.duration_max, prevGrow);
        m_strDesc.Replace("[duration]", _GetValeString(stConstant, nxConstant));

        stConstant = Mathf.Lerp(param.param_01_set, param.param_01_max, curGrow);
        nxConstant = Mathf.Lerp(param.param_01_set, param.param_01_max, prevGrow);
        m_strDesc.Replace("[param_01]", _GetValeString(stConstant, nxConstant));

        stConstant = Mathf.Lerp(param.param_02_set, param.param_02_max, curGrow);
        nxConstant = Mathf.Lerp(param.param_02_set, param.param_02_max, prevGrow);
        m_strDesc.Replace("[param_02]", _GetValeString(stConstant, nxConstant));

		stConstant = Mathf.Lerp(param.param_03_set, param.param_03_max, curGrow);
		nxConstant = Mathf.Lerp(param.param_03_set, param.param_03_max, prevGrow);
		m_strDesc.Replace("[param_03]", _GetValeString(stConstant, nxConstant));

        if (card._cardType == CARD_TYPE.ARTS)
        {
            labelType.text = UIUtil.GetText(SYSTEM_STRING.ARTS);			
        }
        else
        {
            labelType.text = UIUtil.GetText(SYSTEM_STRING.SPELL);
        }			

        scrollLabel.SetLabel(0, param.name_jp);
        scrollLabel.SetLabel(1, m_strDesc.ToString());
		scrollLabel.SetLabel(2, UIUtil.GetText(enumColorLimit));
        scrollLabel.ResetPosition();
    }

    string _GetValeString(float curValue, float preValue)
    {
        // Two decimals, wrapped in the m_fmIncreased colour tags only when the value strictly
        // grew; an unchanged value prints plain.
        return string.Format(curValue > preValue ? m_fmIncreased : m_fmNormal, curValue);
    }
}
