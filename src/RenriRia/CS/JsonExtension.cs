using Newtonsoft.Json.Linq;

namespace RenriRia.CS {
	/// <summary>
	/// JTokenの読み出し補助
	/// </summary>
	public static class JsonExtension {
		/// <summary>
		/// The value under key as T, or defaultValue when the token, the key or its value is null.
		/// </summary>
		public static T GetOrDefault<T>(this JToken token, string key, T defaultValue = default(T)) {
			if (token == null || token.Type != JTokenType.Object) {
				return defaultValue;
			}
			JToken value = token[key];
			if (value == null || value.Type == JTokenType.Null) {
				return defaultValue;
			}
			return value.ToObject<T>();
		}

		/// <summary>
		/// The value under key as T; the key must be there.
		/// </summary>
		public static T Get<T>(this JToken token, string key) {
			return token[key].ToObject<T>();
		}

		public static bool Contains(this JToken token, string key) {
			return token != null && token.Type == JTokenType.Object && ((JObject)token)[key] != null;
		}

		/// <summary>
		/// The token as an array: null gives an empty array, a single value an array of it.
		/// </summary>
		public static JArray ToJArray(this JToken token) {
			if (token == null || token.Type == JTokenType.Null) {
				return new JArray();
			}
			if (token.Type == JTokenType.Array) {
				return (JArray)token;
			}
			return new JArray(token);
		}

		public static T Deserialize<T>(this JToken token) {
			return token.ToObject<T>();
		}
	}
}
