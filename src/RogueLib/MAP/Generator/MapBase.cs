/*
 * Holds the shared scratch grid and helpers that map generators use to fill MapManager's cell
 * array. A generator first stamps a base layout with FillBase, which marks every covered cell as
 * fixed, and then writes its rooms into MapManager.mapArray. It then calls WriteMapchipId to
 * choose back chips for cells that are still not fixed and to build each room's border mask.
 * CopyTempData moves the obstacle and slant flags into the shared array once they are set.
 * mapTempArray holds per-cell state that is used only while the map is generated.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RogueLib.MAP.Generator
{
	abstract class MapBase {
		protected MapChipData[, ] mapTempArray = null;
		public int[ , ] keepBaseMapChipId;
		public abstract bool GenerateMap();
		
		public MapBase() {
			// Arrays are indexed [x, y] with 42 columns and 68 rows; the inner loops elsewhere run
			// x 1..40 and y 1..66, so neighbour reads at ±1 stay inside.
			this.mapTempArray = new MapChipData[42, 68];
			for(int y = 0; y < 68; y ++) {
				for(int x = 0; x < 42; x ++) {
					this.mapTempArray[x, y] = new MapChipData();
				}
			}
			this.keepBaseMapChipId = new int[42, 68];
		}
		
		
		/*----------------------base マップベース作成【baseのみ】----------------------*/
		protected void FillBase(string baseName) {
			MapManager rmm = MapManager.Instance;
			StageDataManager sdm = StageDataManager.Instance;
			// DecodeTmx runs first so that tmxDataDict holds baseName; indexing a key that is
			// missing would throw.
			sdm.DecodeTmx(baseName);
			StageDataManager.TmxData baseData = sdm.tmxDataDict[baseName];
			
			// cnt walks the tile list in row order, so it equals y * width + x; with width 42,
			// cell (3, 2) is entry 87.
			int cnt = 0;
			for(int y = 0; y < baseData.height; y ++) {
				for(int x = 0; x < baseData.width; x ++) {
					// Marking each base cell as fixed makes baseWriteMapchipId skip it unless a
					// generator later clears the flag.
					this.mapTempArray[x, y].isMapChipFix = true;
					this.mapTempArray[x, y].isObstacles = false;
					this.mapTempArray[x, y].isSlantProtection = false;
					
					rmm.mapArray[x, y].floorBit = (byte)0;
					rmm.mapArray[x, y].baseMapChipId = baseData.mapChipDataList[cnt].mapchipBase;
					if(baseData.mapChipDataList[cnt].floortype == 1) {
						rmm.mapArray[x, y].floorBit = 16;
					} else if(baseData.mapChipDataList[cnt].floortype == 6) {
						rmm.mapArray[x, y].floorBit = 48;
					}
					this.keepBaseMapChipId[x, y] = baseData.mapChipDataList[cnt].mapchipBase;
					cnt ++;
				}
			}
		}
		
		
		/*----------------------部屋リストを解体----------------------*/
		protected List<int> DriverParamRoomSplitter(string param) {
			// Brackets are stripped and the rest is split on ':', so "(3):(12)" becomes [3, 12]; a
			// piece that is not a number makes int.Parse throw.
			string[] splitArray 
				= param.Replace("(", string.Empty).Replace(")", string.Empty).Split(':');
			List<int> roomGroupIdList = new List<int>(splitArray.Length);
			// An empty parameter splits into one empty piece, which is returned as an empty list
			// rather than parsed.
			if(splitArray[0] == string.Empty) {
				return roomGroupIdList;
			}
			for(int i = 0; i < splitArray.Length; i ++) {
				roomGroupIdList.Add(int.Parse(splitArray[i]));
			}
			return roomGroupIdList;
		}
		
		
		/*----------------------mapchipId書き込み----------------------*/
		protected void WriteMapchipId() {
			MapManager rmm = MapManager.Instance;
			for(int y = 1; y < 67; y ++) {
				for(int x = 1; x < 41; x ++) {
					this.baseWriteMapchipId(x, y);
					
					if(this.mapTempArray[x, y].monsterHouse == (int)MONSTERHOUSETYPE.NORMAL) {
						rmm.mapArray[x, y].isMonsterHouseBit = 1;
					}
					if(this.mapTempArray[x, y].monsterHouse == (int)MONSTERHOUSETYPE.BOSS) {
						rmm.mapArray[x, y].isMonsterHouseBit = 1;
						rmm.mapArray[x, y].isBossHouseBit = 1;
					}
				}
			}
			
			// Scratch grid reused for each room: 255 marks the room's own cells, and each other
			// cell collects one bit for every neighbour that is one of the room's cells.
			byte[,] tmp = new byte[42, 68];
			// Rooms are numbered 1..maxRoomNo, and each of them must have a roomDict entry or the
			// lookups below throw.
			for(int i = 1; i <= rmm.maxRoomNo; i ++) {
				for(int y = 1; y < 67; y ++) {
					for(int x = 1; x < 41; x ++) {
						tmp[x, y] = 0;
					}
				}
				
				for(int j = 0; j < rmm.roomDict[i].position.Count; j ++) {
					tmp[rmm.roomDict[i].position[j].x, rmm.roomDict[i].position[j].y] = 255;
				}
				
				for(int y = 1; y < 67; y ++) {
					for(int x = 1; x < 41; x ++) {
						// Bits 7, 6 and 5 test row y-1 at x-1, x and x+1; bits 4 and 3 test x-1
						// and x+1 in the same row; bits 2, 1 and 0 test row y+1 at x-1, x and x+1.
						if(tmp[x, y] == 0) {
							if(tmp[x - 1, y - 1] == 255) {
								tmp[x, y] |= (byte)(1 << 7);
							}
							if(tmp[x, y - 1] == 255) {
								tmp[x, y] |= (byte)(1 << 6);
							}
							if(tmp[x + 1, y - 1] == 255) {
								tmp[x, y] |= (byte)(1 << 5);
							}
							if(tmp[x - 1, y] == 255) {
								tmp[x, y] |= (byte)(1 << 4);
							}
							if(tmp[x + 1, y] == 255) {
								tmp[x, y] |= (byte)(1 << 3);
							}
							if(tmp[x - 1, y + 1] == 255) {
								tmp[x, y] |= (byte)(1 << 2);
							}
							if(tmp[x, y + 1] == 255) {
								tmp[x, y] |= (byte)(1 << 1);
							}
							if(tmp[x + 1, y + 1] == 255) {
								tmp[x, y] |= 1;
							}
						} 
					}
				}
				
				for(int y = 1; y < 67; y ++) {
					for(int x = 1; x < 41; x ++) {
						if(tmp[x, y] != 0) {
							// The key packs the cell into one int, so (5, 3) becomes 3 * 128 + 5 =
							// 389. Values 7, 9, 1 and 3 go to cells whose only room neighbour is
							// the single diagonal bit 128, 32, 4 or 1. Every other non-zero cell,
							// including the room's own 255 cells, gets 5.
							int idx = y * 128 + x;
							if(tmp[x, y] == 128) {
								rmm.roomDict[i].maskPattern.Add(idx, 7);
							} else if(tmp[x, y] == 32) {
								rmm.roomDict[i].maskPattern.Add(idx, 9);
							} else if(tmp[x, y] == 4) {
								rmm.roomDict[i].maskPattern.Add(idx, 1);
							} else if(tmp[x, y] == 1) {
								rmm.roomDict[i].maskPattern.Add(idx, 3);
							} else {
								rmm.roomDict[i].maskPattern.Add(idx, 5);
							}
						} 
					}
				}
			}
		}

		
		private void baseWriteMapchipId(int x, int y) {
			MapManager rmm = MapManager.Instance;
			
			// This runs before the fixed check, so a room cell gives its room number to doors in
			// the four orthogonal neighbours even when the door's chip is fixed.
			if(rmm.mapArray[x, y].roomNo != 0) {
				if(rmm.mapArray[x - 1, y].isDoorBit != 0) {
					rmm.mapArray[x - 1, y].roomNo = rmm.mapArray[x, y].roomNo;
				}
				if(rmm.mapArray[x + 1, y].isDoorBit != 0) {
					rmm.mapArray[x + 1, y].roomNo = rmm.mapArray[x, y].roomNo;
				}
				if(rmm.mapArray[x, y - 1].isDoorBit != 0) {
					rmm.mapArray[x, y - 1].roomNo = rmm.mapArray[x, y].roomNo;
				}
				if(rmm.mapArray[x, y + 1].isDoorBit != 0) {
					rmm.mapArray[x, y + 1].roomNo = rmm.mapArray[x, y].roomNo;
				}
			}
			
			if(this.mapTempArray[x, y].isMapChipFix == true) {
				return;
			}
			
			StageDataManager sdm = StageDataManager.Instance;
			Master.StageData stageData = rmm.StageData;
			StageDataManager.MapchipNoData mapchipNoData 
				= sdm.GetMapchipNoData(stageData.MapchipName);
			
			if((rmm.mapArray[x, y].floorBit & FLOORBIT.ROOM) != 0) {
				this.mapTempArray[x, y].isMapChipFix = true;
				rmm.mapArray[x, y].baseMapChipId 
					= this.baseGetMapChipNo(
						(int)MAPCHIPEXTYPE.WALL_01, 
						ref mapchipNoData.randomChipNoDataDict);
				rmm.mapArray[x, y].backMapChipId = 0;
				return;
			}
			
			int idx = 0;
			// Builds an 8-bit index from the neighbours in AreaDiff order. The shift comes before
			// the OR, so the first neighbour ends as bit 7 and the last as bit 0; if only the last
			// has ROOM or ROOM_AREA_0, idx is 1.
			for(int i = 0; i < 8; i ++) {
				idx <<= 1;
				int xx = x + MapChipTableData.AreaDiff[i, 0];
				int yy = y + MapChipTableData.AreaDiff[i, 1];
				if((rmm.mapArray[xx, yy].floorBit & FLOORBIT.ROOM) != 0) {
					idx |= 1;
				} else if((rmm.mapArray[xx, yy].floorBit & FLOORBIT.ROOM_AREA_0) != 0) {
					idx |= 1;
				}
			}
			
			this.mapTempArray[x, y].isMapChipFix = true;
			int tmpIdx = (short)MapChipTableData.ChipTable[idx];
			rmm.mapArray[x, y].backMapChipId
				= mapchipNoData.mapChipNoDataList[tmpIdx];
			if(!rmm.usedMapchipIndex.Contains(tmpIdx)) {
				rmm.usedMapchipIndex.Add(tmpIdx);
			}
		}
		
		/// <summary>
		/// Returns the id unchanged for 0 or for an id with no random variants. Otherwise Lots
		/// draws one entry from a new list copied from the array, so the dictionary's array is
		/// never passed to Lots.
		/// </summary>
		protected int baseGetMapChipNo(int mapChipNo, ref Dictionary<int, int[]> mapchipDict) {
			if(mapChipNo == 0 || !mapchipDict.ContainsKey(mapChipNo)) {
				return mapChipNo;
			}
			List<int> mapchipCollection = new List<int>(mapchipDict[mapChipNo]);
			return RogueDataManager.Random.Lots<int>(ref mapchipCollection, 1); 
		}
		
		/// <summary>
		/// Converts the scratch flags to 0/1 bytes for inner cells only; the outer ring keeps
		/// whatever mapArray already held.
		/// </summary>
		public void CopyTempData() {
			MapManager rmm = MapManager.Instance;
			for(int y = 1; y < 67; y ++) {
				for(int x = 1; x < 41; x ++) {
					rmm.mapArray[x, y].isObstacles = (byte)(
						this.mapTempArray[x, y].isObstacles ? 1 : 0);
					rmm.mapArray[x, y].isSlantProtection = (byte)(
						this.mapTempArray[x, y].isSlantProtection ? 1 : 0);
				}
			}
		}
	}
}
