/*
 * Chooses where an enemy heads and how it takes one step per turn, and implements its
 * item-stealing skill. The SetTargetTo… methods each write a destination into targetPosition and
 * return whether they found one; some also fill routePath. MoveToTarget turns targetPosition into
 * one step in saveNewPosition and a facing in saveNewDirection, and reuses routePath while that
 * route still starts at the enemy's cell. Several choices fall back to others, such as
 * SetTargetToLeavePlayer to FindTargetToNoHitTurn3 and then SetTargetToRandom5. moveStopCounter is
 * shared by the movers to count blocked turns before the enemy gives up and turns around. Each
 * GeneratePath, GeneratePathForFeel and tempPlayerDistance lookup goes to EnemyManager.Instance in
 * the "03_Game" scene and to PVPEngine.enemyManager otherwise.
 */
using DG.Tweening;
using Excel;
using Ionic.Zlib;
using Master;
using ProtocolBuffers;
using RogueLib.Algorithm.AStar;
using RogueLib.MAP;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace RogueLib
{
    public partial class EnemyClass : ENEMY.DATA
    {
        /// <summary>
        /// Returns false only when the scene is not "03_Game" or the player is dead. Every other
        /// outcome returns true so the skill counts as used, including a steal that was blocked or
        /// came back empty-handed. itemCode names a preferred item; the empty default asks for a
        /// random stealable item.
        /// </summary>
        public bool SkillStealItem(string itemCode = "")
        {
            if (DfangUtil.GetSceneName() != "03_Game") return false;

            PlayerClass player_class = PlayerManager.Instance.playerClass;
            MapManager map_manager = MapManager.Instance;

            if (player_class.IsDead) return false;

            // かくはん(あばらば)
            int fang_protect_burst = PlayerManager.Instance.GetFangProtectBurstRefrect("STEALITEM");
            // A positive value from the burst check turns the skill back on the enemy:
            // UpdateConfuse is called with that value and nothing is stolen. This check runs
            // before the protect check, so a burst takes priority.
            if (fang_protect_burst > 0)
            {
                UpdateConfuse(fang_protect_burst);
                return true;
            }
            int fang_protect = PlayerManager.Instance.FangProtectCheck("STEALITEM", true, true, false);
            // Result 1 blocks the steal and queues a message; result 2 blocks it without one.
            if (fang_protect == 1)
            {
                COMMAND.Helper.Add("P76");   // まもった
                return true;
            }
            else if (fang_protect == 2)
            {
                return true;
            }

            if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
            {
                direction = decision.directionAttackSkill;
                saveNewDirection = direction;
            }

            // Dash is stopped for every steal that gets this far, even when nothing ends up taken.
            PlayerManager.Instance.StopDashMode();

            // 口を開ける
            COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S03");

            // 攻撃のSE
            COMMAND.DATA add = new COMMAND.DATA();
            // The attack sound command carries enemyNo as its target, binding it to this enemy.
            add.SE(excelEnemyData.AttackSoundName);
            add.targetNo = enemyNo;
            COMMAND.Helper.Add(add);

            // The named item is looked up first, and 0 means it was not found. In that case a
            // random stealable item is chosen instead, and that can also come back 0 when there is
            // nothing to take.
            int item_no = 0;
            if (itemCode != string.Empty)
            {
                item_no = PlayerManager.Instance.GetStealItemNo(itemCode);
            }
            if (item_no == 0)
            {
                item_no = PlayerManager.Instance.GetRandomStealItemNo();
            }
            // The steal goes ahead only if the enemy holds nothing yet and a teleport destination
            // exists. A zero POINT from FindTeleportPoint means there is no destination, so the
            // item stays with the player.
            if (haveItemNo == 0 && item_no != 0)
            {
                POINT telpoint = FindTeleportPoint(true, false);
                if (telpoint.IsZero == false)
                {
                    // ChangeBagToEnemyItem returns the item number the enemy now holds, or 0 when
                    // the transfer did not happen. Only a nonzero result records the item, queues
                    // the messages and moves the enemy.
                    int have_item_no = PlayerManager.Instance.ChangeBagToEnemyItem(item_no);
                    if (have_item_no != 0)
                    {
                        haveItemNo = have_item_no;
                        // The message argument is a JSON object string: key "0" holds the enemy
                        // name and key "1" the item name. The name lookup needs have_item_no to be
                        // a key of itemDict.
                        add = new COMMAND.DATA(
                            "E42",
                            StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\",\"1\":\"" + ExcelDataManager.Instance.GetItemName(map_manager.itemDict[have_item_no].excelId) + "\"}");
                        add.targetNo = enemyNo;
                        // Both ends are the enemy's own cell, and the facing is reversed.
                        add.FromToDirection(position, position, DirectionHelper.InvertDirection(direction));
                        COMMAND.Helper.Add(add);
                        COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S12");

                        // AfterTeleport receives telpoint and DropHaveItem follows it; both run
                        // after haveItemNo already holds the stolen item.
                        AfterTeleport(telpoint);
                        DropHaveItem();
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Produces one step toward targetPosition and returns true only when a real step was
        /// chosen. A cached routePath is reused while its first node is the current cell and its
        /// last node is the current target; otherwise a fresh path is generated. Example: routePath
        /// [(5,5),(6,5),(7,6)] with position (5,5) and target (7,6) steps to (6,5) and drops (5,5).
        /// The next call, once position is (6,5), steps to (7,6) from the same list.
        /// </summary>
        private bool MoveToTarget()
        {
            MapManager map = MapManager.Instance;
            // playerpoint is used only to keep the next step of a fresh path off the player's
            // cell.
            POINT playerpoint = PlayerData.position;

            if (routePath != null && 1 < routePath.Count)
            {
                int stock_path_count = routePath.Count - 1;
                if (position.Equals(routePath[0].X, routePath[0].Y))
                {
                    // A cached step is only tested with IsMovableEnemy. A fresh path, by contrast,
                    // also rejects a next node held by another enemy or by the player.
                    if (targetPosition.Equals(routePath[stock_path_count].X, routePath[stock_path_count].Y))
                    {
                        // call move address
                        if (map.IsMovableEnemy(walkflyType, routePath[1].X, routePath[1].Y))
                        {
                            saveNewPosition.Set(routePath[1].X, routePath[1].Y);
                            if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
                            {
                                saveNewDirection = DirectionHelper.CalcHeadToward(position, saveNewPosition);
                            }
                            // Dropping the head keeps routePath[0] equal to the cell being moved
                            // to, which the cache test on the next call relies on.
                            routePath.RemoveAt(0);
                            return true;
                        }
                        // 移動ブロック
                        else
                        {
                            // The route is blocked, so the counter rises. Once it passes 3, the
                            // enemy gives up: its target and step become its own cell and it turns
                            // around. In ACTIVEMOVE mode it never gives up here and keeps marking
                            // time on the spot instead.
                            ++moveStopCounter;
                            if (moveStopCounter > 3 && actionMode != ENEMY.ACTION_MODE.ACTIVEMOVE)
                            {
                                targetPosition.Set(position);
                                saveNewPosition.Set(position);
                                if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
                                {
                                    saveNewDirection = DirectionHelper.InvertDirection(direction);
                                }
                            }
                            // 移動できるまで停滞
                            else
                            {
                                saveNewPosition.Set(position);	// 足踏み
                                if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
                                {
                                    saveNewDirection = direction;
                                }
                            }
                            return false;
                        }
                    }
                }
            }

            // The path is rebuilt whenever the cache did not apply, for example after the target
            // changed or the enemy left the route. The result replaces routePath even when it is
            // null.
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                routePath = EnemyManager.Instance.GeneratePath(walkflyType, position, targetPosition); // プレイヤー視認中に経路を組み直さないこと！
            }
            else
            {
                routePath = PVPEngine.enemyManager.GeneratePath(walkflyType, position, targetPosition); // プレイヤー視認中に経路を組み直さないこと！
            }
            // There is no usable next step: no path, a path of only the current cell, or a next
            // cell holding an enemy or the player. Here the give-up after the counter passes 3
            // applies in every action mode.
            if (routePath == null || routePath.Count < 2 ||
                (map.mapArray[routePath[1].X, routePath[1].Y].enemyNo != 0 || playerpoint.Equals(routePath[1].X, routePath[1].Y))
                )
            {
                ++moveStopCounter;
                if (moveStopCounter > 3)
                {
                    targetPosition.Set(position);
                    saveNewPosition.Set(position);
                    if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
                    {
                        saveNewDirection = DirectionHelper.InvertDirection(direction);
                    }
                    return false;
                }
                else
                {
                    if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
                    {
                        saveNewDirection = direction;
                    }
                }
                return false;
            }
            // A fresh path whose next cell is not movable is handled like a block. The counter
            // rises and, past 3, the target collapses to the current cell with a turnaround; the
            // route is not trimmed.
            if (map.IsMovableEnemy(walkflyType, routePath[1].X, routePath[1].Y))
            {
                saveNewPosition.Set(routePath[1].X, routePath[1].Y);
                if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
                {
                    saveNewDirection = DirectionHelper.CalcHeadToward(position, saveNewPosition);
                }
                routePath.RemoveAt(0);
            }
            else
            {
                ++moveStopCounter;
                if (moveStopCounter > 3)
                {
                    targetPosition.Set(position);
                    saveNewPosition.Set(position);
                    if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
                    {
                        saveNewDirection = DirectionHelper.InvertDirection(direction);
                    }
                }
                else
                {
                    if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
                    {
                        saveNewDirection = direction;
                    }
                }
                return false;
            }

            return true;
        }
        /// <summary>
        /// Takes a greedy step toward the player without pathfinding. Each of the 8 neighbours
        /// allowed by the current cell's walkMoveBit is scored by squared distance to the player,
        /// and only movable ones count. A strictly smaller score restarts the candidate list and an
        /// equal score joins it. The best starts at the enemy's own score, so a neighbour as far
        /// away as the current cell is a candidate until a closer one appears. Example: enemy
        /// (5,5), player (8,5): own score 9, (6,5) scores 4 and (6,4) scores 5, so (6,5) is the
        /// only candidate.
        /// </summary>
        private bool MoveToTargetForPlayerDistance()
        {
            int player_vec_x = PlayerData.position.x;
            int player_vec_y = PlayerData.position.y;
            float distance_x = position.x - player_vec_x;
            float distance_y = position.y - player_vec_y;
            float save_distance = distance_x * distance_x + distance_y * distance_y; //ベクトルの長さは 平方根を使わない
            List<POINT> move_points = new List<POINT>();
            for (int i = 0; i < 8; ++i)
            {
                if ((MapManager.Instance.mapArray[position.x, position.y].walkMoveBit & (byte)DirectionHelper.dir8[i]) != 0)
                {
                    int next_x = position.x + DirectionHelper.vec8[i, 0];
                    int next_y = position.y + DirectionHelper.vec8[i, 1];

                    distance_x = next_x - player_vec_x;
                    distance_y = next_y - player_vec_y;
                    float next_distance = distance_x * distance_x + distance_y * distance_y;
                    if (next_distance < save_distance)
                    {
                        if (MapManager.Instance.IsMovableEnemy(walkflyType, next_x, next_y))
                        {
                            move_points.Clear();
                            move_points.Add(new POINT(next_x, next_y));
                            save_distance = next_distance;
                        }
                    }
                    else if (next_distance == save_distance)
                    {
                        if (MapManager.Instance.IsMovableEnemy(walkflyType, next_x, next_y))
                        {
                            move_points.Add(new POINT(next_x, next_y));
                        }
                    }
                }
            }

            // 候補の中からランダムに一つ決める
            if (0 < move_points.Count)
            {
                saveNewPosition.Set(RogueDataManager.Random.Lots(ref move_points));
                if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
                {
                    saveNewDirection = DirectionHelper.CalcHeadToward((position), (saveNewPosition));
                }
                return true;
            }

            // With no candidate, no step is set; only the facing turns toward the player, and
            // false is returned.
            if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
            {
                saveNewDirection = DirectionHelper.CalcHeadToward((position), (PlayerData.position));
            }
            return false;
        }

        /// <summary>
        /// プレイヤーの位置をターゲットにセット
        /// </summary>
        /// <returns>ターゲットをセットできた場合はtrue</returns>
        private bool SetTargetToPlayer()
        {
            // An enemy bound by NotEXIT and standing in room inRoomNo does not chase a player in a
            // different room. It targets a random cell of its own room instead, and that method's
            // result is returned.
            if (IsDriverParam("NotEXIT") && inRoomNo != 0)
            {
                if (PlayerManager.Instance.playerClass.inRoomNo != inRoomNo)
                {
                    return SetTargetToInRoom();
                }
            }
            // Otherwise the target is the player's current cell, and this path always succeeds.
            targetPosition.Set(PlayerData.position);
            return true;
        }
        /// <summary>
        /// ドアに目的地にセット
        /// </summary>
        /// <returns>ドアが見付からないならfalse</returns>
        private bool SetTargetToDoor()
        {
            MapManager mapmgr = MapManager.Instance;
            MAP.FLOOR[,] temp_floor_array = mapmgr.mapArray;
            Dictionary<int, MAP.ROOM.DATA> temp_room_dictionary = mapmgr.roomDict;
            // A room number is required, and a NotEXIT enemy standing on a room cell never heads
            // for a door.
            if (inRoomNo == 0)
            {
                return false;
            }

            if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0
                && IsDriverParam("NotEXIT"))
            {
                return false;
            }

            // maskPattern keys pack a cell as y*128 + x, decoded below; for example, key 1290
            // gives y = 10 and x = 10. The key count only bounds the list capacity.
            List<int> roomkey = new List<int>(temp_room_dictionary[inRoomNo].maskPattern.Keys);	// 部屋
            List<POINTINT> doorpoints = new List<POINTINT>(roomkey.Count);													// ドア
            int xx;
            int yy;
            for (int i = 0; i < roomkey.Count; ++i)
            {
                yy = roomkey[i] / 128;
                xx = roomkey[i] % 128;
                if (temp_floor_array[xx, yy].isDoorBit != 0)
                {
                    if (position.Equals(xx, yy) == false)
                    {
                        // The enemy's own cell is skipped even when it is a door. Each door
                        // carries its squared distance, truncated to int, as its sort value.
                        doorpoints.Add(new POINTINT(xx, yy, (int)(Mathf.Pow((position.x - xx), 2.0f) + Mathf.Pow((position.y - yy), 2.0f))));
                    }
                }
            }
            // With no other door, the enemy looks one cell ahead in its facing. If that cell
            // belongs to a room, a random cell of that room becomes the target, and no path is
            // built.
            if (doorpoints.Count == 0)
            {
                POINT ahead_point = DirectionHelper.CalcAddDirection(position.x, position.y, direction);
                if (temp_floor_array[ahead_point.x, ahead_point.y].roomNo != 0)
                {
                    ahead_point.Set(mapmgr.randPositionInRoomNo(ahead_point.x, ahead_point.y));
                    targetPosition.Set(ahead_point);
                    return true;
                }
                return false;
            }

            // The comparison b - a sorts by descending value, so the farthest door is tried first:
            // doors at squared distances 4 and 25 are tried in the order 25, then 4.
            doorpoints.Sort((POINTINT a, POINTINT b) => { return (b.Value) - (a.Value); });

            // The first door that GeneratePathForFeel reaches with at least two nodes wins. Its
            // path stays in routePath, which MoveToTarget reuses while its ends match position and
            // target. routePath is overwritten on every try, so after a total failure it holds the
            // last attempt's result.
            for (int i = 0; i < doorpoints.Count; ++i)
            {
                POINT start_point = new POINT(doorpoints[i].Point);
                if (DfangUtil.GetSceneName() == "03_Game")
                {
                    routePath = EnemyManager.Instance.GeneratePathForFeel(walkflyType, position, start_point); // プレイヤー視認中に経路を組み直さないこと！
                }
                else
                {
                    routePath = PVPEngine.enemyManager.GeneratePathForFeel(walkflyType, position, start_point); // プレイヤー視認中に経路を組み直さないこと！
                }
                if (routePath != null && 1 < routePath.Count)
                {
                    targetPosition.Set(start_point);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 部屋内をターゲットにセット
        /// </summary>
        /// <returns>部屋内が見付からないならfalse</returns>
        private bool SetTargetToInRoom()
        {
            MAP.FLOOR[,] temp_floor_array = MapManager.Instance.mapArray;
            Dictionary<int, MAP.ROOM.DATA> temp_room_dictionary = MapManager.Instance.roomDict;
            if (inRoomNo == 0)
            {
                return false;
            }

            // not_exit depends on the enemy's current cell being a room cell, while the candidate
            // cells come from room inRoomNo.
            bool not_exit = false;
            if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0
                && IsDriverParam("NotEXIT"))
            {
                not_exit = true;
            }

            List<int> roomkey = new List<int>(temp_room_dictionary[inRoomNo].maskPattern.Keys);	// 部屋
            List<POINT> roompoints = new List<POINT>(roomkey.Count);									// 部屋内
            int xx;
            int yy;
            FLOOR.TYPE floor_type;
            // Fliers accept FLOOR and WATER cells, others only FLOOR. Under NotEXIT, door cells
            // are left out.
            if (WalkFlyType == WALKFLY.FLY)
            {
                for (int i = 0; i < roomkey.Count; ++i)
                {
                    yy = roomkey[i] / 128;
                    xx = roomkey[i] % 128;
                    floor_type = (FLOOR.TYPE)temp_floor_array[xx, yy].floorBit;
                    if (floor_type == FLOOR.TYPE.FLOOR)
                    {
                        if (not_exit && temp_floor_array[xx, yy].isDoorBit != 0) continue;
                        roompoints.Add(new POINT(xx, yy));
                    }
                    else if (floor_type == FLOOR.TYPE.WATER)
                    {
                        if (not_exit && temp_floor_array[xx, yy].isDoorBit != 0) continue;
                        roompoints.Add(new POINT(xx, yy));
                    }
                }
            }
            else
            {
                for (int i = 0; i < roomkey.Count; ++i)
                {
                    yy = roomkey[i] / 128;
                    xx = roomkey[i] % 128;
                    floor_type = (FLOOR.TYPE)temp_floor_array[xx, yy].floorBit;
                    if (floor_type == FLOOR.TYPE.FLOOR)
                    {
                        if (not_exit && temp_floor_array[xx, yy].isDoorBit != 0) continue;
                        roompoints.Add(new POINT(xx, yy));
                    }
                }
            }
            // Returns false when the room has no acceptable cell. Otherwise one cell is picked at
            // random, without building a path to it.
            if (roompoints.Count == 0) return false;
            targetPosition.Set(RogueDataManager.Random.Lots(ref roompoints));
            return true;
        }
        /// <summary>
        /// Targets the far end of a way out, and only from a corridor or door cell; on a room cell
        /// that is not a door it returns false at once. FindOneWay2 from the current cell and
        /// facing yields a list of points, and its last entry becomes the target. If that list is
        /// empty, other neighbouring directions are tried in random order until one yields a
        /// non-empty list.
        /// </summary>
        public bool SetTargetToExitPathway()
        {
            if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0 && MapManager.Instance.mapArray[position.x, position.y].isDoorBit == 0)
            {
                return false;
            }

            List<POINT> list = MapManager.Instance.PathFinder.FindOneWay2(position, direction);
            if (list.Count == 0)
            {
                byte walk_bit = MapManager.Instance.GetMapMoveBit(this);
                int directioin_index = DirectionHelper.ConvDirectionToIndex(direction);
                List<DIRECTION> dir_list = new List<DIRECTION>(10);
                // Only the first five entries of the front6dir8 row for the current facing are
                // read, and each is kept only if the move bits allow it. The Remove after each
                // random draw keeps a failed direction from being drawn again, so each one is
                // tried at most once.
                for (int i = 0; i < 5; ++i)
                {
                    if ((walk_bit & (byte)DirectionHelper.front6dir8[directioin_index, i]) != 0)
                    {
                        dir_list.Add(DirectionHelper.front6dir8[directioin_index, i]);
                    }
                }
                while (0 < dir_list.Count)
                {
                    DIRECTION dir = RogueDataManager.Random.Lots(ref dir_list);
                    dir_list.Remove(dir);
                    list = MapManager.Instance.PathFinder.FindOneWay2(position, dir);
                    if (list.Count == 0)
                    {
                        continue;
                    }
                    targetPosition.Set(list[list.Count - 1]);
                    return true;
                }

                return false;
            }


            targetPosition.Set(list[list.Count - 1]);
            return true;
        }

        /// <summary>
        /// ターゲットのセット
        /// </summary>
        /// <returns>ターゲットが見付からないならfalse</returns>
        private bool SetTargetToPosition(POINT nextTargetPosition)
        {
            MAP.FLOOR[,] temp_floor_array = MapManager.Instance.mapArray;
            // The cell is accepted only when its floorBit is 1, or when the enemy flies and the
            // floorBit is 2. Any other value returns false and leaves targetPosition unchanged.
            if (temp_floor_array[nextTargetPosition.x, nextTargetPosition.y].floorBit != 1)
            {
                if (WalkFlyType != WALKFLY.FLY || temp_floor_array[nextTargetPosition.x, nextTargetPosition.y].floorBit != 2)
                {
                    return false;
                }
            }

            targetPosition.Set(nextTargetPosition);
            return true;
        }
        /// <summary>
        /// ランダムに移動
        /// </summary>
        /// <returns>移動場所がなかったらfalse</returns>
        private bool SetTargetToRandom()
        {
            MapManager mapmgr = MapManager.Instance;

            bool not_exit = false;
            if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0
                && IsDriverParam("NotEXIT"))
            {
                not_exit = true;
            }

            // GetMapMoveBit(this) gives the directions open from the current cell for this enemy.
            // Each open neighbour must also pass IsMovableEnemy and, under NotEXIT, must not be a
            // door.
            byte walk_bit = mapmgr.GetMapMoveBit(this);

            List<POINT> buff = new List<POINT>(10);
            for (int i = 0; i < 8; ++i)
            {
                if ((walk_bit & (byte)DirectionHelper.dir8[i]) != 0)
                {
                    POINT vec = new POINT(position + DirectionHelper.dir8[i]);
                    if (mapmgr.IsMovableEnemy(this, vec))
                    {
                        if (not_exit && MapManager.Instance.mapArray[vec.x, vec.y].isDoorBit != 0)
                        {
                            continue;
                        }
                        buff.Add(vec);
                    }
                }
            }

            if (buff.Count == 0)
            {
                return false;
            }

            // The target is one adjacent cell picked at random; the method returns false when
            // every neighbour is ruled out.
            targetPosition.Set(RogueDataManager.Random.Lots(ref buff));
            return true;
        }
        /// <summary>
        /// Chooses the same way SetTargetToRandom does: a random movable adjacent cell, skipping
        /// doors under NotEXIT. The facing plays no part in the choice.
        /// </summary>
        private bool SetTargetToStraight()
        {
            MapManager mapmgr = MapManager.Instance;

            bool not_exit = false;
            if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0
                && IsDriverParam("NotEXIT"))
            {
                not_exit = true;
            }

            byte walk_bit = mapmgr.GetMapMoveBit(this);

            List<POINT> buff = new List<POINT>(10);
            for (int i = 0; i < 8; ++i)
            {
                if ((walk_bit & (byte)DirectionHelper.dir8[i]) != 0)
                {
                    POINT vec = new POINT(position + DirectionHelper.dir8[i]);
                    if (mapmgr.IsMovableEnemy(this, vec))
                    {
                        if (not_exit && MapManager.Instance.mapArray[vec.x, vec.y].isDoorBit != 0)
                        {
                            continue;
                        }
                        buff.Add(vec);
                    }
                }
            }

            if (buff.Count == 0)
            {
                return false;
            }

            targetPosition.Set(RogueDataManager.Random.Lots(ref buff));
            return true;
        }
        private bool SetTargetToRandom5()
        {
            MapManager mapmgr = MapManager.Instance;
            MAP.FLOOR[,] temp_floor_array = mapmgr.mapArray;

            // First, the enemy chases: if its target is not its own cell, it does not currently
            // see the player, and the player is not invisible, it targets the player through
            // SetTargetToPlayer.
            if (!targetPosition.Equals(position) && !IsViewPlayer && !PlayerData.IsInvisible)
            {
                return SetTargetToPlayer();
            }

            bool not_exit = false;
            if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0
                && IsDriverParam("NotEXIT"))
            {
                not_exit = true;
            }

            byte walk_bit = mapmgr.GetMapMoveBit(this);
            // index selects the row of front6dir8 and front6vec8 for the current facing. The first
            // five entries of that row are the candidate directions, and each is kept only if the
            // move bits allow it.
            int index = DirectionHelper.ConvDirectionToIndex(direction);
            List<POINT> buff = new List<POINT>(10);
            for (int i = 0; i < 5; ++i)
            {
                if ((walk_bit & (byte)DirectionHelper.front6dir8[index, i]) != 0)
                {
                    POINT p = new POINT(position.x + DirectionHelper.front6vec8[index, i, 0], position.y + DirectionHelper.front6vec8[index, i, 1]);
                    // Cells holding an enemy are skipped, along with the player's cell and, under
                    // NotEXIT, doors. Unlike SetTargetToRandom, IsMovableEnemy is not consulted.
                    if (temp_floor_array[p.x, p.y].enemyNo != 0)
                    {
                        continue;
                    }
                    // プレイヤーのいるマスは選ばないように
                    if (p.Equals(PlayerData.position))
                    {
                        continue;
                    }
                    if (not_exit && temp_floor_array[p.x, p.y].isDoorBit != 0)
                    {
                        continue;
                    }
                    buff.Add(p);
                }
            }
            // When no forward cell is found, the counter rises. Once it passes 4, the enemy
            // targets its own cell, turns around and reports success; before that, it returns
            // false with the target unchanged.
            if (buff.Count == 0)
            {
                ++moveStopCounter;
                if (4 < moveStopCounter)
                {
                    targetPosition.Set(position);
                    if (IsDriverParam("NotDIRECTION") == false) // 進行方向、被攻撃時には攻撃方向に向かない
                    {
                        saveNewDirection = DirectionHelper.InvertDirection(direction);
                    }
                    return true;
                }

                return false;
            }

            targetPosition.Set(RogueDataManager.Random.Lots(ref buff));
            return true;
        }

        /// <summary>
        /// Sends an enemy that shares a room with the player to one of that room's doors, farthest
        /// first. This needs the enemy's cell to be in a room, inRoomNo to equal the player's room,
        /// and no NotEXIT restriction while on a room cell.
        /// </summary>
        private bool SetTargetToFeel()
        {
            MapManager mapmgr = MapManager.Instance;
            if (0 == mapmgr.IsInRoom(position))
            {
                return false;
            }
            if (inRoomNo != PlayerData.inRoomNo)
            {
                return false;
            }

            if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0
                && IsDriverParam("NotEXIT"))
            {
                return false;
            }

            List<int> roomkey = new List<int>(mapmgr.roomDict[inRoomNo].maskPattern.Keys);	// 部屋
            List<POINTINT> doorpoints = new List<POINTINT>(roomkey.Count);											// ドア
            int xx;
            int yy;
            for (int i = 0; i < roomkey.Count; ++i)
            {
                yy = roomkey[i] / 128;
                xx = roomkey[i] % 128;
                if (mapmgr.mapArray[xx, yy].isDoorBit != 0)
                {
                    // Unlike SetTargetToDoor, the enemy's own cell is kept when it is a door; at
                    // squared distance 0 it sorts last.
                    doorpoints.Add(new POINTINT(xx, yy, (int)(Mathf.Pow((position.x - xx), 2.0f) + Mathf.Pow((position.y - yy), 2.0f))));
                }
            }
            if (doorpoints.Count == 0)
            {
                return false;
            }

            doorpoints.Sort((POINTINT a, POINTINT b) => { return (b.Value) - (a.Value); });

            // The first door that GeneratePathForFeel reaches in at least two nodes becomes the
            // target, and its path stays in routePath. Each attempt overwrites routePath.
            for (int i = 0; i < doorpoints.Count; ++i)
            {
                POINT start_point = new POINT(doorpoints[i].Point);
                if (DfangUtil.GetSceneName() == "03_Game")
                {
                    routePath = EnemyManager.Instance.GeneratePathForFeel(walkflyType, position, start_point); // プレイヤー視認中に経路を組み直さないこと！
                }
                else
                {
                    routePath = PVPEngine.enemyManager.GeneratePathForFeel(walkflyType, position, start_point); // プレイヤー視認中に経路を組み直さないこと！
                }
                if (routePath != null && 1 < routePath.Count)
                {
                    targetPosition.Set(start_point);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Picks a cell that takes the enemy farther from the player, using the tempPlayerDistance
        /// table for its walkflyType. A table value of 0 at the enemy's own cell hands the choice
        /// to SetTargetToRandom5. Otherwise it tries, in order: leaving a door of the player's room
        /// into a corridor, the best neighbour by the table, FindTargetToNoHitTurn3, and finally
        /// SetTargetToRandom5.
        /// </summary>
        private bool SetTargetToLeavePlayer()
        {
            MapManager mapmgr = MapManager.Instance;
            MAP.FLOOR[,] temp_floor_array = mapmgr.mapArray;

            bool not_exit = false;
            if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0
                && IsDriverParam("NotEXIT"))
            {
                not_exit = true;
            }

            int xx = position.x;
            int yy = position.y;
            int original_max = 0;
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                // The own cell's table value is the baseline that a neighbour must beat or tie.
                original_max = EnemyManager.Instance.tempPlayerDistance[walkflyType].GetValue(xx, yy, DIRECTION.NONE);	// プレイヤーからの距離
            }
            else
            {
                original_max = PVPEngine.enemyManager.tempPlayerDistance[walkflyType].GetValue(xx, yy, DIRECTION.NONE);	// プレイヤーからの距離
            }
            if (original_max == 0)
            {
                return SetTargetToRandom5();
            }

            int targetPositionX = PlayerData.position.x;
            int targetPositionY = PlayerData.position.y;

            float save_target_distance = Mathf.Pow((xx - targetPositionX), 2.0f) + Mathf.Pow((yy - targetPositionY), 2.0f);
            // Fliers read flyMoveBit and others read walkMoveBit for the directions open from the
            // current cell.
            byte walk_bit = temp_floor_array[xx, yy].walkMoveBit;
            if (WalkFlyType == WALKFLY.FLY) walk_bit = temp_floor_array[xx, yy].flyMoveBit;
            // A zero POINT marks "nothing found" throughout, so cell (0,0) can never be chosen.
            POINT buff = new POINT();																									// X,Y

            // On a door of the player's room, any open neighbour outside every room (roomNo 0)
            // qualifies, and the last one found in loop order wins. Under NotEXIT every neighbour
            // is skipped, so this branch never sets buff.
            if (temp_floor_array[position.x, position.y].isDoorBit != 0 && temp_floor_array[position.x, position.y].roomNo == PlayerData.inRoomNo)
            {
                for (int i = 0; i < 8; ++i)
                {
                    int x = xx + DirectionHelper.vec8[i, 0];
                    int y = yy + DirectionHelper.vec8[i, 1];
                    if (temp_floor_array[x, y].roomNo != 0)
                    {
                        continue;
                    }
                    if ((walk_bit & (byte)DirectionHelper.dir8[i]) == 0)
                    {
                        continue;
                    }
                    if (not_exit)
                    {
                        continue;
                    }
                    buff.Set(x, y);
                }
                if (!buff.IsZero)
                {
                    // The facing is swapped only for the SetTargetToExitPathway call and then
                    // restored. True is returned whatever that call reports.
                    DIRECTION old = direction;
                    direction = DirectionHelper.CalcHeadToward(position, buff);
                    SetTargetToExitPathway();
                    direction = old;
                    return true;
                }
            }

            // Finds the best neighbour. A higher table value than the best so far wins; on an
            // equal value, the larger squared straight-line distance from the player wins. Both
            // values start at the enemy's own cell, so a neighbour with the same table value but
            // farther in a straight line also qualifies. Example: own value 3 at squared distance
            // 8; A has 4 at 10 and is seen first, then B has 4 at 13. A replaces the start, then B
            // ties at 4 and wins because 13 > 10.
            buff.Clear();
            for (int i = 0; i < 8; ++i)
            {
                int x = xx + DirectionHelper.vec8[i, 0];
                int y = yy + DirectionHelper.vec8[i, 1];
                if ((walk_bit & (byte)DirectionHelper.dir8[i]) == 0)
                {
                    continue;
                }
                if (not_exit && temp_floor_array[x, y].isDoorBit != 0)
                {
                    continue;
                }

                int temp;
                if (DfangUtil.GetSceneName() == "03_Game")
                {
                    temp = EnemyManager.Instance.tempPlayerDistance[walkflyType].GetValue(x, y, DIRECTION.NONE);	// プレイヤーからの距離
                }
                else
                {
                    temp = PVPEngine.enemyManager.tempPlayerDistance[walkflyType].GetValue(x, y, DIRECTION.NONE);	// プレイヤーからの距離
                }

                // A table value of 0 is skipped. Movability is tested only when a cell would
                // replace the current best.
                if (0 < temp)
                {
                    if (original_max < temp)
                    {
                        if (mapmgr.IsMovableEnemy(walkflyType, x, y) == false)
                        {
                            continue;
                        }
                        original_max = temp;
                        buff.Set(x, y);
                        save_target_distance = Mathf.Pow((x - targetPositionX), 2.0f) + Mathf.Pow((y - targetPositionY), 2.0f);
                    }
                    else if (original_max == temp)
                    {
                        float target_distance = Mathf.Pow((x - targetPositionX), 2.0f) + Mathf.Pow((y - targetPositionY), 2.0f);
                        if (save_target_distance < target_distance)
                        {
                            if (mapmgr.IsMovableEnemy(walkflyType, x, y) == false)
                            {
                                continue;
                            }
                            buff.Set(x, y);
                            save_target_distance = target_distance;
                        }
                    }
                }
            }
            if (!buff.IsZero)
            {
                targetPosition.Set(buff);
                return true;
            }

            buff.Set(FindTargetToNoHitTurn3()); // 三差路に移動
            if (!buff.IsZero)
            {
                targetPosition.Set(buff);
                return true;
            }

            return SetTargetToRandom5();
        }
        /// <summary>
        /// Tells whether fleeing is possible. It returns true when the enemy's own table value is
        /// 0, or when some open neighbour has a strictly higher tempPlayerDistance value, is
        /// movable, and is not a door under NotEXIT. Unlike SetTargetToLeavePlayer, it ignores
        /// ties, the door exit and the FindTargetToNoHitTurn3 fallback.
        /// </summary>
        private bool IsTargetToLeavePlayer()
        {
            MapManager mapmgr = MapManager.Instance;
            MAP.FLOOR[,] temp_floor_array = mapmgr.mapArray;

            int original_max;
            if (DfangUtil.GetSceneName() == "03_Game")
            {
                original_max = EnemyManager.Instance.tempPlayerDistance[walkflyType].GetValue(position.x, position.y, DIRECTION.NONE);	// プレイヤーからの距離
            }
            else
            {
                original_max = PVPEngine.enemyManager.tempPlayerDistance[walkflyType].GetValue(position.x, position.y, DIRECTION.NONE);	// プレイヤーからの距離
            }
            if (original_max == 0)
            {
                return true;
            }

            byte walk_bit = temp_floor_array[position.x, position.y].walkMoveBit;
            if (WalkFlyType == WALKFLY.FLY) walk_bit = temp_floor_array[position.x, position.y].flyMoveBit;
            bool not_exit = false;
            if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0
                && IsDriverParam("NotEXIT"))
            {
                not_exit = true;
            }
            for (int i = 0; i < 8; ++i)
            {
                int x = position.x + DirectionHelper.vec8[i, 0];
                int y = position.y + DirectionHelper.vec8[i, 1];
                if ((walk_bit & (byte)DirectionHelper.dir8[i]) == 0)
                {
                    continue;
                }
                int temp;
                if (DfangUtil.GetSceneName() == "03_Game")
                {
                    temp = EnemyManager.Instance.tempPlayerDistance[walkflyType].GetValue(x, y, DIRECTION.NONE);	// プレイヤーからの距離
                }
                else
                {
                    temp = PVPEngine.enemyManager.tempPlayerDistance[walkflyType].GetValue(x, y, DIRECTION.NONE);	// プレイヤーからの距離
                }
                if (0 < temp)
                {
                    if (original_max < temp)
                    {
                        if (mapmgr.IsMovableEnemy(walkflyType, x, y) == false)
                        {
                            continue;
                        }
                        if (not_exit && temp_floor_array[x, y].isDoorBit != 0)
                        {
                            continue;
                        }
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Runs only when decision.distanceToPlayer is 1 and otherwise returns a zero POINT. It
        /// scans the 7 by 7 square around the enemy for cells that are on the map, share roomNo
        /// with inRoomNo and are not doors under NotEXIT. Each cell must also be passable floor for
        /// the enemy's kind; fliers may also use WATER.
        /// </summary>
        private POINT FindTargetToNoHitTurn3()
        {
            MAP.FLOOR[,] temp_floor_array = MapManager.Instance.mapArray;
            POINT playerpoint = PlayerData.position;

            if (decision.distanceToPlayer != 1)
            {
                return new POINT();
            }

            bool not_exit = false;
            if (temp_floor_array[position.x, position.y].roomNo != 0
                && IsDriverParam("NotEXIT"))
            {
                not_exit = true;
            }

            List<POINT> buff = new List<POINT>(10);
            double save_distance = Double.MinValue;
            double save_distance2 = Double.MaxValue;
            double distance;
            double distance2;
            FLOOR.TYPE floor_type;
            POINT p = new POINT();
            for (int i = -3; i <= +3; ++i)
            {
                for (int j = -3; j <= +3; ++j)
                {
                    if (j == 0 && i == 0)
                    {
                        continue;
                    }
                    // x and y are the candidate's offset from the player. A cell is kept only if
                    // that offset leaves the range -1..+1 on at least one axis, which excludes the
                    // player's cell and its eight neighbours.
                    int x = position.x - playerpoint.x + j;
                    int y = position.y - playerpoint.y + i;
                    if ((-1 > x || x > +1) || (-1 > y || y > +1))
                    {
                        p.Set(position.x + j, position.y + i);
                        if (p.InMapPoint() == false)
                        {
                            continue;
                        }
                        if (temp_floor_array[p.x, p.y].roomNo != inRoomNo)
                        {
                            continue;
                        }
                        if (not_exit && temp_floor_array[p.x, p.y].isDoorBit != 0)
                        {
                            continue;
                        }
                        floor_type = (FLOOR.TYPE)temp_floor_array[p.x, p.y].floorBit;
                        if (WalkFlyType == WALKFLY.FLY)
                        {
                            if (floor_type == FLOOR.TYPE.WALL
                                || floor_type == FLOOR.TYPE.ROCKWALL
                                || floor_type == 0)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (floor_type == FLOOR.TYPE.WALL
                                || floor_type == FLOOR.TYPE.ROCKWALL
                                || floor_type == 0
                                || floor_type == FLOOR.TYPE.WATER)
                            {
                                continue;
                            }
                        }
                        distance = Math.Pow((playerpoint.x - p.x), 2.0f) + Math.Pow((playerpoint.y - p.y), 2.0f);
                        distance2 = Math.Pow((position.x - p.x), 2.0f) + Math.Pow((position.y - p.y), 2.0f);
                        // The best cell is farther from the player and nearer to the enemy. A cell
                        // replaces the set only if it is no nearer the player and no farther from
                        // the enemy, and exact ties on both distances join the set. Because of
                        // this, the result can depend on scan order. Example: a first cell at
                        // player-distance 4 and enemy-distance 9 is taken; one at 9 and 4 replaces
                        // it; then one at 16 and 9 is rejected because 9 > 4.
                        if (save_distance == distance && save_distance2 == distance2)
                        {
                            buff.Add(p);
                        }
                        else if (save_distance <= distance && save_distance2 >= distance2)
                        {
                            save_distance = distance;
                            save_distance2 = distance2;
                            buff.Clear();
                            buff.Add(p);
                        }
                    }
                }
            }

            // Returns a random pick among the kept ties, or a zero POINT when no cell qualifies.
            if (buff.Count == 0)
            {
                return new POINT();
            }
            return RogueDataManager.Random.Lots(ref buff);
        }

        /// <summary>
        /// Looks for gold lying in the enemy's room and targets the one with the shortest path.
        /// Cells are read as mapArray[j, i], with j from 2 to 38 and i from 4 to 62. A cell counts
        /// when its item's excelId matches the gold item's Id, no enemy stands on it, inRoomNo is
        /// nonzero and equals its roomNo, and, under NotEXIT, it is not a door.
        /// </summary>
        private POINT FindTargetNearFloorGoldPoint()
        {
            MAP.FLOOR[,] temp_floor_array = MapManager.Instance.mapArray;
            Dictionary<int, MAP.ITEM.DATA> temp_item_dictionary = MapManager.Instance.itemDict;
            Master.Item gold_data = ExcelDataManager.Instance.GetItemDataforGold();

            bool not_exit = false;
            if (temp_floor_array[position.x, position.y].roomNo != 0
                && IsDriverParam("NotEXIT"))
            {
                not_exit = true;
            }

            int item_no;
            List<POINT> buff = new List<POINT>(255);
            for (int i = 4; i <= 62; ++i)
            {
                for (int j = 2; j <= 38; ++j)
                {
                    item_no = temp_floor_array[j, i].itemNo;
                    if (item_no == 0)
                    {
                        continue;
                    }
                    // itemDict is indexed directly with every nonzero itemNo found in the scan, so
                    // each one must be a key.
                    if (temp_item_dictionary[item_no].excelId == gold_data.Id
                        && temp_floor_array[j, i].enemyNo == 0
                        && inRoomNo != 0 && temp_floor_array[j, i].roomNo == inRoomNo)
                    {
                        if (not_exit && temp_floor_array[j, i].isDoorBit != 0)
                        {
                            continue;
                        }
                        buff.Add(new POINT(j, i));
                    }
                }
            }

            // A path counts only with at least two nodes and a next node free of enemies. The one
            // with the fewest nodes wins, and the earlier one wins a tie. Only a winner is written
            // to routePath, and its last node is returned; otherwise a zero POINT is returned and
            // routePath is left unchanged.
            List<PathFinderNode> nodekey;
            List<PathFinderNode> nodekeyBest = null;
            for (int i = 0; i < buff.Count; ++i)
            {
                if (DfangUtil.GetSceneName() == "03_Game")
                {
                    nodekey = EnemyManager.Instance.GeneratePath(walkflyType, position, buff[i], true); // プレイヤー視認中に経路を組み直さないこと！
                }
                else
                {
                    nodekey = PVPEngine.enemyManager.GeneratePath(walkflyType, position, buff[i], true); // プレイヤー視認中に経路を組み直さないこと！
                }
                if (nodekey == null || nodekey.Count < 2 || temp_floor_array[nodekey[1].X, nodekey[1].Y].enemyNo != 0)
                {
                    continue;
                }
                if (nodekeyBest == null || nodekey.Count < nodekeyBest.Count)
                {
                    nodekeyBest = nodekey;
                }
            }
            if (nodekeyBest != null)
            {
                routePath = nodekeyBest;
                return new POINT(routePath[routePath.Count - 1].X, routePath[routePath.Count - 1].Y);
            }
            return new POINT();
        }
        /// <summary>
        /// Casts straight rays from the enemy in the directions that ConvDirectionToIndexStraight
        /// returns for its facing, each up to range cells; a null array gives false. A ray stops at
        /// the first cell that is neither FLOOR nor WATER, while off-map cells are stepped over
        /// without stopping the ray. Example: with range 3, a ray checks the cells 1, 2 and 3 steps
        /// out.
        /// </summary>
        private bool IsViewPlayerFront(int range)
        {
            int[] arrayDirection = DirectionHelper.ConvDirectionToIndexStraight(direction);
            if (arrayDirection == null)
            {
                return false;
            }


            bool not_exit = false;
            if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0
                && IsDriverParam("NotEXIT"))
            {
                not_exit = true;
            }

            MAP.FLOOR[,] temp_floor_array = MapManager.Instance.mapArray;
            POINT playerpoint = PlayerData.position;
            POINT point = new POINT();
            for (int i = 0; i < arrayDirection.Length; ++i)
            {
                point.Set(position);
                for (int j = 1; j <= range; ++j)
                {
                    point.AddDirectionVec8(arrayDirection[i]);
                    if (point.InMapPoint() == false)
                    {
                        continue;
                    }
                    FLOOR.TYPE floor_type = (FLOOR.TYPE)temp_floor_array[point.x, point.y].floorBit;
                    if (floor_type != FLOOR.TYPE.FLOOR && floor_type != FLOOR.TYPE.WATER)
                    {
                        break;
                    }
                    if (playerpoint.Equals(point))
                    {
                        // For an enemy bound by NotEXIT on a room cell, seeing the player counts
                        // only if the player is in the enemy's room. Otherwise false is returned
                        // at once, and the remaining rays are not tried.
                        if (not_exit && (PlayerManager.Instance.playerClass.inRoomNo != inRoomNo))
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// True when the enemy stands on a door and the cell ahead in its facing is on the map,
        /// belongs to a room, and has a floorBit other than 16 or 48.
        /// </summary>
        private bool IsDoorEnterPosition()
        {
            MAP.FLOOR[,] temp_floor_array = MapManager.Instance.mapArray;
            if (temp_floor_array[position.x, position.y].isDoorBit == 0)
            {
                return false;
            }

            POINT p = new POINT(position);
            p.AddDirectionVec8(DirectionHelper.ConvDirectionToIndex(direction));
            if (p.InMapPoint() == false)
            {
                return false;
            }
            if (temp_floor_array[p.x, p.y].roomNo != 0
                && temp_floor_array[p.x, p.y].floorBit != 16
                && temp_floor_array[p.x, p.y].floorBit != 48
                )
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Mirrors IsDoorEnterPosition: true on a door cell when the cell ahead is on the map,
        /// outside every room (roomNo 0), and has a floorBit other than 16 or 48.
        /// </summary>
        private bool IsDoorExitPosition()
        {
            MAP.FLOOR[,] temp_floor_array = MapManager.Instance.mapArray;
            if (temp_floor_array[position.x, position.y].isDoorBit == 0)
            {
                return false;
            }

            POINT p = new POINT(position);
            p.AddDirectionVec8(DirectionHelper.ConvDirectionToIndex(direction));
            if (p.InMapPoint() == false)
            {
                return false;
            }
            if (temp_floor_array[p.x, p.y].roomNo == 0
                && temp_floor_array[p.x, p.y].floorBit != 16
                && temp_floor_array[p.x, p.y].floorBit != 48
                )
            {
                return true;
            }
            return false;
        }
    }
}
