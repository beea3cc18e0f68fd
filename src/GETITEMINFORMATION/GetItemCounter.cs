/*
 * Tracks, per item code, how many of each item have been collected over all play and in the
 * current run, with a "new" flag for each, and stores it as an encrypted binary record. Load must
 * run first. It rebuilds the dictionary from the newest numbered save, then the previous one, then
 * an older-format file. It then adds a zeroed entry for every master item, because AddItem ignores
 * codes that are not already present. AddItem raises counts and sets flags, the Is/Reset pairs
 * read and clear them, Reset ends a run, and Save writes the same layout Load reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RenriRia.CS;
using UnityEngine;
using FileManager;
using System.Linq;
using RenriRia;

namespace GETITEMINFORMATION {
    /// <summary>
    /// Holds no state apart from its constants and its own dictionary, so each instance counts
    /// independently.
    /// </summary>
    public class GetItemCounter {
        //-------------------
        /// <summary>
        /// アイテムアイカウント管理クラス
        /// </summary>
        class ItemInfo {
            /// <summary>
            /// 合計所持数
            /// </summary>
            public int totalCount;
            /// <summary>
            /// 今プレイ中所持数
            /// </summary>
            public int nowPlayCount;
            /// <summary>
            /// ゲーム自体の新規ゲットアイテムフラグ
            /// </summary>
            public bool newGetFlag;
            /// <summary>
            /// プレイ中の新規ゲットアイテムフラグ
            /// </summary>
            public bool newPlayGetFlag;
        }
        /// <summary>
        /// アイテム格納ディクショナリー
        /// </summary>
        Dictionary<string, ItemInfo> itemDict = new Dictionary<string, ItemInfo>();
        /// <summary>
        /// 暗号化Key
        /// </summary>
        private static readonly string rgbKeyItemList = "ITEMLIST_KEY_PLACEHOLDER";
        /// <summary>
        /// セーブデータのキー
        /// </summary>
        private const string KEY = "item";
        /// <summary>
        /// 旧バージョンのファイル名
        /// </summary>
        private const string key = "ItemList0";
        /// <summary>
        /// データのバージョン
        /// </summary>
        private static readonly int VERSION = 1;
        /// <summary>
        /// 最大値チェック用
        /// </summary>
        private static readonly int MAXVALUE = 999999;
        /// <summary>
        /// アイテム獲得
        /// </summary>
        /// <param name="itemCode"></param>
        public void AddItem(string itemCode, int count)
        {
            // Codes that Load did not register are ignored. The flags are decided from the counts
            // before they are raised: a total of 0 marks the item as new to the game and new in
            // this run, and otherwise a run count of 0 marks it as new in this run only. Both
            // counts are then raised by count and capped at MAXVALUE. For example, a total of
            // 999990 plus 20 ends at 999999.
            if (itemDict.ContainsKey(itemCode))
            {
                //所持アイテム数が0個の場合
                if (itemDict[itemCode].totalCount == 0)
                {
                    //総獲得フラグをオン
                    itemDict[itemCode].newGetFlag = true;
                    //プレイ中新規ゲットアイテムフラグをオン
                    itemDict[itemCode].newPlayGetFlag = true;
                }
                else if (itemDict[itemCode].nowPlayCount == 0)
                {
                    //プレイ中新規ゲットアイテムフラグをオン
                    itemDict[itemCode].newPlayGetFlag = true;
                }

                //総獲得数アップ
                itemDict[itemCode].totalCount += count;
                //最大値を超えているかをチェック
                if (itemDict[itemCode].totalCount > MAXVALUE)
                {
                    //最大値の場合は、超えないように
                    itemDict[itemCode].totalCount = MAXVALUE;
                }
                //今プレイ中獲得数アップ
                itemDict[itemCode].nowPlayCount += count;
                //最大値を超えているかをチェック
                if (itemDict[itemCode].nowPlayCount > MAXVALUE)
                {
                    //最大値の場合は、超えないように
                    itemDict[itemCode].nowPlayCount = MAXVALUE;
                }
            }
        }
        /// <summary>
        /// アイテムが今ブレイ中に新規で獲得したかどうかをチェックする
        /// </summary>
        /// <param name="itemCode"></param>
        /// <returns>[true]新規ゲットアイテムです。[false]以前から所持しているアイテムです</returns>
        public bool IsPlayingNewGetItem(string itemCode)
        {
            // An unknown code reports false instead of throwing, as in the other flag readers.
            if (itemDict.ContainsKey(itemCode))
            {
                return itemDict[itemCode].newPlayGetFlag;
            }
            return false;
        }
        /// <summary>
        /// 今プレイ中のアイテム新規獲得フラグを解除
        /// </summary>
        /// <param name="itemCode"></param>
        public void ResetPlayingNewGetItem(string itemCode)
        {
            // Clearing leaves the counts untouched, so AddItem sets the flag again only while a
            // count it checks is still 0.
            if (itemDict.ContainsKey(itemCode))
            {
                itemDict[itemCode].newPlayGetFlag = false;
            }
        }
        /// <summary>
        /// アイテムがゲーム開始から今まで新規で獲得したかどうかをチェックする
        /// </summary>
        /// <param name="itemCode"></param>
        /// <returns></returns>
        public bool IsTotalNewGetItem(string itemCode)
        {
            // An unknown code gives false.
            if (itemDict.ContainsKey(itemCode))
            {
                return itemDict[itemCode].newGetFlag;
            }
            return false;
        }
        /// <summary>
        /// 総獲得アイテム新規獲得フラグを解除
        /// </summary>
        /// <param name="itemCode"></param>
        public void ResetTotalNewGetItem(string itemCode)
        {
            // Only the flag changes and totalCount is kept, so AddItem marks the item as new to
            // the game again only if its total is 0.
            if (itemDict.ContainsKey(itemCode))
            {
                itemDict[itemCode].newGetFlag = false;
            }
        }
        /// <summary>
        /// 全アイテム獲得情報を取得する。基本セーブデータに保存するための情報
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetAllTotalItemList()
        {
            // Builds a separate dictionary sized to the current entry count, so changes the caller
            // makes to it do not touch itemDict. It holds totals only, without run counts or
            // flags.
            Dictionary<string, int> itemList = new Dictionary<string, int>(itemDict.Count);
            foreach (var itemCode in itemDict.Keys)
            {
                itemList.Add(itemCode, itemDict[itemCode].totalCount);
            }
            return itemList;
        }

        /// <summary>
        /// プレイ状態をリセットする
        /// </summary>
        public void Reset()
        {
            // Starts a new run: for every entry, the run count and both flags are zeroed while
            // totalCount is kept. Setting fields on the ItemInfo objects does not change the
            // dictionary's keys, so doing it inside this foreach is allowed.
            foreach (var itemCode in itemDict.Keys)
            {
                itemDict[itemCode].nowPlayCount = 0;
                itemDict[itemCode].newGetFlag = false;
                itemDict[itemCode].newPlayGetFlag = false;
            }
        }
        /// <summary>
        /// 保存されているアイテム獲得情報を読み込む
        /// </summary>
        public void Load(List<Master.Item> excelItems)
        {
            // Clearing first means a failed read leaves only the zeroed master entries added at
            // the end.
            itemDict.Clear();

            byte[] byteArray = null;
            string filePath = string.Empty;
            // fat describes the current numbered save under KEY, and its no becomes part of the
            // file name built below.
            DataPrefs.DataFAT fat = DataPrefs.GetNow(KEY);
            //新バージョンの読み込み
            if (fat != null)
            {
                filePath = Path.Combine(FileIOManager.PersistentDataPath, WebApiManager.WEBAPI_ENV + "_" + KEY + fat.no + ".dat");
                byteArray = DataPrefs.LoadFile(filePath, fat);
                //読み込めなかったら一つ前のデータを読み込む
                if (byteArray == null)
                {
                    // When the current save yields null, MovePrev is asked to step back once and
                    // the path is rebuilt from the entry GetNow returns after that step. Only one
                    // earlier save is tried.
                    if (DataPrefs.MovePrev(KEY))
                    {
                        fat = DataPrefs.GetNow(KEY);
                        if (fat != null)
                        {
                            filePath = Path.Combine(FileIOManager.PersistentDataPath, WebApiManager.WEBAPI_ENV + "_" + KEY + fat.no + ".dat");
                            byteArray = DataPrefs.LoadFile(filePath, fat);
                        }
                    }
                }
            }
            //旧バージョンの読み込み
            if (byteArray == null)
            {
                // If neither numbered save gave bytes, the older-format file is tried. It lives
                // under Application.persistentDataPath rather than
                // FileIOManager.PersistentDataPath, uses the lowercase key constant and the .bytes
                // extension, and LoadFile is called without a fat entry.
                filePath = Path.Combine(Application.persistentDataPath, WebApiManager.WEBAPI_ENV + "_" + key + ".bytes");
                byteArray = DataPrefs.LoadFile(filePath);
            }
            if (byteArray != null)
            {
                //復号化
                Configure.Condition("SaveLoad.DebugLog.FileName", () => { Debug.Log("<color=red><b>[load] " + filePath + "</b></color>"); });

                FileEncryptDecrypt fileEncryptDecrypt = new FileEncryptDecrypt();
                // The empty catch swallows any failure in decrypting or parsing. Records added
                // before the failure stay in itemDict, and the master entries are still filled in
                // afterwards.
                try
                {
                    byteArray = fileEncryptDecrypt.Decrypt(byteArray, rgbKeyItemList);

                    using (MemoryStream ms = new MemoryStream(byteArray))
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        using (BinaryReader br = new BinaryReader(ms))
                        {
                            //先頭1バイトを取り出す。
                            //このバージョン以外は取得できない
                            byte version = br.ReadByte();
                            // Only data whose first byte equals VERSION is parsed. Any other
                            // version leaves itemDict empty apart from the master entries.
                            if (version == VERSION)
                            {
                                //件数格納
                                int cnt = br.ReadUInt16();
                                byte flg = 0;
                                // Each record is a length-prefixed string from
                                // BinaryReader.ReadString, two UInt16 counts and one flag byte, in
                                // the order Save writes them.
                                for (int i = 0; i < cnt; i++)
                                {
                                    ItemInfo item = new ItemInfo();
                                    string key_ = br.ReadString();
                                    item.totalCount = br.ReadUInt16();
                                    item.nowPlayCount = br.ReadUInt16();

                                    flg = br.ReadByte();
                                    // Bit 0x01 carries newGetFlag and bit 0x02 carries
                                    // newPlayGetFlag. For example, a flag byte of 3 sets both and
                                    // 2 sets only the run flag.
                                    item.newGetFlag = ((flg & 0x01) == 0 ? false : true);
                                    item.newPlayGetFlag = ((flg & 0x02) == 0 ? false : true);
                                    // Add throws on a repeated code, and the catch below then
                                    // stops reading at that record.
                                    itemDict.Add(key_, item);
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            //新規アイテム登場のため、未獲得のアイテムをディクショナリーに詰める
            for (int i = 0; i < excelItems.Count; i++)
            {
                // Master items missing from the save get a zeroed entry so AddItem will count
                // them. Saved entries are kept, and codes that are in the save but not in the
                // master list are not removed.
                if (!itemDict.ContainsKey(excelItems[i].ItemCode))
                {
                    itemDict.Add(excelItems[i].ItemCode, new ItemInfo());
                }
            }
        }
        /// <summary>
        /// PersistentDataPath配下にitem.datを書き出す
        /// </summary>
        public bool Save()
        {
            // successFlg becomes true only after EncryptSave and SetNext both return without
            // throwing.
            bool successFlg = false;
            // The file name takes its number from DataPrefs.GetNextNo(KEY), not from the current
            // entry that Load reads with GetNow.
            string filePath = Path.Combine(FileIOManager.PersistentDataPath, WebApiManager.WEBAPI_ENV + "_" + KEY + DataPrefs.GetNextNo(KEY) + ".dat");

            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Seek(0, SeekOrigin.Begin);
                    using (BinaryWriter bw = new BinaryWriter(ms))
                    {
                        //先頭にバージョンを格納
                        bw.Write((byte)VERSION);
                        //件数格納
                        bw.Write((ushort)itemDict.Count);
                        //データ格納
                        foreach (string key_ in itemDict.Keys)
                        {
                            bw.Write(key_);
                            // Counts are cut to the ushort range here even though AddItem allows
                            // up to 999999. For example, a total of 70000 is written as 65535.
                            bw.Write((ushort)Math.Min(itemDict[key_].totalCount, ushort.MaxValue));
                            bw.Write((ushort)Math.Min(itemDict[key_].nowPlayCount, ushort.MaxValue));
                            byte flg = 0;
                            // The flags are packed into one byte with the same bit layout Load
                            // decodes.
                            if (itemDict[key_].newGetFlag) { flg |= 0x01; }
                            if (itemDict[key_].newPlayGetFlag) { flg |= 0x02; }
                            bw.Write(flg);
                        }
                    }
                    ms.Flush();
                    FileEncryptDecrypt fileEncryptDecrypt = new FileEncryptDecrypt();
                    // EncryptSave receives the path, the key and the stream's buffer and returns
                    // no and md5 through out parameters, and SetNext records them under KEY.
                    fileEncryptDecrypt.EncryptSave(filePath, rgbKeyItemList, ms.GetBuffer(), out int no, out string md5);
                    DataPrefs.SetNext(KEY, no, md5);
                    successFlg = true;
                }
            }
            catch { }
            // The save path is logged through Configure.Condition whether or not the save
            // succeeded.
            Configure.Condition("SaveLoad.DebugLog.FileName", () => { Debug.Log("<color=red><b>[save] " + filePath + "</b></color>"); });

            // The older-format file is removed only after a successful save, so a failed save
            // keeps it as Load's last fallback.
            if (successFlg)
            {
                filePath = Path.Combine(Application.persistentDataPath, WebApiManager.WEBAPI_ENV + "_" + key + ".bytes");
                if (File.Exists(filePath))
                {
                    try
                    {
                        // A failed delete is ignored and does not change the returned result.
                        File.Delete(filePath);
                        Debug.Log("<color=red><b>[delete] ItemList0.bytes</b></color>");
                    }
                    catch { }//削除のみ
                }
            }
            return successFlg;
        }
        //-------------------

    }
}
