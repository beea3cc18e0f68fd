/*
 * Drives the player's side of each turn: setting up the player when a floor is generated or a
 * saved state is loaded, rebuilding stats and the turn count at turn start, and queuing commands
 * at turn end. Generate and GenerateFromStateLoad arm flags such as beforeTurnStartFlag and
 * isStateLoadFlag. The next turnStart consumes them and runs BeforeTurnStart once for floor
 * events, monster-house handling and stage actions. turnFirst zeroes playerClass.turnCounter
 * except right after a load, turnStart refills it from agility, turnEnd spends one, and
 * isEndOfTurn reports when it is used up. Most effects are queued as COMMAND entries through
 * COMMAND.Helper rather than applied directly.
 */
using System.Linq;

namespace RogueLib
{
    //============================================
    //
    // プレイヤー処理
    //
    //============================================
    //------------------
    // プレイヤー 処理クラス
    /// <summary>
    /// Player manager.
    /// </summary>
    public partial class PlayerManager
    {
        //------------------
        // 
        public bool isAttackFlag { get; private set; }				// 攻撃フラグ
        public bool isMoveFlag { get; private set; }				// 移動フラグ
        /// <summary>
        /// Read by turnEnd: while it is true, each turnEnd scans cells near the player for
        /// targetable enemies and queues an interrupt command for them.
        /// </summary>
        public bool isSkipFlag { get; private set; }                // スキップフラグ

        //============================================
        // Properties
        //============================================

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static PlayerManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// プレイヤーのクラス情報の参照を返す
        /// </summary>
        /// <returns>
        /// The character class.
        /// </returns>
        public PlayerClass FindCharacterClass()
        {
            return this.playerClass;
        }

        /// <summary>
        /// Sets a value indicating whether the is on start room flag.
        /// </summary>
        /// <value>
        /// The is on start room flag.
        /// </value>
        public bool IsOnStartRoomFlag
        {
            // Write-only from outside; BeforeTurnStart sets the same field to true at the end of
            // every pass, so a false written here lasts only until the next BeforeTurnStart.
            set { this.isOnStartRoomFlag = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is required reroute.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is required reroute; otherwise, <c>false</c>.
        /// </value>
        public bool IsRequiredReroute
        {
            get { return isRequiredReroute; }
            set { isRequiredReroute = value; }
        }

        /// <summary>
        /// ターンスキップ中かどうか取得する
        /// </summary>
        public bool IsPassTillNextTurn
        {
            get { return this.isPassTillNextTurnFlag; }
        }

        /// <summary>
        /// 装備中のファングの数を取得する
        /// </summary>
        public int equipFangCount
        {
            get
            {
                // Counts only slots whose fang reference is set, so empty slots in equippedFangs
                // are skipped; with three slots of which one holds a fang, the result is 1.
                int count = 0;
                foreach (PLAYER.FANG fang in this.playerClass.equippedFangs)
                {
                    if (fang.fang != null)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        //============================================
        // Methods
        //============================================

        //------------------
        // 最初のリセット
        /// <summary>
        /// Reset this instance.
        /// </summary>
        public void Reset()
        {
            // ターゲット情報の初期化
            playerClass.ResetTarget();

            // HP is copied from maxHitPoint only after the class reset, the status table build and
            // the equipment recalculation, so it takes the maximum as it stands after them.
            playerClass.Reset();

            // 特性発動テーブル作成
            skillSoulInvokeTableData = calcStatusByFangSkill(true);

            // 装備の計算
            calcEquipPlayer();

            // 現HP
            playerClass.hitPoint = playerClass.maxHitPoint;

            //冒険値初期化
            CollectInvokePskills("on_calc_status");
            // The brave chain gauge singleton receives the maximum, the current chain count and
            // the bonus after the on_calc_status skills have run, so it sees the values as they
            // stand after them.
            BraveChainGuage bcg = MonoSingleton<BraveChainGuage>.instance;
            bcg.MaxGuage = playerClass.maxBraveGuage;
            bcg.Guage = playerClass.braveChainCount;
            bcg.AttackBonus = playerClass.braveChainBonus();
        }

        /// <summary>
        /// 生成.
        /// </summary>
        public void Generate()
        {
            // isGanaratedFlag makes Generate skip exactly once: if it is set, it is cleared and
            // neither the flags nor the spawn are touched; GenerateFromStateLoad also clears it.
            if (isGanaratedFlag)
            {
                isGanaratedFlag = false;
                return;
            }
            isEventWaltFlag = false;
            isResetInputWaitFlag = true;
            // beforeTurnStartFlag arms BeforeTurnStart for the next turnStart, and isStateLoadFlag
            // false lets that pass run the full floor-entry logic.
            beforeTurnStartFlag = true;
            isSendDeadCommandFlag = false;
            isStateLoadFlag = false;

            // フロアが変わったので、ステータスをスタートにリセットする
            playerClass.StageStartReset();

            // commandParams[0] is zeroed here, in GenerateFromStateLoad and on every turnStart.
            commandParams[0] = 0;

            // ランダムにプレイヤー配置
            MAP.Spawn.Player spawn = new MAP.Spawn.Player();
            // The spawn object must run first, because the position is then read back from
            // MapManager.PlayerStartPosition.
            spawn.generate();
            playerClass.position.Set
            (
                MapManager.Instance.PlayerStartPosition
            );
            // inRoomNo comes from the map cell at the new position; turnEnd treats 0 as being
            // outside a room.
            playerClass.inRoomNo = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].roomNo;
        }

        /// <summary>
        /// Generates from state load.
        /// </summary>
        public void GenerateFromStateLoad()
        {
            // Unlike Generate, this keeps the saved position and status and only arms flags;
            // isStateLoadFlag true makes turnFirst keep the saved turnCounter, narrows the work in
            // BeforeTurnStart and is cleared at the end of the next turnStart.
            isGanaratedFlag = false;
            isResetInputWaitFlag = true;
            isSendDeadCommandFlag = false;
            isStateLoadFlag = true;
            beforeTurnStartFlag = true;
            isEventWaltFlag = false;

            commandParams[0] = 0;
        }

        /// <summary>
        /// Restores view-dependent state after a load: the trap view draw mode when trap or night
        /// vision is active, then the room-entry check, which runs only when the player stands in a
        /// room and not on a door cell. The cell's monster-house bit is passed so CheckNewRoom
        /// knows whether that room is one.
        /// </summary>
        public void CheckFromStateLoad()
        {
            MapManager MapMan = MapManager.Instance;

            //　View更新
            if (this.playerClass.IsTrapEye || this.playerClass.IsNightEye)
            {
                MapMan.SetDrawMapMode("VIEWTRAP");
            }

            // 部屋の確認
            if (
                MapManager.Instance.mapArray[
                    playerClass.position.x,
                    playerClass.position.y
                ].roomNo != 0
                &&
                MapManager.Instance.mapArray[
                    playerClass.position.x,
                    playerClass.position.y
                ].isDoorBit == 0
            )
            {
                bool flagMonsterHouse =
                    (MapMan.mapArray[
                        playerClass.position.x,
                        playerClass.position.y
                    ].isMonsterHouseBit != 0);
                CheckNewRoom
                (
                    MapMan.mapArray[
                        playerClass.position.x,
                        playerClass.position.y
                    ].roomNo
                    ,
                    flagMonsterHouse
                );
            }

        }

        /// <summary>
        /// Each check returns false at its first failure, so all four must pass; a position of zero
        /// is treated as not yet placed, which means that cell can never be a valid move origin.
        /// </summary>
        public bool IsCheckMoveReady()
        {
            MapManager MapMan = MapManager.Instance;

            // 配置されていないplayerClass.positionのプレイヤーが移動処理に入るのを防ぐ
            if (playerClass.position.IsZero) { return false; }
            // プレイヤーの配置データが存在するかどうかチェック
            if ((MapMan.mapArray[
                playerClass.position.x,
                playerClass.position.y
            ].floorBit & 1) == 0) { return false; }
            // プレイヤーが歩けるかどうか
            if (MapMan.mapArray[
                playerClass.position.x,
                playerClass.position.y
            ].isWalkBit == 0) { return false; }
            // プレイヤーが移動できるかどうか
            if (MapMan.mapArray[
                playerClass.position.x,
                playerClass.position.y
            ].walkMoveBit == 0) { return false; }

            return true;
        }

        /// <summary>
        /// Resets the decision.
        /// </summary>
        public void ResetDecision()
        {
            // イベント処理中 
            isEventWaltFlag = false;
            // 実行待ち中
            isResetInputWaitFlag = true;

            // Restores the player for a continue. Unlike Reset, the result of
            // calcStatusByFangSkill is not stored here, so skillSoulInvokeTableData keeps its
            // previous contents.
            playerClass.ContinueReset();

            calcStatusByFangSkill(true, true);

            calcEquipPlayer();

            // 現HP
            playerClass.hitPoint = playerClass.maxHitPoint;

            // Cleared along with the other decision flags, as Generate and GenerateFromStateLoad
            // also do.
            isSendDeadCommandFlag = false;
        }

        /// <summary>
        /// Continue this instance.
        /// </summary>
        public void Continue()
        {
            // Plays the effect at the player's position with a message formatted with the player's
            // name, then refills every equipped fang's skill.
            SpecialUtil.ShowEffect(this.playerClass.position, "Effect131_AmaterasuLight", "22_EffectHpUp", 1.5f, StringManager.Format("P234",this.playerClass.Name) );
            SkillChargeAllFang();
        }

        /// <summary>
        /// Skills the charge all fang.
        /// </summary>
        private void SkillChargeAllFang()
        {
            // Only slots holding a fang have their cooldown zeroed; the burst point is updated
            // after the loop so it sees every cooldown already at zero.
            foreach (var fang in this.playerClass.equippedFangs.Where(fang => fang.fang != null))
            {
                fang.skillCooldown = 0;
            }

            MonoSingleton<FangMedalManager>.Instance.UpdateBurstPoint();
            SpecialUtil.ShowMessage("P235");
        }

        //------------------
        // ターン開始
        /// <summary>
        /// Turns the first.
        /// </summary>
        public void turnFirst()
        {
            // ターンファースト
            var hookFirst = "Hooks.TurnFirst";
            // The hook is optional: it runs only when ScriptMachine defines it, and it gets this
            // manager as its single argument.
            if (ScriptMachine.Instance.HasFunction(hookFirst))
            {
                // プレイヤーの情報を設定
                ScriptMachine.Instance.Execute(hookFirst, new object[] { this });
            }

            // On the first turn after a load the saved turnCounter is kept, so the turn goes on
            // from its saved count; isStateLoadFlag itself is cleared at the end of turnStart.
            if (!isStateLoadFlag)
            {
                // ターンに入る時のカウンターを０に
                playerClass.turnCounter = 0;
            }
        }

        //------------------
        // ターン計算
        /// <summary>
        /// 残余ターンがあるかどうかを取得する
        /// </summary>
        /// <returns></returns>
        public bool isEndOfTurn()
        {
            // turnCounter holds the actions left in this turn; zero means the turn is over, and
            // turnEnd clamps it at zero.
            if (0 < playerClass.turnCounter)
            {
                // ターンカウント未消化
                return false;
            }
            // ターン終了
            return true;
        }

        /// <summary>
        /// Sets the reset input wait.
        /// </summary>
        public void SetResetInputWait()
        {
            isResetInputWaitFlag = true;
        }

        /// <summary>
        /// Turns the start.
        /// </summary>
        /// <param name='turnRecoveryFlag'>
        /// ターンカウントをリセットするかしないか
        /// <para>true = リセットする</para>
        /// </param>
        public void turnStart(bool turnRecoveryFlag)
        {
            // The script hook runs before any per-turn flag below is reset, so scripts still see
            // the previous turn's values.
            ScriptMachine.Instance.ExecuteSafe("Hooks.PlayerTurnStart", new object[] { this });

            // BeforeTurnStart runs only on the first turnStart after Generate or
            // GenerateFromStateLoad set this flag.
            if (beforeTurnStartFlag)
            {
                BeforeTurnStart();
                beforeTurnStartFlag = false;
            }

            // 残り
            calcEquipPlayer();

            // 処理した
            playerClass.isMoved = false;

            // 方向固定解除
            playerClass.isLockDirectionFlag = false;

            // ターンから始まるので、カウンターソウル攻撃はできない
            playerClass.isCounterSoulAttackFlag = false;

            playerClass.IsBraveZoneSoul = false;

            playerClass.IsSatietyZeroTurn = false;

            commandParams[0] = 0;

            // With turnRecoveryFlag false the turn count is not refilled and the player is marked
            // inactive, except on the first turn after a load, where the saved IsActiveTurn is
            // left as it was.
            if (turnRecoveryFlag)
            {
                // プレイヤーがターン経過していい
                playerClass.IsActiveTurn = true;

                // ターゲット情報の初期化
                playerClass.ResetTarget();

                // While a forced recovery is pending, haste and slow are not consumed this turn.
                if (!playerClass.IsCompulsionTurnRecovery)
                {
                    // 移動速度
                    if (playerClass.hasteRateCount != 0)
                    {
                        // When DigestionHaste or DigestionSlow returns false, agilityCounter is
                        // reset to 0.
                        if (!playerClass.DigestionHaste())
                        {
                            playerClass.agilityCounter = 0;
                        }
                    }
                    if (playerClass.slowRateCount != 0)
                    {
                        if (!playerClass.DigestionSlow())
                        {
                            playerClass.agilityCounter = 0;
                        }
                    }
                }

                // The counts are checked after digestion, so a count brought to zero this turn no
                // longer applies. Agility is passed to CalcPercent at 50 under slow alone and at
                // 200 under haste alone; with both active or neither it is used unchanged.
                int AgilityCounter = playerClass.agility;
                if (0 < playerClass.slowRateCount && playerClass.hasteRateCount == 0)
                {
                    AgilityCounter = Calculation.CalcPercent(AgilityCounter, 50);
                }
                else if (0 < playerClass.hasteRateCount && playerClass.slowRateCount == 0)
                {
                    AgilityCounter = Calculation.CalcPercent(AgilityCounter, 200);
                }
                // ターン計算
                playerClass.CalculateTurnCount(AgilityCounter);

                // A forced recovery guarantees at least one action: a computed count of 0 is
                // raised to 1. The flag and agilityCounter are then cleared, so the effect applies
                // to one turn only.
                if (playerClass.IsCompulsionTurnRecovery)
                {
                    if (playerClass.turnCounter < 1)
                    {
                        playerClass.turnCounter = 1;
                    }
                    // 剛剣一撃発動フラグを元に戻す
                    playerClass.IsCompulsionTurnRecovery = false;
                    playerClass.agilityCounter = 0;
                }
            }
            else
            {
                if (!isStateLoadFlag)
                {
                    // プレイヤーはターンを経過しない
                    playerClass.IsActiveTurn = false;
                }
            }

            // The load flag lasts only through the first turnStart after a load.
            isStateLoadFlag = false;
        }

        /// <summary>
        /// Injects the command.
        /// </summary>
        /// <param name='cmd'>
        /// Cmd.
        /// </param>
        public void InjectCommand(string cmd)
        {
            // Only queues cmd as a SYSTEM action on the shared command queue; nothing runs at
            // once.
            COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, cmd);
        }

        // ターン開始前の処理
        private void BeforeTurnStart()
        {
            MapManager MapMan = MapManager.Instance;
            EnemyManager EnemyMan = EnemyManager.Instance;

            // RoomNo is read once here and read again from the same cell inside the monster-house
            // branch.
            int RoomNo = MapMan.mapArray[
                playerClass.position.x,
                playerClass.position.y
            ].roomNo;

            bool hasCommand = false;

            // 落とし穴・階段にいたら強制イベント
            if (!isStateLoadFlag || MapMan.mapArray[
                playerClass.position.x,
                playerClass.position.y
            ].isDoorBit == 0)
            {
                // Floor events run unless this is a load with the player on a door cell. Room
                // events are tried first, and the position event runs only when the room call
                // returns false; hasCommand, set by the room call, decides below whether the
                // monster-house event is queued.
                if (!MapMan.ExecuteEventCommandForRoom(RoomNo, out hasCommand))
                {
                    MapMan.ExecuteEventCommandForPlayerPosition();
                }
            }

            // 配置されているモンスターハウスコマンドをインジェクトする
            bool MH_Flag = false;
            // The BGM and event command are queued only when no room command is pending. The room
            // warning, the bit clearing and MH_Flag happen in either case.
            if (MapMan.mapArray[
                playerClass.position.x,
                playerClass.position.y
            ].isMonsterHouseBit != 0)
            {
                // 落とし穴・階段にいない場合だけ処理
                if (!hasCommand)
                {
                    // モンスターハウスBGM
                    COMMAND.Helper.AddBGM("monsterhouse");

                    var monsterHouseEventCommand = new COMMAND.DATA("R01");
                    monsterHouseEventCommand.eventNo = 192;
                    monsterHouseEventCommand.FromDirection(playerClass.position, playerClass.direction);
                    COMMAND.Helper.Add(monsterHouseEventCommand);
                }

                MH_Flag = true; //  モンスターハウスイベントをしている

                RoomNo = MapMan.mapArray[
                    playerClass.position.x,
                    playerClass.position.y
                ].roomNo;
                EnemyMan.RoomWarning(RoomNo);

                // モンスターハウスのフラグを解除
                int MH_loop = MapMan.roomDict[RoomNo].position.Count;
                for (int j = 0; j < MH_loop; j++)
                {
                    MapMan.mapArray[
                        MapMan.roomDict[RoomNo].position[j].x,
                        MapMan.roomDict[RoomNo].position[j].y
                    ].isMonsterHouseBit = 0;
                }
            }

            // After a load, the fang map and bow effects, the room check, the stage folder action
            // and the sneak announcement are all skipped.
            if (!isStateLoadFlag)
            {

                // マッピングフェアリー
                fangMapCheck();

                // とっくんだちのおうぎもどき
                fangBowPlus();

                // 部屋に入ったのにプレイヤーが部屋の出入り口に居た場合はイベントを処理しない
                if (MapMan.mapArray[
                    playerClass.position.x,
                    playerClass.position.y
                ].roomNo != 0
                &&
                MapMan.mapArray[
                    playerClass.position.x,
                    playerClass.position.y
                ].isDoorBit == 0)
                {
                    // MH_Flag tells CheckNewRoom whether the monster-house block above ran on this
                    // cell; door cells are left out of the room check.
                    CheckNewRoom(
                        MapMan.mapArray[
                            playerClass.position.x,
                            playerClass.position.y
                        ].roomNo, MH_Flag);
                }

                // The first stage and later stages run different folder actions.
                if (RogueEngine.Instance.IsFirstStage())
                {
                    ExecuteFolderAction("start_stage");
                }
                else
                {
                    ExecuteFolderAction("new_stage");
                }

                // スニークの効果がある場合
                if (playerClass.adjust.sneak > 0)
                {
                    // The table is built here if it is still empty; the loop then invokes only the
                    // first SNEAK entry and queues a single message.
                    if (this.skillSoulInvokeTableData.Count == 0)
                    {
                        // 特性発動テーブル作成
                        this.skillSoulInvokeTableData = this.calcStatusByFangSkill(false);
                    }

                    for (int soulIndex = 0; soulIndex < this.skillSoulInvokeTableData.Count; soulIndex++)
                    {
                        if (this.skillSoulInvokeTableData[soulIndex].name == "SNEAK")
                        {
                            this.soulInvoke(this.skillSoulInvokeTableData[soulIndex].monster_name, this.skillSoulInvokeTableData[soulIndex].skill_name);
                            COMMAND.Helper.Add("P169");     // プレイヤーはスニークしている。
                            break;
                        }
                    }
                }
            }

            // A configuration switch, false by default, raises max HP to 9999 by setting the
            // adjustment to the gap: with maxHitPoint 300, adjust.maxHP becomes 9699. HP is
            // filled, calcEquipPlayer recomputes and every status display is refreshed.
            if (Configure.GetBool("Game.Debug.PlayerMaxHp9999", false))
            {
                if (this.playerClass.maxHitPoint < 9999)
                {
                    this.playerClass.adjust.maxHP = 9999 - this.playerClass.maxHitPoint;
                    this.playerClass.hitPoint = 9999;
                    this.calcEquipPlayer();
                    MonoSingleton<GameManager>.instance.UpdateStatusAll();
                }
            }
            // Set on every BeforeTurnStart pass, whatever branches ran.
            this.isOnStartRoomFlag = true;
        }

        //------------------
        // ターン終了時の処理
        /// <summary>
        /// Turns the end.
        /// </summary>
        public void turnEnd()
        {
            MapManager MapMan = MapManager.Instance;
            EnemyManager EnemyMan = EnemyManager.Instance;

            // Each turnEnd spends one action and the counter is clamped at 0, so isEndOfTurn turns
            // true once the count runs out.
            playerClass.turnCounter--;
            if (playerClass.turnCounter < 0)
            {
                playerClass.turnCounter = 0;
            }

            //------------------
            // スキップモードのハンドル
            if (isSkipFlag)
            {
                int sx;
                int sy;
                int ex;
                int ey;

                // Inside a room, meaning a nonzero room number and not a door cell, the scan
                // covers 15 by 11 cells around the player; elsewhere it covers only the 3 by 3
                // neighbourhood.
                if (0 != playerClass.inRoomNo && MapMan.mapArray[
                        playerClass.position.x,
                        playerClass.position.y
                    ].isDoorBit == 0)
                {
                    // 部屋の中にいる場合
                    sx = playerClass.position.x - 7;
                    sy = playerClass.position.y - 5;
                    ex = playerClass.position.x + 7;
                    ey = playerClass.position.y + 5;
                }
                else
                {
                    // 部屋の外にいる場合
                    sx = playerClass.position.x - 1;
                    sy = playerClass.position.y - 1;
                    ex = playerClass.position.x + 1;
                    ey = playerClass.position.y + 1;
                }

                // 範囲をマップ内に収める
                sx = (sx < 0) ? 0 : sx;
                sy = (sy < 0) ? 0 : sy;
                ex = (MapMan.mapArray.GetLength(0) <= ex) ? MapMan.mapArray.GetLength(0) - 1 : ex;
                ey = (MapMan.mapArray.GetLength(1) <= ey) ? MapMan.mapArray.GetLength(1) - 1 : ey;

                // その範囲にターゲット可能なエネミーが居るかどうかチェックする
                for (int y = sy; y <= ey; y++)
                {
                    for (int x = sx; x <= ex; x++)
                    {
                        // An enemy interrupts skipping only when its cell is in view and
                        // EnemyManager reports it ready for auto-targeting.
                        if (0 != MapMan.mapArray[x, y].isViewmapBit &&
                            0 != MapMan.mapArray[x, y].enemyNo &&
                            EnemyMan.IsAutoTargetReady(
                                MapMan.mapArray[x, y].enemyNo
                            ))
                        {
                            COMMAND.DATA skipInterrupt = new COMMAND.DATA(
                                COMMAND.ACTION.SYSTEM,
                                "S09"   // インターラプト　スキップ中断
                            );
                            skipInterrupt.FromDirection(playerClass.position, playerClass.direction);
                            COMMAND.Helper.Add(skipInterrupt);
                            // The break leaves only the inner x loop; the y loop goes on, so each
                            // row that holds a target queues its own interrupt.
                            break;
                        }
                    }
                }
            }

            // 更新完了
            COMMAND.Helper.Add(COMMAND.ACTION.IDLE);
        }

        // スリングで投げたアイテムを床に置く
        private void throwSlingItemToFloor(int itemNo, POINT itemPosition)
        {
            MapManager MapMan = MapManager.Instance;

            // 新規配置POSITION探索 Dropと違ってプレイヤーが直接石を置けるので、本来は簡単
            int newItemNo = MapMan.FindNewItemNoForFloor();

            // A 0 from FindNewItemNoForFloor means no number was found; then nothing is dropped
            // and no command is queued.
            if (newItemNo != 0)
            {
                // itemNo is 1-based, so it is shifted by one to index the bag.
                var bagItem = this.playerClass.bag[itemNo - 1];
                var floorItem = new MAP.ITEM.DATA();
                floorItem.Copy(bagItem);
                floorItem.itemNo = newItemNo;
                // Only one unit goes to the floor whatever the bag stack size is; the bag entry
                // itself is not changed here.
                floorItem.stackCount = 1;
                floorItem.IsShow = true;
                floorItem.IsFloor = true;
                floorItem.IsPickuped = true;
                MapMan.dropItem(itemPosition.x, itemPosition.y, floorItem);

                // The notification carries the new floor item number and the path from the player
                // to the landing cell.
                var attackTimingCommand = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "A03");
                attackTimingCommand.itemNo = floorItem.itemNo;
                attackTimingCommand.FromToDirection(this.playerClass.position, itemPosition, playerClass.direction);
                COMMAND.Helper.Add(attackTimingCommand);
            }

        }

        // 装備外して足元に。元々足元にあったオブジェクトのオブジェクトIDを返す
        private int putoffItemToFloor(RogueLib.PLAYER.BAG bagItemData, string itemName, POINT pointValue)
        {
            // Queues the removal message first, then tries to drop a copy of the bag item at
            // pointValue. The result is the item number that lay on that cell before the drop, or
            // 0 when the drop fails.
            MapManager MapMan = MapManager.Instance;

            // 足元に落ちてるかどうかチェック
            int objID = MapManager.Instance.mapArray[pointValue.x, pointValue.y].itemNo;

            // The item name is inserted as the value under key "0" of the message parameters.
            var command = new COMMAND.DATA("P173", "{\"0\":\"" + itemName + "\"}");
            command.itemNo = bagItemData.excelId;
            command.FromToDirection(this.playerClass.position, pointValue, playerClass.direction);
            command.exPosition = new POINT(pointValue);
            COMMAND.Helper.Add(command);

            // 新しいオブジェクトIDを見つける
            int newdataID = MapMan.FindNewItemNoForFloor();

            // 足元に落とすためにデータIDを付与
            // 足元にオブジェクトを置くコマンド
            if (newdataID != 0 && pointValue.x != 0 && pointValue.y != 0)
            {
                // The drop needs a nonzero new item number and a point with both coordinates
                // nonzero; otherwise the fallback message below is used.
                var floorItem = new MAP.ITEM.DATA();
                // 素材を元に、バッグまたはフロアに置かれたデータにコピー
                floorItem.Copy(bagItemData);
                floorItem.itemNo = newdataID;
                // バッグ以外のデータは表示する
                floorItem.IsShow = true;
                // 床かバッグ以外真
                floorItem.IsFloor = true;
                floorItem.IsPickuped = true;
                // 床に配置POSIT変更 + EX情報変更
                MapMan.dropItem(pointValue.x, pointValue.y, floorItem);

                // 床に置いたアイテムの表示用コマンド追加
                command = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "A03");
                command.itemNo = floorItem.itemNo;
                command.FromToDirection(this.playerClass.position, pointValue, this.playerClass.direction);
                command.exPosition = new POINT(pointValue);
                COMMAND.Helper.Add(command);

                // objID was read before dropItem, so it is the previous occupant's item number,
                // which may be 0.
                return objID;
            }

            // 足元にオブジェクト生成不可能！でも命令だけは送る。
            command = new COMMAND.DATA("P67", "{\"0\":\"" + itemName + "\"}");
            // When the drop fails, a different message is queued at the player's own position, and
            // 0 is returned even if an item lay on the cell.
            command.itemNo = bagItemData.excelId;
            command.FromDirection(this.playerClass.position, this.playerClass.direction);
            COMMAND.Helper.Add(command);

            return 0;
        }
    }
}
