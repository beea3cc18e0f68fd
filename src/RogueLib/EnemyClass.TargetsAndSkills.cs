/*
 * Moves, protects, kills and fires skills for a single enemy, working on the MapManager
 * singleton's grid, where each cell's enemyNo follows the enemy standing on it. FindTeleportPoint
 * picks a destination and AfterTeleport applies it, so a teleport needs both calls in that order.
 * SwapEnemyEnemy, Die and the bomb skills change the grid or the enemy manager first, then queue
 * visuals, sounds and messages through Helper for later playback. Many methods branch on the scene
 * name: "03_Game" uses EnemyManager.Instance and PlayerManager, other scenes use PVPEngine's enemy
 * manager, and several skills do nothing or return false outside "03_Game". Driver parameters such
 * as NotDIRECTION, SERIFONESHOT and PROTECT_ entries steer facing, one-shot messages and status
 * protection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using RenriRia.CS;

using Master;

using RogueLib.ELEMENT;
using RogueLib.STATUS;
using RogueLib.MAP;
using RogueLib.MAP.ENEMY;
using RogueLib.MONSTERFANG;
using RogueLib.COMMAND;
using DATA = RogueLib.COMMAND.DATA;
using RogueLib.NAME;
using RogueLib.PLAYER;

namespace RogueLib
{
    // 敵キャラクラスの作成
    public partial class EnemyClass : RogueLib.ENEMY.DATA
    {
        // テレポートする位置を探す
        public POINT FindTeleportPoint(bool isCheckItem = false, bool specialCase = false)
        {
            // Candidates are gathered in tiers. An enemy in a boss room with a room number stays
            // inside that room. Any other enemy searches every other room, skipping boss-house
            // cells, then falls back to its own room. With specialCase set, a last pass over all
            // rooms drops the boss and item filters. Every tier still rejects non-teleport cells,
            // the player's cell, the enemy's own cell and cells it cannot enter.
            MapManager map = MapManager.Instance;
            // The capacity only presizes the list; it still grows if more cells qualify.
            List<POINT> pointList = new List<POINT>(2856);
            // 存在している部屋、部屋の中まで角を曲がった所、それぞれ探す
            bool isBossRoom = (MapManager.Instance.mapArray[position.x, position.y].isBossHouseBit != 0);
            // isBossRoom reads the cell under the enemy itself; with inRoomNo 0 the boss-room case
            // falls through to the search over all rooms.
            if (isBossRoom && inRoomNo != 0)
            {
                List<POINT> roomPositions = new List<POINT>(map.roomDict[inRoomNo].position);
                foreach (POINT checkPosition in roomPositions)
                {
                    // テレポートできないエリアはNG
                    if (map.mapArray[checkPosition.x, checkPosition.y].isTeleportBit == 0)
                    {
                        // Cells whose isTeleportBit is 0 never become destinations in any tier.
                        continue;
                    }
                    // プレイヤーはNG
                    if (checkPosition.Equals(PlayerData.position))
                    {
                        continue;
                    }
                    // 自分の位置はNG
                    if (checkPosition.Equals(position))
                    {
                        continue;
                    }

                    // 移動できる地点でなければNG
                    if (!map.IsMovableEnemy(walkflyType, checkPosition.x, checkPosition.y))
                    {
                        // Movability is judged with this enemy's walkflyType, so the same cell can
                        // pass for one enemy and fail for another.
                        continue;
                    }

                    // 冒険で、アイテム有響無視で無い場合はアイテムが置いてある部屋はNG
                    if (isCheckItem && map.mapArray[checkPosition.x, checkPosition.y].itemNo != 0)
                    {
                        // With isCheckItem false, cells holding an item stay eligible.
                        continue;
                    }

                    pointList.Add(new POINT(checkPosition));
                }
            }
            else
            {
                foreach (int roomNo in map.roomDict.Keys)
                {
                    // 現在いる部屋と同じ部屋はNG
                    if (inRoomNo != 0)
                    {
                        // inRoomNo 0 means the enemy is outside any room, so no room is skipped in
                        // that case.
                        if (inRoomNo == roomNo)
                        {
                            continue;
                        }
                    }

                    List<POINT> roomPositions = new List<POINT>(map.roomDict[roomNo].position);
                    foreach (POINT checkPosition in roomPositions)
                    {
                        // ボス部屋の敵かどうかって所はチェックしないと
                        if (isBossRoom)
                        {
                            if (map.mapArray[checkPosition.x, checkPosition.y].isBossHouseBit == 0)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (map.mapArray[checkPosition.x, checkPosition.y].isBossHouseBit != 0)
                            {
                                continue;
                            }
                        }

                        // テレポートできないエリアはNG
                        if (map.mapArray[checkPosition.x, checkPosition.y].isTeleportBit == 0)
                        {
                            continue;
                        }
                        // プレイヤーはNG
                        if (checkPosition.Equals(PlayerData.position))
                        {
                            continue;
                        }
                        // 自分の位置はNG
                        if (checkPosition.Equals(position))
                        {
                            continue;
                        }

                        // 移動できる地点でなければNG
                        if (!map.IsMovableEnemy(walkflyType, checkPosition.x, checkPosition.y))
                        {
                            continue;
                        }

                        // 冒険で、アイテム有響無視で無い場合はアイテムが置いてある部屋はNG
                        if (isCheckItem && map.mapArray[checkPosition.x, checkPosition.y].itemNo != 0)
                        {
                            continue;
                        }

                        // ボス部屋はNG
                        if (map.mapArray[checkPosition.x, checkPosition.y].isBossHouseBit != 0)
                        {
                            // Boss-house cells are rejected here whatever the enemy's own status,
                            // so this tier yields only non-boss cells.
                            continue;
                        }

                        pointList.Add(new POINT(checkPosition));
                    }
                }

                // 部屋に入っている場合に
                // 候補が無い場合は角を曲がる
                if (pointList.Count == 0 && inRoomNo != 0)
                {
                    // Fallback when the other rooms gave nothing: other cells of the enemy's own
                    // room, so the jump stays within the room. It is only reached with inRoomNo
                    // non-zero, which in this branch means isBossRoom is false, so only non-boss
                    // cells qualify.
                    List<POINT> roomPositions = new List<POINT>(map.roomDict[inRoomNo].position);
                    foreach (POINT checkPosition in roomPositions)
                    {
                        // ボス部屋の敵かどうかって所はチェックしないと
                        if (isBossRoom)
                        {
                            if (map.mapArray[checkPosition.x, checkPosition.y].isBossHouseBit == 0)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (map.mapArray[checkPosition.x, checkPosition.y].isBossHouseBit != 0)
                            {
                                continue;
                            }
                        }
                        // テレポートできないエリアはNG
                        if (map.mapArray[checkPosition.x, checkPosition.y].isTeleportBit == 0)
                        {
                            continue;
                        }
                        // プレイヤーはNG
                        if (checkPosition.Equals(PlayerData.position))
                        {
                            continue;
                        }
                        // 自分の位置はNG
                        if (checkPosition.Equals(position))
                        {
                            continue;
                        }

                        // 移動できる地点でなければNG
                        if (!map.IsMovableEnemy(walkflyType, checkPosition.x, checkPosition.y))
                        {
                            continue;
                        }

                        // 冒険で、アイテム有響無視で無い場合はアイテムが置いてある部屋はNG
                        if (isCheckItem && map.mapArray[checkPosition.x, checkPosition.y].itemNo != 0)
                        {
                            continue;
                        }

                        pointList.Add(new POINT(checkPosition));
                    }
                }
            }

            // 特殊ケースOK
            if (specialCase && pointList.Count == 0)
            {
                // Last resort for specialCase: every room including the current one and boss-house
                // cells, with the item check dropped even when isCheckItem is true.
                foreach (int roomNo in map.roomDict.Keys)
                {
                    List<POINT> roomPositions = new List<POINT>(map.roomDict[roomNo].position);
                    foreach (POINT checkPosition in roomPositions)
                    {
                        // テレポートできないエリアはNG
                        if (map.mapArray[checkPosition.x, checkPosition.y].isTeleportBit == 0)
                        {
                            continue;
                        }
                        // プレイヤーはNG
                        if (checkPosition.Equals(PlayerData.position))
                        {
                            continue;
                        }
                        // 自分の位置はNG
                        if (checkPosition.Equals(position))
                        {
                            continue;
                        }

                        // 移動できる地点でなければNG
                        if (!map.IsMovableEnemy(walkflyType, checkPosition.x, checkPosition.y))
                        {
                            continue;
                        }

                        pointList.Add(new POINT(checkPosition));
                    }
                }
            }

            if (pointList.Count != 0)
            {
                // One candidate is drawn at random, so the room iteration order does not favour
                // any cell.
                int idx = RogueDataManager.Random.RangeInt(0, pointList.Count);
                return pointList[idx];
            }

            // When no cell qualified, a default-constructed POINT is returned instead of a cell.
            return new POINT();
        }

        // テレポートが実施された後の処理。
        public void AfterTeleport(POINT warpPosition)
        {
            MapManager map = MapManager.Instance;

            // position は0（移動できないので無視）
            if (warpPosition.IsZero)
            {
                return;
            }

            // The old cell is kept as a separate POINT so it is still known after position.Set
            // moves the enemy.
            POINT oldPosition = new POINT(position);

            position.Set(warpPosition);
            // inRoomNo is re-read from the destination cell so later room checks such as
            // IsSameRoomTarget see the new room.
            inRoomNo = map.mapArray[position.x, position.y].roomNo;
            Helper.AddSE("effectTeleport");
            ClearBind();
            // targetPosition and saveNewPosition are reset to the destination so later movement
            // starts from there, not from plans made at the old cell.
            targetPosition.Set(position);
            saveNewPosition.Set(position);

            // マップ上の敵両番号の位置変更
            map.mapArray[position.x, position.y].enemyNo = map.mapArray[oldPosition.x, oldPosition.y].enemyNo;
            map.mapArray[oldPosition.x, oldPosition.y].enemyNo = 0;
            // A debug-only trace gated by the "Dev" condition; the trailing pair compares the
            // enemy's own number with the one now stored on the grid.
            Configure.Condition("Dev", () => { Debug.Log("Teleport " + oldPosition.ToString() + " -> " + position.ToString() + " check:" + enemyNo + "/" + map.mapArray[position.x, position.y].enemyNo); });

            POINT newPosition = position;
            // isViewmapBit at the destination chooses the mode passed to SetWarp and the message
            // wait: 0.8 when set, 0.4 otherwise.
            bool is_same_room = map.mapArray[position.x, position.y].isViewmapBit != 0;

            // Runs through Helper.Do, so the sprite move, the position update and the E46 message
            // happen when the queued action is processed, after the logical move above is
            // complete.
            Helper.Do(() =>
            {
                GameManager gmanager = GameManager.instance;
                gmanager.enemyObjectArray[enemyNo].GetComponent<global::EnemyManager>().SetWarp(this, oldPosition, newPosition, is_same_room);
                gmanager.UpdateEnemyPosition(this, newPosition);
                if (is_same_room)
                    gmanager.MessageWait(0.8f);
                else
                    gmanager.MessageWait(0.4f);
                gmanager.AddMessage(StringManager.Format("E46", Name));

                return 0.0f;
            });
        }

        // テレポーターとチェンジとの交換
        public void SwapEnemyEnemy(int enemyNo)
        {
            // Inside this method enemyNo is the parameter naming the partner, not this enemy's own
            // field of the same name.
            EnemyClass targetEnemy;

            // The partner comes from EnemyManager in the "03_Game" scene and from PVPEngine's
            // manager otherwise, looked up by enemyNo.
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                targetEnemy = EnemyManager.Instance.enemyClasses[enemyNo];
            }
            else
            {
                targetEnemy = PVPEngine.enemyManager.enemyClasses[enemyNo];
            }

            // テレポート（転位）の処理
            POINT saveEnemyPosition = new POINT(targetEnemy.position);
            // The partner is moved onto this enemy's cell first, and only then does this enemy
            // take the saved partner cell, so the two trade places.
            MapManager.Instance.MoveEnemy(targetEnemy, position);
            position.Set(saveEnemyPosition);
            // inRoomNo follows the cell this enemy now occupies.
            inRoomNo = MapManager.Instance.mapArray[position.x, position.y].roomNo;
            MapManager.Instance.UpdatePlayer();

            Helper.AddSE("effectTeleport");

            // 同じ行動の敵を入れ替える処理
            DATA tempData = new DATA(ACTION.MOVEENEMY);
            // The queued MOVEENEMY command targets the partner. It runs from this enemy's new
            // position toward saveNewPosition and saveNewDirection as they stand before
            // saveNewPosition is overwritten below.
            tempData.targetNo = enemyNo;
            tempData.FromToDirection(position, saveNewPosition, saveNewDirection);
            Helper.Add(tempData);

            // 双方の待機ターン数をクリアする
            bindRateCount = 0;
            // Zeroed on both sides, so neither enemy starts at its new cell with a leftover count.
            targetEnemy.bindRateCount = 0;

            // 移動先で三叉路ならそこから再移動になる
            saveNewPosition.Set(saveEnemyPosition);

            // 移動できないエリアには居られない
            if (!MapManager.Instance.FloorIsWalkable(position))
            {
                // If the cell taken over is not walkable, message P40 is queued and Teleport moves
                // this enemy again.
                Helper.Add("P40");
                Teleport();
            }
        }

        /// <summary>
        /// 属性の保護チェック（指定したDriverキー値を判断する）
        /// </summary>
        public override bool IsProtected(string element, bool showMessage = true)
        {
            // Element.GetType turns the string into a TYPE, and the string itself is passed along
            // so PROTECT_ lookups use its original spelling.
            return IsProtectedForElementType(Element.GetType(element), element);
        }

        /// <summary>
        /// Returns true when the element is blocked. The checks run in order and stop at the first
        /// hit: the DF-1153 magic bypass, the OnProtect script, invincibility, a PROTECT_ parameter
        /// for the element, the 255-turn power-up and haste counters, and the related names in
        /// protectDict. Apart from the script and the bypass, a hit also queues a message or shows
        /// an effect.
        /// </summary>
        public bool IsProtectedForElementType(TYPE elementType, string elementTypeString = null)
        {
            // With the DF-1153 configuration flag on, any element string ending in MAGIC is
            // reported as unprotected before the script hook or any other check runs.
            if (Configure.GetBool("DF-1153", false) && elementTypeString != null && elementTypeString.EndsWith("MAGIC"))
            {
                Debug.Log(string.Format("Check ENEMY Protect:{0} BLOCK !!", elementTypeString));
                return false;
            }

            // A true result from the OnProtect script wins at once and shows nothing from this
            // method.
            if (ExecuteScriptBool("OnProtect", new object[] { this, elementType.ToString() }))
                return true;

            // 無敵中はテレポ・入替・飛び道具・加速・吹飛以外をブロック
            if (IsInvincible &&
                elementType != TYPE.TELEPORT &&
                elementType != TYPE.SWAP &&
                elementType != TYPE.MISSILE &&
                elementType != TYPE.HASTE &&
                elementType != TYPE.BLOWBACK)
            {
                // Invincibility shows the effect named "protected" at the enemy's cell with text
                // P170, instead of the ShowProtectMessage command.
                SpecialUtil.ShowEffect(position, null, "protected", -1, StringManager.Format("P170", Name));
                return true;
            }

            // それぞれの状態保護特性
            if (IsCheckDriverParamRate("PROTECT_" + elementTypeString))
            {
                ShowProtectMessage(elementTypeString);
                return true;
            }

            // パワーアップが２５５ターンなら ACID を打ち消す
            if (powerUpRateCount == 255 && elementType == TYPE.ACID)
            {
                ShowProtectMessage(elementTypeString);
                return true;
            }

            // 加速が２５５ターンなら SLOW を打ち消す
            if (hasteRateCount == 255 && elementType == TYPE.SLOW)
            {
                ShowProtectMessage(elementTypeString);
                return true;
            }

            if (DfangUtil.GetSceneName() == "03_Game")
            {
                // A type with no protectDict entry has no related protections, so the answer is
                // false here.
                if (!EnemyManager.Instance.protectDict.ContainsKey(elementType))
                {
                    return false;
                }

                // Each name listed for the type is tried as a PROTECT_ parameter and the first
                // match protects, so one driver parameter can cover several element types.
                for (int i = 0; i < EnemyManager.Instance.protectDict[elementType].Length; i++)
                {
                    if (IsCheckDriverParamRate("PROTECT_" + EnemyManager.Instance.protectDict[elementType][i]))
                    {
                        ShowProtectMessage(elementTypeString);
                        return true;
                    }
                }
            }
            else
            {
                if (!PVPEngine.enemyManager.protectDict.ContainsKey(elementType))
                {
                    return false;
                }

                for (int i = 0; i < PVPEngine.enemyManager.protectDict[elementType].Length; i++)
                {
                    if (IsCheckDriverParamRate("PROTECT_" + PVPEngine.enemyManager.protectDict[elementType][i]))
                    {
                        ShowProtectMessage(elementTypeString);
                        return true;
                    }
                }
            }

            return false;
        }

        public void ShowProtectMessage(string elementType)
        {
            // If Element.GetStatusName gives an empty name, elementStatus equals the bare colour
            // prefix. The comparison below detects that case and switches to message P141, which
            // carries only the enemy name.
            string elementStatus = "[FF00FF]" + Element.GetStatusName(elementType);
            DATA command = new DATA();
            if (elementStatus != "[FF00FF]")
            {
                elementStatus += "[FFFFFF]";
                // The argument JSON is built by concatenation: key "0" holds the enemy name and
                // key "1" the coloured status name, closed with the white tag.
                command = new DATA("P220", StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\",\"1\":\"" + elementStatus + "\"}");
                // [敵名] は [状態名] を打ち消した
            }
            else
            {
                command = new DATA("P141", StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\"}");
                // 141　　[敵名] には効果が無いようだ
            }
            // fromPosition ties the queued message to this enemy's cell.
            command.fromPosition = new POINT(position);
            Helper.Add(command);
        }

        /// <summary>
        /// HAVE_PLUS check
        /// </summary>
        public bool IsFangHasPlusValue
        {
            // True when any of the three haveFangPlus values is positive or the HAVE_PLUS driver
            // parameter is set; for example, haveFangPlusAttack 2 alone is enough.
            get
            {
                // fangPlusHp、fangPlusAttack、fangPlusDefense が指定されていれば
                return (haveFangPlusHp > 0 || haveFangPlusAttack > 0 || haveFangPlusDefense > 0 || IsDriverParam("HAVE_PLUS"));
            }
        }

        /// <summary>
        /// id のメッセージが登録されていなければ記録して返す前回あり
        /// その際、既存データに一定値以上があればクリアする
        /// </summary>
        /// <param name="messageId">message id</param>
        /// <returns>前回あり</returns>
        public bool IsFindSerifOneShot(string messageId)
        {
            // Counts per messageId are kept as strings in the SERIFONESHOT driver parameter, and
            // the whole dictionary is written back after each change.
            Dictionary<string, string> data = GetDriverParam("SERIFONESHOT");

            foreach (var kv in data)
            {
                if (kv.Key == messageId)
                {
                    int now;
                    // A stored count is incremented and wraps past 1000 to 1. For example, "7"
                    // becomes "8", and "1000" becomes 1 because 1001 exceeds the limit. An
                    // unparsable value restarts at 1.
                    if (int.TryParse(kv.Value, out now))
                    {
                        now++;
                        if (now > 1000)
                        {
                            now = 1;
                        }
                    }
                    else
                    {
                        now = 1;
                    }
                    // The write happens while the dictionary is being enumerated, but the method
                    // returns right after it, so the loop never advances past the change.
                    data[messageId] = now.ToString();
                    UpdateDriverParam("SERIFONESHOT", data);
                    return true;
                }
            }

            // On the first sighting the id is recorded with count 1, and false tells the caller it
            // was not seen before.
            data.Add(messageId, "1");
            UpdateDriverParam("SERIFONESHOT", data);
            return false;
        }

        // 倒された
        public void DieMessage(string message = "")
        {
            // Only the "03_Game" scene produces a death message; in other scenes the call does
            // nothing.
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                // Message id precedence, lowest to highest: E111 for the STONES race or E92
                // otherwise, then the Destroy entry of the Message driver parameter, then its Die
                // entry, then a non-empty message argument.
                string messageId = IsRaceType("STONES") ? "E111" : "E92";
                var driverParam = GetDriverParam("Message");
                if (driverParam.ContainsKey("Destroy"))
                {
                    messageId = driverParam["Destroy"];
                }
                if (driverParam.ContainsKey("Die"))
                {
                    messageId = driverParam["Die"];
                }
                if (!string.IsNullOrEmpty(message))
                {
                    messageId = message;
                }

                // IsFindSerifOneShot records the id, so the dead sound and message play the first
                // time an id is used by this enemy and are suppressed on later calls with the same
                // id.
                if (!IsFindSerifOneShot(messageId))
                {
                    Helper.AddSE(ExcelData.DeadSoundName);
                    // The P04 text uses the master enemy name looked up by excelId rather than
                    // Name.
                    DATA command = new DATA(ACTION.NONE, "P04", StringBufferTemporary.Sbt.i + "{\"0\":\"" + ExcelDataManager.Instance.GetEnemyName(excelId) + "\"}", string.Empty);
                    // dataYml carries the chosen messageId and an addTime of 3000 alongside the
                    // P04 text.
                    command.dataYml = StringBufferTemporary.Sbt.i + "{\"messageId\":\"" + messageId + "\",\"addTime\":3000}";
                    command.targetNo = enemyNo;
                    // The command runs from the player's position toward this enemy, using the
                    // player's facing.
                    command.FromToDirection(PlayerManager.Instance.playerClass.position, position, PlayerManager.Instance.playerClass.direction);
                    Helper.Add(command);
                }
            }
        }

        // 敵のＨＰが０になった
        public void Die()
        {
            // In "03_Game" the manager marks the enemy dead and the death events at its cell run
            // at once. The sprite death, revealing an invisible enemy and hiding its minimap
            // marker wait in Helper.Do.
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                EnemyManager.Instance.Dead(enemyNo);
                MapManager.Instance.ExecuteEventCommandForEnemyDead(position.x, position.y, excelId);
                Helper.Do(() =>
                {
                    GameObject[] eos = GameManager.instance.enemyObjectArray;
                    eos[enemyNo].gameObject.GetComponent<global::EnemyManager>().SetDead();
                    // Inside the deferred action the enemy is fetched again through the manager by
                    // enemyNo rather than through this.
                    EnemyClass targetEnemy = EnemyManager.Instance.enemyClasses[enemyNo];
                    if (targetEnemy.IsInvisible)
                    {
                        eos[enemyNo].gameObject.GetComponent<global::EnemyManager>().SetVisible();
                        targetEnemy.ClearInvisible();
                    }
                    GameManager.instance.miniMapManager.showEnemy(enemyNo, false);
                    return 0.0f;
                });
            }
            else
            {
                // The PVP path also zeroes hitPoint here, looks the enemy up with FindEnemy, and
                // leaves the minimap untouched.
                PVPEngine.enemyManager.Dead(enemyNo);
                hitPoint = 0;
                MapManager.Instance.ExecuteEventCommandForEnemyDead(position.x, position.y, excelId);
                Helper.Do(() =>
                {
                    GameObject[] eos = GameManager.instance.enemyObjectArray;
                    eos[enemyNo].gameObject.GetComponent<global::EnemyManager>().SetDead();
                    EnemyClass targetEnemy = PVPEngine.enemyManager.FindEnemy(enemyNo);
                    if (targetEnemy.IsInvisible)
                    {
                        eos[enemyNo].gameObject.GetComponent<global::EnemyManager>().SetVisible();
                        targetEnemy.ClearInvisible();
                    }
                    return 0.0f;
                });
            }
        }

        /// <summary>
        /// Only the "03_Game" scene swaps the player with this enemy; elsewhere the call has no
        /// effect.
        /// </summary>
        private void SwapPlayer()
        {
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                PlayerManager.Instance.SwapPlayerEnemy(enemyNo);
            }
        }

        /// <summary>
        /// Only the "03_Game" scene splits this enemy; elsewhere the call has no effect.
        /// </summary>
        private void Split()
        {
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                EnemyManager.Instance.Split(enemyNo);
            }
        }

        // 特性 HAVE_ITEM でアイテムを持っている場合
        public bool DropHaveItem()
        {
            // The items tied to haveItemNo are looked up first. The drop then needs a cell that
            // accepts items and one fresh item number per item, and returns false with nothing
            // changed if either is missing.
            MAP.ITEM.DATA[] newItems = MapManager.Instance.FindItem(haveItemNo);
            // マップ上にいる場合はアイテムを落としてよい
            if (!MapManager.Instance.IsItemPutDownReady(position.x, position.y))
            {
                return false;
            }
            // 新しいアイテム番号を確保できない場合は、アイテムを落とせない
            int[] itemNos = MapManager.Instance.FindNewItemNoForFloors(newItems.Length);
            // An empty array means no new item numbers were available for these items.
            if (itemNos.Length == 0)
            {
                return false;
            }

            // 同じ場所にあるアイテムは消す
            MAP.ITEM.DATA[] items = MapManager.Instance.FindItem(MapManager.Instance.mapArray[position.x, position.y].itemNo);
            // Whatever lay on the cell is removed from the item list and from the map before the
            // held items are released there, so the drop replaces it.
            MapManager.Instance.RemoveItem(items);
            MapManager.Instance.RemoveItemMap(position);
            MapManager.Instance.ReleaseItem(newItems, position, position, true);
            // haveItemNo is cleared only after a successful release, so a failed attempt keeps the
            // item for a later try.
            haveItemNo = 0;

            return true;
        }

        // 敵キャラの攻撃
        private bool IsPlayerNeighbor(int startIdx = 0, int endIdx = 4)
        {
            // By default only dir8 entries 0 to 3 are tried; these are the ones IsLineOfFireTarget
            // treats as straight. A diagonal neighbour therefore does not count unless endIdx is
            // raised.
            for (int i = startIdx; i < endIdx; i++)
            {
                if ((position + DirectionHelper.dir8[i]).Equals(PlayerData.position))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsPlayerNeighbor8Around()
        {
            // The range 0 to 8 adds the four diagonal offsets to the straight ones.
            return IsPlayerNeighbor(0, 8);
        }

        // 攻撃範囲距離を求める。
        public int CalcRangeTarget(CharacterData target, bool wallCheckFlag = false)
        {
            // Without wallCheckFlag the result is the larger of the two axis distances. From (5,5)
            // to (7,4), dx is 2 and dy is 1, giving 2.
            int sabsX = (position.x > target.position.x) ? position.x - target.position.x : target.position.x - position.x;
            int absY = (position.y > target.position.y) ? position.y - target.position.y : target.position.y - position.y;
            if (wallCheckFlag)
            {
                // With wallCheckFlag, a diagonal neighbour is resolved by its direction, with
                // smaller y as north: (5,5) to (4,4) is NORTHWEST. The enemy cell's
                // directAttackBit for that direction yields 1 when set and 2 when clear, so a
                // blocked diagonal reads as out of melee range.
                if (sabsX == 1 && absY == 1)
                {
                    MAP.FLOOR[,] mapArray = MapManager.Instance.mapArray;
                    DIRECTION toward = DIRECTION.NONE;
                    if (position.x > target.position.x)
                    {
                        if (position.y > target.position.y)
                        {
                            toward = DIRECTION.NORTHWEST;
                        }
                        else if (position.y < target.position.y)
                        {
                            toward = DIRECTION.SOUTHWEST;
                        }
                    }
                    else if (position.x < target.position.x)
                    {
                        if (position.y > target.position.y)
                        {
                            toward = DIRECTION.NORTHEAST;
                        }
                        else if (position.y < target.position.y)
                        {
                            toward = DIRECTION.SOUTHEAST;
                        }
                    }
                    if ((mapArray[position.x, position.y].directAttackBit & (byte)toward) != 0)
                    {
                        return 1;
                    }
                    return 2;
                }
            }
            return Math.Max(sabsX, absY);
        }

        // プレイヤーが攻撃できる位置にいる場合、その方角を求める
        public DIRECTION IsAttackPlayerDirection()
        {
            return IsAttackTargetDirection(PlayerData);
        }

        public DIRECTION IsAttackTargetDirection(CharacterData target)
        {
            MapManager map = MapManager.Instance;
            // A NONE result from CalcAdjoinDirection ends the check with NONE.
            DIRECTION toward = DirectionHelper.CalcAdjoinDirection(position, target.position);
            if (toward == DIRECTION.NONE)
                return DIRECTION.NONE;

            // The map's attack bits for this enemy must include the adjoining direction, and the
            // NotDIRECTION driver parameter turns the whole check off.
            byte attackBit = map.GetMapAttackBit(this);
            if ((attackBit & (byte)toward) != 0 && !IsDriverParam("NotDIRECTION"))
            {
                // The value returned is the heading from CalcHeadToward, not the bit tested above.
                return DirectionHelper.CalcHeadToward(position, target.position);
            }

            return DIRECTION.NONE;
        }

        // ターゲットが同じ部屋の中にいる場合 true
        public bool IsSameRoomTarget(CharacterData target)
        {
            // inRoomNo 0 counts as outside any room, so this enemy and a target that are both at 0
            // never count as sharing a room.
            if (inRoomNo == 0)
                return false;
            
            if (target.inRoomNo == inRoomNo)
                return true;

            return false;
        }

        // ライン上にターゲットがいる場合、遠距離攻撃を判定する
        public DIRECTION IsLineOfFireTarget(CharacterData target, int range = 5, bool straight = true, bool diagonally = true, bool through = false)
        {
            MapManager map = MapManager.Instance;
            int nowX, nowY, rangeCount;
            int startIdx = 0;
            int lastIdx = 8;

            // straight false starts at index 4 and diagonally false stops before index 4, so
            // indices 0–3 are the straight directions and 4–7 the diagonal ones. Turning both off
            // tests nothing and yields NONE.
            if (!straight)
            {
                startIdx = 4;
            }
            if (!diagonally)
            {
                lastIdx = 4;
            }
            for (int i = startIdx; i < lastIdx; i++)
            {
                rangeCount = range;
                nowX = position.x;
                nowY = position.y;
                // Each direction walks at most range cells, and the do-while runs once even for a
                // range of 0 or below. With range 5, cells 1 to 5 out are checked.
                do
                {
                    // The floor test applies to the cell being left, starting with the enemy's own
                    // cell. A shot therefore only leaves from, or passes across, cells whose
                    // floorBit is 1 or 2.
                    if (map.mapArray[nowX, nowY].floorBit != 1 &&
                        map.mapArray[nowX, nowY].floorBit != 2)
                    {
                        break;
                    }
                    nowX += DirectionHelper.vec8[i, 0];
                    nowY += DirectionHelper.vec8[i, 1];
                    if (!POINTHelper.InMapPoint(nowX, nowY))
                    {
                        break;
                    }
                    // The target is matched before the occupant check, so an enemy number on the
                    // target's own cell does not block the hit.
                    if (target.position.Equals(nowX, nowY))
                    {
                        return DirectionHelper.dir8[i];
                    }
                    // Without through, the first cell holding any enemy number stops that
                    // direction.
                    if (!through)
                    {
                        if (map.mapArray[nowX, nowY].enemyNo != 0)
                        {
                            break;
                        }
                    }
                    rangeCount--;
                } while (rangeCount > 0);
            }

            return DIRECTION.NONE;
        }

        // 範囲四角にプレイヤーが入った時。
        public bool InRectTarget(CharacterData target, int range)
        {
            POINT lt, rb;
            // The bounds come from CalcLeftTopRightBottom around this enemy, and the test is
            // inclusive on all four edges, so a target exactly on the border counts as inside.
            POINTHelper.CalcLeftTopRightBottom(position, range, out lt, out rb);
            if (lt.x <= target.position.x && target.position.x <= rb.x &&
                lt.y <= target.position.y && target.position.y <= rb.y)
            {
                return true;
            }
            return false;
        }

        // カーソルを表示するかどうか。
        public bool IsShowCursor()
        {
            // The NotCURSOR driver parameter hides the cursor for this enemy.
            if (IsDriverParam("NotCURSOR"))
            {
                return false;
            }
            return true;
        }

        public bool IsShowHPGauge()
        {
            // Any SPLIT entry, checked with IsContainsDriverParam, hides the HP gauge.
            if (IsContainsDriverParam("SPLIT"))
            {
                return false;
            }
            return true;
        }

        // スクリプトから呼び出し用のスキル生成処理（副攻撃）
        public void UseSkillFromLua(string skillJson)
        {
            // No assist position or enchant type is passed, so a skill from a script fires from
            // this enemy's own cell and goes through the skill-ready and SILENCE2 handling.
            UseSkill(skillJson);
        }

        // スキル生成処理
        public void UseSkill(string skillJson, POINT assist_pos = null, EnchantType enchantType = EnchantType.NONE)
        {
            // The JSON becomes a Special that can hit both target types. When
            // decision.isSpecialBootSkill is set, the PVP fang and the SPECIAL_BOOT attack type go
            // with it; otherwise null and NORMAL are used.
            JObject allData = JsonConvert.DeserializeObject<JObject>(skillJson);
            MonsterFang monsterFang = decision.isSpecialBootSkill ? pvpData.fang : null;
            AttackType attackType = decision.isSpecialBootSkill ? AttackType.SPECIAL_BOOT : AttackType.NORMAL;
            Special oneSpecial = SpecialUtil.CreateSpecialFromSkillJson(allData, MapManager.Instance, SpecialScope.TargetType.BOTH, monsterFang, attackType);
            // The enemy number is stored on both the Special and its Scope.
            oneSpecial.UsedEnemyNo = enemyNo;
            // 敵キャラの場合各種処理固有パラメータ入り値代入
            oneSpecial.Scope.UsedEnemyNo = enemyNo;

            // Targets are found from this enemy's own position and direction, also when the skill
            // later executes at assist_pos.
            List<POINT> targets = oneSpecial.Scope.FindTargets(position, direction, 255);

            oneSpecial.fromCharacter = this;
            // The sprite is turned only when a GameManager exists and holds an object for this
            // enemy.
            if (GameManager.HasInstance && GameManager.Instance.enemyObjectArray[enemyNo] != null)
            {
                GameManager.Instance.enemyObjectArray[enemyNo].GetComponent<global::EnemyManager>().SetDirection(direction, false);
            }
            // Path flashing needs DF-1973, plus FloorFlash.PvpSkill outside "03_Game" or
            // FloorFlash.EnemySkill inside it.
            if (Configure.GetBool("DF-1973", false))
            {
                if (DfangUtil.GetSceneName() != "03_Game")
                {
                    if (Configure.GetBool("FloorFlash.PvpSkill", false))
                    {
                        oneSpecial.ShowPath();
                    }
                }
                else if (Configure.GetBool("FloorFlash.EnemySkill", false))
                {
                    oneSpecial.ShowPath();
                }
            }

            // An assisted skill executes from assist_pos and leaves the skill-ready state and the
            // SILENCE2 counter untouched.
            if (assist_pos != null)
            {
                // 今計算しているスキルをここに纏めています
                oneSpecial.Execute(assist_pos, targets, direction);
            }
            else
            {
                // A normal use consumes a pending skill-ready state before executing.
                if (IsSkillReady)
                {
                    ClearSkillReady();
                }

                // Under SILENCE2, a use through any enchant type other than SKILL_ON_COUNTER_2 or
                // USE_ENCHANT_2 sets silence2RateCount to -1 and refreshes the status icon.
                if (IsDriverParam("SILENCE2") &&
                    enchantType != EnchantType.SKILL_ON_COUNTER_2 &&
                    enchantType != EnchantType.USE_ENCHANT_2)
                {
                    silence2RateCount = -1;
                    GameManager.Instance.UpdateEnemyStatusIcon(enemyNo);
                }

                // 今計算しているスキルをここに纏めています
                oneSpecial.Execute(position, targets, direction);
            }
        }

        #region スキルリスト

        private void ShowEffect(string effectName)
        {
            // Shows the named effect at this enemy's cell with no text.
            SpecialUtil.ShowEffect(position, effectName, null);
        }


        // スキル爆裂玉
        // 周囲２マスに１００ダメージ
        public bool SkillBombExplosion()
        {
            // Only the "03_Game" scene runs the explosion; elsewhere false is returned with no
            // effect.
            if (DfangUtil.GetSceneName() != "03_Game")
                return false;
            
            EnemyManager enemyManager = EnemyManager.Instance;
            ExcelDataManager excelDataManager = ExcelDataManager.Instance;
            MapManager map = MapManager.Instance;

            // 音
            Helper.AddSE(excelEnemyData.SkillAttackSoundName);

            // プレイヤーのお知らせ
            DATA command = new DATA(ACTION.NONE, "E41", StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\"}", string.Empty);
            // The E41 announcement carries the enemy number in eventNo and this enemy's cell as
            // its origin.
            command.eventNo = enemyNo;
            command.fromPosition = new POINT(position);
            Helper.Add(command);

            // The bomber is marked dead and its death events run before any damage is dealt.
            enemyManager.Dead(enemyNo);
            map.ExecuteEventCommandForEnemyDead(position.x, position.y, excelId);

            // The player is only hit inside the square of radius 2; invincibility shows P170
            // instead of damage.
            if (InRectTarget(PlayerData, 2))
            {
                if (PlayerData.IsInvincible)
                {
                    Helper.Add("P170", "{\"0\":\"" + PlayerData.Name + "\"}");

                    // [プレイヤー名] には効かないようだ
                }
                else
                {
                    // A fang check result of 1 shows P76 and 0 deals 50 damage to the player; any
                    // other result does nothing.
                    int fangProtectCheck = PlayerManager.Instance.FangProtectCheck("EXPLOSION");
                    if (fangProtectCheck == 1)
                    {
                        Helper.Add("P76");
                    }
                    else if (fangProtectCheck == 0)
                    {
                        // 50 DAMAGE
                        int damage = 50;
                        PlayerManager.Instance.addDamage(DAMAGESOURCE.ENEMY_SKILL, mimeticExcelId, damage, true);
                    }
                }
            }

            int no;
            POINT lt, rb;
            // The same radius-2 square is then swept cell by cell for enemies and items.
            POINTHelper.CalcLeftTopRightBottom(position, 2, out lt, out rb);
            for (int y = lt.y; y <= rb.y; ++y)
            {
                for (int x = lt.x; x <= rb.x; ++x)
                {
                    // その場所に敵がいたら（マップ表示時に勘違いして表示が残っている場合に気にしないといけない）
                    no = map.mapArray[x, y].enemyNo;
                    // Enemies already dead are skipped, so numbers left on the grid for dead
                    // enemies are not hit again. Each other enemy takes 100 explosion damage.
                    if (no != 0 && !enemyManager.enemyClasses[no].IsDead)
                    {
                        // 他の敵を巻き込む
                        if (enemyManager.enemyClasses[no].AddDamaged(TYPE.EXPLOSION, new DamageInfo(100, 1, TYPE.NONE, true)))
                        {
                            // AfterDamaged runs only when AddDamaged reports true.
                            enemyManager.enemyClasses[no].AfterDamaged(false);
                        }

                        // An enemy killed by the blast is credited to the player as a kill.
                        if (enemyManager.enemyClasses[no].IsDead)
                        {
                            if (DfangUtil.GetSceneName() == "03_Game")
                            {
                                PlayerManager.Instance.KilledEnemy(no);
                            }
                            else
                            {
                                PVPPlayerManager.Instance.KilledEnemy(no);
                            }
                        }
                    }

                    // アイテム吹飛ばす
                    if (map.mapArray[x, y].itemNo != 0)
                    {
                        // no is reused for the item number in this block.
                        no = map.mapArray[x, y].itemNo;
                        MAP.ITEM.DATA tempItem = map.itemDict[no];
                        Master.Item excelItemData = excelDataManager.GetItemData(tempItem.excelId);
                        // Exclusive items stay. Any other item is removed from itemDict and from
                        // the map cell, and an A12 notification naming its excelId is queued at
                        // that cell.
                        if (!(excelItemData.IsExclusive))
                        {
                            map.itemDict.Remove(no);
                            map.clearItem(x, y);
                            command = new DATA(ACTION.NOTIFICATION, "A12");
                            command.targetNo = tempItem.excelId;
                            command.fromPosition = new POINT(x, y);
                            Helper.Add(command);
                        }
                    }
                }
            }

            return true;
        }

        // スキル睡眠爆弾
        // 周囲２マスを眠り状態にする
        public bool SkillSleepBombExplosion()
        {
            // Only the "03_Game" scene runs the sleep bomb; elsewhere false is returned with no
            // effect.
            if (DfangUtil.GetSceneName() != "03_Game")
                return false;

            EnemyManager enemyManager = EnemyManager.Instance;
            MapManager map = MapManager.Instance;

            // 音
            Helper.AddSE(excelEnemyData.SkillAttackSoundName);

            // Death events for this cell run even though the enemy is not marked dead in this
            // method.
            map.ExecuteEventCommandForEnemyDead(position.x, position.y, excelId);
            POINT lt, rb;
            POINTHelper.CalcLeftTopRightBottom(position, 2, out lt, out rb);
            for (int y = lt.y; y <= rb.y; ++y)
            {
                for (int x = lt.x; x <= rb.x; ++x)
                {
                    // 自分と同じ位置は対象外
                    if (position.Equals(x, y))
                    {
                        continue;
                    }

                    // A player in the square gets P170 when invincible. Otherwise a fang check
                    // result of 1 shows P76 and 0 applies "SLEEP,3" through
                    // EnemySkillAttackCommand.
                    if (PlayerData.position.Equals(x, y))
                    {
                        if (PlayerData.IsInvincible)
                        {
                            Helper.Add("P170", "{\"0\":\"" + PlayerData.Name + "\"}");
                            // [プレイヤー名] には効かないようだ
                        }
                        else
                        {
                            if (DfangUtil.GetSceneName() == "03_Game")
                            {
                                int result = PlayerManager.Instance.FangProtectCheck("SLEEP");
                                if (result == 1)
                                {
                                    Helper.Add("P76");
                                }
                                else if (result == 0)
                                {
                                    PlayerManager.Instance.EnemySkillAttackCommand(this, "SLEEP,3");
                                }
                            }
                        }
                    }

                    // その場所に敵がいたら
                    int no = map.mapArray[x, y].enemyNo;
                    // Other enemies in the square, excluding this one, get AddExplosionDamage with
                    // SLEEP and 6.
                    if (no != 0 && no != enemyNo)
                    {
                        // 他の敵にも状態を与える
                        enemyManager.enemyClasses[no].AddExplosionDamage(TYPE.SLEEP, 6);
                    }
                }
            }

            return true;
        }

        // スキル龍の加護
        public bool SkillDragonBless()
        {
            ExcelDataManager excelDataManager = ExcelDataManager.Instance;

            // A dead player ends the skill with false in any scene.
            if (PlayerData.IsDead)
            {
                return false;
            }

            // With NotDIRECTION the current facing is kept; otherwise the enemy turns toward the
            // player.
            if (!IsDriverParam("NotDIRECTION"))
            {
                direction = DirectionHelper.CalcHeadToward(position, PlayerData.position);
            }

            // ダッシュを止める
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                // Stopping the player's dash and queuing S03 happen only in "03_Game".
                PlayerManager.Instance.StopDashMode();
                Helper.Add(ACTION.SYSTEM, "S03");
            }

            // A local excelEnemyData fetched by excelId hides the field of the same name within
            // this method.
            Master.Enemy excelEnemyData = excelDataManager.GetEnemyData(excelId);
            Dictionary<string, string> commandMaster = StringToDictionary.Parse(excelEnemyData.SkillAttackCommand, ",");
            // SkillAttackCommand is split on commas into keys. A missing DRAGONBLESS key or a
            // non-numeric value throws here.
            int faithRatio = int.Parse(commandMaster["DRAGONBLESS"]);
            // The ratio is scaled by a random percentage and floored: with a ratio of 200 and a
            // roll of 95, 200 × 95 / 100 gives 190.
            int randomRatio = RogueDataManager.Random.RangeInt(90, 111);
            // ＋−１０％の計算
            faithRatio = Mathf.FloorToInt((float)faithRatio * randomRatio / 100.0f);
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                // Only "03_Game" applies the blessing; elsewhere true is still returned with no
                // effect.
                PlayerManager.Instance.EnemySkillAttackDragonBless(excelId, faithRatio, excelEnemyData.Attribute);
            }
            return true;
        }

        // スキル矢撃ち
        public bool SkillShotArrow()
        {
            ExcelDataManager excelDataManager = ExcelDataManager.Instance;

            if (PlayerData.IsDead)
            {
                return false;
            }

            if (!IsDriverParam("NotDIRECTION"))
            {
                direction = DirectionHelper.CalcHeadToward(position, PlayerData.position);
            }

            // ダッシュを止める
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                PlayerManager.Instance.StopDashMode();
                Helper.Add(ACTION.SYSTEM, "S03");
            }

            // The sound and the E07 message from this enemy to the player are queued before any
            // damage is worked out.
            Master.Enemy excelEnemyData = excelDataManager.GetEnemyData(excelId);
            Helper.AddSE(excelEnemyData.SkillAttackSoundName);
            DATA command = new DATA("E07", StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\"}");
            command.targetNo = enemyNo;
            command.FromToDirection(position, PlayerData.position, direction);
            Helper.Add(command);

            Dictionary<string, string> commandMaster = StringToDictionary.Parse(excelEnemyData.SkillAttackCommand, ",");
            // Without a SHOTARROW entry the arrow is announced but no damage is computed, and true
            // is still returned.
            if (commandMaster.ContainsKey("SHOTARROW"))
            {
                int ratio = int.Parse(commandMaster["SHOTARROW"]);
                DamageInfo damageInfo;
                if (DfangUtil.GetSceneName() == "03_Game")
                {
                    // "03_Game" uses the enemy-to-player formula; other scenes use the general
                    // CalcDamage against PlayerData.
                    damageInfo = CalculationBattle.CalcDamageEnemyToPlayer(this);
                }
                else
                {
                    damageInfo = CalculationBattle.CalcDamage(this, PlayerData);
                }
                // The entry is a percentage applied to Amplifier: 150 multiplies it by 1.5, and 50
                // halves it.
                damageInfo.Amplifier *= ratio / 100.0f;

                if (DfangUtil.GetSceneName() == "03_Game")
                {
                    // Only "03_Game" delivers the damage number to the player.
                    PlayerManager.Instance.EnemySkillAttackShotArrow(excelId, damageInfo.Num, excelEnemyData.Attribute);
                }
            }

            return true;
        }

        // スキル盗む
        // ゴールドを盗む
        public bool SkillStealGold(int gold)
        {
            // Only the "03_Game" scene runs the steal; elsewhere false is returned with no effect.
            if (DfangUtil.GetSceneName() != "03_Game")
                return false;

            PlayerClass player = PlayerManager.Instance.playerClass;

            if (player.IsDead)
            {
                return false;
            }

            // A positive burst-reflect value calls UpdateConfuse with that value on this enemy,
            // and the skill still returns true.
            int burstRedundancy = PlayerManager.Instance.GetFangProtectBurstRefrect("STEALGOLD");
            if (burstRedundancy > 0)
            {
                UpdateConfuse(burstRedundancy);
                return true;
            }
            else
            {
                // On the fang check, 1 shows P76 and 2 stays silent, and both end the skill as
                // used. Any other result lets the steal go ahead.
                int result = PlayerManager.Instance.FangProtectCheck("STEALGOLD");
                if (result == 1)
                {
                    Helper.Add("P76");
                    return true;
                }
                else if (result == 2)
                {
                    return true;
                }
            }

            // Unless NotDIRECTION is set, facing comes from decision.directionAttackSkill and is
            // also saved into saveNewDirection.
            if (!IsDriverParam("NotDIRECTION"))
            {
                direction = decision.directionAttackSkill;
                saveNewDirection = direction;
            }

            // Only the first enemy to damage the player is recorded; a non-zero
            // playerDamagedEnemyNo is kept.
            if (player.playerDamagedEnemyNo == 0)
            {
                player.playerDamagedEnemyNo = enemyNo;
            }

            PlayerManager.Instance.StopDashMode();
            Helper.Add(ACTION.SYSTEM, "S03");

            // The queued command only plays this enemy's attack sound, tagged with its number.
            DATA command = new DATA();
            command.SE(excelEnemyData.AttackSoundName);
            command.targetNo = enemyNo;
            Helper.Add(command);

            // The gold amount goes into the command string, so 50 gives "STEALGOLD,50".
            PlayerManager.Instance.EnemySkillAttackCommand(this, string.Format("STEALGOLD,{0}", gold));

            return true;
        }
        #endregion
    }
}
