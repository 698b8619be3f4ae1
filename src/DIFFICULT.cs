/// <summary>
/// The thousands digit of a stage id; names match the upper-cased difficult text of the tables,
/// and EASY to HARD index UIUtil's three titles and the three daily flags. MAX is the count and NUM
/// means none chosen.
/// </summary>
public enum DIFFICULT
{
	EASY = 0,
	NORMAL = 1,
	HARD = 2,
	MAX = 3,
	NUM = 4,
}
