/*
 * Typed form of the exporter callback, writing a T to the writer.
 */
namespace LitJson
{
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
