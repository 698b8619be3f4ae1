/*
 * Detail view for spell cards. Open(CardBase) blends each numeric field of the spell from its base
 * to its max value by the card's level against the rarity's "ArtSpellMaxLv" cap, and writes the
 * results into the bracketed placeholders of the description. Open(int) writes the base values and
 * shows level 1. Both put the name, the description and a color-limit text into three scroll label
 * slots, then set grade, level, cap and cost.
 */
using System.Text;
using UnityEngine;

public class UIDetailArts : UIDetailInfo
{
    public UILabel labelGrade;
    public UILabel labelCurLevel;
    public UILabel labelMaxLevel;
    public UILabel labelArtCost;
    public UIScrollLabel labelScroll;
    /// <summary>
    /// One buffer reused by both Open methods and cleared at the start of each.
    /// </summary>
    private StringBuilder m_strDesc = new StringBuilder();
    
    public override void Open(CardBase cardBase)
    {        
        MaxLevel_Data_Param lt     = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>((int)cardBase.Rarity, "ArtSpellMaxLv");
        CardSpell_Data_Param param = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(cardBase._idx);
        SYSTEM_STRING cl = SYSTEM_STRING.COLOR_LIMIT_NONE;
         // colorlimit maps to COLOR_LIMIT_<value> only when its uppercase form is an ELEMENTAL
         // name, otherwise COLOR_LIMIT_NONE; a matching SYSTEM_STRING member must exist or
         // Enum.Parse throws.
         if (System.Enum.IsDefined(typeof(ELEMENTAL), param.colorlimit.ToUpper()))
         {
             cl = (SYSTEM_STRING)System.Enum.Parse(typeof(SYSTEM_STRING), "COLOR_LIMIT_" + param.colorlimit.ToUpper());
         }
        // Level 1 gives 0 and the cap gives 1; level 5 with cap 9 gives 4/8 = 0.5. Mathf.Lerp
        // clamps t to 0 to 1.
        float ratio = (cardBase._level - 1) / (lt.maxLv - 1.0f);

        m_strDesc.Remove(0, m_strDesc.Length);
        m_strDesc.Append(param.description_jp);
        // max_hit is put in as is, without blending.
        m_strDesc.Replace("[max_hit]"  , param.max_hit.ToString());
        // The blended values are written with two decimals.
        m_strDesc.Replace("[range]"    , string.Format("{0:F2}", Mathf.Lerp(param.range, param.range_max, ratio)));
        m_strDesc.Replace("[duration]" , string.Format("{0:F2}", Mathf.Lerp(param.duration, param.duration_max, ratio)));
        m_strDesc.Replace("[param_01]" , string.Format("{0:F2}", Mathf.Lerp(param.param_01_set, param.param_01_max, ratio)));
        m_strDesc.Replace("[param_02]" , string.Format("{0:F2}", Mathf.Lerp(param.param_02_set, param.param_02_max, ratio)));
        m_strDesc.Replace("[param_03]" , string.Format("{0:F2}", Mathf.Lerp(param.param_03_set, param.param_03_max, ratio)));
        
        labelScroll.SetLabel(0, param.name_jp);
        labelScroll.SetLabel(1, m_strDesc.ToString());
        labelScroll.SetLabel(2, UIUtil.GetText(cl));
        labelScroll.ResetPosition();
        // The rarity is added to CARD_RARITY_C with no +1 offset.
        labelGrade.text        = UIUtil.GetText((SYSTEM_STRING)(SYSTEM_STRING.CARD_RARITY_C + (int)cardBase.Rarity));
        labelCurLevel.text     = cardBase._level.ToString();
        labelMaxLevel.text     = lt.maxLv.ToString();    
        labelArtCost.text      = cardBase.Cost.ToString();            
    }

    public override void Open(int idx)
    {
        CardSpell_Data_Param param = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(idx);
        MaxLevel_Data_Param lt     = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>(param.rarity, "ArtSpellMaxLv");
        SYSTEM_STRING cl = SYSTEM_STRING.COLOR_LIMIT_NONE;
         if (System.Enum.IsDefined(typeof(ELEMENTAL), param.colorlimit.ToUpper()))
         {
             cl = (SYSTEM_STRING)System.Enum.Parse(typeof(SYSTEM_STRING), "COLOR_LIMIT_" + param.colorlimit.ToUpper());
         }
        m_strDesc.Remove(0, m_strDesc.Length);
        m_strDesc.Append(param.description_jp);
        m_strDesc.Replace("[max_hit]"  , param.max_hit.ToString());
        m_strDesc.Replace("[range]"    , string.Format("{0:F2}", param.range));
        m_strDesc.Replace("[duration]" , string.Format("{0:F2}", param.duration));
        m_strDesc.Replace("[param_01]" , string.Format("{0:F2}", param.param_01_set));
        m_strDesc.Replace("[param_02]" , string.Format("{0:F2}", param.param_02_set));
        m_strDesc.Replace("[param_03]" , string.Format("{0:F2}", param.param_03_set));
        
        labelScroll.SetLabel(0, param.name_jp);
        labelScroll.SetLabel(1, m_strDesc.ToString());
        labelScroll.SetLabel(2, UIUtil.GetText(cl));
        labelScroll.ResetPosition();
        labelGrade.text        = UIUtil.GetText((SYSTEM_STRING)(SYSTEM_STRING.CARD_RARITY_C + param.rarity));
        // Level is fixed at "1" and cost comes from the spell row, not from a card.
        labelCurLevel.text     = "1";
        labelMaxLevel.text     = lt.maxLv.ToString();
        labelArtCost.text      = param.cost.ToString();    
    }
}
