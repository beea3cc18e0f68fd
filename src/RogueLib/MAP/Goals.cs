/*
 * Places goal commands (stairs, magic gates, item events, plain goals) on the floor map according
 * to the stage's goal set. generate first puts a goal on every goal point whose value is 1. It
 * then draws further points at random until the stage's GoalCount is used up, skipping cells with
 * a door, item or trap and cells next to a door. Each chosen cell receives the JSON text that
 * CreateGoalCommand builds from the goal set entry, and its room number is appended to
 * spawnGoalRoom, which player placement reads. NextStage resolves a fixed next-stage choice from
 * the stage's NextStageParam.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RogueLib.MAP {
    namespace Spawn {

        /// <summary>
        /// goalSetに従って次の階のゴールを設置
        /// </summary>
        public class Goals {
            /// <summary>
            /// Value 1 marks goal points that are filled before any random placement; it is also
            /// passed to CreateGoalCommand as the goal set entry number.
            /// </summary>
            const int GOAL_TYPE_A = 1;
            const int GOAL_TYPE_B = 2;
            const int GOAL_TYPE_C = 3;
            const int GOAL_TYPE_D = 4;
            const int GOAL_TYPE_E = 5;
            const int GOAL_TYPE_F = 6;
            const int GOAL_TYPE_G = 7;
            const int GOAL_TYPE_H = 8;
            const int GOAL_TYPE_I = 9;
            const int GOAL_TYPE_J = 10;

            /// <summary>
            /// ゴール設置
            /// </summary>
            public void generate ()
            {
                MapManager rmm = MapManager.Instance;

                // setIdに対応するゴール出ない場合
                if (StageDataManager.Instance.goalSetDataDict.ContainsKey(rmm.StageData.GoalSetId) == false) {
                    // Without a goal set for this stage no goals are placed; the warning appears
                    // only under the Dev condition.
                    Configure.Condition("Dev", () => Debug.LogWarning("goalSetIdに対応するデータが無い : dungeonId=" + rmm.StageData.DungeonId + " goalSetId=" + rmm.StageData.GoalSetId));
                    return;
                }

                // A copy is used so picking and removing candidates leaves goalPointList intact.
                List<POINTINT> checkList = new List<POINTINT>(rmm.goalPointList);
                int count = rmm.StageData.GoalCount;

                // 部屋優先ゴール設置
                for (int i = checkList.Count - 1; i >= 0; i--) {
                    // The loop walks backwards so removing an entry does not shift indices still
                    // to be visited; every type-1 point gets a goal even beyond GoalCount.
                    if (checkList[i].Value == GOAL_TYPE_A) {
                        // 部屋優先ゴール設置
                        rmm.mapArray[checkList[i].x, checkList[i].y].goalCommand = CreateGoalCommand(rmm.StageData.NextStageParam, rmm.StageData.GoalSetId ,GOAL_TYPE_A);
                        rmm.spawnGoalRoom.Add((int)(rmm.mapArray[checkList[i].x, checkList[i].y].roomNo));
                        // count can go below zero, e.g. GoalCount 1 with two type-1 points leaves
                        // -1, and the check below then skips random placement.
                        count--;
                        checkList.Remove(checkList[i]);
                    }
                }
                if (count <= 0) {
                    return;
                }

                // 通路含む部屋情報から、ゴール数分部屋を選定し、ゴールコマンドを登録
                while (count > 0) {
                    // ゴールリストがゼロになったら終了
                    if (checkList.Count == 0) {
                        break;
                    }
                    // Each drawn candidate is removed whether or not it is used, so the loop ends
                    // once the list runs out even if count is still above zero.
                    POINTINT checkPoint = RogueDataManager.Random.Lots(ref checkList);

                    // ゴール候補からポイントを削除
                    checkList.Remove(checkPoint);

                    if (rmm.mapArray[checkPoint.x, checkPoint.y].isDoorBit != 0) {
                        continue;
                    }
                    if (rmm.mapArray[checkPoint.x, checkPoint.y].itemNo != 0) {
                        continue;
                    }
                    if (rmm.mapArray[checkPoint.x, checkPoint.y].trapExcelId != 0) {
                        continue;
                    }
                    // All eight neighbours are checked for doors, so a goal is never placed beside
                    // a door; the point must not lie on the map edge for x-1 to x+1 and y-1 to y+1
                    // to be valid indices.
                    if (rmm.mapArray[checkPoint.x-1, checkPoint.y-1].isDoorBit != 0) {
                        continue;
                    }
                    if (rmm.mapArray[checkPoint.x-1, checkPoint.y].isDoorBit != 0) {
                        continue;
                    }
                    if (rmm.mapArray[checkPoint.x-1, checkPoint.y+1].isDoorBit != 0) {
                        continue;
                    }
                    if (rmm.mapArray[checkPoint.x, checkPoint.y-1].isDoorBit != 0) {
                        continue;
                    }
                    if (rmm.mapArray[checkPoint.x, checkPoint.y+1].isDoorBit != 0) {
                        continue;
                    }
                    if (rmm.mapArray[checkPoint.x+1, checkPoint.y-1].isDoorBit != 0) {
                        continue;
                    }
                    if (rmm.mapArray[checkPoint.x+1, checkPoint.y].isDoorBit != 0) {
                        continue;
                    }
                    if (rmm.mapArray[checkPoint.x+1, checkPoint.y+1].isDoorBit != 0) {
                        continue;
                    }

                    // ゴール設置
                    rmm.mapArray[checkPoint.x, checkPoint.y].goalCommand = CreateGoalCommand(rmm.StageData.NextStageParam, rmm.StageData.GoalSetId ,checkPoint.Value);
                    // The room number is recorded so player placement can avoid starting in a
                    // goal's room.
                    rmm.spawnGoalRoom.Add((int)(rmm.mapArray[checkPoint.x, checkPoint.y].roomNo));
                    count--;
                }
            }

            /// <summary>
            /// CreateGoalCommand
            /// </summary>
            /// <returns>The goal command.</returns>
            /// <param name="nextStageParam">Next stage parameter.</param>
            /// <param name="setId">Set identifier.</param>
            /// <param name="lotsType">Lots type.</param>
            public string CreateGoalCommand(string nextStageParam, int setId, int lotsType)
            {
                // ゴールセットからゴールタイプより次の抽選結果を取得
                string lotsString = StageDataManager.Instance.goalSetDataDict[setId].GetParams(lotsType - 1);
                // lotsType is 1-based: type 1 reads params index 0, and setId must exist in
                // goalSetDataDict. Stairs match case-insensitively, magic gates only in lower
                // case; this branch comes first, so text containing both stairs and item is
                // treated as stairs.
                if (lotsString.ToLower().Contains("stairs") 
                    || lotsString.Contains("magicgate"))
                {
                    int stageId = 0;
                    // 次の階が空ではない場合計算
                    if (nextStageParam != string.Empty) {
                        // The text after the first ':' picks the floor: a positive n takes the
                        // n-th stage id from NextStageParam, a negative value means return (-1),
                        // and 0 draws one by weight.
                        int index = int.Parse(lotsString.Split(':')[1]);

                        // 0の場合ランダム
                        if (index != 0) {
                            // 次の階の取得
                            if (index > 0) {
                                stageId = NextStage(index);
                            }
                            // 帰還
                            else {
                                stageId = -1;
                            }
                            // 情報表示
                            Configure.Condition("Dev", () => Debug.Log("<color=lime>goalSetで固定 goalset:"+lotsString+" => NextstageId:"+stageId+"</color>"));

                        } else {
                            // nextStageParamの重解析
                            List<int> stageIdList = new List<int>();
                            List<int> rateList = new List<int>();
                            int rateTotal = 0;
                            string[] splitText = nextStageParam.Split(',');
                            // NextStageParam is read as total,id,rate,id,rate...; e.g.
                            // "100,5,30,6,20" gives ids 5 and 6 with rates 30 and 20, and because
                            // 50 < 100 an id 0 entry of weight 50 is added.
                            int value = int.Parse(splitText[0]);
                            for (int i = 1; i < splitText.Length; i+=2) {
                                stageIdList.Add(int.Parse(splitText[i]));
                                int rateValue = int.Parse(splitText[i+1]);
                                rateList.Add(rateValue);
                                rateTotal += rateValue;
                            }
                            // valueに達していなかったら
                            if (rateTotal < value) {
                                stageIdList.Add(0);
                                rateList.Add(value - rateTotal);
                                rateTotal = value;
                            }

                            // 抽選
                            int listIndex = RogueDataManager.Random.ListLots(ref rateList, ref rateTotal);
                            // Drawing the padding entry gives stageId 0.
                            stageId = stageIdList[listIndex];
                            Configure.Condition("Dev", () => Debug.Log("<color=lime>goalset:"+lotsString+" nextStageParam:"+nextStageParam+" => NextstageId:"+stageId+"</color>"));
                        }
                    }
                    // 次の階が空は何もしない
                    else {
                        Configure.Condition("Dev", () => Debug.Log("<color=lime>nextStageParamは空</color>"));
                    }
                    
                    // 不定階IDに加工
                    if (stageId == 99) {
                        // A stage id of 99, fixed or drawn, is passed on as 0.
                        stageId = 0;
                        Configure.Condition("Dev", () => Debug.Log("<color=lime>stageId=99なので0に変更</color>"));
                    }
                    
                    // magicgate returns mode 0; stairs returns mode 1 only when the text contains
                    // upper-case STAIRS, otherwise mode 0. Example: "STAIRS:1" with
                    // "100,5,30,6,20" gives {"type":"stairs","mode":1,"stageId":5}.
                    if (lotsString.Contains("magicgate")) {
                        return "{\"type\":\"magicgate\",\"mode\":0,\"stageId\":"+stageId+"}";
                    }

                    if (lotsString.Contains("STAIRS")) {
                        return "{\"type\":\"stairs\",\"mode\":1,\"stageId\":"+stageId+"}";
                    } else {
                        return "{\"type\":\"stairs\",\"mode\":0,\"stageId\":"+stageId+"}";
                    }
                }

                if (lotsString.Contains("item")) {
                    List<string> itemList = new List<string>();
                    List<int> rateList = new List<int>();
                    int rateTotal = 0;
                    // Item goals use item:code,rate,code,rate...; weights are drawn against their
                    // own sum with no empty outcome, so "item:a,1,b,3" picks b three times as
                    // often as a.
                    string[] splitText = lotsString.Split(':')[1].Split(',');
                    for (int i = 0; i < splitText.Length; i+=2) {
                        itemList.Add(splitText[i]);
                        int rateValue = int.Parse(splitText[i+1]);
                        rateList.Add(rateValue);
                        rateTotal += rateValue;
                    }
                    // 抽選
                    int listIndex = RogueDataManager.Random.ListLots(ref rateList, ref rateTotal);
                    return "{\"type\":\"item\",\"ItemCode\":\""+itemList[listIndex]+"\"}";
                }

                if (lotsString.Contains("goal")) {
                    // A plain goal always carries stageId 0.
                    return "{\"type\":\"goal\",\"stageId\":0}";
                }

                if (Debug.isDebugBuild) {
                    Debug.LogWarning("unknown event data:"+lotsString+" type:"+lotsType);
                }
                // Unmatched text yields an empty command, which item, trap and player placement
                // treat as a cell without a goal.
                return string.Empty;
            }

            public int NextStage(int paramIndex)
            {
                UnityEngine.Debug.Log("NextStage:" + paramIndex);
                MapManager MM = MapManager.Instance;

                // 次の階が空の場合
                if (MM.StageData.NextStageParam == string.Empty) {
                    // With no next-stage data, the fixed choice falls back to stage 0.
                    return 0;
                }

                // Maps the 1-based choice to the id slot of the n-th id,rate pair after the
                // leading total: n=1 gives index 1 and n=2 gives index 3, so "100,5,30,6,20" with
                // n=2 returns 6.
                paramIndex = 1 + (paramIndex - 1) * 2;
                // Every comma-separated part must be integer text for int.Parse; the value is read
                // from the stage data directly, not from the nextStageParam argument of
                // CreateGoalCommand.
                int[] nextStageParamArray = Array.ConvertAll(MM.StageData.NextStageParam.Split(','), value => int.Parse(value));
                if (paramIndex >= nextStageParamArray.Length) {
                    // A choice past the listed pairs falls back to 0.
                    return 0;
                }
                return nextStageParamArray[paramIndex];
            }
        }
    }
}
