/*
 * Chooses the player's start cell for the current floor, stores it in MapManager.startPoint and
 * reduces startPointList to that single point. A forced start point on a free room cell is used
 * first. Otherwise the method tries a random start point outside any room in spawnGoalRoom, then
 * any usable start point. As a last resort it takes any room-floor cell without an enemy in a
 * fixed grid area. Usable means no door, enemy, item, trap or goal command, with floorBit bit 0
 * set, so these must already be written to the map.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RogueLib
{
	namespace MAP
	{
		namespace Spawn
		{
			//=========================================================
			/// <summary>
			/// [class]Player
			/// プレイヤー 系クラス
			/// </summary>
			//=========================================================
			public class Player
			{
				//============================================================
				/// <summary>
				/// [メソッド]
				/// プレイヤースタート位置設定
				/// </summary>
				//============================================================
				public void generate ()
				{

					MapManager map = MapManager.Instance;
					bool goalsIs = false;
					// スタート位置を空に
					map.startPoint.Clear ();

					// 強制位置指定
					if (map.startForcedPoint.IsZero == false) {
						// 指定位置の情報が問題ありな場合は使わない
						bool warning = false;
						// 部屋番号が0(=通路上である)
						if (map.mapArray [map.startForcedPoint.x, map.startForcedPoint.y].roomNo == 0) {
							// roomNo 0 marks a cell outside any room; any one of these checks
							// rejects the forced point.
							warning = true;
						}
						// ドアがある
						if (map.mapArray [map.startForcedPoint.x, map.startForcedPoint.y].isDoorBit != 0) {
							warning = true;
						}
						// 敵がいる
						if (map.mapArray [map.startForcedPoint.x, map.startForcedPoint.y].enemyNo != 0) {
							warning = true;
						}
						// アイテムがある
						if (map.mapArray [map.startForcedPoint.x, map.startForcedPoint.y].itemNo != 0) {
							warning = true;
						}
						// トラップがある
						if (map.mapArray [map.startForcedPoint.x, map.startForcedPoint.y].trapExcelId != 0) {
							warning = true;
						}
						// ゴールがある
						if (map.mapArray [map.startForcedPoint.x, map.startForcedPoint.y].goalCommand != string.Empty) {
							warning = true;
						}


						// 問題なければ
						if (!warning) {
							// 情報表示
							Configure.Condition ("Dev", () => Debug.Log ("強制スタート地点にプレイヤー設置:" + map.startForcedPoint.ToString ()));
							// The forced point replaces the whole candidate list, so
							// startPointList holds only this cell afterwards.
							map.startPoint.Set (map.startForcedPoint);
							map.startPointList.Clear ();
							map.startPointList.Add (map.startForcedPoint);
							

							return;
						} else {
							// 情報表示
							Configure.Condition ("Dev", () => Debug.Log ("強制スタート地点の床情報がおかしいので通常STARTに変更"));
						}
					}

					// First pass: start points in a room that received a goal are skipped, so the
					// player does not begin in the goal's room.
					List<POINT> checkList = new List<POINT> (map.startPointList);

					//ゴールが設置された部屋と同じ部屋が無いか
					while (checkList.Count != 0) {
						// Each pick is removed, so every candidate is tried at most once per pass.
						POINT checkPoint = RogueDataManager.Random.Lots (ref checkList);
						// 設置ポイント候補からポイントを削除
						checkList.Remove (checkPoint);

						goalsIs = false;

						//########
						//ゴールのコードが入っている部屋かどうか
						//########

						for (int i = 0; i < map.spawnGoalRoom.Count; i++) {
							// When spawnGoalRoom is empty, no room is excluded and this pass
							// behaves like the second.
							if (map.mapArray [checkPoint.x, checkPoint.y].roomNo == map.spawnGoalRoom [i]) {
								goalsIs = true;
								break;
							}
						}

						//ゴールのコードが入っていない場合
						if (!goalsIs) {
							// ドアの場合除外
							if (map.mapArray [checkPoint.x, checkPoint.y].isDoorBit != 0) {

								continue;
							}
							// 敵の場合除外
							if (map.mapArray [checkPoint.x, checkPoint.y].enemyNo != 0) {
								continue;
							}
							// アイテムが設置されている場合除外
							if (map.mapArray [checkPoint.x, checkPoint.y].itemNo != 0) {
								continue;
							}
							// トラップが設置されている場合除外
							if (map.mapArray [checkPoint.x, checkPoint.y].trapExcelId != 0) {
								continue;
							}
							//ゴールが設置されている場合
							if (map.mapArray [checkPoint.x, checkPoint.y].goalCommand != string.Empty) {
								continue;
							}
							// 通路の場合除外
							if ((map.mapArray [checkPoint.x, checkPoint.y].floorBit & 1) == 0) {
								// A clear bit 0 in floorBit is treated as corridor: floorBit 2 is
								// rejected, floorBit 3 accepted.
								continue;
							}
							// プレイヤーを指定位置に配置
							map.startPoint.Set (checkPoint);
							
							map.startPointList.Clear ();
							map.startPointList.Add (map.startPoint);
							return;
						}

					}

					// Second pass repeats the same cell checks without the goal-room rule, for
					// floors where every start point shares a room with a goal.
					checkList = new List<POINT> (map.startPointList);

					while (checkList.Count != 0) {

						POINT checkPoint = RogueDataManager.Random.Lots (ref checkList);
						// 設置ポイント候補からポイントを削除
						checkList.Remove (checkPoint);

						// ドアの場合除外
						if (map.mapArray [checkPoint.x, checkPoint.y].isDoorBit != 0) {
							continue;
						}
						// 敵の場合除外
						if (map.mapArray [checkPoint.x, checkPoint.y].enemyNo != 0) {
							continue;
						}
						// アイテムが設置されている場合除外
						if (map.mapArray [checkPoint.x, checkPoint.y].itemNo != 0) {
							continue;
						}
						// トラップが設置されている場合除外
						if (map.mapArray [checkPoint.x, checkPoint.y].trapExcelId != 0) {
							continue;
						}
						//ゴールが設置されている場合
						if (map.mapArray [checkPoint.x, checkPoint.y].goalCommand != string.Empty) {
							continue;
						}
						// 通路の場合除外
						if ((map.mapArray [checkPoint.x, checkPoint.y].floorBit & 1) == 0) {
							continue;
						}


						map.startPoint.Set (checkPoint);
						map.startPointList.Clear ();
						map.startPointList.Add (map.startPoint);
						return;
					}

					// まだ空いている場所に設置
					checkList = new List<POINT> (2280);
					// Scans x from 2 to 38 and y from 4 to 62 (37 by 59 cells), requiring only no
					// enemy and bit 0 of floorBit; doors, items, traps and goals are not checked
					// in this pass.
					for (int y = 4; y <= 62; y++) {
						for (int x = 2; x <= 38; x++) {
							// 敵の場合除外
							if (map.mapArray [x, y].enemyNo != 0) {
								continue;
							}
							// 通路の場合除外
							if ((map.mapArray [x, y].floorBit & 1) == 0) {
								continue;
							}
							checkList.Add (new POINT (x, y));
						}
					}
					if (checkList.Count != 0) {
						map.startPoint.Set (RogueDataManager.Random.Lots (ref checkList));
						map.startPointList.Clear ();
						map.startPointList.Add (map.startPoint);

						return;
					}
					// If nothing qualifies, startPoint stays cleared and startPointList keeps its
					// earlier contents.
					Configure.Condition ("Dev", () => Debug.LogWarning ("no player start position"));
				}
			}
		}
	}
}
