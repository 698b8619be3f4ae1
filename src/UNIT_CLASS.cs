/// <summary>
/// 부대 클래스
/// </summary>
public enum UNIT_CLASS
{
    /// <summary>
    /// NONE is -1, so zero-based tables indexed by class must exclude it first.
    /// </summary>
    NONE = -1,

    MELEE = 0,
    RANGE,
    TANK,
    MAGIC,
    HEAL,
    ASSAULT = MELEE,
}
