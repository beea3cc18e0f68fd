/*
 * Provides two ciphers: an in-place XOR that keeps zero bytes as zero, and a padded block cipher
 * that works over whole arrays or over a stream being read. DecryptXOR undoes EncryptXOR only when
 * both get the same key, because both skip zero bytes and bytes equal to their key. The three
 * block-cipher methods turn their key and IV strings into bytes the same way, so encryption and
 * decryption agree when given equal strings.
 */
using System.IO;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.IO;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace FileManager
{
    public class FileCrypt
    {
        public static void EncryptXOR(byte[] bytes, byte[] encKey)
        {
            // XORによる暗号化
            int keyLength = encKey.Length;
            for (int i = 0; i < bytes.Length; ++i)
            {
                // Zero bytes are left untouched, so zero stays zero in the output.
                if (0 != bytes[i])
                {
                    byte key = encKey[i % keyLength];
                    bytes[i] = (byte)(bytes[i] ^ key);
                    // A plain byte equal to its key would turn into zero, so the key itself is
                    // stored instead: plain 0x05 with key 0x05 gives 0x00, and 0x05 is written.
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
                // A zero byte came from a zero plain byte, and a byte equal to its key came from a
                // plain byte equal to the key (see EncryptXOR), so both already hold the plain
                // value.
                if (0 != bytes[i] && key != bytes[i])
                {
                    bytes[i] = (byte)(bytes[i] ^ encKey[i % keyLength]);
                }
            }
        }

        public static byte[] EncryptAES(byte[] bytes, string encKey, string encIV)
        {
            // PKCS7 padding, CBC mode, 256-bit key. A 256-bit block is Rijndael, not standard AES
            // (.NET refuses it, so BouncyCastle's Rijndael engine does the work), and the IV must
            // also be 32 bytes. Output only matches a decryptor with the same settings.
            IBufferedCipher aesManager = new PaddedBufferedBlockCipher(new CbcBlockCipher(new RijndaelEngine(256)), new Pkcs7Padding());
            // Each character of encKey becomes one byte, and the unused bytes stay zero. More than
            // 32 characters throws IndexOutOfRangeException, and a character above 255 makes
            // Convert.ToByte throw OverflowException.
            byte[] byeKey = new byte[32];
            for (int i = 0; i < encKey.Length; ++i)
            {
                byeKey[i] = System.Convert.ToByte(encKey[i]);
            }
            byte[] keyIV = new byte[32];
            for (int i = 0; i < encIV.Length; ++i)
            {
                keyIV[i] = System.Convert.ToByte(encIV[i]);
            }
            aesManager.Init(true, new ParametersWithIV(new KeyParameter(byeKey), keyIV));

            // DoFinal writes the last block with its PKCS7 padding.
            return aesManager.DoFinal(bytes);
        }

        public static byte[] DecryptAES(byte[] bytes, string encKey, string encIV)
        {
            IBufferedCipher aesManager = new PaddedBufferedBlockCipher(new CbcBlockCipher(new RijndaelEngine(256)), new Pkcs7Padding());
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
            aesManager.Init(false, new ParametersWithIV(new KeyParameter(byeKey), byeIV));

            return aesManager.DoFinal(bytes);
        }

        public static Stream DecryptAESStream(Stream input, string encKey, string encIV)
        {
            IBufferedCipher aesManager = new PaddedBufferedBlockCipher(new CbcBlockCipher(new RijndaelEngine(256)), new Pkcs7Padding());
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
            aesManager.Init(false, new ParametersWithIV(new KeyParameter(byeKey), byeIV));

            // Bytes read from the returned stream are decrypted as they are pulled from input; the
            // write side is given no cipher.
            return new CipherStream(input, aesManager, null);
        }
    }
}
