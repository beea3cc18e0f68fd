/*
 * Builds a normal dungeon floor into MapManager from TMX layouts. GenerateMap stamps the stage's
 * base layout, chooses a floor layout from the stage parameter and copies its cells into mapArray
 * and mapTempArray. It records start, goal, teleport, enemy, trap, item and event points, grouped
 * by room number. It then fills each "random" slot listed in the layout with a room chosen by
 * selectRoom, giving that room the next room number, and finishes with WriteMapchipId. It returns
 * false only when the chosen floor layout cannot be found.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RogueLib.MAP.Generator
{
	/*----------------------通常ダンジョン作成用【typeAのみ】----------------------*/
	class MapTypeA : MapBase {
		/*----------------------マネージャ----------------------*/
		private MapManager rmm = null;
		private StageDataManager sdm = null;
		
		public override bool GenerateMap() {
			// The managers are cached in fields for the rest of the build; selectRoom fetches its
			// own instance.
			this.rmm = MapManager.Instance;
			this.sdm = StageDataManager.Instance;
			Master.StageData stageData = this.rmm.StageData;
	
			// The base layout goes first so that every later write overlays it, and its cells
			// start out fixed.
			this.FillBase(stageData.PrimaryBaseName);
			
			string floorName = stageData.DriverParam;
			// A parameter that starts with '{' is parsed as JSON and its stageParam value is used.
			// If reading that value throws, an error is logged and the raw JSON text stays in
			// floorName.
			if(floorName[0] == '{') {
				JObject jsonObject = (JObject)JsonConvert.DeserializeObject(floorName);
				try {
					floorName = jsonObject["stageParam"].ToString();
				} catch {
					Debug.LogError("stageのdriverParamが異常(stageParam):" + stageData.DriverParam);
				}
			}
			// A comma list alternates layout names and integer weights. For example, "a,3,b,1"
			// gives names [a, b], weights [3, 1] and total 4, and ListLots returns the index of
			// the chosen name. A single name is used as it stands.
			string[] floorNames = floorName.Split(',');
			if(floorNames.Length > 1) {
				List<string> strList = new List<string>();
				List<int> numList = new List<int>();
				int total = 0;

				for(int i = 0; i < floorNames.Length; i += 2) {
					strList.Add(floorNames[i]);
					int num = int.Parse(floorNames[i + 1]);
					numList.Add(num);
					total += num;
				}
				int idx = RogueDataManager.Random.ListLots(ref numList, ref total);
				floorName = strList[idx];
			}
			
			this.sdm.DecodeTmx(floorName);
			// If decoding does not put the name into tmxDataDict, the build stops with false, and
			// a warning is logged under the Dev condition.
			if(!this.sdm.tmxDataDict.ContainsKey(floorName)) {
				Configure.Condition("Dev", delegate() {
					Debug.LogWarning("floorName not found : " + floorName);	
				});
				return false;
			}
			this.sdm.DecodeTmx(floorName);
			StageDataManager.TmxData floorData = this.sdm.tmxDataDict[floorName];
			
			StageDataManager.MapchipNoData mapchipNoData 
				= sdm.GetMapchipNoData(stageData.MapchipName);

			int cnt = 0;
			// Starts at int.MinValue so that the first room id read replaces it; maxRoomNo ends as
			// the highest room id found in this pass.
			this.rmm.maxRoomNo = int.MinValue;
			for(int y = 0; y < floorData.height; y ++) {
				for(int x = 0; x < floorData.width; x ++) {
					// Cells whose base chip is 0 are left untouched in this pass.
					if(floorData.mapChipDataList[cnt].mapchipBase != 0) {
						// Floor types 1, 3 and 5 are the non-room kinds here. They keep their room
						// id only when it is non-zero, and they get floorBit 16; type 3 also
						// becomes an obstacle. All other types are room cells: type 2 gets
						// ROOM_AREA_0, and the rest get ROOM and become walkable, with type 4 also
						// slant-protected.
						if(floorData.mapChipDataList[cnt].floortype != 5
						    && floorData.mapChipDataList[cnt].floortype != 1
						    && floorData.mapChipDataList[cnt].floortype != 3
						    ) {
							if(floorData.mapChipDataList[cnt].floortype == 2) {
								this.rmm.mapArray[x, y].floorBit = (byte)FLOORBIT.ROOM_AREA_0;
							} else {
								this.rmm.mapArray[x, y].floorBit = (byte)FLOORBIT.ROOM;
								this.rmm.mapArray[x, y].isWalkBit = 1;
								if(floorData.mapChipDataList[cnt].floortype == 4) {
									this.mapTempArray[x, y].isSlantProtection = true;
								}
							}
							this.rmm.mapArray[x, y].roomNo 
								= (byte)floorData.mapChipDataList[cnt].roomId;
							if(
								this.rmm.maxRoomNo 
								< floorData.mapChipDataList[cnt].roomId
							) {
								this.rmm.maxRoomNo = floorData.mapChipDataList[cnt].roomId;
							}
						} else {
							if(floorData.mapChipDataList[cnt].roomId != 0) {
								this.rmm.mapArray[x, y].roomNo 
									= (byte)floorData.mapChipDataList[cnt].roomId;
								if(
									rmm.maxRoomNo 
									< floorData.mapChipDataList[cnt].roomId
								) {
									rmm.maxRoomNo 
										= floorData.mapChipDataList[cnt].roomId;
								}
							}
							rmm.mapArray[x, y].floorBit = 16;
							if(floorData.mapChipDataList[cnt].floortype == 3) {
								this.mapTempArray[x, y].isObstacles = true;
							}
						}
							
						// Any of the four direction attributes marks a door; baseWriteMapchipId
						// later gives the door the room number of an adjacent room cell.
						if((floorData.mapChipDataList[cnt].attribute 
								& (TMX.ATTR_N | TMX.ATTR_S | TMX.ATTR_W | TMX.ATTR_E)) != 0) {
							rmm.mapArray[x, y].isDoorBit = 1;
						}
							
						rmm.mapArray[x, y].baseMapChipId 
							= this.baseGetMapChipNo(
								floorData.mapChipDataList[cnt].mapchipBase, 
								ref mapchipNoData.randomChipNoDataDict);
							
						// Layer ids are copied only when they are non-zero, so a 0 in the layout
						// leaves the cell's existing value.
						if(floorData.mapChipDataList[cnt].mapchipBack != 0) {
							rmm.mapArray[x, y].backMapChipId 
								= floorData.mapChipDataList[cnt].mapchipBack;
						}
						
						if(floorData.mapChipDataList[cnt].mapchipBackFront != 0) {
							rmm.mapArray[x, y].backFrontMapChipId 
								= floorData.mapChipDataList[cnt].mapchipBackFront;
						}
						
						if(floorData.mapChipDataList[cnt].mapchipFront != 0) {
							rmm.mapArray[x, y].frontMapChipId 
								= floorData.mapChipDataList[cnt].mapchipFront;
						}
					}
					cnt ++;
				}
			}
			
			// This second pass covers every cell, including those with base chip 0, and reads
			// markers. In startgoal, low nibble 1 adds a start point and a teleport point, and 2
			// also sets the forced start; the high nibble, shifted down, is the goal value. For
			// example, startgoal 33 gives low nibble 1 and goal value 2.
			cnt = 0;
			for(int y = 0; y < floorData.height; y ++) {
				for(int x = 0; x < floorData.width; x ++) {
					if((floorData.mapChipDataList[cnt].startgoal & 15) == 1) {
						rmm.startPointList.Add(new POINT(x, y));
						rmm.teleportPointList.Add(new POINT(x, y));
					}
					if((floorData.mapChipDataList[cnt].startgoal & 15) == 2) {
						rmm.startForcedPoint.Set(x, y);
						rmm.startPointList.Add(new POINT(x, y));
						rmm.teleportPointList.Add(new POINT(x, y));
					}	
					if((floorData.mapChipDataList[cnt].startgoal & 240) != 0) {
						POINTINT p = new POINTINT();
						p.Set(x, y);
						p.Value = (floorData.mapChipDataList[cnt].startgoal & 240) >> 4; 
						rmm.goalPointList.Add(p);
					}
					
					// Control bit 0 clears the teleport bit. The high nibble selects the enemy
					// facing for 16..128 in steps of 16; other high values leave the facing
					// unchanged.
					if((floorData.mapChipDataList[cnt].control & 1) != 0) {
						rmm.mapArray[x, y].isTeleportBit = 0;
					}
					if((floorData.mapChipDataList[cnt].control & 240) != 0) {
						byte c = (byte)(floorData.mapChipDataList[cnt].control & 240);
						if(c == 16) {
							rmm.mapArray[x, y].enemyDirection = DIRECTION.WEST;
						} else if(c == 32) {
							rmm.mapArray[x, y].enemyDirection = DIRECTION.EAST;
						} else if(c == 48) {
							rmm.mapArray[x, y].enemyDirection = DIRECTION.NORTH;
						} else if(c == 64) {
							rmm.mapArray[x, y].enemyDirection = DIRECTION.SOUTH;
						} else if(c == 80) {
							rmm.mapArray[x, y].enemyDirection = DIRECTION.NORTHWEST;
						} else if(c == 96) {
							rmm.mapArray[x, y].enemyDirection = DIRECTION.NORTHEAST;
						} else if(c == 112) {
							rmm.mapArray[x, y].enemyDirection = DIRECTION.SOUTHWEST;
						} else if(c == 128) {
							rmm.mapArray[x, y].enemyDirection = DIRECTION.SOUTHEAST;
						}
					}
					
					rmm.mapArray[x, y].damageCommand = floorData.mapChipDataList[cnt].damageCommand;
					
					// A BOSS special type takes precedence over the MONSTERHOUSE flag;
					// WriteMapchipId later turns these marks into house bits.
					if(floorData.mapChipDataList[cnt].specialtype == SPECIALTYPE.BOSS) {
						this.mapTempArray[x, y].monsterHouse = (int)MONSTERHOUSETYPE.BOSS;
					} else if((int)(floorData.mapChipDataList[cnt].specialtype 
							& SPECIALTYPE.MONSTERHOUSE) != 0) {
						this.mapTempArray[x, y].monsterHouse = (int)MONSTERHOUSETYPE.NORMAL;
					}

					// Points are grouped by the cell's room id, so cells outside rooms collect
					// under key 0; only non-zero ids add a position to roomDict.
					int idx = floorData.mapChipDataList[cnt].roomId;
					if(floorData.mapChipDataList[cnt].enemyType != 0) {
						POINTINT p = new POINTINT();
						p.Set(x, y);
						p.Value = floorData.mapChipDataList[cnt].enemyType;
						if(!rmm.enemyPointDictList.ContainsKey(idx)) {
							rmm.enemyPointDictList.Add(idx, new List<POINTINT>());
						}
						rmm.enemyPointDictList[idx].Add(p);
					}
					if(floorData.mapChipDataList[cnt].trapType != 0) {
						POINTINT p = new POINTINT();
						p.Set(x, y);
						p.Value = floorData.mapChipDataList[cnt].trapType;
						if(!rmm.trapPointDictList.ContainsKey(idx)) {
							rmm.trapPointDictList.Add(idx, new List<POINTINT>());
						}
						rmm.trapPointDictList[idx].Add(p);
					}
					if(floorData.mapChipDataList[cnt].itemType != 0) {
						POINTINT p = new POINTINT();
						p.Set(x, y);
						p.Value = floorData.mapChipDataList[cnt].itemType;
						if(!rmm.itemPointDictList.ContainsKey(idx)) {
							rmm.itemPointDictList.Add(idx, new List<POINTINT>());
						}
						rmm.itemPointDictList[idx].Add(p);
					}
					if(floorData.mapChipDataList[cnt].eventCommand != string.Empty) {
						POINTSTRING p = new POINTSTRING();
						p.Set(x, y);
						p.Value = floorData.mapChipDataList[cnt].eventCommand;
						if(!rmm.eventPointDictList.ContainsKey(idx)) {
							rmm.eventPointDictList.Add(idx, new List<POINTSTRING>());
						}
						rmm.eventPointDictList[idx].Add(p);
					}

					if(idx != 0) {
						if(!this.rmm.roomDict.ContainsKey(idx)) {
							this.rmm.roomDict.Add(idx, new ROOM.DATA());
						}
						this.rmm.roomDict[idx].position.Add(new POINT(x, y));
					}
					cnt ++;
				}
			}

			// Fixed rooms get lots counts equal to the number of points placed in them; a room
			// with no list keeps the LotsCount default.
			for(int i = 1; i <= rmm.maxRoomNo; i ++) {
				MapManager.LotsCount lotsBuff = new MapManager.LotsCount();
				if(rmm.enemyPointDictList.ContainsKey(i)) {
					lotsBuff.enemy = rmm.enemyPointDictList[i].Count;
				}
				if(rmm.itemPointDictList.ContainsKey(i)) {
					lotsBuff.item = rmm.itemPointDictList[i].Count;
				} 
				if(rmm.trapPointDictList.ContainsKey(i)) {
					lotsBuff.trap = rmm.trapPointDictList[i].Count;
				} 
				rmm.roomLotsCountDict.Add(i, lotsBuff);
			}
			
			List<int> roomGroupIdList = this.DriverParamRoomSplitter(stageData.RandomRoomGroupId);
			// Start cells inside random rooms become start points only when the fixed layout
			// supplied none; their teleport points are always added.
			bool overWriteStartFlag = false;
			if(rmm.startPointList.Count == 0) {
				overWriteStartFlag = true;
			}
			
			// Each entry is a JSON object. Only type "random" is handled; it gives the slot's
			// top-left cell and its size in cells.
			foreach(string kv in floorData.idxValueDataList) {
				Dictionary<string, object> idxDict = MiniJSON.Json.Deserialize(kv) as Dictionary<string, object>;
				
				string type = (string)idxDict["type"];
				if(type == "random") {
					int dpx = (int)((long)idxDict["x"]);
					int dpy = (int)((long)idxDict["y"]);
					int width = (int)((long)idxDict["width"]);
					int height = (int)((long)idxDict["height"]);

					// The chosen room takes the number after maxRoomNo, and its lots counts come
					// from the room master data instead of from counting its points.
					Master.RoomData roomData = this.selectRoom(ref roomGroupIdList, width, height);
					this.sdm.DecodeTmx(roomData.TmxFileName);
					StageDataManager.TmxData randomRoomData = this.sdm.tmxDataDict[roomData.TmxFileName];
					this.rmm.maxRoomNo ++;
					MapManager.LotsCount lotsBuff = new MapManager.LotsCount();
					lotsBuff.enemy = roomData.EnemyLotsCount;
					lotsBuff.item = roomData.ItemLotsCount;
					lotsBuff.trap = roomData.TrapLotsCount;
					rmm.roomLotsCountDict.Add(rmm.maxRoomNo, lotsBuff);
					if(!rmm.roomDict.ContainsKey(rmm.maxRoomNo)) {
						rmm.roomDict.Add(rmm.maxRoomNo, new ROOM.DATA());
					}
					rmm.roomDict[rmm.maxRoomNo].eventCommand = roomData.EventCommand;
					cnt = 0;
					for(int y = 0; y < randomRoomData.height; y ++) {
						for(int x = 0; x < randomRoomData.width; x ++) {
							// cnt is advanced before continue so that it stays equal to y * width
							// + x within the room template.
							if(randomRoomData.mapChipDataList[cnt].mapchipBase == 0) {
								cnt ++;
								continue;
							}
							// This is cleared only for door cells below, so the template's base
							// and back chips do not replace the door's wall chip.
							bool isMapChipFix = true;
							// Unlike the floor pass, only types 1 and 3 are non-room here, so type
							// 5 counts as room floor.
							if(randomRoomData.mapChipDataList[cnt].floortype != 1
							    && randomRoomData.mapChipDataList[cnt].floortype != 3
							    ) {
								if(randomRoomData.mapChipDataList[cnt].floortype == 2) {
									rmm.mapArray[dpx + x, dpy + y].floorBit = (byte)FLOORBIT.ROOM_AREA_0;
								} else {
									rmm.mapArray[dpx + x, dpy + y].floorBit = (byte)FLOORBIT.ROOM;
									rmm.mapArray[dpx + x, dpy + y].isWalkBit = 1;
									if(randomRoomData.mapChipDataList[cnt].floortype == 4) {
										this.mapTempArray[dpx + x, dpy + y].isSlantProtection = true;
									}
								}
								rmm.mapArray[dpx + x, dpy + y].roomNo = (byte)rmm.maxRoomNo;
								if((randomRoomData.mapChipDataList[cnt].startgoal & 15) != 0) {
									if(overWriteStartFlag) {
										rmm.startPointList.Add(new POINT(dpx + x, dpy + y));
									}
									rmm.teleportPointList.Add(new POINT(dpx + x, dpy + y));
								}
								if((randomRoomData.mapChipDataList[cnt].startgoal & 240) != 0) {
									POINTINT p = new POINTINT();
									p.Set(dpx + x, dpy + y);
									p.Value = (randomRoomData.mapChipDataList[cnt].startgoal & 240) >> 4; 
									rmm.goalPointList.Add(p);
								}
								if((randomRoomData.mapChipDataList[cnt].control & 1) != 0) {
									rmm.mapArray[dpx + x, dpy + y].isTeleportBit = 0;
								}
								
								if((randomRoomData.mapChipDataList[cnt].control & 240) != 0) {
									byte c = (byte)(randomRoomData.mapChipDataList[cnt].control & 240);
									if(c == 16) {
										rmm.mapArray[dpx + x, dpy + y].enemyDirection = DIRECTION.WEST;
									} else if(c == 32) {
										rmm.mapArray[dpx + x, dpy + y].enemyDirection = DIRECTION.EAST;
									} else if(c == 48) {
										rmm.mapArray[dpx + x, dpy + y].enemyDirection = DIRECTION.NORTH;
									} else if(c == 64) {
										rmm.mapArray[dpx + x, dpy + y].enemyDirection = DIRECTION.SOUTH;
									} else if(c == 80) {
										rmm.mapArray[dpx + x, dpy + y].enemyDirection = DIRECTION.NORTHWEST;
									} else if(c == 96) {
										rmm.mapArray[dpx + x, dpy + y].enemyDirection = DIRECTION.NORTHEAST;
									} else if(c == 112) {
										rmm.mapArray[dpx + x, dpy + y].enemyDirection = DIRECTION.SOUTHWEST;
									} else if(c == 128) {
										rmm.mapArray[dpx + x, dpy + y].enemyDirection = DIRECTION.SOUTHEAST;
									}
								}
								rmm.mapArray[dpx + x, dpy + y].damageCommand = randomRoomData.mapChipDataList[cnt].damageCommand;
							
								if((int)(randomRoomData.mapChipDataList[cnt].specialtype 
										& SPECIALTYPE.MONSTERHOUSE) != 0) {
									this.mapTempArray[dpx + x, dpy + y].monsterHouse = (int)MONSTERHOUSETYPE.NORMAL;
								}
		
								if(randomRoomData.mapChipDataList[cnt].enemyType != 0) {
									POINTINT p = new POINTINT();
									p.Set(dpx + x, dpy + y);
									p.Value = randomRoomData.mapChipDataList[cnt].enemyType;
									if(!rmm.enemyPointDictList.ContainsKey(rmm.maxRoomNo)) {
										rmm.enemyPointDictList.Add(rmm.maxRoomNo, new List<POINTINT>());
									}
									rmm.enemyPointDictList[rmm.maxRoomNo].Add(p);
								}
								if(randomRoomData.mapChipDataList[cnt].trapType != 0) {
									POINTINT p = new POINTINT();
									p.Set(dpx + x, dpy + y);
									p.Value = randomRoomData.mapChipDataList[cnt].trapType;
									if(!rmm.trapPointDictList.ContainsKey(rmm.maxRoomNo)) {
										rmm.trapPointDictList.Add(rmm.maxRoomNo, new List<POINTINT>());
									}
									rmm.trapPointDictList[rmm.maxRoomNo].Add(p);
								}
								if(randomRoomData.mapChipDataList[cnt].itemType != 0) {
									POINTINT p = new POINTINT();
									p.Set(dpx + x, dpy + y);
									p.Value = randomRoomData.mapChipDataList[cnt].itemType;
									if(!rmm.itemPointDictList.ContainsKey(rmm.maxRoomNo)) {
										rmm.itemPointDictList.Add(rmm.maxRoomNo, new List<POINTINT>());
									}									
									rmm.itemPointDictList[rmm.maxRoomNo].Add(p);
								}
								if(randomRoomData.mapChipDataList[cnt].eventCommand != string.Empty) {
									POINTSTRING p = new POINTSTRING();
									p.Set(dpx + x, dpy + y);
									p.Value = randomRoomData.mapChipDataList[cnt].eventCommand;
									if(!rmm.eventPointDictList.ContainsKey(rmm.maxRoomNo)) {
										rmm.eventPointDictList.Add(rmm.maxRoomNo, new List<POINTSTRING>());
									}
									rmm.eventPointDictList[rmm.maxRoomNo].Add(p);
								}
								rmm.roomDict[rmm.maxRoomNo].position.Add(new POINT(dpx + x, dpy + y));
							}
							else {
								// Over a cell that is not a door, a non-room template cell is
								// copied as in the floor pass.
								if(rmm.mapArray[dpx + x, dpy + y].isDoorBit == 0) {
									//						`	メモ：	どうやっても人の入れない部屋は作られた部屋に登録しないと通常ランダムを作った部屋は
									//						`			使いにくくなる（ランダムが部屋の外に出たままになる）
									if(randomRoomData.mapChipDataList[cnt].roomId != 0) {
										rmm.mapArray[dpx + x, dpy + y].roomNo = (byte)rmm.maxRoomNo;
										rmm.roomDict[rmm.maxRoomNo].position.Add(new POINT(dpx + x, dpy + y));
									}
									rmm.mapArray[dpx + x, dpy + y].floorBit = 16;
									if(randomRoomData.mapChipDataList[cnt].floortype == 3) {
										this.mapTempArray[dpx + x, dpy + y].isObstacles = true;
									}
								} else {
									// Over a floor door, a non-room template cell becomes walkable
									// ROOM with a WALL_01-group chip and stays fixed. Its eight
									// neighbours are unfixed so that WriteMapchipId recomputes
									// their back chips around the door.
									this.mapTempArray[dpx + x, dpy + y].isMapChipFix = true;
									rmm.mapArray[dpx + x, dpy + y].floorBit = (byte)FLOORBIT.ROOM;
									rmm.mapArray[dpx + x, dpy + y].isWalkBit = 1;
									rmm.mapArray[dpx + x, dpy + y].baseMapChipId 
										= this.baseGetMapChipNo(
											(int)MAPCHIPEXTYPE.WALL_01, 
											ref mapchipNoData.randomChipNoDataDict);
									isMapChipFix = false;
									this.mapTempArray[dpx + x - 1, dpy + y - 1].isMapChipFix = false;
									this.mapTempArray[dpx + x, dpy + y - 1].isMapChipFix = false;
									this.mapTempArray[dpx + x + 1, dpy + y - 1].isMapChipFix = false;
									this.mapTempArray[dpx + x - 1, dpy + y].isMapChipFix = false;
									this.mapTempArray[dpx + x + 1, dpy + y].isMapChipFix = false;
									this.mapTempArray[dpx + x - 1, dpy + y + 1].isMapChipFix = false;
									this.mapTempArray[dpx + x, dpy + y + 1].isMapChipFix = false;
									this.mapTempArray[dpx + x + 1, dpy + y + 1].isMapChipFix = false;
								}
							}
							if(isMapChipFix) {
								rmm.mapArray[dpx + x, dpy + y].baseMapChipId 
									= this.baseGetMapChipNo(
										randomRoomData.mapChipDataList[cnt].mapchipBase, 
										ref mapchipNoData.randomChipNoDataDict);
								if(randomRoomData.mapChipDataList[cnt].mapchipBack != 0) {
									rmm.mapArray[dpx + x, dpy + y].backMapChipId 
										= randomRoomData.mapChipDataList[cnt].mapchipBack;
								}
							}
							// Overlay layers are written for every template cell with a non-zero
							// base chip, door cells included.
							if(randomRoomData.mapChipDataList[cnt].mapchipBackFront != 0) {
								rmm.mapArray[dpx + x, dpy + y].backFrontMapChipId 
									= randomRoomData.mapChipDataList[cnt].mapchipBackFront;
							}
							if(randomRoomData.mapChipDataList[cnt].mapchipFront != 0) {
								rmm.mapArray[dpx + x, dpy + y].frontMapChipId 
									= randomRoomData.mapChipDataList[cnt].mapchipFront;
							}
							cnt ++;
						}
					}
				}
			}
			// This runs only after every random room is placed, because it reads roomDict for each
			// number up to maxRoomNo and uses the fixed flags cleared around doors.
			this.WriteMapchipId();
			
			return true;
		}
		
		/// <summary>
		/// Pools every room master record whose group is in the list and whose width and height
		/// match the slot exactly; a group id listed twice adds its rooms twice. At least one
		/// record must match, or indexing query fails.
		/// </summary>
		private Master.RoomData selectRoom(ref List<int> roomGroupIdList, int width, int height) {
			StageDataManager sdm = StageDataManager.Instance;
			List<Master.RoomData> query = new List<Master.RoomData>();
			for(int i = 0, max = roomGroupIdList.Count; i < max; i ++) {
				int gid = roomGroupIdList[i];
				List<Master.RoomData> tmpData 
					= sdm.roomDataList.FindAll((Master.RoomData dt) => {
						return dt.GroupId == gid 
							&& dt.Width == width 
							&& dt.Height == height;
					});
				query.AddRange(tmpData);
			}

			int idx = RogueDataManager.Random.RangeInt(0, query.Count);
			return query[idx];
		}
	}
}
