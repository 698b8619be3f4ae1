/// <summary>
/// 루리그 / 시구니 공통계열
/// </summary>
public abstract class CardUnits : CardBase
{
    #region members

    //유저 Result Data    
    // load
    protected float         _hp;
    protected float         _atk;
    protected float         _def;    
    protected float         _wpregen;

    // from table
    public CardUnit_Data_Param   _param;
    public Units_Data_Param         _unitParam;
    
    public int              _exp;
    public int              _skillIdx;
    
    public float            _SortValue;

    public UNIT_CLASS       _Class = UNIT_CLASS.NONE;

    #endregion

    #region memothods

    public override void Copy(CardBase card)
    {
        base.Copy(card);

        // The card must be a CardUnits, because "as" yields null otherwise and reading its fields
        // then throws.
        CardUnits temp = card as CardUnits;

        _param = temp._param;
        _unitParam = temp._unitParam;

        _exp = temp._exp;
        _skillIdx = temp._skillIdx;

        _SortValue = temp._SortValue;
        _Class = temp._Class;
    }
    #endregion


    #region Propertys
    public override float Hp { get { return _hp; } }
    public override float Atk { get { return _atk; } }
    public override float Def { get { return _def; } }
    /// <summary>
    /// Falls back to the unit row when there is no card row, so _unitParam must then be non-null.
    /// </summary>
    public override string Name { get { return _param != null ? _param.name : _unitParam.name; } }
    public override float SortValue { get { return _SortValue; } }
    public override int Exp { get { return _exp; } }
    public override int SkillIdx { get { return (int)_skillIdx; } }
    public override UNIT_CLASS AtkType { get { return _Class; } }
    public override int Price { get { return _param != null ? (int)_param.sell : 0; } }
    #endregion
    


    public override void LoadTable()
    {
        // Both tables are keyed by the same _idx, and either row may be missing.
        _param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(_idx);
        
        _cardType = UIUtil.GetCardType(_idx);

        _unitParam = SelectorDB.Instance.GetParam<Units_Data_Param>(_idx);

        // Colour comes from the card row first and the unit row second. The table string is
        // upper-cased to match enum names, and an unknown name throws in Enum.Parse. With neither
        // row, _elemental keeps its current value.
        if(_param != null)
            _elemental = (ELEMENTAL)System.Enum.Parse(typeof(ELEMENTAL), _param.elemetal.ToUpper());
        else if (_unitParam != null)
            _elemental = (ELEMENTAL)System.Enum.Parse(typeof(ELEMENTAL), _unitParam.elemental.ToUpper());

        // Only SHIGUNI cards get an attack class, parsed the same way from the unit row.
        if (_cardType == CARD_TYPE.SHIGUNI && _unitParam != null)
            _Class = (UNIT_CLASS)System.Enum.Parse(typeof(UNIT_CLASS), _unitParam.attack_type.ToUpper());
    }

    /// <summary>
    /// A missing card row yields rarity value 0.
    /// </summary>
    public override RARITY Rarity { get { return (RARITY)(_param != null ? _param.rarity : 0); } }
    public override string ResPath  ///< 리그: cardimg_id / 시그니: unit_img_id + .wud or .wuw or .wug /  속성시그니: Attribute_화속성_시그니.png or 무속성등급
    {
        get
        {            
            // Cards past the rebirth cap use the card image id with a "_2" suffix.
            if (_param != null)
                return _param.cardimg_id + (IsWakeUped ? "_2" : string.Empty);
            if (_unitParam != null)
                return _unitParam.unit_img_id;
            return string.Empty;
        }            
    }

    public override void CalculateSortOrder()
    {
        // The score is (Hp + 2*Def + 4*Atk/Asp) / Cost. With Hp 100, Def 20, Atk 30, Asp 1.5 and
        // Cost 4 it gives (100 + 40 + 80) / 4 = 55. A Cost or Asp of 0 makes the float division
        // give infinity or NaN.
        _SortValue = (Hp + (Def * 2) + ((Atk / Asp) * 4)) / (float)Cost;
    }

    /// <summary>
    /// 시그니 미니맥스값을 참조해서 HP를 계산하려면 이 함수를 통해서 hp, lv4, lv6, lv8, lv9, lv10을 리턴받는다
    /// </summary>
    public float[] HealthValues()
    {
        // Index 0 is the base value and 1 to 5 are limit columns 0 to 4, the same layout all four
        // Values methods use alongside a five-entry maxLevels array.
        float[] values = new float[6];

        values[0] = _unitParam.max_health;
        values[1] = _unitParam.limit_max_health_0;
        values[2] = _unitParam.limit_max_health_1;
        values[3] = _unitParam.limit_max_health_2;
        values[4] = _unitParam.limit_max_health_3;
        values[5] = _unitParam.limit_max_health_4;
        
        return values;
    }

    /// <summary>
    /// 시그니 미니맥스값을 참조해서 공격력을 계산하려면 이 함수를 통해서 atk, lv4, lv6, lv8, lv9, lv10을 리턴받는다
    /// </summary>
    public float[] AtkValues()
    {
        float[] values = new float[6];

        values[0] = _unitParam.atk_power;
        values[1] = _unitParam.limit_atk_power_0;
        values[2] = _unitParam.limit_atk_power_1;
        values[3] = _unitParam.limit_atk_power_2;
        values[4] = _unitParam.limit_atk_power_3;
        values[5] = _unitParam.limit_atk_power_4;

        return values;
    }

    /// <summary>
    /// 시그니 미니맥스값을 참조해서 방어력을 계산하려면 이 함수를 통해서 def, lv4, lv6, lv8, lv9, lv10을 리턴받는다
    /// </summary>
    public float[] DefValues()
    {
        float[] values = new float[6];

        values[0] = _unitParam.defense;
        values[1] = _unitParam.limit_defense_0;
        values[2] = _unitParam.limit_defense_1;
        values[3] = _unitParam.limit_defense_2;
        values[4] = _unitParam.limit_defense_3;
        values[5] = _unitParam.limit_defense_4;

        return values;
    }

    /// <summary>
    /// 루리그 미니맥스값을 참조해서 WP 회복시간 계산하려면 이 함수를 통해서 wp, lv4, lv6, lv8, lv9, lv10을 리턴받는다
    /// </summary>
    public float[] WPRegenValues()
    {
        float[] values = new float[6];

        values[0] = _unitParam.wp_regen;
        values[1] = _unitParam.limit_wp_regen_0;
        values[2] = _unitParam.limit_wp_regen_1;
        values[3] = _unitParam.limit_wp_regen_2;
        values[4] = _unitParam.limit_wp_regen_3;
        values[5] = _unitParam.limit_wp_regen_4;

        return values;
    }
}
