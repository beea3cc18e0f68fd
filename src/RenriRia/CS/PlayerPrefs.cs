namespace RenriRia.CS {
	using System.Collections.Generic;
	using System.Globalization;
	using FileManager;
	using Newtonsoft.Json;


	/// <summary>
	/// プレイヤーの設定・進行の保存データ
	/// 変更はFlushで書き出す
	/// </summary>
	[SLua.CustomLuaClass]
	public static class PlayerPrefs {
		/// <summary>
		/// Every value is kept as a string; the typed getters parse it back.
		/// </summary>
		private static Dictionary<string, string> prefsData = new Dictionary<string, string>();
		private static string AESKEY = "KEY_0002";
		private static string AESIV = "IV_00002";

		private static string FileName {
			get {
				return System.IO.Path.Combine(
					FileIOManager.PersistentDataPath,
					WebApiManager.WEBAPI_ENV + "_player.dat"
				);
			}
		}

		/// <summary>
		/// Loads the saved table once per process from an environment-specific file. With no file,
		/// every key reads as its default.
		/// </summary>
		static PlayerPrefs() {
			if (System.IO.File.Exists(FileName)) {
				try {
					prefsData = JsonConvert.DeserializeObject<Dictionary<string, string>>(
						System.Text.Encoding.UTF8.GetString(FileCrypt.DecryptAES(System.IO.File.ReadAllBytes(FileName), AESKEY, AESIV)));
				}
				catch (System.Exception) {
					// An unreadable file is treated like a missing one.
				}
			}
		}

		/// <summary>
		/// 書き出し
		/// </summary>
		public static void Flush() {
			// Writes the whole table; Set calls change memory only until this runs.
			byte[] dataPlain = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(prefsData));
			Configure.Condition("SaveLoad.DebugLog.PlaneData", () => {
				string textname = System.IO.Path.Combine(
					FileIOManager.PersistentDataPath,
					WebApiManager.WEBAPI_ENV + "_player.txt"
				);
				// Written only when the SaveLoad.DebugLog.PlaneData condition holds.
				System.IO.File.WriteAllBytes(textname, dataPlain);
			});
			System.IO.File.WriteAllBytes(FileName, FileCrypt.EncryptAES(dataPlain, AESKEY, AESIV));
		}

		/// <summary>
		/// 全消去（ファイルも消す）
		/// </summary>
		public static void DeleteAll() {
			prefsData.Clear();
			if (System.IO.File.Exists(FileName)) {
				// The file is removed at once, with no Flush needed.
				System.IO.File.Delete(FileName);
			}
		}

		public static void SetString(string key, string value) {
			prefsData[key] = value;
		}

		public static string GetString(string key, string defaultValue = "") {
			string value;
			return prefsData.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			// Invariant culture, so the value parses the same on any device locale.
			prefsData[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			// A null default makes a missing key fail the parse and return defaultValue; so does a
			// value stored by SetFloat.
			return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			// The "R" format round-trips, so the stored float reads back unchanged.
			prefsData[key] = value.ToString("R", CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			float value;
			return float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static void SetBool(string key, bool value) {
			// bool.TryParse accepts these two strings.
			prefsData[key] = value ? "true" : "false";
		}

		public static bool GetBool(string key, bool defaultValue = false) {
			bool value;
			return bool.TryParse(GetString(key, null), out value) ? value : defaultValue;
		}
	}
}
