/*
 * Manages this game's save-state files in the persistent data folder, each named with the
 * WebApiManager.WEBAPI_ENV prefix: two numbered slot files tracked through DataPrefs under the key
 * "state", plus one legacy file. Delete removes all three. Check and LoadBuffer search in the same
 * order: the current slot, then the previous slot, then the legacy file. LoadBuffer then decrypts
 * the bytes, checks the header and passes the reader to a loader picked by the version byte.
 */
using System.IO;
using PandoraLib;
using UnityEngine;
using RenriRia;
using RenriRia.CS;

namespace RogueLib {
	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager> {

		/// <summary>
		/// Built up by DebugPrint and never cleared in this part of the class.
		/// </summary>
		public string ErrorMessage { get; private set; }

		private static readonly string rgbKey = "ENCRYPTION_KEY_PLACEHOLDER";

		public void Delete() {
			var pathState1 = Path.Combine(Application.persistentDataPath, WebApiManager.WEBAPI_ENV + "_state1.dat");
			var pathState2 = Path.Combine(Application.persistentDataPath, WebApiManager.WEBAPI_ENV + "_state2.dat");
			var filepath = Path.Combine(Application.persistentDataPath, WebApiManager.WEBAPI_ENV + "_RogueState.bytes");
			// FAT関係のファイル用
			if (File.Exists(pathState1)) {
				File.Delete(pathState1);
			}
			if (File.Exists(pathState2)) {
				File.Delete(pathState2);
			}
			if (File.Exists(filepath)) {
				File.Delete(filepath);
			}
		}
		/// <summary>
		/// チェック
		/// </summary>
		public bool Check() {
			// FATを試みる
			byte[] datFAT = null;
			string path = string.Empty;
			DataPrefs.DataFAT df = DataPrefs.GetNow("state");
			if (df != null) {
				path = Path.Combine(FileManager.FileIOManager.PersistentDataPath, WebApiManager.WEBAPI_ENV + "_state" + df.no + ".dat");
				datFAT = DataPrefs.LoadFile(path, df);

				// A second try happens only if the current slot fails to load and MovePrev returns
				// true. GetNow is read again so the retry uses the slot that MovePrev selected.
				if (datFAT == null && DataPrefs.MovePrev("state")) {
					df = DataPrefs.GetNow("state");
					if (df != null) {
						path = Path.Combine(FileManager.FileIOManager.PersistentDataPath, WebApiManager.WEBAPI_ENV + "_state" + df.no + ".dat");
						datFAT = DataPrefs.LoadFile(path, df);
					}
				}
			}
			if (datFAT == null) {
				//従来のファイル
				path = Path.Combine(Application.persistentDataPath, WebApiManager.WEBAPI_ENV + "_RogueState.bytes");
				// The legacy file only has to exist here. Unlike the slot files, it is not read or
				// decrypted.
				if (!File.Exists(path)) {
					return false;
				}
			}
			Configure.Condition("SaveLoad.DebugLog.FileName", () => { Debug.Log("<color=red><b>[check] " + path + "</b></color>"); });
			return true;
		}

		private bool LoadBuffer() {
			// The buffer is reset before any file is touched, so a false return leaves it reset or
			// only partly filled.
			readBuffer.Reset();

			byte[] datFAT = null;
			string path = string.Empty;
			DataPrefs.DataFAT df = DataPrefs.GetNow("state");
			if (df != null) {
				path = Path.Combine(FileManager.FileIOManager.PersistentDataPath, WebApiManager.WEBAPI_ENV + "_state" + df.no + ".dat");
				datFAT = DataPrefs.LoadFile(path, df);

				if (datFAT == null && DataPrefs.MovePrev("state")) {
					df = DataPrefs.GetNow("state");
					if (df != null) {
						path = Path.Combine(FileManager.FileIOManager.PersistentDataPath, WebApiManager.WEBAPI_ENV + "_state" + df.no + ".dat");
						datFAT = DataPrefs.LoadFile(path, df);
					}
				}
			}
			if (datFAT == null) {
				//従来のファイル
				path = Path.Combine(Application.persistentDataPath, WebApiManager.WEBAPI_ENV + "_RogueState.bytes");
				datFAT = DataPrefs.LoadFile(path);
			}

			if (datFAT != null) {
				Configure.Condition("SaveLoad.DebugLog.FileName", () => { Debug.Log("<color=red><b>[load] " + path + "</b></color>"); });

				var fed = new FileEncryptDecrypt();
				datFAT = fed.Decrypt(datFAT, rgbKey);  //新しい方のFAT

				using (var ms = new MemoryStream(datFAT)) {
					ms.Seek(0, SeekOrigin.Begin);
					using (var br = new BinaryReader(ms)) {
						try {
							// The first value must be the string "game", or the load fails.
							if (br.ReadString() != "game") {
								return false;
							}
							readBuffer.gameHeaderData.version = br.ReadByte();
							// Version byte 32 goes to LoadBufferVersion20, and versions 25 down to
							// 21 go to LoadBufferVersion19 down to LoadBufferVersion15.
							if (readBuffer.gameHeaderData.version == 32) return LoadBufferVersion20(br);
							if (readBuffer.gameHeaderData.version == 25) return LoadBufferVersion19(br);
							if (readBuffer.gameHeaderData.version == 24) return LoadBufferVersion18(br);
							if (readBuffer.gameHeaderData.version == 23) return LoadBufferVersion17(br);
							if (readBuffer.gameHeaderData.version == 22) return LoadBufferVersion16(br);
							if (readBuffer.gameHeaderData.version == 21) return LoadBufferVersion15(br);
						} catch {
							return false;
						}
					}
				}
			}
			// Reached when no file could be loaded, or when the version byte matches none of the
			// listed versions.
			return false;
		}

		void DebugPrint(string msg) {
			// Each message is added after a space. Starting from null, DebugPrint("a") gives " a".
			ErrorMessage += " " + msg;
		}

	}
}
