/*
 * Records, per file code, which downloaded data copies exist and which one is in use, and keeps
 * that table in an AES-encrypted file named after the Web API environment. Each key maps to a list
 * whose first entry is current: SetNext puts a new entry in front, MovePrev drops it to fall back,
 * and LoadFile checks a file's bytes against an entry's size and MD5. The table is read once in
 * the static constructor, and every change rewrites the whole file through Flush.
 */
namespace RenriRia.CS {
	using System.Text;
	using System.Collections.Generic;
	using System;
	using FileManager;


	/// <summary>
	/// データのダウンロードで使う使い捨てPrefs
	/// </summary>
	[SLua.CustomLuaClass]
	public static class DataPrefs {
		/// <summary>
		/// FILE_CODEと利用データの対応表を持つDictionary
		/// </summary>
		private static Dictionary<string, List<DataFAT>> prefsData = new Dictionary<string, List<DataFAT>>();
		private static string AESKEY = "KEY_0001";
		private static string AESIV = "IV_00001";

		/// <summary>
		/// A missing file leaves the table empty; a failing decrypt or a malformed entry clears
		/// anything already read.
		/// </summary>
		static DataPrefs() {
			string fileName = System.IO.Path.Combine(
				FileIOManager.PersistentDataPath,
				WebApiManager.WEBAPI_ENV + "_data.dat"
			);
			if (System.IO.File.Exists(fileName)) {
				try {
					Deserialize(System.Text.Encoding.UTF8.GetString(FileCrypt.DecryptAES(System.IO.File.ReadAllBytes(fileName), AESKEY, AESIV)));
				}
				catch (System.Exception) {
					// An unreadable file is treated like a missing one.
					prefsData.Clear();
				}
			}
		}

		/// <summary>
		/// 書き出し
		/// </summary>
		private static void Flush() {
			// The full table is serialized on every call, so the file mirrors memory after each
			// change.
			byte[] dataPlain = System.Text.Encoding.UTF8.GetBytes(Serialize());
			// A plain-text copy is handed to Configure.Condition under this key; the encrypted
			// write below does not depend on it.
			Configure.Condition("SaveLoad.DebugLog.PlaneData", () => {
				string textname = System.IO.Path.Combine(
					FileIOManager.PersistentDataPath,
					WebApiManager.WEBAPI_ENV + "_data.txt"
				);
				WriteFile(textname, dataPlain);
			});
			byte[] dataEncrypt = FileCrypt.EncryptAES(dataPlain, AESKEY, AESIV);
			string fileName = System.IO.Path.Combine(
				FileIOManager.PersistentDataPath,
				WebApiManager.WEBAPI_ENV + "_data.dat"
			);
			WriteFile(fileName, dataEncrypt);
		}

		/// <summary>
		/// ファイルへの書き込み
		/// </summary>
		/// <param name="fileName">書き込み先ファイル名</param>
		/// <param name="bytes">書き込むバイト配列</param>
		private static void WriteFile(string fileName, byte[] bytes) {
			using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write)) {
				fs.Write(bytes, 0, bytes.Length);
			}
		}

		/// <summary>
		/// シリアライズ
		/// </summary>
		/// <returns>シリアライズされたDataPrefsの中身</returns>
		private static string Serialize() {
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, List<DataFAT>> pair in prefsData) {
				for (int i = 0; i < pair.Value.Count; ++i) {
					if (sb.Length != 0) {
						sb.Append(",");
					}
					// Each entry becomes key=no:size:md5, joined by commas, with the current entry
					// first, e.g. A=2:100:abc,A=1:90:def; keys must hold no ',' or '=' to read
					// back.
					sb.Append(pair.Key).Append("=").Append(pair.Value[i].ToString());
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		/// <param name="text">DataPrefsの中身</param>
		private static void Deserialize(string text) {
			string[] texts = text.Split(',');
			foreach (string s in texts) {
				// An empty text splits into one empty piece, which is skipped so that an empty
				// file gives an empty table.
				if (s.Length == 0) {
					continue;
				}
				// A piece without '=' makes parameters[1] throw, and the static constructor turns
				// that into an empty table.
				string[] parameters = s.Split('=');
				// Entries are appended in file order, which keeps the current entry at index 0.
				if (prefsData.ContainsKey(parameters[0])) {
					prefsData[parameters[0]].Add(new DataFAT(parameters[1]));
				}
				else {
					prefsData.Add(parameters[0], new List<DataFAT>());
					prefsData[parameters[0]].Add(new DataFAT(parameters[1]));
				}
			}
		}

		/// <summary>
		/// DataFATを扱うクラス
		/// </summary>
		public class DataFAT {
			/// <summary>番号</summary>
			public int no;
			/// <summary>ファイルサイズ</summary>
			public int size;
			/// <summary>md5</summary>
			public string md5;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			public DataFAT() {
				no = 0;
				size = 0;
				md5 = string.Empty;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="data">データ</param>
			public DataFAT(string data) {
				// Unless the text splits into exactly three parts, no and size stay 0 and md5
				// stays null; numbers that fail to parse also become 0.
				string[] dataParam = data.Split(':');
				if (dataParam.Length == 3) {
					int.TryParse(dataParam[0], out no);
					int.TryParse(dataParam[1], out size);
					md5 = dataParam[2];
				}
			}

			/// <summary>
			/// ToString
			/// </summary>
			/// <returns>文字列</returns>
			public override string ToString() {
				return string.Format("{0}:{1}:{2}", no, size, md5);
			}
		}

		/// <summary>
		/// 現在利用しているデータを取得する
		/// </summary>
		/// <param name="key">FILE_CODE</param>
		/// <returns>現在利用しているデータ</returns>
		public static DataFAT GetNow(string key) {
			if (prefsData.ContainsKey(key) && prefsData[key].Count > 0) {
				return prefsData[key][0];
			}
			return null;
		}

		/// <summary>
		/// 次に利用するデータ番号を取得する
		/// </summary>
		/// <param name="key">FILE_CODE</param>
		/// <returns>データ番号</returns>
		public static int GetNextNo(string key) {
			if (prefsData.ContainsKey(key) && prefsData[key].Count > 0) {
				// Slots alternate between 1 and 2: a current slot of 1 gives 2, 2 gives 1, and 0
				// gives 1.
				return prefsData[key][0].no % 2 + 1;
			}
			return 1;
		}

		/// <summary>
		/// 現在利用しているデータを追放する。
		/// 1個以上の履歴が残らない場合は失敗。
		/// </summary>
		/// <param name="key">FILE_CODE</param>
		/// <returns>成功したらtrue</returns>
		public static bool MovePrev(string key) {
			// At least two entries are needed so that one remains current after the removal.
			if (prefsData.ContainsKey(key) && prefsData[key].Count > 1) {
				prefsData[key].RemoveAt(0);
				Flush();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 次にダウンロードするデータを指定する。
		/// </summary>
		/// <param name="key">FILE_CODE</param>
		/// <param name="size">ファイルサイズ</param>
		/// <param name="md5">md5</param>
		public static void SetNext(string key, int size, string md5) {
			DataFAT data = new DataFAT();
			data.size = size;
			data.md5 = md5;
			if (prefsData.ContainsKey(key) == false) {
				prefsData.Add(key, new List<DataFAT>());
				data.no = 1;
			}
			else if (prefsData[key].Count == 0) {
				data.no = 1;
			}
			else {
				// Uses the same slot rule as GetNextNo, then removes older entries on the target
				// slot, walking backward so removals don't shift unvisited indices. Starting from
				// [1], this gives [2,1] and then [1,2].
				data.no = prefsData[key][0].no % 2 + 1;
				for (int i = prefsData[key].Count - 1; i >= 0; --i) {
					if (prefsData[key][i].no == data.no) {
						prefsData[key].Remove(prefsData[key][i]);
					}
				}
			}
			// The new entry becomes current at index 0 before the file is rewritten.
			prefsData[key].Insert(0, data);
			Flush();
		}

		/// <summary>
		/// 履歴削除
		/// </summary>
		/// <param name="key">FILE_CODE</param>
		public static void Remove(string key) {
			// Only an existing key causes a write.
			if (prefsData.ContainsKey(key) == true) {
				prefsData.Remove(key);
				Flush();
			}
		}

		/// <summary>
		/// ファイル読み込みして、DataFATと比較する
		/// </summary>
		/// <param name="path">ファイルパス</param>
		/// <param name="dataFat">DataFAT</param>
		/// <returns>読み込んだimageデータ(正しくデータが読めなかったらnullが帰ってくる)</returns>
		public static byte[] LoadFile(string path, DataFAT dataFat) {
			byte[] imageData = LoadFile(path);
			// Size is checked before hashing, and the MD5 string must equal the stored one
			// exactly, letter case included.
			if (imageData == null || imageData.Length != dataFat.size || FileHash.CalcMD5(imageData) != dataFat.md5) {
				return null;
			}
			return imageData;
		}
		/// <summary>
		/// ファイル読み込み
		/// </summary>
		/// <param name="path">ファイルパス</param>
		/// <returns>読み込んだimageデータ(正しくデータが読めなかったらnullが帰ってくる)</returns>
		public static byte[] LoadFile(string path) {
			//ファイルが見当たらなかったらnullを返す
			if (System.IO.File.Exists(path) == false) {
				return null;
			}
			// Any read error, not only a missing file, yields null.
			try {
				//普通にファイルから読み込んでみる
				return System.IO.File.ReadAllBytes(path);
			}
			catch {
			}
			//読み込みに失敗。
			return null;
		}
	}
}
