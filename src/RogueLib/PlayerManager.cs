/*
 * Keeps the player's state and manages an 8-slot bag whose entries can be nested inside folder
 * items through parentNo. Lookups return clones of bag entries, so callers can read them without
 * touching the bag, while add, move and remove methods change playerClass.bag in place. Moves and
 * pickups queue system, message and sound commands through COMMAND.Helper. Folder moves can also
 * start special-item effects from the folder's ExcelData. A bag entry's itemNo is its slot index
 * plus one, and itemNo 0 marks an empty slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RogueLib.PLAYER;
using UnityEngine;

namespace RogueLib
{
	public partial class PlayerManager
	{
		public PlayerClass playerClass;

        private int[] commandParams = new int[4];      

		public bool beforeTurnStartFlag = true;

		private bool isGanaratedFlag= false;

		private bool isResetInputWaitFlag = false;

		[HideInInspector]
		public bool isEventWaltFlag = false;

        [HideInInspector]
        public bool isSendDeadCommandFlag = false;

		private bool isStateLoadFlag = false;

		private bool isOnStartRoomFlag = false;

		private bool isRequiredReroute = false;

        private bool isPassTillNextTurnFlag = false;

        /// <summary>
        /// Path-finding grid is 42 rows (z) by 68 columns (x) and is indexed [z, x]; every cell is
        /// filled in the constructor.
        /// </summary>
        private RogueLib.Algorithm.AStar.GridData[,] gridData = new RogueLib.Algorithm.AStar.GridData[42, 68];
        private PathFinder RoutePath = new PathFinder();
        
		// 最強の反射 ゲームオーバー時に使用するスキルを選ぶテーブル
        private List<SkillSoulInvokeTableData> skillSoulInvokeTableData = new List<SkillSoulInvokeTableData>();

		// チュートリアルを飛ばし可能に
		public bool isSkipTutorial;

		// HellHeim bool
		public bool isHellHeim;
        
		/// <summary>
		/// Registers this object as the static singleton instance as soon as it is built, so a
		/// newer PlayerManager replaces the one before it.
		/// </summary>
		public PlayerManager ()
		{
			instance = this;

			playerClass = new PlayerClass ();

            for (int x = 0; x < 68; x++)
            {
                for (int z = 0; z < 42; z++)
                {
                    this.gridData[z, x] = new Algorithm.AStar.GridData();
                }
            }
		}
		
		// For Singleton-----------------------
		private static PlayerManager instance = null;

		/// <summary>
		/// Returns the folder entry only while it has free room. Room is stackCount minus the child
		/// count (array length minus one). For example, stackCount 5 with 3 children gives 5 - 4 +
		/// 1 = 2 &gt; 0, so the folder is returned.
		/// </summary>
		public BAG FindItemInBagFolder(int itemNo){
			BAG[] itemDatas = FindItemInBag (itemNo);
			if (itemDatas == null) {
				return null;
			}

			// Item or Folder
			BAG fItem = itemDatas.FirstOrDefault (d => d.ExcelData.IsFolder == true);
			if (fItem == null) {
				return null;
			}

			if (0 < (fItem.stackCount - itemDatas.Count ()+1)) {
				return fItem;
			}
			return null;
		}

		/// <summary>
		/// Counts every returned entry except one; for a folder this is its number of children, and
		/// it is 0 when nothing is found.
		/// </summary>
		public int FolderCount(int itemNo){
			BAG[] itemDatas = FindItemInBag (itemNo);
			if (itemDatas == null) {
				return 0;
			}
			return itemDatas.Count() - 1;
		}

		/// <summary>
		/// Uses the top-level entry (parentNo 0) as the capacity holder; the result is negative
		/// once the children outnumber stackCount.
		/// </summary>
		public int RemainFolderCount(int itemNo)
		{
			BAG[] itemDatas = FindItemInBag (itemNo);
			if (itemDatas == null) {
				return 0;
			}

			BAG fItem = itemDatas.FirstOrDefault (d => d.parentNo == 0);
			if (fItem == null) {
				return 0;
			}
			return fItem.stackCount - itemDatas.Count() + 1;
		}

		/// <summary>
		/// Prefers the folder entry; otherwise it takes the first element, so it expects a
		/// non-empty array.
		/// </summary>
		public BAG ItemFirst(BAG[] itemDatas){
			BAG bag = itemDatas.FirstOrDefault (d => d.ExcelData.IsFolder == true );
			if (bag != null) {
				return bag;
			}
			return itemDatas [0];
		}

		public string GetItemName(BAG[] itemDatas){
			BAG item = ItemFirst(itemDatas);
			return item.JudgedName;
		}

        /// <summary>
        /// Returns clones of the entries whose itemNo matches, followed by clones of any children.
        /// It returns null for itemNo 0 or when no entry matches.
        /// </summary>
        public BAG[] FindItemInBag(int itemNo)
        {
            if (itemNo == 0)
            {
                return null;
            }

            IEnumerable<BAG> itemDatas = playerClass.bag.Where(d => d.itemNo == itemNo);

            if (itemDatas.Count() == 0)
            {
                return null;
            }

			List<BAG> lists = new List<BAG> ();
            foreach (var data in itemDatas)
            {
				lists.Add ((BAG)data.Clone ());
            }
				
			// フォルダ系のアイテムなら中身を取得
			IEnumerable<BAG> folderDatas = playerClass.bag.Where (d => d.parentNo == itemNo);
			if (folderDatas != null) {
				foreach (var data in folderDatas) {
					lists.Add ((BAG)data.Clone ());
				}
			}
			return lists.ToArray ();
        }

		/// <summary>
		/// Children of a folder are added only when exactly one item number is passed. Unknown
		/// numbers are skipped, and the result is an empty array rather than null.
		/// </summary>
		public BAG[] EnumerationBagItemAll(int[] itemNos)
		{
			List<BAG> lists = new List<BAG>();
			foreach (int no in itemNos) {
				int itemNo = no;
				IEnumerable<BAG> itemDatas = playerClass.bag.Where(d => d.itemNo == itemNo);
				if((itemDatas != null) && (0 < itemDatas.Count())) {
					foreach (BAG item in itemDatas) {
						lists.Add((BAG)item.Clone());
					}

					if(1 == itemNos.Length) {
						IEnumerable<BAG> folderDatas = playerClass.bag.Where(d => d.parentNo == itemNo);
						if(folderDatas != null) {
							foreach (BAG item in folderDatas) {
								lists.Add((BAG)item.Clone());
							}
						}
					}
				}
			}

			return lists.ToArray ();
		}

		// すべての値を抜き出すよ！
		public BAG[] EnumerationBagItemExclusionFolder()
		{
			// Keeps only occupied, top-level, non-folder entries; it returns null when there are
			// none.
			IEnumerable<BAG> itemDatas = playerClass.bag.Where(d => (d.itemNo != 0) && (d.parentNo == 0) && (d.ExcelData.IsFolder == false));

			if (itemDatas.Count() == 0)
			{
				return null;
			}

			List<BAG> lists = new List<BAG> ();
			foreach (var data in itemDatas)
			{
				lists.Add ((BAG)data.Clone ());
			}

			return lists.ToArray ();
		}

		/// <summary>
		/// Resets the live slot found directly from itemNo - 1, so itemNo must be a slot number
		/// from 1 to the bag size.
		/// </summary>
		public void RemoveItemInBag(BAG itemData){
			int index = itemData.itemNo - 1; // 配列は0～
			if (index < 0) {
				return;
			}
			playerClass.bag [index].Reset ();
		}

		/// <summary>
		/// Resets the live entries matched by itemNo, because the passed entries are usually clones
		/// from FindItemInBag.
		/// </summary>
		public void RemoveItemInBag(BAG[] itemDatas)
		{
			foreach (var data in itemDatas)
			{
				BAG item = playerClass.bag.FirstOrDefault (d => d.itemNo == data.itemNo);
				if (item == null) {
					continue;
				}
				item.Reset ();
			}
		}

		/// <summary>
		/// Moves targetItemNo between the top level and a folder. It returns false when nothing
		/// moved and true after the S22 command is queued.
		/// </summary>
		public bool IntoItem(int targetItemNo, int intoItemNo, bool showMessage)
		{
			BAG target = playerClass.bag.FirstOrDefault (d => d.itemNo == targetItemNo);
			if (target == null) {
				return false;
			}

			COMMAND.DATA command;

			// 取り出し
			if (target.parentNo != 0) { 
				//　取り出し禁止ならor空いてないなら
				BAG parentItem = playerClass.bag.FirstOrDefault (d => d.itemNo == target.parentNo);
				if ((parentItem == null) || (parentItem.ExcelData.IsTakeFromFolder == false)) {
					return false;
				}

				// 指定がない場合は、ストレージフォルダ(TABの青いマーク) に突っ込む
				if (intoItemNo == 0) {
					// エラーチェック
					int remainCount = 8 - playerClass.bag.Count (d => (d.itemNo != 0) && (d.parentNo == 0));
					if ((remainCount - 1) < 0) {
						// 残りスロットよりあふれる場合失敗
						return false;
					}

					target.parentNo = 0;

					command = new COMMAND.DATA (COMMAND.ACTION.SYSTEM, "S22");
					// The S22 payload carries the new parentItemNo, which is 0 here because
					// parentNo was cleared just before.
					command.dataYml = "{\"itemNo\":\"" + target.itemNo + "\", \"parentItemNo\":\"" + target.parentNo + "\"}";
					COMMAND.Helper.Add (command);

					if (showMessage) {
						string intoName = string.Empty;
						// intoItemNo is 0 on this path, so the lookup returns null and the message
						// names the bag itself.
						BAG[] intoItemDatas = this.FindItemInBag (intoItemNo);
						if (intoItemDatas == null) {
							intoName = StringManager.T ("System:BAG");
						} else {
							intoName = intoItemDatas [0].JudgedName;
						}

						command = new COMMAND.DATA ("P203", "{\"0\":\"" + intoName + "\",\"1\":\"" + target.JudgedName + "\"}");
						command.itemNo = target.itemNo;
						command.FromDirection (playerClass.position, playerClass.direction);
						COMMAND.Helper.Add (command);
					}

					// Jsonの特殊効果の実行
					if (target.IsValue ("IsTakeFromFolder") == false) {
						target.SetBool ("IsTakeFromFolder", true);
						JToken id = parentItem.ExcelData.ActionCommand ("take_from_folder");

						if (id != null) {
							SpecialItem item = SpecialItemUtil.CreateSpecial (id);

							if (item != null) {
								item.FolderItemNo = parentItem.itemNo;
								item.ItemNo = new int[] {targetItemNo};
								item.ItemTarget = SpecialItem.ITEM_TARGET.PLAYERBAG;
								item.ExecuteStart ();
							}
						}
					}

					return true;
				}
			}

			// 投入
			BAG into = playerClass.bag.FirstOrDefault (d => d.itemNo == intoItemNo);
			if (into == null) {
				return false;
			}

			if ((into.ExcelData == null) || (into.ExcelData.IsFolder == false)) {
				return false;
			}

			// Counts the current children of the destination; with stackCount 3 and 3 children,
			// the put-in is refused.
			int count = playerClass.bag.Count (d => d.parentNo == intoItemNo);

			if (into.stackCount <= count) {
				return false;
			}

			target.parentNo = intoItemNo;

			command = new COMMAND.DATA (COMMAND.ACTION.SYSTEM, "S22");
			command.dataYml = "{\"itemNo\":\"" + target.itemNo + "\", \"parentItemNo\":\"" + target.parentNo + "\"}";
			COMMAND.Helper.Add (command);

			if (showMessage) {
				string intoName = string.Empty;
				BAG[] intoItemDatas = this.FindItemInBag (intoItemNo);
				if (intoItemDatas == null) {
					intoName = StringManager.T ("System:BAG");
				} else {
					intoName = intoItemDatas [0].JudgedName;
				}

				command = new COMMAND.DATA ("P203", "{\"0\":\"" + intoName + "\",\"1\":\"" + target.JudgedName + "\"}");
				command.itemNo = target.itemNo;
				command.FromDirection (playerClass.position, playerClass.direction);
				COMMAND.Helper.Add (command);
			}

			// Jsonの特殊効果の実行
			if (into.IsValue ("IsPutAway") == false) {
				JToken id = into.ExcelData.ActionCommand ("put_away");


				if (id != null) {
					SpecialItem item = SpecialItemUtil.CreateSpecial (id);

					if (item != null) {
						item.FolderItemNo = intoItemNo;
						item.OverwriteCheckName = "IsPutAway";
						item.ItemNo = new int[] {targetItemNo};
						item.ItemTarget = SpecialItem.ITEM_TARGET.PLAYERBAG;
						item.ExecuteStart ();
					}
				}
			}

			return true;
		}

		/// <summary>
		/// True only when every entry allows equipping, and true for an empty array; the two checks
		/// after it work the same way.
		/// </summary>
		public bool IsPutOnItem(BAG[] itemDatas)
		{
			return !itemDatas.Any (d => d.IsPutOn == false);
		}

		public bool IsThrowItem(BAG[] itemDatas)
		{
			return !itemDatas.Any (d => d.IsThrow == false);
		}

		public bool IsUseItem(BAG[] itemDatas)
		{
			return !itemDatas.Any (d => d.IsUse == false);
		}

		public bool IsAddItem(MAP.ITEM.DATA[] itemDatas)
		{
			// Pickups made up only of gold always fit, because gold never takes a bag slot in
			// AddItem.
			int itemGoldCount = itemDatas.Count (d => (d.ExcelData != null) && (d.ExcelData.IsGold) ? true : false);
			if (itemDatas.Length == itemGoldCount) {
				return true;
			}

			// Free top-level slots minus incoming top-level items. For example, 6 occupied slots
			// leave 2, so 3 incoming items fail.
			int count = 8 - playerClass.bag.Count (d => ((d.itemNo != 0) && (d.parentNo == 0)));
			int itemCount = itemDatas.Count (d => d.parentNo == 0);

			if ((count - itemCount) < 0) {
				return false;
			}

			return true;
		}

        

		/// <summary>
		/// Puts picked-up map items into the bag and returns the items that found no free slot.
		/// When a folder is among them, the folder takes a top-level slot and the other items are
		/// placed inside it.
		/// </summary>
		public MAP.ITEM.DATA[] AddItem(MAP.ITEM.DATA[] itemDatas)
		{
			// フォルダを探したとき
			MAP.ITEM.DATA folder = itemDatas.FirstOrDefault (d => (d.ExcelData != null) && (d.ExcelData.IsFolder == true));

			int i = 0;
			int itemNo;
			COMMAND.DATA command;
			bool isFirstSearch = false;
			int folderItemNo = 0;
			if (folder != null) {
				// 最初にフォルダはプレイヤーバックに入れる
				folderItemNo = FindNewItemNoForBag ();
				if (folderItemNo == -1) {
					return itemDatas;
				}

				// Slot index is itemNo - 1, and the folder is placed at the top level with
				// parentNo 0.
				i = folderItemNo - 1; // 配列は0～
				playerClass.bag[i].Copy(folder);
				playerClass.bag [i].itemNo = folderItemNo;
				playerClass.bag [i].parentNo = 0;
				playerClass.bag [i].GenerateSortValue ();

				// アイテムゲットの演出 一周に一回のみ
				if (isFirstSearch == false) {
					COMMAND.Helper.AddSE("getItem");

					command = new COMMAND.DATA ("P23", "{\"0\":\"" + playerClass.bag[i].JudgedName + "\"}");
					command.itemNo = playerClass.bag [i].itemNo;
					command.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (command);

					isFirstSearch = true;
				}
			}

			// Folder以外を格納するリスト 通常はCount() == 0
			List<MAP.ITEM.DATA> lists = new List<MAP.ITEM.DATA> ();

			// Folder以外
			for(int ii=0; ii<itemDatas.Length; ii++) {
				if (folder != null) {
					if (folder.itemNo == itemDatas[ii].itemNo) {
						continue;
					}
                }

				// Entries with no ExcelData, gold, and items flagged IsInExItem are never placed
				// in the bag, and they are not returned as leftovers either.
				if (itemDatas [ii].ExcelData == null) {
					continue;
				}
				// ゴールドは除外
				if (itemDatas[ii].ExcelData.IsGold == true)
				{
					continue;
				}

				// 雪だるま場のキノコ
				if (itemDatas [ii].ExcelData.IsInExItem == true) {
					continue;
				}

				// A stackCount of 0 or less is treated as 1.
				itemDatas[ii].stackCount = Mathf.Max(1, itemDatas[ii].stackCount);

				// Stacking onto existing entries happens only when no folder is present. For
				// example, with MergeCount 10, a slot holding 7 and 5 incoming, the slot becomes
				// 12, so it is capped at 10 and 2 carry over. The loop then looks for another slot
				// with room.
				if ((folder == null) && (0 < itemDatas [ii].stackCount)) {
					// 既存の品物にスタック (フォルダ状態の空フォルダはありえないべ)																// スタック処理
					while (true) {
						// Matches by excelId with room below MergeCount; the loop ends once the
						// incoming amount fits or no matching slot is left.
						BAG data = playerClass.bag.FirstOrDefault (d => (d.excelId == itemDatas[ii].excelId) && (d.stackCount < itemDatas[ii].ExcelData.MergeCount));

						if (data == null) {
							break;
						}

						// スタックする
						i = (int)(data.itemNo - 1);

						playerClass.bag [i].stackCount += itemDatas[ii].stackCount;
						itemDatas [ii].stackCount = 0;

						if (playerClass.bag [i].stackCount <= itemDatas[ii].ExcelData.MergeCount) {
							break;
						}
							
						itemDatas [ii].stackCount = playerClass.bag [i].stackCount - itemDatas[ii].ExcelData.MergeCount;
						playerClass.bag [i].stackCount = itemDatas[ii].ExcelData.MergeCount;		
					}
				}

				// Anything left after stacking needs a new slot: inside the folder when one was
				// added in this call, otherwise at the top level.
				if (itemDatas [ii].stackCount != 0) {
					if (folderItemNo != 0) {
						// フォルダの中に空きがあるスロットを探す
						itemNo = FindNewItemNoForFolderBag ();
					} else {
						// 空のスロットフォルダではないところ
						itemNo = FindNewItemNoForBag ();
					}

					// Items with no free slot are collected into the returned array and skip the
					// pickup message.
					if (itemNo == -1) {
						lists.Add (itemDatas [ii]);
						continue;
					}

					// When stacking used up the whole amount, i still points at the stacked slot,
					// so the message below names that entry.
					i = itemNo - 1; // 配列は0～

					playerClass.bag[i].Copy(itemDatas[ii]);
					playerClass.bag [i].itemNo = itemNo;
					playerClass.bag [i].parentNo = folderItemNo;
					playerClass.bag [i].GenerateSortValue ();
				}

				// アイテムゲットの演出 一周に一回のみ
				if (isFirstSearch == false) {
					COMMAND.Helper.AddSE("getItem");

					command = new COMMAND.DATA ("P23", "{\"0\":\"" + playerClass.bag[i].JudgedName + "\"}");
					command.itemNo = playerClass.bag [i].itemNo;
					command.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (command);

					isFirstSearch = true;
				}
			}

			return lists.ToArray ();
		}

		/// <summary>
		/// Works like AddItem for items dropped by enemies, but returns whether anything was placed
		/// and drops items that find no slot. It queues P07 and P26 messages and an A09
		/// notification.
		/// </summary>
		public bool AddItemFromEnemy(MAP.ITEM.DATA[] itemDatas)
		{
			// フォルダを探したとき
			MAP.ITEM.DATA folder = itemDatas.FirstOrDefault (d => (d.ExcelData != null) && (d.ExcelData.IsFolder == true));

			int i = 0;
			int itemNo;
			COMMAND.DATA command;
			bool isFirstSearch = false;
			int folderItemNo = 0;
			// ほんとにAddできたか
			bool isIssetAdd = false;
			if (folder != null) {
				// 最初にフォルダはプレイヤーバックに入れる
				folderItemNo = FindNewItemNoForBag ();
				if (folderItemNo == -1) {
					return isIssetAdd;
				}

				i = folderItemNo - 1; // 配列は0～
				playerClass.bag[i].Copy(folder);
				playerClass.bag [i].itemNo = folderItemNo;
				playerClass.bag [i].parentNo = 0;
				playerClass.bag [i].GenerateSortValue ();

				// アイテムゲットの演出 一周に一回のみ
				if (isFirstSearch == false) {
					isFirstSearch = true;
					command = new COMMAND.DATA ("P07", "{\"0\":\"" + playerClass.bag[i].JudgedName + "\"}");
					command.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (command);

					COMMAND.Helper.AddSE("getItem");

					command = new COMMAND.DATA ("P26", "{\"0\":\"" + playerClass.bag[i].JudgedName + "\"}");
					command.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (command);

					// The A09 notification is queued only once for each bag entry, guarded by
					// IsGetNotification.
					if (playerClass.bag [i].IsGetNotification == false) {
						playerClass.bag [i].IsGetNotification = true;
						command = new COMMAND.DATA (COMMAND.ACTION.NOTIFICATION, "A09");
						command.dataYml = "{\"itemCode\":\"" + playerClass.bag [i].ExcelData.ItemCode + "\",\"itemCount\":1}";
						COMMAND.Helper.Add (command);
					}
				}
				// Placing the folder alone already counts as a successful add.
				isIssetAdd = true;
			}

			for(int ii=0; ii<itemDatas.Length; ii++) {
				if (folder != null) {
					if (folder.itemNo == itemDatas[ii].itemNo) {
						continue;
					}
                }

				if (itemDatas [ii].ExcelData == null) {
					continue;
				}
				// ゴールドは除外
				if (itemDatas[ii].ExcelData.IsGold == true) {
					continue;
				}

				// 雪だるま場のキノコ
				if (itemDatas [ii].ExcelData.IsInExItem == true) {
					continue;
				}

				itemDatas[ii].stackCount = Mathf.Max(1, itemDatas[ii].stackCount);

				if ((folder == null) && (0 < itemDatas [ii].stackCount)) {
					// 既存の品物にスタック (フォルダ状態の空フォルダはありえないべ)																// スタック処理
					while (true) {
						BAG data = playerClass.bag.FirstOrDefault (d => (d.excelId == itemDatas[ii].excelId) && (d.stackCount < itemDatas[ii].ExcelData.MergeCount));

						if (data == null) {
							break;
						}

						// スタックする
						i = (int)(data.itemNo - 1);

						playerClass.bag [i].stackCount += itemDatas[ii].stackCount;
						itemDatas [ii].stackCount = 0;

						if (playerClass.bag [i].stackCount <= itemDatas[ii].ExcelData.MergeCount) {
							break;
						}
							
						itemDatas [ii].stackCount = playerClass.bag [i].stackCount - itemDatas[ii].ExcelData.MergeCount;
						playerClass.bag [i].stackCount = itemDatas[ii].ExcelData.MergeCount;		
					}
				}

				if (itemDatas [ii].stackCount != 0) {
					if (folderItemNo != 0) {
						// フォルダの中に空きがあるスロットを探す
						itemNo = FindNewItemNoForFolderBag ();
					} else {
						// 空のスロットフォルダではないところ
						itemNo = FindNewItemNoForBag ();
					}

					// Unplaced items are dropped here, and they do not set isIssetAdd.
					if (itemNo == -1) {
						continue;
					}

					i = itemNo - 1; // 配列は0～

					playerClass.bag[i].Copy(itemDatas[ii]);
					playerClass.bag [i].itemNo = itemNo;
					playerClass.bag [i].parentNo = folderItemNo;
					playerClass.bag [i].GenerateSortValue ();
				}
				// アイテムゲットの演出 一周に一回のみ
				if (isFirstSearch == false) {
					isFirstSearch = true;
					command = new COMMAND.DATA ("P07", "{\"0\":\"" + playerClass.bag[i].JudgedName + "\"}");
					command.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (command);
					COMMAND.Helper.AddSE("getItem");

					command = new COMMAND.DATA ("P26", "{\"0\":\"" + playerClass.bag[i].JudgedName + "\"}");
					command.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (command);

					if (playerClass.bag [i].IsGetNotification == false) {
						playerClass.bag [i].IsGetNotification = true;
						command = new COMMAND.DATA (COMMAND.ACTION.NOTIFICATION, "A09");
						command.dataYml = "{\"itemCode\":\"" + playerClass.bag [i].ExcelData.ItemCode + "\",\"itemCount\":1}";
						COMMAND.Helper.Add (command);
					}
				}
				// Also set after stacking into an existing slot, because that path does not reach
				// the continue above.
				isIssetAdd = true;
			}

			return isIssetAdd;
		}
	}
}
