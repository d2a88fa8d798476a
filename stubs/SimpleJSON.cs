// Stand-in for the SimpleJSON library, written from its callers in src/ (not the library itself):
// parsing is handed to System.Text.Json, and only the key indexer and Value are offered.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		// Invalid or empty text gives an empty node rather than an exception.
		public static JSONNode Parse(string text)
		{
			if (string.IsNullOrEmpty(text)) return new JSONNode(null);
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(text))
				{
					return new JSONNode(doc.RootElement.Clone());
				}
			}
			catch (JsonException)
			{
				return new JSONNode(null);
			}
		}
	}

	public class JSONNode
	{
		readonly JsonElement? element;

		internal JSONNode(JsonElement? element)
		{
			this.element = element;
		}

		// The member of an object; a missing key, or a node that is not an object, gives an empty node.
		public JSONNode this[string key]
		{
			get
			{
				if (element.HasValue && element.Value.ValueKind == JsonValueKind.Object && key != null && element.Value.TryGetProperty(key, out JsonElement member))
					return new JSONNode(member);
				return new JSONNode(null);
			}
		}

		// The text of a string, the raw text of a number or bool, and "" for anything else.
		public string Value
		{
			get
			{
				if (!element.HasValue) return "";
				switch (element.Value.ValueKind)
				{
					case JsonValueKind.String: return element.Value.GetString();
					case JsonValueKind.Number:
					case JsonValueKind.True:
					case JsonValueKind.False: return element.Value.GetRawText();
					default: return "";
				}
			}
		}
	}
}
