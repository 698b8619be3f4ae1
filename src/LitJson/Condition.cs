/*
 * Internal LitJson enum of five members, default-numbered from zero in declaration order.
 */
namespace LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
