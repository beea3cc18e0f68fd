/*
 * Encrypts byte arrays into files and decrypts files or byte arrays back, using Rijndael with
 * PKCS7 padding. Every method uses the same fixed initialization vector, and convertPasswordToByte
 * builds the key, so data decrypts only with the password it was written with. Each method
 * encrypts or decrypts all of its input in one pass through a MemoryStream and then copies the
 * result out.
 */
using System.IO;
using System.Security.Cryptography;
using RenriRia.CS;

namespace RenriRia {

//mono固定
public class FileEncryptDecrypt {
	// モジュールの暗号化 - http://e-words.jp/w/AES.html
	byte[] rgbIV = new byte[] {
		255,64,191,111,23,3,113,119,231,121,252,112,79,32,114,156
	};

	/// <summary>
	/// 保存する
	/// </summary>
	/// <param name='fileName'>保存するファイル名</param>
	/// <param name='password'>パスワード</param>
	/// <param name='bytes'>保存するデータ</param>
	public void EncryptSave(string fileName, string password, byte[] bytes) {
		// RijndaelManaged defaults to 128-bit blocks in CBC mode; the 32-byte key makes this a
		// 256-bit key.
		RijndaelManaged rjndael = new RijndaelManaged();
		rjndael.Padding = PaddingMode.PKCS7;

		// パスワードから共有キーを作成
		ICryptoTransform encryptor = rjndael.CreateEncryptor(convertPasswordToByte(password), rgbIV);

		using (MemoryStream mStream = new MemoryStream()) {
			// 書き込むCryptStreamを作る
			using (CryptoStream cryptStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write)) {
				cryptStream.Write(bytes, 0, bytes.Length);
				// FlushFinalBlock adds the PKCS7 padding, so the output is always a whole number
				// of 16-byte blocks and always larger than the input: 20 bytes become 32, and 16
				// bytes become 32.
				cryptStream.FlushFinalBlock();

				// byteに変換
				mStream.Position = 0;
				byte[] saveByteAfter = new byte[mStream.Length];
				mStream.Read(saveByteAfter, 0, saveByteAfter.Length);

				// 保存
				using (FileStream fStream = File.Open(fileName, FileMode.Create, FileAccess.Write)) {
					fStream.Write(saveByteAfter, 0, saveByteAfter.Length);
				}
			} // using
		} // using
	}

	public void EncryptSave(string fileName, string password, byte[] bytes, out int length, out string md5) {
		RijndaelManaged rjndael = new RijndaelManaged();
		rjndael.Padding = PaddingMode.PKCS7;

		// パスワードから共有キーを作成
		ICryptoTransform encryptor = rjndael.CreateEncryptor(convertPasswordToByte(password), rgbIV);

		using (MemoryStream mStream = new MemoryStream()) {
			// 書き込むCryptStreamを作る
			using (CryptoStream cryptStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write)) {
				cryptStream.Write(bytes, 0, bytes.Length);
				cryptStream.FlushFinalBlock();

				// byteに変換
				mStream.Position = 0;
				byte[] saveByteAfter = new byte[mStream.Length];
				mStream.Read(saveByteAfter, 0, saveByteAfter.Length);

				// 保存
				using (FileStream fStream = File.Open(fileName, FileMode.Create, FileAccess.Write)) {
					fStream.Write(saveByteAfter, 0, saveByteAfter.Length);
				}
				// Both length and md5 describe the encrypted bytes written to disk, not the plain
				// input.
				length = saveByteAfter.Length;
				md5 = FileManager.FileHash.CalcMD5(saveByteAfter); // 暗号化ファイルのmd5
			} // using
		} // using
	} // func

	// password配列に変換する
	private byte[] convertPasswordToByte(string password) {
		// The key is always 32 bytes and zero-filled after the password. For example, "abc" gives
		// 97, 98, 99 followed by 29 zeros. A password longer than 32 characters overruns the
		// array, and a character above 255 makes Convert.ToByte throw.
		byte[] bPassword = new byte[32];
		for (int i = 0; i < password.Length; i++) {
			bPassword[i] = System.Convert.ToByte(password[i]);
		}
		return bPassword;
	}

	/// <summary>
	/// 読み込む
	/// </summary>
	/// <param name="fileName">ファイル名</param>
	/// <param name="password">パスワード</param>
	/// <returns>読み込んだバイナリデータ</returns>
	public byte[] DecryptLoad(string fileName, string password) {
		// モジュールの暗号化 - http://e-words.jp/w/AES.html
		RijndaelManaged rjndael = new RijndaelManaged();
		rjndael.Padding = PaddingMode.PKCS7;

		// パスワードから共有キーを作成
		ICryptoTransform decryptor = rjndael.CreateDecryptor(convertPasswordToByte(password), rgbIV);

		using (MemoryStream mStream = new MemoryStream()) {
			// 書き込むCryptStreamを作る
			using (CryptoStream cryptStream = new CryptoStream(mStream, decryptor, CryptoStreamMode.Write)) {
				// 読み込んでbyteに
				byte[] loadByte = File.ReadAllBytes(fileName);
				cryptStream.Write(loadByte, 0, loadByte.Length);
				// With a wrong password or corrupted data, the padding check here can throw a
				// CryptographicException.
				cryptStream.FlushFinalBlock();

				// バッファに格納
				mStream.Position = 0;
				byte[] loadBuffer = new byte[mStream.Length];
				mStream.Read(loadBuffer, 0, loadBuffer.Length);

				return loadBuffer;
			} // using
		} // using
	} // func

	/// <summary>
	/// 復号する
	/// </summary>
	/// <param name="bytes">暗号化されたデータ</param>
	/// <param name="password">パスワード</param>
	/// <returns>復号したバイナリデータ</returns>
	public byte[] Decrypt(byte[] bytes, string password) {
		// Unlike DecryptLoad, null or empty input returns null rather than failing in the cipher.
		if (bytes == null || bytes.Length == 0) { return null; }

		// モジュールの暗号化 - http://e-words.jp/w/AES.html
		RijndaelManaged rjndael = new RijndaelManaged();
		rjndael.Padding = PaddingMode.PKCS7;

		// パスワードから共有キーを作成
		ICryptoTransform decryptor = rjndael.CreateDecryptor(convertPasswordToByte(password), rgbIV);

		using (MemoryStream mStream = new MemoryStream()) {
			// 書き込むCryptStreamを作る
			using (CryptoStream cryptStream = new CryptoStream(mStream, decryptor, CryptoStreamMode.Write)) {
				cryptStream.Write(bytes, 0, bytes.Length);
				cryptStream.FlushFinalBlock();

				// バッファに格納
				mStream.Position = 0;
				byte[] loadBuffer = new byte[mStream.Length];
				mStream.Read(loadBuffer, 0, loadBuffer.Length);

				return loadBuffer;
			} // using
		} // using
	} // func
}
}
