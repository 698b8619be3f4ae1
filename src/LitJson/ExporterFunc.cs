/*
 * Two JSON export callbacks: a public typed one and an internal object-typed one.
 */
namespace LitJson
{
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

	internal delegate void ExporterFunc (object obj, JsonWriter writer);
}
