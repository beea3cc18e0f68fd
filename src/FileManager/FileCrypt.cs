using System.IO;
using System.Security.Cryptography;

namespace FileManager
{
    public class FileCrypt
    {
        /// <summary>
        /// Zero bytes are left as they are. A byte that would XOR to zero is stored as the key byte
        /// itself, so encrypted output never contains zero where the input did not.
        /// </summary>
        public static void EncryptXOR(byte[] bytes, byte[] encKey)
        {
            // XORによる暗号化
            int keyLength = encKey.Length;
            for (int i = 0; i < bytes.Length; ++i)
            {
                if (0 != bytes[i])
                {
                    // The key repeats every keyLength bytes. For example, with a 4-byte key, byte
                    // 9 uses key[1]. An empty key causes a divide-by-zero.
                    byte key = encKey[i % keyLength];
                    bytes[i] = (byte)(bytes[i] ^ key);
                    if (0 == bytes[i])
                    {
                        bytes[i] = key;
                    }
                }
            }
        }

        public static void DecryptXOR(byte[] bytes, byte[] encKey)
        {
            int keyLength = encKey.Length;
            // XORによる復号
            for (int i = 0; i < bytes.Length; ++i)
            {
                byte key = encKey[i % keyLength];
                // Undoes EncryptXOR. Zero bytes and bytes equal to the key are kept. A stored key
                // byte decodes back to the key value, which is the original byte that XORed to
                // zero.
                if (0 != bytes[i] && key != bytes[i])
                {
                    bytes[i] = (byte)(bytes[i] ^ encKey[i % keyLength]);
                }
            }
        }

        public static byte[] EncryptAES(byte[] bytes, string encKey, string encIV)
        {
            RijndaelManaged aesManager = new RijndaelManaged();
            aesManager.Padding = PaddingMode.PKCS7;
            aesManager.Mode = CipherMode.CBC;
            aesManager.KeySize = 256;
            // A 256-bit block is Rijndael, not standard AES, and the IV must also be 32 bytes.
            // Output only matches a decryptor with the same settings.
            aesManager.BlockSize = 256;
            byte[] byeKey = new byte[32];
            // Each char becomes one byte. Convert.ToByte throws on chars above 255, and more than
            // 32 chars overflows the array. Shorter keys are padded with zeros.
            for (int i = 0; i < encKey.Length; ++i)
            {
                byeKey[i] = System.Convert.ToByte(encKey[i]);
            }
            byte[] keyIV = new byte[32];
            for (int i = 0; i < encIV.Length; ++i)
            {
                keyIV[i] = System.Convert.ToByte(encIV[i]);
            }
            ICryptoTransform cryptoTransform = aesManager.CreateEncryptor(byeKey, keyIV);

            using (MemoryStream outStream = new MemoryStream())
            {
                using (CryptoStream cryptor = new CryptoStream(outStream, cryptoTransform, CryptoStreamMode.Write))
                {
                    cryptor.Write(bytes, 0, bytes.Length);
                    // The final block must be flushed before reading, or the PKCS7 padding block
                    // would be missing from the output.
                    cryptor.FlushFinalBlock();
                    outStream.Position = 0;
                    byte[] retByte = new byte[outStream.Length];
                    outStream.Read(retByte, 0, retByte.Length);
                    return retByte;
                }
            }
        }

        public static byte[] DecryptAES(byte[] bytes, string encKey, string encIV)
        {
            RijndaelManaged aesManager = new RijndaelManaged();
            aesManager.Padding = PaddingMode.PKCS7;
            aesManager.Mode = CipherMode.CBC;
            aesManager.KeySize = 256;
            aesManager.BlockSize = 256;
            byte[] byeKey = new byte[32];
            for (int i = 0; i < encKey.Length; ++i)
            {
                byeKey[i] = System.Convert.ToByte(encKey[i]);
            }
            byte[] byeIV = new byte[32];
            for (int i = 0; i < encIV.Length; ++i)
            {
                byeIV[i] = System.Convert.ToByte(encIV[i]);
            }
            ICryptoTransform cryptoTransform = aesManager.CreateDecryptor(byeKey, byeIV);

            using (MemoryStream outStream = new MemoryStream())
            {
                using (CryptoStream cryptor = new CryptoStream(outStream, cryptoTransform, CryptoStreamMode.Write))
                {
                    cryptor.Write(bytes, 0, bytes.Length);
                    // A wrong key or IV, or a bad padding, throws here.
                    cryptor.FlushFinalBlock();
                    outStream.Position = 0;
                    byte[] retByte = new byte[outStream.Length];
                    outStream.Read(retByte, 0, retByte.Length);
                    return retByte;
                }
            }
        }

        public static Stream DecryptAESStream(Stream input, string encKey, string encIV)
        {
            RijndaelManaged aesManager = new RijndaelManaged();
            aesManager.Padding = PaddingMode.PKCS7;
            aesManager.Mode = CipherMode.CBC;
            aesManager.KeySize = 256;
            aesManager.BlockSize = 256;
            byte[] byeKey = new byte[32];
            for (int i = 0; i < encKey.Length; ++i)
            {
                byeKey[i] = System.Convert.ToByte(encKey[i]);
            }
            byte[] byeIV = new byte[32];
            for (int i = 0; i < encIV.Length; ++i)
            {
                byeIV[i] = System.Convert.ToByte(encIV[i]);
            }
            ICryptoTransform cryptoTransform = aesManager.CreateDecryptor(byeKey, byeIV);

            // The caller owns the returned stream and must dispose it. Reading from it decrypts
            // the input as the data is read.
            return new CryptoStream(input, cryptoTransform, CryptoStreamMode.Read);
        }
    }
}
