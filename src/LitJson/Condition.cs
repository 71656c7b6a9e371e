/*
 * Context kinds for LitJson: inside an array or object, property, or value.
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
