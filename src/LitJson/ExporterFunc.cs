/*
 * Untyped callback that writes obj as JSON through the given writer.
 */
namespace LitJson
{
	internal delegate void ExporterFunc (object obj, JsonWriter writer);
}
