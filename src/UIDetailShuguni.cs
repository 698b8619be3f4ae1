/*
 * Detail view for SHIGUNI cards. Open(CardBase) fills the skill name and description with values
 * blended by skill level over a fixed five-level range, and sets the skill bar, attack class,
 * grade, level, rebirth-adjusted cap and cost. A card without a skill row gets dash filler and an
 * empty bar. Open(int) always shows the filler and an empty bar beside the base row data.
 */
using System.Text;
using UnityEngine;

public class UIDetailShuguni : UIDetailInfo
{

    public UILabel labelGrade;
    public UILabel labelCurLevel;
    public UILabel labelMaxLevel;
    public UILabel labelAttackType;
    public UILabel labelCost;
    public SkillBarCtrl skillBarCtrl;
    public UIScrollLabel labelScroll;
    /// <summary>
    /// Filler put in both scroll slots when there is no skill to describe.
    /// </summary>
    private readonly string emptyDesc = "--------------------------------------------------------------------------------------------";
    private StringBuilder m_strDesc = new StringBuilder();
    
    public override void Open(CardBase cardBase)
    {
        Skill_Data_Param param = SelectorDB.Instance.GetParam<Skill_Data_Param>(cardBase.SkillIdx);
        if(null != param)
        {
            m_strDesc.Remove(0, m_strDesc.Length);
            m_strDesc.Append(param.description_jp);
            // Fixed divisor 4: skill levels 1 to 5 give 0, 0.25, 0.5, 0.75 and 1, so level 3 lands
            // halfway.
            float ratio = (cardBase.SkillLevel - 1) / 4.0f;
            m_strDesc.Replace("[charge]"   , param.charge.ToString());
            m_strDesc.Replace("[range]"    , Mathf.Lerp(param.range, param.range_max, ratio).ToString());    
            m_strDesc.Replace("[duration]" , Mathf.Lerp(param.duration, param.duration_max, ratio).ToString());
            m_strDesc.Replace("[param_01]" , Mathf.Lerp(param.param_01_set, param.param_01_max, ratio).ToString());
            m_strDesc.Replace("[param_02]" , Mathf.Lerp(param.param_02_set, param.param_02_max, ratio).ToString());
            m_strDesc.Replace("[param_03]" , Mathf.Lerp(param.param_03_set, param.param_03_max, ratio).ToString());
            NGUITools.SetActive(labelScroll.gameObject, true);
            skillBarCtrl.Set(cardBase.SkillLevel);
            labelScroll.SetLabel( 0, param.name);
            labelScroll.SetLabel( 1, m_strDesc.ToString());
            labelScroll.ResetPosition();            
            NGUITools.SetActive(skillBarCtrl.gameObject, true);            
            // With a skill the attack type goes through GetClassString; the else branch shows the
            // raw enum name.
            labelAttackType.text = UIUtil.GetClassString(cardBase.AtkType.ToString());
        }
        else
        {
            NGUITools.SetActive(labelScroll.gameObject, true);
            skillBarCtrl.Set(0, string.Empty);
            labelScroll.SetLabel( 0, emptyDesc);
            labelScroll.SetLabel( 1, emptyDesc);
            labelScroll.ResetPosition();
            NGUITools.SetActive(skillBarCtrl.gameObject, true);
            labelAttackType.text = cardBase.AtkType.ToString();
        }
        
        labelGrade.text      = UIUtil.GetText((SYSTEM_STRING)(SYSTEM_STRING.CARD_RARITY_C + (int)cardBase.Rarity));
        labelCurLevel.text   = cardBase._level.ToString();
        // The cap comes from GetMaxLevel with the card's rebirth count.
        labelMaxLevel.text   = UIUtil.GetMaxLevel(CARD_TYPE.SHIGUNI, cardBase.Rarity, cardBase.Rebirth).ToString();
        labelCost.text = cardBase.Cost.ToString();
    }

    public override void Open(int idx)
    {
        CardUnit_Data_Param param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(idx);
        Units_Data_Param unit_Data_Param = SelectorDB.Instance.GetParam<Units_Data_Param>(idx);
        NGUITools.SetActive(labelScroll.gameObject, false);
        labelGrade.text = UIUtil.GetText((SYSTEM_STRING)(SYSTEM_STRING.CARD_RARITY_C + (int)param.rarity));   
        labelCurLevel.text = "1";
        // A fresh card is treated as rebirth 0.
        labelMaxLevel.text = UIUtil.GetMaxLevel(CARD_TYPE.SHIGUNI, (RARITY)param.rarity, 0).ToString();   
        labelAttackType.text = UIUtil.GetClassString(unit_Data_Param.attack_type.ToUpper());
        labelCost.text = param.cost.ToString();        
        NGUITools.SetActive(labelScroll.gameObject, true);
        skillBarCtrl.Set(0, string.Empty);        
        labelScroll.SetLabel( 0, emptyDesc);
        labelScroll.SetLabel( 1, emptyDesc);
        labelScroll.ResetPosition();
        NGUITools.SetActive(skillBarCtrl.gameObject, true); 
        // The label ends up as the raw uppercase attack_type, replacing the text set above.
        labelAttackType.text = unit_Data_Param.attack_type.ToUpper();        
        
    }    
}
