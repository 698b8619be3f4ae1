/*
 * Simpler SHIGUNI detail view showing the card row's plain description, grade, current level and
 * max level. Open(CardBase) uses the card's level, rarity and rebirth; Open(int) shows level 1 and
 * the rarity's cap with rebirth 0.
 */
using UnityEngine;

public class UIDetailShuguni2 : UIDetailInfo
{

    public UILabel labelGrade;
    public UILabel labelCurLevel;
    public UILabel labelMaxLevel;
    public UIScrollLabel labelScroll;

    public override void Open(CardBase cardBase)
    {
        CardUnit_Data_Param param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(cardBase._idx);
        // Only slot 0 of the scroll label is set, with the unit card's description.
        labelScroll.SetLabel(0, param.description);
        labelScroll.ResetPosition();
        labelGrade.text = UIUtil.GetText((SYSTEM_STRING)(SYSTEM_STRING.CARD_RARITY_C + (int)cardBase.Rarity));
        labelCurLevel.text = cardBase._level.ToString();
        labelMaxLevel.text = UIUtil.GetMaxLevel(CARD_TYPE.SHIGUNI, cardBase.Rarity, cardBase.Rebirth).ToString();
    }

    public override void Open(int idx)
    {
        CardUnit_Data_Param param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(idx);
        labelScroll.SetLabel(0, param.description);
        labelScroll.ResetPosition();
        // The row's rarity is added to CARD_RARITY_C to pick the grade text.
        labelGrade.text = UIUtil.GetText((SYSTEM_STRING)(SYSTEM_STRING.CARD_RARITY_C + param.rarity));
        labelCurLevel.text = "1";
        labelMaxLevel.text = UIUtil.GetMaxLevel(CARD_TYPE.SHIGUNI, (RARITY)param.rarity, 0).ToString();
    }
}
