/// <summary>
/// 카드 상태
/// </summary>
public enum eCardState 
{
    /// <summary>
    /// Implicit numbering follows declaration order, so insert new states after _MOVE (4).
    /// </summary>
    _INIT = 0,
    _STAY,
    _TOUCH,
    _DRAG,
    _MOVE,
}
