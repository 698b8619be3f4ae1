/// <summary>
/// Names match the upper-cased elemetal/colorlimit text of the card tables. WHITE to BLACK follow
/// the ELEMENTAL_ and COLOR_ text order and index CutScene's per-colour arts cuts, so NONE is last.
/// </summary>
public enum ELEMENTAL
{
	WHITE = 0,
	RED,
	BLUE,
	GREEN,
	BLACK,
	NONE,
}
