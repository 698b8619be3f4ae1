/*
 * Detail view for LRIG cards: the skill description with its placeholders filled, then grade,
 * level, cap from "LrigMaxLv", WP regen and arts count. Open(CardBase) blends skill values by the
 * card's skill level, while Open(int) writes base skill values and reads WP regen and the arts
 * limit from the data rows.
 */
using System.Text;
using UnityEngine;

public class UIDetailRuligu : UIDetailInfo
{
    public UILabel labelGrade;
    public UILabel labelCurLevel;
    public UILabel labelMaxLevel;
    public UILabel labelWPRegen;
    public UILabel labelArtCost;
    public UIScrollLabel labelScroll;    
    private StringBuilder m_strDesc = new StringBuilder();
        
    public override void Open(CardBase cardBase)
    {
        MaxLevel_Data_Param lt = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>((int)cardBase.Rarity, "LrigMaxLv");
        Skill_Data_Param param = SelectorDB.Instance.GetParam<Skill_Data_Param>(cardBase.SkillIdx);
        m_strDesc.Remove(0, m_strDesc.Length);
        m_strDesc.Append(param.description_jp);
        // Skill level is measured against the rarity's LRIG level cap: skill level 1 gives 0, a
        // skill level equal to the cap gives 1.
        float ratio = (cardBase.SkillLevel - 1) / (lt.maxLv - 1.0f);
        m_strDesc.Replace("[charge]"   , param.charge.ToString());
        // Unlike the spell view, values use default ToString, not a fixed two decimals.
        m_strDesc.Replace("[range]"    , Mathf.Lerp(param.range, param.range_max, ratio).ToString());
        m_strDesc.Replace("[duration]" , Mathf.Lerp(param.duration, param.duration_max, ratio).ToString());
        m_strDesc.Replace("[param_01]" , Mathf.Lerp(param.param_01_set, param.param_01_max, ratio).ToString());
        m_strDesc.Replace("[param_02]" , Mathf.Lerp(param.param_02_set, param.param_02_max, ratio).ToString());
        m_strDesc.Replace("[param_03]" , Mathf.Lerp(param.param_03_set, param.param_03_max, ratio).ToString());
        
        labelScroll.SetLabel(0, m_strDesc.ToString());
        labelScroll.ResetPosition();
        labelGrade.text    = UIUtil.GetText((SYSTEM_STRING)(SYSTEM_STRING.CARD_RARITY_C + (int)cardBase.Rarity));
        labelCurLevel.text = cardBase._level.ToString();
        labelMaxLevel.text = lt.maxLv.ToString();    
        // Regen time is shown with two decimals.
        labelWPRegen.text  = string.Format("{0:F2}", cardBase.WPRegenTime);
        // This label shows the card's MaxArts.
        labelArtCost.text  = cardBase.MaxArts.ToString();        
    }

    public override void Open(int idx)
    {
        CardUnit_Data_Param param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(idx);
        Units_Data_Param unit_Data_Param = SelectorDB.Instance.GetParam<Units_Data_Param>(idx);
        MaxLevel_Data_Param lt = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>(param.rarity, "LrigMaxLv");
        Skill_Data_Param skill = SelectorDB.Instance.GetParam<Skill_Data_Param>(param.skill_id);
        m_strDesc.Remove(0, m_strDesc.Length);
        // With no skill row the description is left empty; the other labels are still filled.
        if (null != skill)
        {
            m_strDesc.Append(skill.description_jp);
            m_strDesc.Replace("[charge]"   , skill.charge.ToString());
            m_strDesc.Replace("[range]"    , skill.range.ToString());
            m_strDesc.Replace("[duration]" , skill.duration.ToString());
            m_strDesc.Replace("[param_01]" , skill.param_01_set.ToString());
            m_strDesc.Replace("[param_02]" , skill.param_02_set.ToString());
            m_strDesc.Replace("[param_03]" , skill.param_03_set.ToString());
        }
        labelScroll.SetLabel(0, m_strDesc.ToString());
        labelScroll.ResetPosition();
        labelGrade.text    = UIUtil.GetText((SYSTEM_STRING)(SYSTEM_STRING.CARD_RARITY_C + param.rarity));
        // The level labels are optional in this view and skipped when not assigned.
        if (null != labelCurLevel)
        {
            labelCurLevel.text = "1";
        }
        if (null != labelMaxLevel)
        {
            labelMaxLevel.text = lt.maxLv.ToString();
        }
        labelWPRegen.text  = unit_Data_Param.wp_regen.ToString();
        labelArtCost.text  = param.arts_limit.ToString();        
    }
}
