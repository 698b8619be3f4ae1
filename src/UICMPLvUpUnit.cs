/*
 * Fills the level-up panel of a unit card with level, HP, attack, defence and either skill level
 * or WP regen, each with its gain from this upgrade. A gain is the current stat minus the stat
 * recomputed at the level before IncreasedLevel, using stage level caps read from the max-level
 * sheets. Rebirth and evolution replace the level gain with the rise in max level.
 */
using UnityEngine;

public class UICMPLvUpUnit : MonoBehaviour
{
    public UICMPLvUpLabel labelLv;
    public UICMPLvUpLabel labelHp;
    public UICMPLvUpLabel labelAtk;
    public UICMPLvUpLabel labelDef;
    public UICMPLvUpLabel labelSkillLv;
    public UICMPLvUpLabel labelWPRegen;
    
    public void Setinfo(CardBase card)
    {
        if (card == null)
        {
            return;
        }
        var unitParam = SelectorDB.Instance.GetParam<Units_Data_Param>(card._idx);

        MaxLevel_Data_Param mMaxLv = null;
        // Five stage caps passed to CalUnitStatus: LRIG cards take the first five rows of the
        // LrigMaxLv sheet, others one value from each of SignMaxLv_0 to SignMaxLv_4 at the unit's
        // rarity.
        int[] expMaxLvs = new int[5];
        int rarity = 0;

        if (card._cardType == CARD_TYPE.LRIG)
        {
            var list = SelectorDB.Instance.GetSheet<MaxLevel_Data_Sheet>("LrigMaxLv");
            for (int i = 0; i < 5; i++)
            {
                expMaxLvs[i] = list.list[i].maxLv;
            }
            rarity = unitParam.rarity;
            mMaxLv = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>((int)card.Rarity, "LrigMaxLv");
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                // mMaxLv is only scratch inside this loop; after it, it is set to the cap for the
                // card's current rebirth.
                mMaxLv = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>(unitParam.rarity, string.Format("SignMaxLv_{0}", i));
                expMaxLvs[i] = mMaxLv.maxLv;
            }
            rarity = card.Rebirth;
            mMaxLv = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>((int)card.Rarity, string.Format("SignMaxLv_{0}", card.Rebirth));
        }

        labelLv.Set(card._level, mMaxLv.maxLv, SelectorData.MyData.IncreasedLevel);
        // Stats are recomputed at this earlier level; e.g. HP 1200 now and 1100 at preLevel shows
        // "1200 +100".
        int preLevel = card._level - SelectorData.MyData.IncreasedLevel;

        int hpV = (int)UIUtil.CalUnitStatus(UIUtil.GetHpValues(unitParam), expMaxLvs, unitParam.health_grow, preLevel);
        int atkV = (int)UIUtil.CalUnitStatus(UIUtil.GetAtkValues(unitParam), expMaxLvs, unitParam.atk_grow, preLevel);
        int defV = (int)UIUtil.CalUnitStatus(UIUtil.GetDefValues(unitParam), expMaxLvs, unitParam.def_grow, preLevel);

        labelHp.Set((int)card.Hp, (int)card.Hp - hpV);
        labelAtk.Set((int)card.Atk, (int)card.Atk - atkV);
        labelDef.Set((int)card.Def, (int)card.Def - defV);

        if (card._cardType == CARD_TYPE.SHIGUNI)
        {
            NGUITools.SetActive(labelWPRegen.gameObject, false);

            if (SelectorData.MyData.IncreasedSkillLevel > 0)
            {
                NGUITools.SetActive(labelSkillLv.gameObject, true);
                labelSkillLv.Set(card.SkillLevel, SelectorData.MyData.IncreasedSkillLevel);
            }
            else
            {
                NGUITools.SetActive(labelSkillLv.gameObject, false);
            }

            // On rebirth the level label is set again so its gain is the rise in cap from
            // SignMaxLv_(n-1) to SignMaxLv_n, e.g. 60 over 50 shows "+10".
            if (SelectorData.MyData.Rebirth)
            {
                // 이전 궁신 최대 레벨
                var preMaxLevel = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>((int)card.Rarity, string.Format("SignMaxLv_{0}", card.Rebirth - 1));
                // 최대 레벨
                mMaxLv = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>((int)card.Rarity, string.Format("SignMaxLv_{0}", card.Rebirth));

                labelLv.Set(card._level, mMaxLv.maxLv, mMaxLv.maxLv - preMaxLevel.maxLv);
            }            
        }
        else // 유닛은 WP 회복
        {
            // Every non-SHIGUNI card type shows WP regen and hides skill level.
            NGUITools.SetActive(labelWPRegen.gameObject, true);
            NGUITools.SetActive(labelSkillLv.gameObject, false);

            int WPV = (int)UIUtil.CalUnitStatus(UIUtil.GetWPRegenValues(unitParam), expMaxLvs, unitParam.wp_grow, preLevel);
            labelWPRegen.Set((int)card.WPRegenTime, (int)card.WPRegenTime - WPV);

            // Evolution compares the LrigMaxLv caps at the card's rarity and the rarity below,
            // replacing the earlier level gain the same way.
            if (SelectorData.MyData.Evolution)
            {
                // 이전 최대 레벨
                var preMaxLevel = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>((int)card.Rarity - 1, "LrigMaxLv");
                // 최대 레벨
                mMaxLv = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>((int)card.Rarity, "LrigMaxLv");

                labelLv.Set(card._level, mMaxLv.maxLv, mMaxLv.maxLv - preMaxLevel.maxLv);
            }
        }
    }
}
