/// <summary>
/// Lrig card built from server values. The constructor stores identity through SetInfo, then
/// experience and skill, and computes stats from the table. Evolution needs max level and a rarity
/// other than LEGEND.
/// </summary>
public class RuliguCard : CardUnits
{
    #region Members
    public int _evolCount;
    #endregion

    #region Methods
    // 생성자
    public RuliguCard() { }
    public RuliguCard(long uidx, int idx, int lv, int exp, int skillIdx, int lockState = 0)
    {
        // A lockState of 1 means locked; any other value means unlocked.
        SetInfo(uidx, idx, lv, lockState == 1);

        _exp = exp;        
        _skillIdx = skillIdx;        

        CalulateUnitStatus();
    }
    #endregion

    #region Porperty
    
    public override bool IsEvolEnable
    {
        get {
            if (Rarity == RARITY.LEGEND) return false;
            if (_level < MaxLevel) return false;

            return true;
        }
    }

    public override int MaxLevel { get { return UIUtil.GetMaxLevel(CARD_TYPE.RULIGU, Rarity); } }
    public override float WPRegenTime { get { return _wpregen; } }
    public override int MaxArts { get { return _param.arts_limit; } }
    public override int DeckCardLimit { get { return 1; } }

    #endregion

    public override void CalulateUnitStatus()
    {
        // The caps come from the LrigMaxLv sheet rows in order and feed the per-level calculation
        // of each stat.
        int[] maxLevels = new int[5];
        MaxLevel_Data_Sheet sheet = SelectorDB.Instance.GetSheet<MaxLevel_Data_Sheet>("LrigMaxLv");
        for( int i = 0 ; i < sheet.list.Count ; ++ i )
            maxLevels[i] = sheet.list[i].maxLv;

        // HP, attack and defense are truncated to whole numbers; WP regeneration keeps its
        // fraction.
        _hp = (int)UIUtil.CalUnitStatus(HealthValues(), maxLevels, _unitParam.health_grow, _level);
        _atk = (int)UIUtil.CalUnitStatus(AtkValues(), maxLevels, _unitParam.atk_grow, _level);        
        _def = (int)UIUtil.CalUnitStatus(DefValues(), maxLevels, _unitParam.def_grow, _level);
        _wpregen = UIUtil.CalUnitStatus(WPRegenValues(), maxLevels, _unitParam.wp_grow, _level);
    }
}
