/*
 * Wraps text for the web API. Encrypt writes a 4-byte sequence number and the UTF-8 text, encrypts
 * them with AES-256-CBC and PKCS7 padding, then adds a 1-byte version and a 4-byte length header.
 * Decrypt reads the same header layout and returns the decoded text.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace WebApiManagerLib
{
	public class WebAPIEncDec
	{
		static readonly string WEBAPI_AES_KEY = "REPLACE_WITH_32_BYTE_AES_KEY____";
		static readonly string WEBAPI_AES_IV  = "REPLACE_16B_IV__";

		public static byte[] Encrypt(string text, int sequence)
		{
			SymmetricAlgorithm alg = new AesManaged();
			alg.Padding   = PaddingMode.PKCS7;
			alg.Mode      = CipherMode.CBC;
			alg.KeySize   = 256;
			alg.BlockSize = 128;

			// The UTF-8 bytes of these strings must be exactly 32 and 16 bytes long to match
			// KeySize and BlockSize.
			byte[] key = Encoding.UTF8.GetBytes(WEBAPI_AES_KEY);
			byte[] iv  = Encoding.UTF8.GetBytes(WEBAPI_AES_IV);

			ICryptoTransform enc = alg.CreateEncryptor(key, iv);

			var data = Encoding.UTF8.GetBytes(text);

			MemoryStream encryptedStream = new MemoryStream();
			CryptoStream encryptor = new CryptoStream(encryptedStream, enc, CryptoStreamMode.Write);
			BinaryWriter bw = new BinaryWriter(encryptor);
			// The sequence number is encrypted together with the text. For example, 10 text bytes
			// plus 4 sequence bytes pad to 16, and the result is 21 bytes with the header.
			bw.Write(sequence);
			bw.Write(data, 0, data.Length);
			encryptor.FlushFinalBlock();
			MemoryStream mainStream = new MemoryStream();
			using ( BinaryWriter writer = new BinaryWriter ( mainStream ) )
			{
				int EncodeVersion = 1;
				writer.Write((Byte)EncodeVersion);
				// Records the ciphertext length, which PKCS7 always makes a multiple of 16.
				writer.Write((UInt32)encryptedStream.Length);
				byte[] encArr = encryptedStream.ToArray();
				writer.Write(encArr, 0, encArr.Length);
			}

			return mainStream.ToArray ();
		}

		public static string Decrypt(byte[] input)
		{
			MemoryStream mainStream = new MemoryStream(input);
			
			using ( BinaryReader reader = new BinaryReader ( mainStream ) )
			{
				// Skips the version byte without checking it.
				reader.ReadByte();
				int len = reader.ReadInt32();
				// Rounds the length up to whole 16-byte blocks, so len 20 reads 32 bytes.
				byte[] encArr = reader.ReadBytes((len+15)/16*16);

				SymmetricAlgorithm alg = new AesManaged();
				// No padding is removed when decrypting; instead, only the first len decrypted
				// bytes are turned into the returned string.
				alg.Padding   = PaddingMode.None;
				alg.Mode      = CipherMode.CBC;
				alg.KeySize   = 256;
				alg.BlockSize = 128;
				
				byte[] key = Encoding.UTF8.GetBytes(WEBAPI_AES_KEY);
				byte[] iv  = Encoding.UTF8.GetBytes(WEBAPI_AES_IV);
				
				ICryptoTransform enc = alg.CreateDecryptor(key, iv);
				MemoryStream encryptedStream = new MemoryStream(encArr);
				CryptoStream encryptor = new CryptoStream(encryptedStream, enc, CryptoStreamMode.Read);
				byte[] decrypt = new byte[encArr.Length];
				encryptor.Read(decrypt, 0, decrypt.Length);
				return Encoding.UTF8.GetString(decrypt,0,len);
			}
		}
	}
}
