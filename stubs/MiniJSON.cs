// Stand-in for MiniJSON as shipped in the Facebook Unity SDK (Facebook.MiniJSON.Json), reading
// only. The parsing is handed to System.Text.Json; Deserialize gives what MiniJSON gives:
// Dictionary<string, object> for objects, List<object> for arrays, string, long or double for
// numbers, bool, and null (also for text that is not JSON).
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON {

	public static class Json {

		public static object Deserialize(string json) {
			if(json == null) {
				return null;
			}
			try {
				using(JsonDocument doc = JsonDocument.Parse(json)) {
					return ToObject(doc.RootElement);
				}
			} catch(JsonException) {
				return null;
			}
		}

		private static object ToObject(JsonElement e) {
			switch(e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach(JsonProperty p in e.EnumerateObject()) {
					dict[p.Name] = ToObject(p.Value);
				}
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach(JsonElement item in e.EnumerateArray()) {
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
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
