/*
 * プレイヤーの情報の管理
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Master;
using System.Linq;
using RogueLib.MAP.ITEM;
using RogueLib.PLAYER;
using RogueLib.COMMAND;
using RogueLib.MAP;
using DATA = RogueLib.COMMAND.DATA;

namespace RogueLib
{
	public partial class PlayerManager
	{
		//----------------------------------------------
		//ポーチへのアイテム追加
		public bool AddItemAndIntoFolder(MAP.ITEM.DATA[] itemDatas, BAG folderItem)
		{
			//インベントリへの格納先がフォルダでない
			if (!folderItem.ExcelData.IsFolder)
			{
				return false;
			}

			// The folder's number is saved here because folderItem is set to null as soon as any
			// stack is merged, and the new slot still needs this number as its parent.
			int folderItemNo = folderItem.itemNo;
			int bagIndex = 0;

			// Only the first element of itemDatas is read; any other elements are ignored, and an
			// empty array would throw here.
			MAP.ITEM.DATA mapItemData = itemDatas[0];
			var excelData = mapItemData.ExcelData;

			//金は対象外
			if (excelData.IsGold)
			{
				return false;
			}

			//エキストラアイテムは対象外
			if (excelData.IsInExItem)
			{
				return false;
			}

			//全てのアイテムの所持数を更新しておく
			mapItemData.stackCount = Mathf.Max(1, mapItemData.stackCount);

			// Each pass tops up the first bag entry of the same master id that is below
			// MergeCount, anywhere in the bag, whether inside a folder or not, until the incoming
			// count is used up or no partial stack is left.
			while(true)
            {
				var item = playerClass.bag.FirstOrDefault(d => d.excelId == mapItemData.excelId && d.stackCount < mapItemData.ExcelData.MergeCount);
				if (item == null)
                {
					break;
                }
				// Bag entries are numbered from 1, so slot index is itemNo - 1; the same
				// convention is used by every method here.
				bagIndex = item.itemNo - 1;
				// Clearing folderItem marks that at least one merge happened, which later skips
				// the folder registration and put_away step for this pickup.
				folderItem = null;

				playerClass.bag[bagIndex].stackCount += mapItemData.stackCount;
				mapItemData.stackCount = 0;

				// Example: MergeCount 10, existing stack 7, incoming 5 gives 12, which is over the
				// limit, so the stack is capped at 10 and 2 stay in mapItemData for the next pass.
				if (playerClass.bag[bagIndex].stackCount <= mapItemData.ExcelData.MergeCount)
				{
					break;
				}
				//最大数を超えていたら、余りを残して、上限まで所持数を増加する
				mapItemData.stackCount = playerClass.bag[bagIndex].stackCount - mapItemData.ExcelData.MergeCount;
				playerClass.bag[bagIndex].stackCount = mapItemData.ExcelData.MergeCount;
			}

			//スタック追加できなかったので、新規追加する
			if (mapItemData.stackCount != 0)
			{
				// The folder search has no 8-item limit, unlike FindNewItemNoForBag, so items
				// going into a folder only need one of the 64 slots to be free.
				int itemNo = FindNewItemNoForFolderBag();
				if (itemNo == -1)
				{
					return false;
				}
				bagIndex = itemNo - 1;

				playerClass.bag[bagIndex].Copy(mapItemData);
				playerClass.bag[bagIndex].itemNo = itemNo;
				// parentNo ties the new entry to the folder; entries with parentNo 0 are the
				// top-level items counted elsewhere.
				playerClass.bag[bagIndex].parentNo = folderItemNo;
				playerClass.bag[bagIndex].GenerateSortValue();
			}

			// bagIndex is either the last stack merged into or the new slot, so the pickup message
			// names whichever entry received items last.
			Helper.AddSE("getItem");
			DATA data = new DATA("P23", "{\"0\":\"" + playerClass.bag[bagIndex].JudgedName + "\"}");
			data.itemNo = playerClass.bag[bagIndex].itemNo;
			data.FromDirection(playerClass.position, playerClass.direction);
			Helper.Add(data);

			//アイテムのポーチナンバーを登録するように、ゲームに命令
			if (folderItem != null)
			{
				// This runs only when nothing was merged, so S22 is sent only for an entry newly
				// created inside the folder.
				data = new DATA(ACTION.SYSTEM, "S22");
				data.dataYml = "{\"itemNo\":\"" + playerClass.bag[bagIndex].itemNo + "\", \"parentItemNo\":\"" + playerClass.bag[bagIndex].parentNo + "\"}";
				Helper.Add(data);

				// The IsPutAway value guards against running the folder's put_away action twice
				// for the same entry; it is also passed below as the OverwriteCheckName.
				if (!playerClass.bag[bagIndex].IsValue("IsPutAway"))
				{
					var specialData = folderItem.ExcelData.ActionCommand("put_away");
					if (specialData != null)
					{
						SpecialItem special = SpecialItemUtil.CreateSpecial(specialData);
						if (special != null)
						{
							special.FolderItemNo = folderItem.itemNo;
							special.OverwriteCheckName = "IsPutAway";
							special.ItemNo = new int[] { playerClass.bag[bagIndex].itemNo };
							special.ItemTarget = SpecialItem.ITEM_TARGET.PLAYERBAG;
							special.ExecuteStart();
						}
					}
				}
			}

			return true;
		}

		//----------------------------------------------
		//所持数の空きを探して、それを返す
		public int FindNewItemNoForBag()
		{
			// ポーチに入っていないアイテムを数える
			int playerItemCount = playerClass.bag.Count(d => (d.itemNo != 0 && d.parentNo == 0) ? true : false);
			// Only top-level entries count toward the limit: once 8 sit outside folders this
			// returns -1 even if slots remain, while entries inside folders still use the shared
			// 64 slots.
			if (8 <= playerItemCount)
			{
				return -1;
			}

			// Returns the first empty slot as a 1-based item number, or -1 when all 64 are filled.
			for (int i = 0; i < 64; i++)
			{
				if (playerClass.bag[i].itemNo == 0)
				{
					return i + 1;
				}
			}
			return -1;
		}

		//----------------------------------------------
		//ポーチの所持数の空きを探して、それを返す
		public int FindNewItemNoForFolderBag()
		{
			// Same slot scan as FindNewItemNoForBag without the top-level limit.
			for (int i = 0; i < 64; i++)
			{
				if (playerClass.bag[i].itemNo == 0)
				{
					return i + 1;
				}
			}

			return -1;
		}

		//----------------------------------------------
		//所持アイテムの取得
		public BAG[] FindItemInBagAll()
		{
			// Entries inside folders are excluded; the caller gets clones, so editing the result
			// does not change the bag, and null when nothing is held.
			var findItems = playerClass.bag.Where(d => d.itemNo != 0 && d.parentNo == 0);
			if (findItems.Count() == 0)
			{
				return null;
			}

			List<BAG> lists = new List<BAG>();
			foreach (var item in findItems)
			{
				lists.Add((BAG)item.Clone());
			}

			return lists.ToArray();
		}

		//----------------------------------------------
		//所持アイテムの数
		public int GetItemNum()
		{
			var findItems = playerClass.bag.Where(d => d.itemNo != 0 && d.parentNo == 0);
			// Counts top-level entries only, matching the limit used in FindNewItemNoForBag.
			return findItems?.Count() ?? 0;
		}

		//----------------------------------------------
		//所持アイテムの取得
		public BAG[] FindItemAll()
		{
			// Unlike FindItemInBagAll this also includes entries inside folders; it returns
			// clones, or null when the bag is empty.
			var findItems = playerClass.bag.Where(d => d.itemNo != 0);
			if(findItems.Count() == 0)
            {
				return null;
            }

			List<BAG> lists = new List<BAG>();
            foreach (var item in findItems)
            {
				lists.Add((BAG)item.Clone());
			}
			return lists.ToArray();
		}

		//----------------------------------------------
		//フォルダアクション追加
		public void ExecuteFolderAction(string actionName)
		{
			// The whole folder action step is skipped unless this configuration flag is on.
			if (!Configure.GetBool("ITEM.PROPERTY.STATUS"))
			{
				return;
			}

			// Selects every held folder entry; folders without a command for actionName are passed
			// over in the loop.
			var folders = playerClass.bag.Where(d =>
            {
				bool has = true;
				return d.itemNo != 0 && d.excelId != 0 && d.ExcelData.IsFolder == has;
			});

			foreach(var folder in folders)
            {
				var itemData = folder;
				var gameDataO = itemData.ExcelData.ActionCommand(actionName);
				if (gameDataO != null)
				{
					SpecialItem special = SpecialItemUtil.CreateSpecial(gameDataO);
					if (special != null)
					{
						// Gathers every entry whose parentNo is this folder, so the special acts
						// on all items stored in it at once.
						var findItems = playerClass.bag.Where(d => d.parentNo == itemData.itemNo);

						List<int> itemNoArray = new List<int>();
                        foreach (var item in findItems)
                        {
							itemNoArray.Add(item.itemNo);
                        }

						special.FolderItemNo = itemData.itemNo;
						// An empty OverwriteCheckName is used here, unlike the IsPutAway name set
						// when an item is first put into a folder.
						special.OverwriteCheckName = string.Empty;
						special.ItemNo = itemNoArray.ToArray();
						special.ItemTarget = SpecialItem.ITEM_TARGET.PLAYERBAG;
						special.ExecuteStart();
					}
				}

			}
		}

		//----------------------------------------------
		//ゴールドの取得
		private bool pickupGold(int itemNo, MAP.ITEM.DATA mapItemData, Master.Item excelItemData, bool mapUpdate = true, bool alwaysPickup = false)
		{
			MapManager mapManager = MapManager.Instance;
			// Bonuses are applied only while IsPickuped is false; gold already flagged as picked
			// up is added at its stored amount.
			int getGold = mapItemData.stackCount;

			if (!mapItemData.IsPickuped)
			{
				//[ゴールドアップ]の魂のアイテム効果
				if (playerClass.adjust.getGold > 0)
				{
					//魂補正
					getGold += Calculation.CalcPercent(getGold, playerClass.adjust.getGold);

					//魂アイテムを回収
					foreach (FANG fang in playerClass.equippedFangs)
					{
						if (fang != null && fang.fang != null && fang.fang.PSkill != null && fang.fang.PSkill.Type == "STATUS")
						{
							string param = fang.fang.PSkill.Param;
							if (fang.bursted) param = fang.fang.PSkill.BurstParam;
							if (param == "UPGOLD")
							{
								soulInvoke(fang.fang.Name, fang.fang.PSkill.Name);
							}
						}
					}
				}
				//パッシブによる効果
				float pow = 1.0f;
				// Each passive on_pick_gold skill adds pow/100 to the multiplier; for example two
				// skills with pow 10 and 20 give 1.3.
				foreach (var pair in CollectPassiveSkills("on_pick_gold"))
				{
					pow += ((float)pair.Special.pow / 100);
					soulInvoke(pair.Fang.Name, pair.PSkill.Name);
				}
				// The cast truncates, so with goldRate 1.0, pow 1.3 and 115 gold the result is
				// 149, not 149.5.
				getGold = (int)(((float)getGold * playerClass.goldRate) * pow);
			}

			int result = playerClass.AddGold(getGold);
			// An AddGold result of 0 is treated as a failed pickup and leaves the gold on the map,
			// unless alwaysPickup forces it through.
			if (!alwaysPickup && result == 0)
			{
				if (getGold != 0)
				{
					Helper.Add("P176");
				}
				return false;
			}

			// The dictionary entry is always removed; the tile itself is cleared only when
			// mapUpdate is set.
			mapManager.itemDict.Remove(itemNo);
			if (mapUpdate)
			{
				mapManager.clearItem(playerClass.position.x, playerClass.position.y);
			}

			Helper.AddSE("getCoin");
			DATA data = new DATA("P22", "{\"0\":\"" + getGold + "\"}");
			data.dataYml = "{\"0\":\"" + getGold + "\"}";
			data.FromDirection(playerClass.position, playerClass.direction);
			Helper.Add(data);

			Helper.Add(ACTION.NOTIFICATION, "S13");

			return true;
		}

		//----------------------------------------------
		//矢の取得
		private bool pickupArrow(int itemNo, MAP.ITEM.DATA mapItemData, Master.Item excelItemData, bool mapUpdate = true)
		{
			MapManager mapManager = MapManager.Instance;

			// Arrows are capped at 99: holding 95 and picking up 5 would reach 100, so the pickup
			// is refused with message P59, while 94 plus 5 is accepted.
			if (playerClass.arrow + mapItemData.stackCount > 99)
			{
				DATA message = new DATA("P59", "{\"0\":\"" + mapItemData.JudgedName + "\"}");
				message.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(message);
				return false;
			}
			else
			{
				playerClass.AddArrow(mapItemData.stackCount);
				if (mapUpdate)
				{
					// With mapUpdate set, an itemNo of -1 skips all map changes; without mapUpdate
					// the dictionary entry is removed but the tile is left as it is.
					if (itemNo > -1)
					{
						mapManager.itemDict.Remove(itemNo);
						mapManager.clearItem(playerClass.position.x, playerClass.position.y);
					}
				}
				else
				{
					mapManager.itemDict.Remove(itemNo);
				}

				Helper.AddSE("getItem");
				DATA data = new DATA("P102", "{\"0\":\"" + mapItemData.stackCount + "\"}");
				data.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(data);
			}

			return true;
		}

		//----------------------------------------------
		//スタックアイテム（ワープの巻物等）の取得
		private bool pickupStackItem(int itemNo, MAP.ITEM.DATA mapItemData, Master.Item excelItemData, bool mapUpdate = true)
		{
			MapManager mapManager = MapManager.Instance;

			// One unit is added per pickup whatever the map item's stackCount is.
			playerClass.AddStackItem(excelItemData.Id, 1);
			if (mapUpdate)
			{
				if (itemNo > -1)
				{
					mapManager.itemDict.Remove(itemNo);
					mapManager.clearItem(playerClass.position.x, playerClass.position.y);
				}
			}
			else
			{
				mapManager.itemDict.Remove(itemNo);
			}

			Helper.AddSE("getItem");
			DATA data = new DATA("P23", "{\"0\":\"" + mapItemData.JudgedName + "\"}");
			// itemNo -1 in the message marks that no bag slot holds this item.
			data.itemNo = -1;
			data.FromDirection(playerClass.position, playerClass.direction);
			Helper.Add(data);

			return true;
		}

		//----------------------------------------------
		//アイテムの取得
		private void pickupItem(int itemNo, MAP.ITEM.DATA mapItemData, Master.Item excelItemData, bool mapUpdate = true)
		{
			MapManager mapManager = MapManager.Instance;
			bool isMerge = false;

			// mergeCount holds the amount still to place; a non-stackable item counts as 1 so it
			// falls through to the new-slot step.
			int mergeCount = Mathf.Max(1, mapItemData.stackCount);
			for (int i = 0; i < 64; i++)
			{
				if (playerClass.bag[i].itemNo == 0) continue;

				// Only top-level, non-folder stacks are merge targets here, unlike
				// AddItemAndIntoFolder, which also merges into stacks inside folders.
				if (playerClass.bag[i].ExcelData.IsFolder) continue;
				if (playerClass.bag[i].parentNo != 0) continue;

				if (playerClass.bag[i].excelId == excelItemData.Id && (0 < excelItemData.MergeCount) && (playerClass.bag[i].stackCount < excelItemData.MergeCount))
				{
					int addCount = mergeCount;

					playerClass.bag[i].stackCount = playerClass.bag[i].stackCount + mergeCount;

					// Example: MergeCount 10, stack 8, incoming 5 gives 13, so the stack is capped
					// at 10, mergeCount becomes 3, addCount becomes 2, and the map item keeps 3
					// for later.
					if (playerClass.bag[i].stackCount > excelItemData.MergeCount)
					{
						mergeCount = playerClass.bag[i].stackCount - excelItemData.MergeCount;
						addCount -= mergeCount;
						mapItemData.stackCount = mergeCount;
						playerClass.bag[i].stackCount = excelItemData.MergeCount;
					}
					else
					{
						mergeCount = 0;
					}

					// isMerge limits the sound and pickup message to the first stack touched even
					// when several stacks absorb the item.
					if (!isMerge)
					{
						Helper.AddSE("getItem");

						string name = getInventoryName(i + 1);
						DATA data = new DATA("P23", "{\"0\":\"" + name + "\"}");
						data.itemNo = playerClass.bag[i].itemNo;
						data.FromDirection(playerClass.position, playerClass.direction);
						Helper.Add(data);

						//--------------------------------
						//追加
						if (!mapItemData.IsGetNotification)
						{
							mapItemData.IsGetNotification = true;
							data = new DATA(ACTION.NOTIFICATION, "A09");
							data.dataYml =
								"{\"itemCode\":\"" + excelItemData.ItemCode +
								"\",\"itemCount\":" + addCount + "}";
							Helper.Add(data);
						}

						isMerge = true;
					}
				}
			}

			// With mapUpdate, a fully merged item is removed and its tile cleared. Without it, the
			// dictionary entry is removed straight away, and leftovers still go on to the new-slot
			// step.
			if (mapUpdate)
			{
				if (mergeCount == 0)
				{
					mapManager.itemDict.Remove(itemNo);
					mapManager.clearItem(playerClass.position.x, playerClass.position.y);
					return;
				}
			}
			else
			{
				mapManager.itemDict.Remove(itemNo);
				if (mergeCount == 0)
				{
					return;
				}
			}

			//--------------------------------
			//新規追加
			int newNum = FindNewItemNoForBag();
			if (newNum != -1)
			{
				BAG addItemData = new BAG();
				addItemData.Copy(mapItemData);
				addItemData.itemNo = newNum;
				
				addItemData.parentNo = 0;
				addItemData.IsEquipment = false;
				addItemData.IsPickuped = true;

				addInventory(addItemData);
				mapManager.itemDict.Remove(itemNo);
				if (mapUpdate)
				{
					mapManager.clearItem(playerClass.position.x, playerClass.position.y);
				}

				if (!isMerge)
				{
					Helper.AddSE("getItem");
					string name = addItemData.JudgedName;
					DATA data = new DATA("P23", "{\"0\":\"" + name + "\"}");
					data.itemNo = newNum;
					data.FromDirection(playerClass.position, playerClass.direction);
					Helper.Add(data);
				}

				// The notification count is the stack size for SLING items whose fitting type is
				// arrow, and 1 for everything else.
				if (!addItemData.IsGetNotification)
				{
					addItemData.IsGetNotification = true;

					DATA data = new DATA(ACTION.NOTIFICATION, "A09");
					if (excelItemData.Type == "SLING" && excelItemData.FittingType == "arrow")
					{
						data.dataYml =
							"{\"itemCode\":\"" + excelItemData.ItemCode +
							"\",\"itemCount\":" + addItemData.stackCount + "}";
					}
					else
					{
						data.dataYml =
							"{\"itemCode\":\"" + excelItemData.ItemCode +
							"\",\"itemCount\":1}";
					}
					Helper.Add(data);
				}
			}
			else
			{
				// With a full bag and mapUpdate set, the item is left on the map because its
				// dictionary entry was not removed on this path.
				if (mapUpdate)
				{
					DATA data = new DATA("P59", "{\"0\":\"" + mapItemData.JudgedName + "\"}");
					data.itemNo = itemNo;
					data.FromDirection(playerClass.position, playerClass.direction);
					Helper.Add(data);
				}
			}
		}

		//----------------------------------------------
		//敵からの盗みの処理
		//（フロア率から、アイテムを自動で決める）
		public void stealItemFromEnemy()
		{
			ExcelDataManager excelDataManager = ExcelDataManager.Instance;
			MapManager mapManager = MapManager.Instance;

			//フロア率を必要としない購入品（ツボ）を検索する
			Master.Item itemData = excelDataManager.GetItemData(24); // 奇妙な壺データ
			// The item with id 24 is used only when the floor has no list of available items;
			// otherwise one is drawn at random from that list.
			if (mapManager.floorAvailableItems.Count > 0)
			{
				itemData = mapManager.floorAvailableItems[RogueDataManager.Random.RangeInt(0, mapManager.floorAvailableItems.Count)];
			}

			// Items whose FittingType contains "money" are never stolen, and nothing is added in
			// that case.
			if (itemData != null && !itemData.FittingType.Contains("money"))
			{
				int newItemNo = FindNewItemNoForBag();
				if (newItemNo != -1)
				{
					BAG addItemData = new BAG();

					addItemData.itemNo = newItemNo;
					addItemData.excelId = itemData.Id;
					addItemData.durability = itemData.Durability;
					addItemData.IsPickuped = true;

					// Stackable items start at a count of 1; non-stackable ones keep stackCount 0,
					// which the rest of this code treats as a single item.
					if (0 < itemData.MergeCount) addItemData.stackCount = 1;
					else addItemData.stackCount = 0;

					addInventory(addItemData);

					string name = excelDataManager.GetItemName(itemData.Id);
					DATA data = new DATA("P79", "{\"0\":\"" + name + "\"}");
					data.itemNo = newItemNo;
					data.FromDirection(playerClass.position, playerClass.direction);
					Helper.Add(data);
				}
				else
				{
					Helper.Add("P142");
				}
			}
		}

		//----------------------------------------------
		//所持アイテムの敵への貸与
		public int ChangeBagToEnemyItem(int itemNo)
		{
			MapManager mapManager = MapManager.Instance;
			//アイテムNoからアイテムリストを作る
			BAG[] bagItemDatas = FindItemInBag(itemNo);

			//貸し出し数分、置き場を確保する
			int[] itemNoArray = mapManager.FindNewItemNoForHaveEnemys(bagItemDatas.Length);
			if(itemNoArray.Length == 0)
            {
				//貸し出すアイテムがない
				return 0;
            }

			int num = 0;
			int parentItemNo = 0;
			BAG folderBagItem = ItemFirst(bagItemDatas);

			//フォルダがあった場合
			if (folderBagItem.ExcelData.IsFolder)
			{
				parentItemNo = itemNoArray[num];
				MAP.ITEM.DATA mapItemData = new MAP.ITEM.DATA();
				mapItemData.Copy(folderBagItem);
				mapItemData.itemNo = parentItemNo;
				mapItemData.IsShow = true;
				mapItemData.IsFloor = false;
				mapItemData.IsPickuped = true;

				mapManager.AddHaveEnemyItem(mapItemData);
				num++;
			}

			foreach (var bagItemData in bagItemDatas)
			{
				//フォルダは二重追加しない
				if (bagItemData.itemNo == folderBagItem.itemNo && bagItemData.ExcelData.IsFolder)
                {
					continue;
                }

				MAP.ITEM.DATA addMapItemData = new MAP.ITEM.DATA();

				addMapItemData.Copy(bagItemData);
				addMapItemData.itemNo = itemNoArray[num];
				addMapItemData.parentNo = parentItemNo;
				addMapItemData.IsShow = true;
				addMapItemData.IsFloor = false;
				addMapItemData.IsPickuped = true;

				mapManager.AddHaveEnemyItem(addMapItemData);
				num++;
			}

			// The bag entries are removed only after every map copy exists; equipment stats are
			// then recalculated because the lent items may have affected them.
			RemoveItemInBag(bagItemDatas);
			calcEquipPlayer();

			// This is the first reserved map number, which is the folder's own number whenever a
			// folder was lent.
			return itemNoArray[0];
		}
		
		//----------------------------------------------
		//所持品の取得の有無
		public bool IsHaveItem()
		{
			for (int i = 0; i < 64; i++)
			{
				if (playerClass.bag[i].itemNo == 0) continue;
				if (playerClass.bag[i].excelId == 0) continue;

				// An item counts as held for this check only when its PercentOfStolen is nonzero.
				int percent = playerClass.bag[i].PercentOfStolen;

				if (percent != 0)
				{
					return true;
				}
			}

			return false;
		}

		//----------------------------------------------
		//ゴールドの所持の有無
		public bool IsHaveGold()
		{
			if (0 < playerClass.gold) return true;
			else return false;
		}

		//----------------------------------------------
		//抽選した所持品のItemNoの取得
		public int GetRandomItemNo()
		{
			List<int> itemNoArray = new List<int>();
			List<int> percentArray = new List<int>();
			int totalPercent = 0;

			// Builds a weighted list of slots: for example, slot 3 with weight 10 and slot 7 with
			// weight 30 give a total of 40, and ListLots picks an index from those weights.
			for (int i = 0; i < 64; i++)
			{
				if (playerClass.bag[i].itemNo == 0) continue;
				if (playerClass.bag[i].excelId == 0) continue;

				int percent = playerClass.bag[i].PercentOfRelease;
				if (percent == 0)
				{
					continue;
				}

				// The value stored is the 1-based slot position, and 0 is returned when no slot
				// qualifies.
				itemNoArray.Add(i + 1);
				percentArray.Add(percent);
				totalPercent += percent;
			}

			if (itemNoArray.Count == 0)
			{
				//存在しない
				return 0;
			}

			int selectIndex = RogueDataManager.Random.ListLots(ref percentArray, ref totalPercent);
			return itemNoArray[selectIndex];
		}

		//----------------------------------------------
		//抽選した所持品のItemNoの取得
		public int GetRandomStealItemNo()
		{
			List<int> itemNoArray = new List<int>();
			List<int> percentArray = new List<int>();
			int totalPercent = 0;

			for (int i = 0; i < 64; i++)
			{
				if (playerClass.bag[i].itemNo == 0) continue;
				if (playerClass.bag[i].excelId == 0) continue;

				// Same weighted draw as GetRandomItemNo, but using the PercentOfStolen weight
				// instead of PercentOfRelease.
				int percent = playerClass.bag[i].PercentOfStolen;
				if (percent == 0)
				{
					continue;
				}

				itemNoArray.Add(i + 1);
				percentArray.Add(percent);
				totalPercent += percent;
			}

			if (itemNoArray.Count == 0)
			{
				//存在しない
				return 0;
			}

			int selectIndex = RogueDataManager.Random.ListLots(ref percentArray, ref totalPercent);
			return itemNoArray[selectIndex];
		}

		//----------------------------------------------
		//item_codeから所持IDを返す
		public int GetStealItemNo(string itemCode)
		{
			for (int i = 0; i < 64; i++)
			{
				if (playerClass.bag[i].itemNo == 0) continue;
				if (playerClass.bag[i].excelId == 0) continue;

				// Returns the first matching slot as a 1-based number; later matches with the same
				// code are ignored.
				if (playerClass.bag[i].ExcelData.ItemCode == itemCode)
				{
					return i + 1;
				}
			}

			//見つからなかった
			return 0;
		}

		//----------------------------------------------
		//アイテムをマップの半径の範囲に撒く（国家の像の魂の追加効果）
		private void broadcastInventory(int range)
		{
			MapManager mapManager = MapManager.Instance;

			MapDistanceDistribution distances = new MapDistanceDistribution();
			// Only tiles with a positive value in the distance map, inside the bounding square of
			// the given radius, are considered.
			distances.GenerateDistance(playerClass.position.x, playerClass.position.y, range);

			POINT leftTop, rightBottom;
			POINTHelper.CalcLeftTopRightBottom(playerClass.position, range, out leftTop, out rightBottom);

			//--------------------------------
			int setCount = 0;
			for (int y = leftTop.y; y <= rightBottom.y; y++)
			{
				for (int x = leftTop.x; x <= rightBottom.x; x++)
				{
					if (distances.valueArray[x, y] > 0)
					{
						if (mapManager.IsItemPutDownReady(x, y))
						{
							// Candidate tiles must be inside a room and not a door, and each one
							// then has a 50 percent chance to receive an item.
							if (mapManager.mapArray[x, y].roomNo != 0 && 
								mapManager.mapArray[x, y].isDoorBit == 0)
							{
								if (RogueDataManager.Random.Probability(50))
								{
									int releaseItemNo = GetRandomItemNo();
									if(0 < releaseItemNo)
                                    {
										// setCount rises whenever an item is drawn, even when the
										// tile already holds one and nothing is dropped, so P50
										// appears only if no draw succeeded at all.
										setCount++;

										if (mapManager.mapArray[x, y].itemNo == 0)
										{
											BAG[] bagItemDatas = FindItemInBag(releaseItemNo);

											var folderBagItem = ItemFirst(bagItemDatas);
											//複数ある場合は床に出現させない
											if (bagItemDatas.Count() > 1 || folderBagItem.ExcelData.IsFolder)
											{
												//床には出現できないので、自動ドロップする
												RemoveItemInBag(bagItemDatas);
												MapManager.Instance.ReleaseItem(bagItemDatas, new POINT(x, y), true, new POINT(x, y));
											}
											else
                                            {
												dropItemToFloor(releaseItemNo, new POINT(x, y));
											}
										}
									}
								}
							}
						}
					}
				}
			}
			//--------------------------------

			if (setCount == 0)
			{
				DATA data = new DATA("P50");
				data.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(data);
			}

			//持品でマップに影響するパラメータを抽出しなおす
			calcEquipPlayer();
		}

		//----------------------------------------------
		//インベトリにデータを格納する
		public bool addInventory(BAG item)
		{
			// item.itemNo must already be a 1-based slot number; the slot is replaced only when
			// its excelId is 0, and otherwise false is returned and the bag is left unchanged.
			int itemNo = item.itemNo - 1;
			if (playerClass.bag[itemNo].excelId == 0)
			{
				item.sortValue = Calculation.getSortValue();
				playerClass.bag[itemNo] = item;
				return true;
			}
			return false;
		}

		//----------------------------------------------
		public bool addInventoryForExternal(BAG bagItemData)
		{
			// On failure bagItemData.itemNo is left at -1.
			bagItemData.itemNo = FindNewItemNoForBag();
			if (bagItemData.itemNo == -1)
			{
				return false;
			}
			return addInventory(bagItemData);
		}

		//----------------------------------------------
		//青蛙の睡眠、呼び出しの巻物の使用可能かどうかの判定
		private bool IsUnavailableItem(Master.Item excelItemData)
		{
			RogueEngine rogueEngine = RogueEngine.Instance;

			//テレポートで使用できないアイテムは、どちらにせよ見れない
			if (rogueEngine.Stage.isTeleportReadyFlag) return false;

			if (excelItemData.IsSpecialSkill)
			{
				try
				{
					// This comparison is case-sensitive and any lookup error is ignored; the
					// second block lowercases the type, so a differently cased "convene" is still
					// caught there.
					string specialType = excelItemData.ParamJson["special"]["type"].ToString();
					if (specialType == "teleport" || specialType == "convene")
					{
						//ワープと呼び出しは表示しない
						return true;
					}
				}
				catch
                {

                }
			}

			//ポインターが未初期化になりうるため、分けて代入する
			if(excelItemData.IsSpecialSkill)
            {
				JToken item = excelItemData.ParamJson;
				if (item["special"].Type == JTokenType.Object)
				{
					string specialType = ((string)item["special"]["type"]).ToLower();
					if (specialType == "convene")
					{
						//呼び出しは表示しない
						return true;
					}
				}
			}
			return false;
		}

		//----------------------------------------------
		//所持アイテムの減算
		public bool deleteInventory(int itemNo, int count, bool allClearFlag)
		{
			if (0 < itemNo)
			{
				int itemIndex = itemNo - 1;

				if (!allClearFlag)
				{
					// A stackCount of 0 marks a non-stackable item, so it is not decremented and
					// falls into the clear step. For example, a stack of 5 minus 2 keeps 3, while
					// 5 minus 5 reaches 0 and the slot is reset.
					if (playerClass.bag[itemIndex].stackCount > 0)
					{
						playerClass.bag[itemIndex].stackCount -= count;
					}

					if (playerClass.bag[itemIndex].stackCount <= 0)
					{
						allClearFlag = true;
					}
				}

				if (allClearFlag)
				{
					//故意的なItemDataの削除
					playerClass.bag[itemIndex].Reset();
				}

				// True is returned for any positive itemNo, even when the slot was already empty.
				return true;
			}
			return false;
		}

		//----------------------------------------------
		//所持から参照リスト
		public string getInventoryName(int itemNo)
		{
			// itemNo is 1-based, so 0 or a value over 64 would index outside the bag.
			return playerClass.bag[itemNo - 1].JudgedName;
		}

		//----------------------------------------------
		//持ち物を足下にドロップ
		private void dumpItemToFloor(int itemNo)
		{
			MapManager mapManager = MapManager.Instance;

			int mapItemNo = mapManager.FindNewItemNoForFloor();
			if (mapItemNo != 0)
			{
				// This is the live slot, so the name is read and the map copy is made before
				// deleteInventory resets it.
				BAG bagItemData = playerClass.bag[itemNo - 1];
				string name = getInventoryName(itemNo);

				MAP.ITEM.DATA mapItemData = new MAP.ITEM.DATA();
				mapItemData.Copy(bagItemData);
				mapItemData.itemNo = mapItemNo;
				mapItemData.IsShow = true;
				mapItemData.IsFloor = true;
				mapItemData.IsPickuped = true;
				mapManager.dropItem(playerClass.position.x, playerClass.position.y, mapItemData);

				int delCount = Mathf.Max(1, bagItemData.stackCount);
				// The whole stack is dropped; passing true clears the slot whatever count is
				// given.
				deleteInventory(itemNo, delCount, true);

				DATA data = new DATA("P24", "{\"0\":\"" + name + "\"}");
				data.itemNo = mapItemData.itemNo;
				data.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(data);

				data = new DATA(ACTION.NOTIFICATION, "A03");
				data.itemNo = mapItemData.itemNo;
				data.FromToDirection(playerClass.position, playerClass.position, playerClass.direction);
				Helper.Add(data);
			}
			else
			{
				// FindNewItemNoForFloor returning 0 is treated as having no free floor entry, and
				// the item stays in the bag.
				DATA data = new DATA("P83");
				data.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(data);
			}
		}

		//----------------------------------------------
		//持ち物を隣接地にドロップ
		private void dropItemToFloor(int itemNo, POINT itemPosition)
		{
			MapManager mapManager = MapManager.Instance;

			// Same flow as dumpItemToFloor but aimed at itemPosition, and it does nothing, with no
			// message, when no floor entry is free.
			int mapItemNo = mapManager.FindNewItemNoForFloor();
			if (mapItemNo != 0)
			{
				BAG bagItemData = playerClass.bag[itemNo - 1];

				MAP.ITEM.DATA mapItemData = new MAP.ITEM.DATA();
				mapItemData.Copy(bagItemData);
				mapItemData.itemNo = mapItemNo;
				mapItemData.IsShow = true;
				mapItemData.IsFloor = true;
				mapItemData.IsPickuped = true;

				mapManager.dropItem(itemPosition.x, itemPosition.y, mapItemData);

				int delCount = Mathf.Max(1, bagItemData.stackCount);
				deleteInventory(itemNo, delCount, true);

				DATA data = new DATA(ACTION.NOTIFICATION, "A14");
				data.itemNo = mapItemData.itemNo;
				data.FromToDirection(playerClass.position, itemPosition, playerClass.direction);
				Helper.Add(data);
			}
		}

		//----------------------------------------------
		//持ち物を足下にドロップ
		private void throwItemToFloor(BAG bagItemData, string itemName, POINT pointValue, POINT pointValueOrg)
		{
			//メッセージのみ
			MapManager mapManager = MapManager.Instance;
			// The throw message is queued before the landing is decided, so it appears whether the
			// item lands or not.
			DATA data = new DATA("P27", "{\"0\":\"" + itemName + "\"}");
			data.itemNo = bagItemData.excelId;
			data.FromToDirection(playerClass.position, pointValue, playerClass.direction);
			data.exPosition = new POINT(pointValueOrg);
			Helper.Add(data);

			int mapItemNo = mapManager.FindNewItemNoForFloor();
			// A landing spot with x or y equal to 0 is treated as no landing, and the P67 message
			// is shown instead.
			if (mapItemNo != 0 && pointValue.x != 0 && pointValue.y != 0)
			{
				MAP.ITEM.DATA mapItemData = new MAP.ITEM.DATA();
				// A copy is placed on the map; the bag entry itself is not changed here.
				mapItemData.Copy(bagItemData);
				mapItemData.itemNo = mapItemNo;
				mapItemData.IsShow = true;
				mapItemData.IsFloor = true;
				mapItemData.IsPickuped = true;

				mapManager.dropItem(pointValue.x, pointValue.y, mapItemData);

				//通知だけ
				data = new DATA(ACTION.NOTIFICATION, "A03");
				data.itemNo = mapItemData.itemNo;
				data.FromToDirection(playerClass.position, pointValue, playerClass.direction);
				data.exPosition = new POINT(pointValueOrg);
				Helper.Add(data);
			}
			else
			{
				//カバン内
				data = new DATA("P67", "{\"0\":\"" + itemName + "\"}");
				data.itemNo = bagItemData.excelId;
				data.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(data);
			}
		}

		//----------------------------------------------
		//マップアイテム情報（たぶん未使用）
		private void throwItemToFloor(MAP.ITEM.DATA mapItemData, string itemName, POINT pointValue, POINT pointValueOrg)
		{
			//メッセージのみ
			MapManager mapManager = MapManager.Instance;
			// This overload uses message key "P27@", unlike the BAG overload's "P27".
			DATA data = new DATA("P27@", "{\"0\":\"" + itemName + "\"}");
			data.itemNo = mapItemData.excelId;
			data.FromToDirection(playerClass.position, pointValue, playerClass.direction);
			data.exPosition = new POINT(pointValueOrg);
			Helper.Add(data);

			int mapItemNo = mapManager.FindNewItemNoForFloor();
			if (mapItemNo != 0 && pointValue.x != 0 && pointValue.y != 0)
			{
				// Unlike the BAG overload, the passed object itself is renumbered and placed on
				// the map, without a copy being made.
				mapItemData.itemNo = mapItemNo;
				mapItemData.IsShow = true;
				mapItemData.IsFloor = true;
				mapItemData.IsPickuped = true;

				mapManager.dropItem(pointValue.x, pointValue.y, mapItemData);

				//通知だけ
				data = new DATA(ACTION.NOTIFICATION, "A03");
				data.itemNo = mapItemData.itemNo;
				data.FromToDirection(playerClass.position, pointValue, playerClass.direction);
				data.exPosition = new POINT(pointValueOrg);
				Helper.Add(data);
			}
			else
			{
				//カバン内
				data = new DATA("P67", "{\"0\":\"" + itemName + "\"}");
				data.itemNo = mapItemData.excelId;
				data.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(data);
			}
		}
	}
}
