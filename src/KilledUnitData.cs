/// <summary>
/// A unit the player killed in battle: its card index and level, which the result requests send
/// to the server as drop_card entries.
/// </summary>
public class KilledUnitData
{
	public int _Idx;
	public int _Level;
}
