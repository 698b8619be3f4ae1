/// <summary>
/// Lower-cased into currency sprite names, e.g. "sp_s".
/// </summary>
public enum ICON_SIZE
{
	S = 0,
}
