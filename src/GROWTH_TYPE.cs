/// <summary>
/// A growth kind is main curve (kind / 10 * 10) plus sub type (kind % 10), so SUB_n is n and the
/// main curves are tens. MASK_DIV_VALUE is the divisor 10 and also the very fast curve.
/// </summary>
public enum GROWTH_TYPE
{
	SUB_1 = 1,
	SUB_2 = 2,
	SUB_3 = 3,
	SUB_4 = 4,
	SUB_5 = 5,
	SUB_6 = 6,
	SUB_7 = 7,
	MASK_DIV_VALUE = 10,
	FAST = 20,
	NORMAL = 30,
	SLOW = 40,
	VERRY_SLOW = 50,
}
