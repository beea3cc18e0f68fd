/*
 * Fills each room of the current floor with randomly drawn items and writes them into shared
 * MapManager state: itemDict gets the item data keyed by item number, and mapArray cells get that
 * number. For every room, generate takes the room's draw count from roomLotsCountDict and filters
 * the room's item points down to free cells. It then repeatedly picks a random cell, looks up the
 * weighted item set that the point's value selects, draws one entry and builds an ITEM.DATA record
 * from the master item. itemStackParse turns each entry's parameter text into a number, used as
 * stack, durability or adjustment depending on the item type. Goals and traps only block a cell if
 * they were written to the map before this runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using RogueLib;
using RogueLib.MAP.ITEM;
using Master;

namespace RogueLib {

    namespace MAP {

        namespace Spawn {
            //=========================================================
            /// <summary>
            /// [class]Items
            /// フロア設置アイテム動的生成 系クラス
            /// </summary>
            //=========================================================
            public class Items {
                //========================================
                /// <summary>
                /// [const static]
                /// アイテムタイプ定義
                /// </summary>
                //========================================
                const int ITEM_TYPE_A = 1;
                const int ITEM_TYPE_B = 2;
                const int ITEM_TYPE_C = 3;
                const int ITEM_TYPE_D = 4;
                const int ITEM_TYPE_E = 5;
                const int ITEM_TYPE_F = 6;
                const int ITEM_TYPE_G = 7;
                const int ITEM_TYPE_H = 8;
                const int ITEM_TYPE_I = 9;
                const int ITEM_TYPE_J = 10;
                //========================================
                /// <summary>
                /// [const static]
                /// アイテムNoスタート
                /// </summary>
                //========================================
                const int ITEM_START  = 21;
                //============================================================
                /// <summary>
                /// [プライベートメソッド]
                /// アイテムスタック数文字列解析
                /// </summary>
                //============================================================
                int itemStackParse(string parseText){
                    // An empty parameter means no value, so the result is 0 without drawing a
                    // random number.
                    if(parseText == string.Empty){
                        return 0;
                    }
                    // Only a '~' after at least one character selects the range form, e.g. "2~5";
                    // plain text such as "3" is parsed as a single number below.
                    if(parseText.IndexOf('~') > 0){
                        string[] parseTextArray = parseText.Split('~');
                        // The upper bound is passed plus one, so "2~5" becomes RangeInt(2, 6);
                        // both parts must be integer text for int.Parse.
                        return RogueDataManager.Random.RangeInt(int.Parse(parseTextArray[0]), int.Parse(parseTextArray[1])+1);
                    }
                    return int.Parse(parseText);
                }
                //============================================================
                /// <summary>
                /// [メソッド]
                /// フロア設置アイテム生成
                /// </summary>
                //============================================================
                public void generate () {
                    //================================================
                    // アイテムNoカウント
                    //================================================
                    int itemCount = 74;
                    // Item numbers handed out by this call start at itemCount and rise by one per
                    // placed item; the same value is the itemDict key and the cell's itemNo.
                    MapManager rmm = MapManager.Instance;
                    ExcelDataManager excelData = ExcelDataManager.Instance;
                    //================================================
                    // アイテムセットのデータが無い場合はアイテムを生成しない
                    //================================================
                    try {
                        // アイテムセットデータの確認のためのコード
                        // このコードであれば呼び出し元で例外処理する必要がない
                        StageDataManager.Instance.GetItemSetData(rmm.StageData.ItemSetId);
                    } catch {
                        // Any exception from fetching the item set ends generation with no items
                        // placed; the set itself is fetched again for each draw below.
                        return;
                    }
                    //================================================
                    // フロア設置アイテム生成
                    //================================================
                    int[] roomNokeys = new int[rmm.roomDict.Keys.Count];
                    // Room numbers are copied to an array so the rooms are walked by index in the
                    // dictionary's key order.
                    rmm.roomDict.Keys.CopyTo(roomNokeys, 0);
                    for (int roomIdx = 0; roomIdx < roomNokeys.Length; roomIdx++) {
                        // フロアアイテム個数読み込み
                        if(itemCount >= 255){
                            // The cell's itemNo is stored as a byte, so numbering stops before 255
                            // and every stored number stays within byte range; the remaining rooms
                            // get no items.
                            break;
                        }
                        // フロアアイテム抽選回数情報が存在しない
                        if(!rmm.roomLotsCountDict.ContainsKey(roomNokeys[roomIdx])){
                            // Rooms without a draw-count entry get no items.
                            continue;
                        }
                        // The item field is this room's number of draws; each draw places at most
                        // one item.
                        int lotsCount = rmm.roomLotsCountDict[roomNokeys[roomIdx]].item;
                        if(lotsCount == 0){
                            continue;
                        }

                        // The player's rates only scale the draw count in the game scene; other
                        // scenes use the configured count unchanged.
                        if (DfangUtil.GetSceneName() == "03_Game") {
                            float rate = RogueEngine.Instance.playerManager.playerClass.itemRate * RogueEngine.Instance.playerManager.playerClass.exStackItemRate;
                            // Example: 3 draws with itemRate 1.2 and exStackItemRate 0.5 give rate
                            // 0.6 and floor(1.8) = 1 draw; a result of 0 skips the room.
                            lotsCount = Mathf.FloorToInt(lotsCount * rate);
                            if (lotsCount == 0) {
                                continue;
                            }
                        }

                        // アイテム設置ポイントが無い
                        if(!rmm.itemPointDictList.ContainsKey(roomNokeys[roomIdx])){
                            continue;
                        }
                        // カウント数だけポイントを取得
                        List<POINTINT> roomItemPointList = rmm.itemPointDictList[roomNokeys[roomIdx]];
                        // Candidates are gathered once per room; cells filled by earlier rooms
                        // fail the itemNo check, and cells used by this room's draws are removed
                        // after each pick.
                        List<POINTINT> checkItemPointList = new List<POINTINT>(roomItemPointList.Count);
                        for (int rockCount = 0 ; rockCount < roomItemPointList.Count; rockCount++) {
                            FLOOR floor = rmm.mapArray[roomItemPointList[rockCount].x,roomItemPointList[rockCount].y];
                            // ドアの場合除外
                            if(floor.isDoorBit != 0){
                                continue;
                            }
                            // アイテムが設置されている場合除外
                            if(floor.itemNo != 0){
                                continue;
                            }
                            // トラップが設置されている場合除外
                            if(floor.trapExcelId != 0){
                                continue;
                            }
                            //ゴールが設置されている場合
                            if(floor.goalCommand != string.Empty){
                                continue;
                            }
                            checkItemPointList.Add(roomItemPointList[rockCount]);
                        }
                        while(lotsCount != 0){
                            // The count drops before any check, so a draw that ends in a skip (no
                            // set entry, empty outcome) still uses up one of the room's draws.
                            lotsCount--;
                            // The number cap is checked again per draw because one room can push
                            // itemCount to the limit.
                            if(itemCount >= 255){
                                break;
                            }
                            // 設置ポイントリストがゼロになったら終了
                            if (checkItemPointList.Count == 0) {
                                break;
                            }
                            // Lots picks one candidate at random; removing it afterwards means no
                            // cell is offered twice in this room.
                            POINTINT checkPoint = RogueDataManager.Random.Lots(ref checkItemPointList);
                            // 設置ポイント候補からポイントを削除
                            checkItemPointList.Remove(checkPoint);

                            //アイテムセットのデータを取得
                            IList<StageSetList> itemSetInfo = StageDataManager.Instance.GetItemSetData(rmm.StageData.ItemSetId);
                            // フロアアイテムセットのデータが存在しない
                            if(itemSetInfo.Count < checkPoint.Value){
                                // checkPoint.Value is a 1-based index into the item set list:
                                // Value 3 reads itemSetInfo[2], and a value above the list's count
                                // places nothing on this draw.
                                continue;
                            }
                            //ポイント－１のアイテムセットを取得
                            StageSetList setInfo = itemSetInfo[checkPoint.Value-1];
                            // フロアアイテムセットのデータが存在しない
                            if(setInfo == null){
                                continue;
                            }
                            //抽選のために必要なアイテム情報のリスト
                            List<Master.Item> lotsItemList = new List<Master.Item>();
                            // These lists run in parallel: index i holds the master item, its code
                            // text, its parameter text and its weight for the i-th set entry.
                            List<string> lotsCount1StrList = new List<string>();
                            List<string> lotsCount2StrList = new List<string>();
                            List<int> lotsRateList = new List<int>();
                            // setInfo.Total is the weight sum the draw is measured against;
                            // entries may sum to less, and the rest becomes an empty outcome
                            // below.
                            int rateTotal = 0;
                            //抽選のために必要なアイテム情報を取得
                            int itemSetInfoTotal = setInfo.Total;
                            foreach ( StageSetItem val in setInfo.ItemsList) {
                                //Idからアイテム情報取得他
                                string [] dataSplit = val.Id.Split(',');
                                Master.Item  addItem = excelData.GetItemFromItemCode(dataSplit[0]);
                                lotsItemList.Add(addItem);
                                // ダンジョンで見つけることが出来る、アイテムのリストに追加(カウントだけの「money」は除外)
                                if (rmm.floorAvailableItems != null && !rmm.floorAvailableItems.Contains(addItem)) {
                                    try {
                                        if (addItem != null && addItem.FittingType != null && !addItem.FittingType.Contains("money")) {
                                            rmm.floorAvailableItems.Add(addItem);
                                        }
                                    } catch {
                                    }
                                }
                                lotsCount1StrList.Add(dataSplit[0]);
                                // dataSplit[1] requires each entry Id in the form code,parameter;
                                // the parameter text later becomes a stack, durability or
                                // adjustment value.
                                lotsCount2StrList.Add(dataSplit[1]);
                                int tempRateValue = val.Num;

                                // In the game scene the entry's base weight is scaled by one
                                // player rate: ex_stack_item and armament by FittingType first,
                                // then any other item whose Type is ITEM; all other items keep
                                // rate 1.
                                if (addItem != null && DfangUtil.GetSceneName() == "03_Game") {
                                        float rate =1f;
                                    // 所持数増加品
                                    if(addItem.FittingType == "ex_stack_item"){
                                        rate = RogueEngine.Instance.playerManager.playerClass.exStackItemRate;
                                    }
                                    else if(addItem.FittingType == "armament"){
                                        rate = RogueEngine.Instance.playerManager.playerClass.armRate;

                                    }
                                    else if(addItem.Type == "ITEM"){
                                        rate = RogueEngine.Instance.playerManager.playerClass.itemRate;
                                    }
                                        if(rate != 1){
                                        // Example: weight 10 with armRate 1.5 becomes floor(15.0)
                                        // = 15; with rate 0.25 it becomes floor(2.5) = 2.
                                        tempRateValue = Mathf.FloorToInt(tempRateValue * rate);
                                        }
                                }

                                lotsRateList.Add(tempRateValue);
                                rateTotal += tempRateValue;
                            }
                            // Totalに達していなかったら
                            if(rateTotal < itemSetInfoTotal){
                                // Example: weights 30 and 20 against Total 100 add a null entry of
                                // weight 50, so half the draws place nothing; if the scaled
                                // weights exceed Total, no null entry is added and rateTotal keeps
                                // the larger sum.
                                lotsItemList.Add(null);
                                lotsRateList.Add(itemSetInfoTotal - rateTotal);
                                rateTotal = itemSetInfoTotal;
                            }
                            //抽選
                            int lotsItemNoListIndex = RogueDataManager.Random.ListLots(ref lotsRateList, ref rateTotal);
                            try {
                                // A null pick is either the padding entry or an entry whose master
                                // item came back null; either way nothing is placed, and an
                                // out-of-range index is caught and treated the same.
                                if(lotsItemList[lotsItemNoListIndex] == null){
                                    continue;
                                }
                            } catch {
                                continue;
                            }
                            //アイテムデータの作成
                            RogueLib.MAP.ITEM.DATA addItemData = new RogueLib.MAP.ITEM.DATA();
                            // Number, master id, base durability and stack count are set first;
                            // the type-specific parameter below may replace stack or durability or
                            // set an attack or defense adjustment.
                            addItemData.itemNo = itemCount;
                            addItemData.parentNo = 0;
                            addItemData.excelId = lotsItemList[lotsItemNoListIndex].Id;
                            addItemData.durability = lotsItemList[lotsItemNoListIndex].Durability;
                            addItemData.attackPercent = 100;
                            addItemData.defensePercent = 100;
                            addItemData.stackCount = lotsItemList[lotsItemNoListIndex].MergeCount;
                            addItemData.IsGetNotification = false;

                            // A code written entirely in upper case marks the item as identified,
                            // and a trailing '@' marks it cursed: "ABC" is identified, while
                            // "abc@" is unidentified and cursed.
                            addItemData.IsFloor = true;
                            //大文字で鑑定済みに
                            addItemData.IsJudge = lotsCount1StrList[lotsItemNoListIndex] == lotsCount1StrList[lotsItemNoListIndex].ToUpper() ? true : false;
                            //末尾@で呪い状態に
                            addItemData.IsCurse = lotsCount1StrList[lotsItemNoListIndex].EndsWith("@") ? true : false;

                            // excel側の設定で鑑定済みである場合、鑑定フラグをtrueにする
                            if(
                                addItemData.IsJudge == false &&
                                ExcelDataManager.Instance.nameDictCache.ContainsKey(addItemData.ExcelData.ItemCode) &&
                                ExcelDataManager.Instance.nameDictCache[addItemData.ExcelData.ItemCode].isJudge == true
                            ){
                                // The master name cache can still mark an unidentified item as
                                // identified; ExcelData is read only after excelId has been
                                // assigned above.
                                addItemData.IsJudge = true;
                            }
                            // MONEY
                            if(lotsItemList[lotsItemNoListIndex].FittingType == "money"){
                                // Only the first matching branch applies; money is tested by
                                // FittingType before the Type checks, and an unlisted type keeps
                                // the master defaults. Money is always identified.
                                addItemData.IsJudge = true;
                                // For money the parameter text is the amount, e.g. "10~20" goes
                                // through itemStackParse as RangeInt(10, 21).
                                addItemData.stackCount = itemStackParse(lotsCount2StrList[lotsItemNoListIndex]);
                            }
                            // SLING
                            else if(lotsItemList[lotsItemNoListIndex].Type == "SLING"){
                                addItemData.stackCount = itemStackParse(lotsCount2StrList[lotsItemNoListIndex]);
                            }
                            // WAND
                            else if(lotsItemList[lotsItemNoListIndex].Type == "WAND"){
                                addItemData.durability = itemStackParse(lotsCount2StrList[lotsItemNoListIndex]);
                            }
                            // WEAPON
                            else if(lotsItemList[lotsItemNoListIndex].Type == "WEAPON"){
                                addItemData.attackAdjust = itemStackParse(lotsCount2StrList[lotsItemNoListIndex]);
                            }
                            // ARMOR
                            else if(lotsItemList[lotsItemNoListIndex].Type == "ARMOR"){
                                addItemData.defenseAdjust = itemStackParse(lotsCount2StrList[lotsItemNoListIndex]);
                            }
                            // FOLDER
                            else if(lotsItemList[lotsItemNoListIndex].FittingType == "folder"){
                                addItemData.stackCount = itemStackParse(lotsCount2StrList[lotsItemNoListIndex]);
                            }
                            // 設置アイテム情報登録
                            rmm.itemDict.Add(addItemData.itemNo,addItemData);
                            // Dictionary.Add throws on an existing key, so item numbers must not
                            // collide with entries already in itemDict; the byte cast is in range
                            // because itemCount is below 255 here.
                            rmm.mapArray[checkPoint.x,checkPoint.y].itemNo = (byte)addItemData.itemNo;
                            // The number only advances when an item is actually placed.
                            itemCount++;
                        }
                    }
                }
            }
        }
    }
}
