/*
 * Computes the MD5 of a byte array as a 32-character lowercase hex string, with each byte padded
 * to two digits.
 */
using System;
using System.Security.Cryptography;

namespace FileManager
{
    public class FileHash
    {
        public static string CalcMD5(byte[] bytes)
        {
            // 原本格納用
            string orginalHash = string.Empty;
            // Empty input skips hashing, and the final PadLeft then returns 32 zeros. For any
            // other input the 16 hash bytes already give 32 characters.
            if (0 != bytes.Length)
            {
                // ハッシュ取得
                MD5CryptoServiceProvider encMD5 = new MD5CryptoServiceProvider();
                byte[] makeHash = encMD5.ComputeHash(bytes);
                // ハッシュ変換
                for (int i = 0; i < makeHash.Length; i++)
                {
                    // 16進数に変換＆文字列結合
                    orginalHash += Convert.ToString(makeHash[i], 16).PadLeft(2, '0');
                }
            }

            // 頭を0でパディング
            return orginalHash.PadLeft(32, '0');
        }
    }
}
