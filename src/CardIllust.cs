/*
 * Fills a card illustration panel from a card's type, id, level and flags. SHIGUNI and LRIG cards
 * read their card and unit rows from SelectorDB, load the full art, and compute HP, ATK and DEF
 * from the level against five max-level breakpoints. Every other card type reads a spell row and
 * shows its text in place of the stats. The CardBase overload only unpacks the card's fields into
 * the detailed overload.
 */
using UnityEngine;
public class CardIllust : MonoBehaviour
{
    public UITexture texCard;
    public ImageLoader imageLoader;
    public UILabel labelName;
    public GradeCtrl gradeCtl;
    public GradeCtrl signSkillLevel;
    public UILabel labelLevel;
    public GameObject goUnitsStatus;
    public UILabel labelHp;
    public UILabel labelAtk;
    public UILabel labelDef;
    public UILabel labelDesc;
    public UIClassIcon classIcon;

    public void SetInfo(CardBase card)
    {
        SetInfo(card._cardType, card._idx, card._level, card.SkillIdx, card.SkillLevel, card.IsWakeUped, card.Rebirth);
    }

    public void SetInfo(CARD_TYPE cardType, int idx, int level, int skillId, int skillLv, bool isAwake, int rebirth)
    {
        // The rebirth grade is hidden first and shown again only for SHIGUNI with rebirth above 0,
        // so a reused panel does not keep the previous card's rebirth stars.
        NGUITools.SetActive(signSkillLevel.gameObject, false);        
        labelLevel.text = level.ToString();
        if (cardType == CARD_TYPE.SHIGUNI || cardType == CARD_TYPE.LRIG)
        {            
            NGUITools.SetActive(goUnitsStatus, true);
            NGUITools.SetActive(labelDesc.gameObject, false);
            CardUnit_Data_Param param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(idx);            
            Units_Data_Param unit_Data_Param = SelectorDB.Instance.GetParam<Units_Data_Param>(idx);            
            // If either row is missing, only the type's background texture is set; name, grade and
            // stat labels keep whatever they showed before.
            if (null == param || null == unit_Data_Param)
            {
                texCard.mainTexture = UIUtil.GetBGTexture(cardType);
                return;
            }            
            imageLoader.LoadTexture("texture_cardoriginal", ResPath.GenCardName(cardType, param,
                CARD_IMAGE_TYPE.FULL, isAwake));
            // Rarity is passed plus one, so rarity 0 lights one star in GradeCtrl.
            gradeCtl.Set(param.rarity + 1);
            labelName.text = param.name;
            // Five breakpoints: LRIG takes the first five entries of the "LrigMaxLv" sheet in
            // order, so that sheet needs at least five; other units read "SignMaxLv_0" to
            // "SignMaxLv_4" for the unit's rarity.
            int[] maxLevels = new int[5];
            if (cardType == CARD_TYPE.LRIG)
            {
                MaxLevel_Data_Sheet ld = SelectorDB.Instance.GetSheet<MaxLevel_Data_Sheet>("LrigMaxLv");
                for (int i = 0; i < 5; i++)
                {
                    maxLevels[i] = ld.list[i].maxLv;
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    MaxLevel_Data_Param ld = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>(unit_Data_Param.rarity, "SignMaxLv_" + i);
                    maxLevels[i] = ld.maxLv;
                }
            }
            
            // The float result of CalUnitStatus is cast to int, so the fraction is cut off, not
            // rounded.
            labelHp.text = ((int)UIUtil.CalUnitStatus(UIUtil.GetHpValues(unit_Data_Param), maxLevels, unit_Data_Param.health_grow, level)).ToString();
            labelAtk.text = ((int)UIUtil.CalUnitStatus(UIUtil.GetAtkValues(unit_Data_Param), maxLevels, unit_Data_Param.atk_grow, level)).ToString();
            labelDef.text = ((int)UIUtil.CalUnitStatus(UIUtil.GetDefValues(unit_Data_Param), maxLevels, unit_Data_Param.def_grow, level)).ToString();
            if (cardType == CARD_TYPE.SHIGUNI && rebirth > 0)
            {
                NGUITools.SetActive(signSkillLevel.gameObject, true);
                signSkillLevel.Set(rebirth);
            }
            classIcon.Set(param.elemetal, unit_Data_Param.attack_type, string.Empty);
        }
        else
        {
            // Spell branch; a missing row returns early and leaves the previous contents in place.
            CardSpell_Data_Param param = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(idx);
            if (null == param) return;           
            imageLoader.LoadTexture("texture_cardoriginal", ResPath.GenCardName(cardType, param,
                CARD_IMAGE_TYPE.FULL, isAwake));
            gradeCtl.Set(param.rarity + 1);
            NGUITools.SetActive(goUnitsStatus, false);
            NGUITools.SetActive(labelDesc.gameObject, true);
            labelName.text = param.name_jp;
            labelDesc.text = param.comments;
            // Spells have no element or attack type, so every class icon field gets an empty
            // string.
            classIcon.Set(string.Empty, string.Empty, string.Empty);
        }
    }
}
