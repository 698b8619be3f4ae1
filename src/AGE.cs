/// <summary>
/// (int)age is stored as User_Age and sent as StoreChk age, which PopupAge fills with years
/// (15, 19, 20), so ADULT is 20 and UNKNOWN 0. Other ages can be parsed from their numbers.
/// </summary>
public enum AGE
{
	UNKNOWN = 0,
	ADULT = 20,
}
