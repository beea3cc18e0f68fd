using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RenriRia.CS {
	/// <summary>
	/// JSONとオブジェクトの変換
	/// </summary>
	public static class JsonUtil {
		public static T Deserialize<T>(JToken token) {
			return token.ToObject<T>();
		}

		public static T Deserialize<T>(string json) {
			return JsonConvert.DeserializeObject<T>(json);
		}

		public static string Serialize(object value) {
			return JsonConvert.SerializeObject(value);
		}

		public static JToken ToJToken(object value) {
			return JToken.FromObject(value);
		}

		/// <summary>
		/// True when the text, past leading white space, opens a JSON object.
		/// </summary>
		public static bool StartWithJsonObjectChar(this string text) {
			return text != null && text.TrimStart().StartsWith("{");
		}
	}
}
