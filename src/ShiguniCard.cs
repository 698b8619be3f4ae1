/*
 * Signi card that adds a rebirth count and a skill level to the unit data. Its max level depends
 * on both rarity and how many rebirths it has had. The constructor stores values through SetInfo,
 * then computes HP, attack and defense from the level caps of every rebirth stage.
 */
using UnityEngine;

public class ShiguniCard : CardUnits
{
    #region Members
    public int _rebirthCount;
    public int _skillLevel;
    #endregion

    #region Methods
    // 생성자
	public ShiguniCard() {}

    public ShiguniCard(long uidx, int idx, int lv, int exp, int skillId, int skillLv, int rebirth = 0, int lockState = 0)
    {
        SetInfo(uidx, idx, lv, lockState == 1);
        _exp = exp;
        _level = lv;
        _skillIdx = skillId;
        _skillLevel = skillLv;
        _rebirthCount = rebirth;

        CalulateUnitStatus();
    }

    public override void Copy(CardBase card)
    {
        base.Copy(card);

        ShiguniCard temp = card as ShiguniCard;

        _rebirthCount = temp._rebirthCount;
        _skillLevel = temp._skillLevel;        
    }
    #endregion

    #region Condition
    public override void CalulateUnitStatus()
    {
        int[] maxLevels = new int[5];

		// Collects the max level for each of the five rebirth stages, keyed by the card's rarity
		// and the rows SignMaxLv_0 to SignMaxLv_4.
		for (int i = 0; i < 5; ++i)
		{
			MaxLevel_Data_Param param = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>(_param.rarity, string.Format("SignMaxLv_{0}", i));
			maxLevels[i] = param.maxLv;
		}

        // A card with skill 0 is a material card (see IsMaterialSign) and gets zero HP, attack and
        // defense.
        if (SkillIdx == 0)
        {
            _hp = _atk = _def = 0;
            return;
        }

        _hp = UIUtil.CalUnitStatus(HealthValues(),	maxLevels, _unitParam.health_grow,  _level);
        _atk = UIUtil.CalUnitStatus(AtkValues(),		maxLevels, _unitParam.atk_grow,		_level);
        _def = UIUtil.CalUnitStatus(DefValues(),		maxLevels, _unitParam.def_grow,		_level);
    }
    #endregion

    #region Propertys
    public override float Asp { get { return _unitParam != null ? _unitParam.asp : 0.0f; } }
    public override float Range { get { return _unitParam != null ? _unitParam.atk_range : 0.0f; } }
    public override int Cost { get { return (int)_param.cost; } }
    public override int Rebirth { get { return _rebirthCount; } }
    public override int MaxLevel { 
        get {
            // The cap follows the rebirth count, so each rebirth moves to the next row; for
            // example, rebirth 2 reads SignMaxLv_2.
            MaxLevel_Data_Param param = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>((int)Rarity, string.Format("SignMaxLv_{0}", _rebirthCount));
            return param.maxLv;
        }
    }
    public override int SkillLevel { get { return _skillLevel; } }

    public override bool IsMaterialSign { get { return SkillIdx == 0; } }

    public override int DeckCardLimit { get { return _param.deck_card_limit; } }
    #endregion
}
