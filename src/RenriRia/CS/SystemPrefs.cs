/*
 * Keeps the device id in an AES-encrypted file named after the Web API environment. The id is
 * loaded once, when the class is first used, and the file is rewritten whenever the id changes.
 * The file holds only the id text, so an empty file means no id and an unreadable file is treated
 * as empty.
 */
namespace RenriRia.CS {
	using System.Text;
	using System.Collections;
	using FileManager;


	/// <summary>
	/// システムに依存して保存されているデータ
	/// </summary>
	[SLua.CustomLuaClass]
	public static class SystemPrefs {
		private static Hashtable prefsHashtable = new Hashtable();
		private static string AESKEY = "KEY_0000";
		private static string AESIV = "IV_00000";

		static SystemPrefs() {
			string fileName = System.IO.Path.Combine(
				FileIOManager.PersistentDataPath,
				WebApiManager.WEBAPI_ENV + "_system.dat"
			);
			if (System.IO.File.Exists(fileName)) {
				try {
					Deserialize(System.Text.Encoding.UTF8.GetString(FileCrypt.DecryptAES(System.IO.File.ReadAllBytes(fileName), AESKEY, AESIV)));
				}
				catch (System.Exception) {
					// An unreadable file is treated like a missing one.
					prefsHashtable.Clear();
				}
			}
		}

		/// <summary>
		/// DeviceId
		/// </summary>
		public static string DeviceId {
			get {
				// Returns empty when no id has been loaded or set.
				if (prefsHashtable.ContainsKey("DeviceId")) {
					return prefsHashtable["DeviceId"].ToString();
				}
				return string.Empty;
			}
			set {
				// Writes only when the id is new or different, so setting the same value twice
				// touches no file.
				bool flush = false;
				if (!prefsHashtable.ContainsKey("DeviceId")) {
					prefsHashtable.Add("DeviceId", value);
					flush = true;
				}
				else if (prefsHashtable["DeviceId"].ToString() != value) {
					prefsHashtable["DeviceId"] = value;
					flush = true;
				}
				if (flush) {
					byte[] dataPlain = System.Text.Encoding.UTF8.GetBytes(Serialize());
					// An unencrypted copy goes to a .txt file through Configure.Condition under
					// this key; the .dat write below happens either way.
					Configure.Condition("SaveLoad.DebugLog.PlaneData", () => {
						string textname = System.IO.Path.Combine(
							FileIOManager.PersistentDataPath,
							WebApiManager.WEBAPI_ENV + "_system.txt"
						);
						WriteFile(textname, dataPlain);
					});
					byte[] dataEncrypt = FileCrypt.EncryptAES(dataPlain, AESKEY, AESIV);
					string fileName = System.IO.Path.Combine(
						FileIOManager.PersistentDataPath,
						WebApiManager.WEBAPI_ENV + "_system.dat"
					);
					WriteFile(fileName, dataEncrypt);
				}
			}
		}
	
		/// <summary>
		/// ファイルへの書き込み
		/// </summary>
		/// <param name="fileName">書き込み先ファイル名</param>
		/// <param name="bytes">書き込むバイト配列</param>
		private static void WriteFile(string fileName, byte[] bytes) {
			// FileMode.Create truncates an existing file, so each write replaces the whole
			// content.
			using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write)) {
				fs.Write(bytes, 0, bytes.Length);
			}
		}

		/// <summary>
		/// シリアライズ
		/// </summary>
		/// <returns>シリアライズされたSystemPrefsの中身</returns>
		private static string Serialize() {
			StringBuilder sb = new StringBuilder();
			if(prefsHashtable.ContainsKey("DeviceId")){
				sb.Append(prefsHashtable["DeviceId"]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		/// <param name="text">SystemPrefsの中身</param>
		private static void Deserialize(string text) {
			// Skipping empty text makes a stored empty id behave the same as having no entry.
			if (text != string.Empty) {
				prefsHashtable.Add("DeviceId", text);
			}
		}
	}
}
