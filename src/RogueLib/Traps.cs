/*
 * Writes trap master ids into the current map's floor cells in two passes over the rooms. The
 * first pass places fixed traps wherever a room's trap point value is TRAP_START or above, turning
 * that value straight into a trap id. The second pass uses each room's trap draw count. It filters
 * the remaining trap points to free cells away from doors and the player, then repeatedly picks
 * one at random and draws a trap from the weighted trap set that the point's value selects. A
 * trapExcelId of 0 means no trap, which item, goal and player placement read as a free cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RogueLib;
using RogueLib.MAP;
using RogueLib.MAP.Coating;
using RogueLib.MAP.ITEM;
using Master;

namespace RogueLib {

    namespace MAP {

        namespace Spawn {
            //=========================================================
            /// <summary>
            /// [class]Traps
            /// フロア設置トラップ動的生成 系クラス
            /// </summary>
            //=========================================================
            public class Traps {
                //========================================
                /// <summary>
                /// [const static]
                /// トラップタイプ定義
                /// </summary>
                //========================================
                const int TRAP_TYPE_A = 1;
                const int TRAP_TYPE_B = 2;
                const int TRAP_TYPE_C = 3;
                const int TRAP_TYPE_D = 4;
                const int TRAP_TYPE_E = 5;
                const int TRAP_TYPE_F = 6;
                const int TRAP_TYPE_G = 7;
                const int TRAP_TYPE_H = 8;
                const int TRAP_TYPE_I = 9;
                const int TRAP_TYPE_J = 10;
                //========================================
                /// <summary>
                /// [const static]
                /// トラップNoスタート
                /// </summary>
                //========================================
                const int TRAP_START    = 11;
                //============================================================
                /// <summary>
                /// [メソッド]
                /// フロア設置トラップ生成
                /// </summary>
                //============================================================
                public void generate () {
                    MapManager rmm = MapManager.Instance;
                    ExcelDataManager excelData = ExcelDataManager.Instance;
                    //================================================
                    // トラップセットのデータが無い場合はトラップを生成しない
                    //================================================
                    try {
                        // トラップセットデータの確認のためのコード
                        // このコードであれば呼び出し元で例外処理する必要がない
                        StageDataManager.Instance.GetTrapSetData(rmm.StageData.TrapSetId);
                    } catch {
                        // Any exception from fetching the trap set skips both passes, fixed traps
                        // included.
                        return;
                    }
                    //================================================
                    // フロア設置トラップ生成
                    //================================================

                    //========================================
                    // 決め打ちのトラップ設置
                    //========================================
                    int[] roomNokeys = new int[rmm.roomDict.Keys.Count];
                    // Room numbers are copied once and reused by both passes.
                    rmm.roomDict.Keys.CopyTo(roomNokeys, 0);
                    for (int roomIdx = 0; roomIdx < roomNokeys.Length; roomIdx++) {
                        // トラップ設置ポイントが無い
                        if(!rmm.trapPointDictList.ContainsKey(roomNokeys[roomIdx])){
                            continue;
                        }
                        // カウント数だけポイントを取得
                        List<POINTINT> roomTrapPointList = rmm.trapPointDictList[roomNokeys[roomIdx]];
                        for (int rockCount = 0 ; rockCount < roomTrapPointList.Count; rockCount++) {
                            // Point values from TRAP_START (11) up name a fixed trap: value 11
                            // gives trap id 1, value 13 gives id 3; lower values belong to the
                            // random pass.
                            if(roomTrapPointList[rockCount].Value >= TRAP_START){
                                //プレイヤーの位置を保持するため除外
                               
                                if (PlayerManager.Instance.playerClass.position.Equals(roomTrapPointList[rockCount].x, roomTrapPointList[rockCount].y)) {
                                    // The player's current position is compared, so a fixed trap
                                    // is not placed where the player stands at the time this runs.
                                    continue;
                                }
                                Master.Trap trapData = excelData.GetTrapData(roomTrapPointList[rockCount].Value - TRAP_START + 1);
                                // Fixed traps check only the player position, not doors, items or
                                // goals, and overwrite any trap already on the cell; the id is
                                // stored as a byte.
                                rmm.mapArray[roomTrapPointList[rockCount].x,roomTrapPointList[rockCount].y].trapExcelId = (byte)trapData.Id;
                            }
                        }
                    }

                 




                    //========================================
                    // TrapSetに沿ってトラップを置く
                    //========================================
                    for (int roomIdx = 0; roomIdx < roomNokeys.Length; roomIdx++) {
                        // フロアトラップ個数読み込み
                        if(!rmm.roomLotsCountDict.ContainsKey(roomNokeys[roomIdx])){
                            // Rooms without a draw-count entry get no random traps; the log
                            // appears only under the Dev condition.
                            Configure.Condition("Dev", () => Debug.Log("ランダム設置のトラップを設置 roomLotsCountDict is notFound:"+roomNokeys[roomIdx]));
                            continue;
                        }
                        // The trap field is this room's number of draws; each draw places at most
                        // one trap.
                        int lotsCount = rmm.roomLotsCountDict[roomNokeys[roomIdx]].trap;

                        if(lotsCount == 0){
                            continue;
                        }
                        // トラップ設置ポイントが無い
                        if(!rmm.trapPointDictList.ContainsKey(roomNokeys[roomIdx])){
                            Configure.Condition("Dev", () => Debug.Log("ランダム設置のトラップを設置 trapPointDictList is notFound:"+roomNokeys[roomIdx]));
                            continue;
                        }
                        // カウント数だけポイントを取得
                        List<POINTINT> roomTrapPointList = rmm.trapPointDictList[roomNokeys[roomIdx]];
                        // Candidates are gathered once per room; fixed-trap points are left out,
                        // and cells trapped by the first pass also fail the trapExcelId check
                        // below.
                        List<POINTINT> checkTrapPointList = new List<POINTINT>(roomTrapPointList.Count);
                        for (int rockCount = 0 ; rockCount < roomTrapPointList.Count; rockCount++) {
                            if(roomTrapPointList[rockCount].Value >= TRAP_START){
                                continue;
                            }

                            //プレイヤーの位置を保持するため除外
                            if (PlayerManager.Instance.playerClass.position.Equals(roomTrapPointList[rockCount].x, roomTrapPointList[rockCount].y)) {
                                continue;
                            }
                            FLOOR floor = rmm.mapArray[roomTrapPointList[rockCount].x,roomTrapPointList[rockCount].y];
                            // ドアの場合除外
                            if(floor.isDoorBit != 0){
                                continue;
                            }
                            // 設置バッティングの場合除外
                            if(floor.itemNo != 0){
                                continue;
                            }
                            // トラップバッティングの場合除外
                            if(floor.trapExcelId != 0){
                                continue;
                            }
                            //ゴールが設置されている場合
                            if(floor.goalCommand != string.Empty){
                                continue;
                            }
                            // ドアの周囲に罠を置かないようにする
                            if(
                                rmm.mapArray[roomTrapPointList[rockCount].x-1,roomTrapPointList[rockCount].y-1].isDoorBit != 0 ||
                                rmm.mapArray[roomTrapPointList[rockCount].x-1,roomTrapPointList[rockCount].y].isDoorBit != 0 ||
                                rmm.mapArray[roomTrapPointList[rockCount].x-1,roomTrapPointList[rockCount].y+1].isDoorBit != 0 ||
                                rmm.mapArray[roomTrapPointList[rockCount].x,roomTrapPointList[rockCount].y-1].isDoorBit != 0 ||
                                rmm.mapArray[roomTrapPointList[rockCount].x,roomTrapPointList[rockCount].y+1].isDoorBit != 0 ||
                                rmm.mapArray[roomTrapPointList[rockCount].x+1,roomTrapPointList[rockCount].y-1].isDoorBit != 0 ||
                                rmm.mapArray[roomTrapPointList[rockCount].x+1,roomTrapPointList[rockCount].y].isDoorBit != 0 ||
                                rmm.mapArray[roomTrapPointList[rockCount].x+1,roomTrapPointList[rockCount].y+1].isDoorBit != 0
                            ){
                                // Any door among the eight neighbours rejects the point; this
                                // indexes x-1 to x+1 and y-1 to y+1, so trap points must not sit
                                // on the map edge.
                                continue;
                            }
                            checkTrapPointList.Add(roomTrapPointList[rockCount]);
                        }
                        while(lotsCount != 0){
                            // The count drops before the checks, so a draw that places nothing
                            // still uses up one of the room's draws.
                            lotsCount--;

                            // 設置ポイントリストがゼロになったら終了
                            if (checkTrapPointList.Count == 0) {
                                break;
                            }
                            // The picked cell is removed whether or not a trap ends up there.
                            POINTINT checkPoint = RogueDataManager.Random.Lots(ref checkTrapPointList);
                            // 設置ポイント候補からポイントを削除
                            checkTrapPointList.Remove(checkPoint);

                            //トラップセットのデータを取得
                            IList<StageSetList> trapSetInfo = StageDataManager.Instance.GetTrapSetData(rmm.StageData.TrapSetId);
                            // トラップセットのデータが存在しない
                            if(trapSetInfo.Count < checkPoint.Value){
                                // The trap set is fetched again for each draw; the point value is
                                // a 1-based index into it, so value 2 reads trapSetInfo[1], and a
                                // value above the count places nothing.
                                continue;
                            }
                            //ポイント－１のトラップセットを取得
                            StageSetList setInfo = trapSetInfo[checkPoint.Value-1];
                            // トラップセットのデータが存在しない
                            if(setInfo == null){
                                continue;
                            }
                            //抽選のために必要なトラップ情報のリスト
                            List<Master.Trap> lotstrapList = new List<Master.Trap>();
                            List<int> lotsRateList = new List<int>();
                            int rateTotal = 0;
                            //抽選のために必要なトラップ情報を取得
                            int trapSetInfoTotal = setInfo.Total;
                            foreach ( StageSetItem val in setInfo.ItemsList) {

                                //トラップ情報取得
                                Master.Trap  addTrap = excelData.getTrapDataFromTrapCode((val.Id));
                                // The whole Id is the trap code; a code that resolves to null
                                // stays in the list and, if drawn, places nothing.
                                lotstrapList.Add(addTrap);
                                // Trap weights are each entry's Num as is; unlike items, no player
                                // rate scales trap weights or trap draw counts.
                                int tempRateValue = val.Num;

                                lotsRateList.Add(tempRateValue);
                                rateTotal += tempRateValue;
                            }
                            // Totalに達していなかったら
                            if(rateTotal < trapSetInfoTotal){
                                // Example: weights 10 and 15 against Total 100 add a null entry of
                                // weight 75, so three draws in four leave the cell empty.
                                lotstrapList.Add(null);
                                lotsRateList.Add(trapSetInfoTotal - rateTotal);
                                rateTotal = trapSetInfoTotal;
                            }
                            //抽選
                            int lotstrapNoListIndex = RogueDataManager.Random.ListLots(ref lotsRateList, ref rateTotal);
                            // A null pick places nothing, and the draw is still spent; otherwise
                            // the drawn trap's master id is written into the cell as a byte.
                            if(lotstrapList[lotstrapNoListIndex] == null){
                                continue;
                            }
                            //トラップの設置
                            rmm.mapArray[checkPoint.x,checkPoint.y].trapExcelId = (byte)lotstrapList[lotstrapNoListIndex].Id;
                        }
                    }
                }
            }
        }
    }
}
