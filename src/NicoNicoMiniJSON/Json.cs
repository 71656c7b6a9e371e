/*
 * Deserialize parses with System.Text.Json and copies the tree into plain collections before the
 * document is disposed. Null text or malformed JSON yields null. Serialize hands the object
 * straight to JsonSerializer.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace NicoNicoMiniJSON
{
	// JSON as plain objects: Dictionary<string,object>, List<object>, string, long, double, bool, null.
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				// Only JSON parse errors are caught here; a null input was already handled above.
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			return JsonSerializer.Serialize(obj);
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				var dictionary = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					// A repeated key keeps its last value.
					dictionary[property.Name] = ToObject(property.Value);
				}
				return dictionary;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long number;
				// Integers that fit in a long come back as long, and all other numbers as double.
				// For example, 3 gives 3L, while 3.5 and 1e30 give doubles.
				if (element.TryGetInt64(out number))
				{
					return number;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
