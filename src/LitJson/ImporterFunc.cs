/*
 * Untyped callback that turns one input object into another value, returned as object.
 */
namespace LitJson
{
	internal delegate object ImporterFunc (object input);
}
