/*
 * Plays one frame of the dungeon screen by pacing the rule engine's output into animations,
 * sounds, dialogs and log lines. mainLoop first returns early while a blocking presentation is
 * running. These include the clear countdown, a fairy or floor wait, a map scroll, a message wait,
 * a player animation, a reserved effect, an enemy death, the stair, drain or fairy dialog, and a
 * Lua coroutine. Otherwise it asks the engine for a turn and drains CommandQueueManager into
 * viewCommandList, handling menu and input IDs on the way in. A second pass replays pending
 * commands in order until one that needs screen time breaks out, and then removes the replayed
 * prefix. Fields such as isWarp, reserveEffect, demoEnemy, isCriticalHit, isLandmine, gameOverFlag
 * and isClear carry a decision from one command or call to a later one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using System.Linq;
using RenriRia.CS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RogueLib;
using UnityEngine.UI;
using UniRx;
using System;
using DG.Tweening;
using SLua;


public partial class GameManager : MonoSingleton<GameManager>
{

    /// <summary>
    /// Does at most one step of work per call, and each early return leaves the rest for a later
    /// call. The order of the checks below therefore decides which presentation holds up which;
    /// moving a check changes what can run during, for example, a message wait or an open dialog.
    /// </summary>
    private void mainLoop()
    {
        // isDemo stays true for the whole call unless the idle branch further down finds no engine
        // output and no pending view commands.
        this.isDemo = true;
        this.statusLabel.text = "START";

        if (this.isClear)
        {
            // Fires three seconds after demoWaitStartTime, which the P23 fang pickup sets to the
            // pickup time; a pickup at t=100 triggers this on the first call after t=103.
            if (this.demoWaitStartTime + 3f < Time.time)
            {
                SoundManager.StopBGM(0);

                // The clear flag is written into SystemData before StateSave so the saved state
                // records the clear, and saving is then disabled so later frames do not overwrite
                // it.
                RogueEngine.Instance.SystemData.isClear = true;
                RogueEngine.Instance.StateSave();
                RogueEngine.Instance.StateSaveDisable();
                // Moving the start an hour ahead keeps the three-second test false afterwards, so
                // the save and the result-scene coroutine run once while the return below keeps
                // freezing the rest of the loop.
                this.demoWaitStartTime = Time.time + 3600f;

                // The result text is built from the fang name stored at pickup time and handed to
                // the result scene through PlayerPrefs under the key "ResultData".
                string resultData = makeResultData(StringManager.T("System:DUNGEON_RESULT_WITH_FANG", getFangName));
                RenriRia.CS.PlayerPrefs.SetString("ResultData", resultData);
                StartCoroutine(nextSceneResultFangGet());
            }

            return;
        }

        //イベントなどで注意を引くためにフレームを止める。発生したらここに入る
        if (this.isFloorStartWait || this.isFairyStartWait)
        {
            // The status display still refreshes while everything else is held.
            updateStatus();

            //Demo Skipが有効な場合は、とまれを消す
            if ((this.fairyDialog.gameObject.activeInHierarchy) && (this.IsAutoPlayFlag && PlayConfigManager.Instance.game_autoplay_config_demoskip))
            {
                // With auto play and its demo-skip option both on, the fairy dialog is closed at
                // once instead of waiting for input.
                this.fairyDialog.gameObject.GetComponent<FairyDialogManager>().ForceClose();
            }

            if (!this.fairyDialog.gameObject.activeSelf)
            {
                // Only isFairyStartWait is cleared here; while isFloorStartWait remains true this
                // block keeps ending every call.
                this.isFairyStartWait = false;
            }

            return;
        }

        //エンジンを止める
        RogueLib.RogueEngine.Instance.Pause();

        //ゲームオーバーの場合、以降の処理を飛ばす
        if (this.IsGameOver()) { return; }

        //エミュレータ使用の場合は行動設定を飛ばす。表示設定を無効にして時間経過を優先する為。
        if (!InputManager.Instance.IsEmurateing()) { this.SetTimeScale(); }


        //マップ移動中か？
        if (this.isMove || MapChipManager.Instance.Moveing)
        {
            // The engine was paused and the time scale set just above, before any movement check,
            // so these run even on frames spent waiting for a scroll.
            this.statusLabel.text = "MOVE";

            //マップ移動停止
            if (this.moveDemoStartTime + this.moveDemoDurationTime < Time.time)
            {
                // Once start plus duration has passed, the move is finished and processing
                // continues in this same call.
                this.EndMapMove();
            }
            else
            {
                // While the move is still running, stoppedTime is reset and moveFlag is raised, so
                // the idle timer below starts over after the move ends.
                this.stoppedTime = 0.0f;
                this.moveFlag = true;
                return;
            }
        }

        //マップの移動が行われたので、moveFlagをONに
        if (moveFlag)
        {
            // The first call after a move only clears moveFlag; the idle count begins on the
            // following call.
            this.stoppedTime = 0.0f;
            this.moveFlag = false;
        }
        else
        {
            //マップ移動が無い場合、移動が可能か判定する時間をカウント
            if (this.stoppedTime > -1.0f)
            {
                //入力が無いまま規定時間経過したら処理を行う
                if (this.stoppedTime > 0.5f)
                {

                    // After 0.5 seconds with no movement the brave cursor is refreshed once,
                    // except during a warp. For example, at 60 frames per second this happens
                    // about 31 frames after the move ends.
                    if (!this.isWarp)
                    {
                        this.UpdateBraveCursor();
                    }
                    // -1 is the sentinel for "already done", so the outer test skips counting
                    // until a move resets stoppedTime to 0.
                    this.stoppedTime = -1.0f;
                }
                else
                {
                    this.stoppedTime += Time.deltaTime;
                }
            }
        }

        //メッセージ表示のウェイト中ですか
        if (this.is_message_wait)
        {
            // The wait ends when messageWaitStartTime + messageWaitDurationTime has passed;
            // NextMessage is called then, but this call still returns, so command playback resumes
            // at the earliest on the next call.
            if (this.messageWaitStartTime + this.messageWaitDurationTime < Time.time)
            {
                this.NextMessage();
            }


            this.statusLabel.text = "MSGWAIT";
            return;
        }

        //プレイヤーのアニメ再生処理中？
        if (this._playerManager.IsAnimation())
        {
            // Nothing after this runs while the player sprite animates, so queued effects and
            // enemy deaths wait for the animation to finish.
            this.statusLabel.text = "PANIM";
            return;
        }

        //エフェクトの再生？
        if (this.reserveEffect > 0)
        {
            // reserveEffect is a one-shot request set by earlier commands: P41 stores 4, and P28
            // scrolls store 8, 2 or 6. It is carried out here once the player animation is over.
            this.statusLabel.text = "REFCT";
            if (!this._playerManager.IsAnimation())
            {
                switch (this.reserveEffect)
                {
                    case 1:
                        {
                            SoundManager.PlaySE("13_firebreath");
                            break;
                        }

                    case 3:
                        {
                            break;
                        }

                    case 4:
                        {
                            // The warp flag is cleared before updateMap, but its old value is
                            // passed as the transition argument, so the redraw still knows it
                            // follows a warp.
                            bool transition2 = this.isWarp;
                            this.isWarp = false;
                            this.updateMap(true, transition2);
                            this.UpdateBraveCursor();
                            break;
                        }

                    case 5:
                        {
                            break;
                        }

                    case 6:
                        {
                            break;
                        }

                    case 7:
                        {
                            if (this.m_effectCreator != null)
                            {
                                this.m_effectCreator.CreateEffectOnEffectRoot("66_EffectMine");
                            }

                            // The mine effect gets a 0.6 second message wait, so playback pauses
                            // until the effect has had time to show.
                            MessageWait(0.6f);
                            break;
                        }

                    case 8:
                        {
                            this.updateMapDirect();
                            break;
                        }
                }
                // Reset after any value, including ones with no case or with an empty case such as
                // 2, 3, 5 and 6, so a request is never carried out twice.
                this.reserveEffect = 0;
            }

            // The call ends even when nothing was played, so commands resume on the next call.
            return;
        }

        //ねらわれた？
        if (this.demoEnemy > 0)
        {
            // demoEnemy is set by the P04 and P117 death commands; 0 means no enemy is being shown
            // dying.
            this.statusLabel.text = "DEMOE";
            // While IsDemoDead reports true the call ends here; the count and cleanup below happen
            // on the first call where it reports false.
            if (this.enemyObjectArray[demoEnemy].GetComponent<EnemyManager>().IsDemoDead())
            {
                return;
            }

            // Counted once per death, because demoEnemy is zeroed below before the next call.
            this.destroyEnemy++;

            //全滅判定
            if (!this.isAllDestroy)
            {
                // All enemies in actionList are scanned; a single living enemy keeps isAllDestroy
                // false, and once it is set true it is not re-checked.
                bool nowAlive = false;
                foreach (int actionNo in RogueLib.EnemyManager.Instance.actionList)
                {
                    EnemyClass enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[actionNo];
                    if (!enemyClass.IsDead)
                    {
                        nowAlive = true;
                    }
                }

                if (!nowAlive)
                {
                    this.isAllDestroy = true;
                }
            }

            this.demoEnemy = 0;
            // Item and trap sprites are refreshed after the death, which can change what is on the
            // floor.
            this.updateItemTrap();
            return;
        }

        //階段dialogが開いた時は移動で全て閉じる
        if (this._dialogStair.activeInHierarchy)
        {
            // Without auto play and its auto-stair option, the dialog stays open and the loop
            // stays held until the player answers it.
            if ((this.IsAutoPlayFlag && PlayConfigManager.Instance.game_autoplay_config_autostair))
            {
                if (PlayConfigManager.Instance.game_autoplay_config_enemy)
                {
                    var mapManager = RogueLib.MapManager.Instance;
                    PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
                    RogueLib.EnemyManager enemyManager = RogueLib.EnemyManager.Instance;
                    //配置されている敵の中にプレイヤーに到達可能な敵がた判定
                    //同じ部屋にいて、かつCANTPATHフラグの無い敵を対象とする
                    bool canpath = false;
                    // Only enemies in the player's current room are tested, using the room number
                    // of the player's map cell.
                    int roomno = mapManager.mapArray[player.position.x, player.position.y].roomNo;
                    foreach (int actionNo in enemyManager.actionList)
                    {
                        RogueLib.EnemyClass enemyClass = enemyManager.enemyClasses[actionNo];
                        // Enemies whose driver parameters contain AUTO_IGNORE never keep auto play
                        // from taking the stairs.
                        if (enemyClass.inRoomNo == roomno && !enemyClass.IsContainsDriverParam("AUTO_IGNORE"))
                        {


                            // A route search capped at 1000 from the player to the enemy; a
                            // non-null route means the enemy can reach the player, and the first
                            // such enemy ends the search.
                            List<POINT> findedRoute = GetFindPathAvoidTrap(player.position, enemyClass.position, 1000);

                            if (findedRoute != null)
                            {
                                canpath = true;
                                break;
                            }

                        }
                    }

                    // With no reachable enemy auto play goes down the stairs; otherwise eventReady
                    // continues the turn instead of leaving the floor.
                    if (!canpath)
                    {
                        this.StairDown();
                    }
                    else
                    {
                        this.eventReady();
                    }
                }
                else
                {
                    // With the enemy check turned off, auto play descends at once.
                    this.StairDown();
                }
            }
            return;
        }

        //ドレインdialogが開いた時はそのまま一時停止する
        if (this._dialogDespair.activeInHierarchy)
        {
            // The drain dialog is opened by the A15 command below, and the loop stays held until
            // it is no longer active.
            return;
        }

        //妖精ヘルプ表示時は妖精Demo Skip機能
        if (this.fairyDialog.gameObject.activeInHierarchy)
        {
            //Demo Skipが有効な場合は、とまれを消す
            if (this.IsAutoPlayFlag && PlayConfigManager.Instance.game_autoplay_config_demoskip)
            {
                // The same demo-skip as the start-wait block, for a fairy dialog opened during
                // play.
                this.fairyDialog.gameObject.GetComponent<FairyDialogManager>().ForceClose();
            }

            return;
        }

        //Luaコルーチン再生時はそのまま一時停止する
        if (this.waitFromLuaCoroutine)
        {
            // Engine turns and command playback both wait for the Lua coroutine to clear this
            // flag.
            return;
        }

        //未消化のコマンドがない場合はPLに問合せる
        if (this.viewCommandList.Count == 0)
        {
            // The engine is only asked for a new turn once every queued view command has been
            // played. The Lua hooks run just before and just after Run and UpdateFrame, so scripts
            // see the state on both sides of the turn.
            ScriptMachine.Instance.ExecuteSafe("Hooks.RogueEngineBeforeRun");
            RogueLib.RogueEngine.Instance.Run();
            RogueLib.RogueEngine.Instance.UpdateFrame();
            ScriptMachine.Instance.ExecuteSafe("Hooks.RogueEngineAfterRun");

            // One blank log line separates each batch of engine output.
            if (RogueLib.CommandQueueManager.Instance.commandQueue.Count > 0)
            {
                this.logBuffer.addNewLine();
                while (RogueLib.CommandQueueManager.Instance.commandQueue.Count > 0)
                {
                    // Each command is moved from the engine queue into viewCommandList in order.
                    // The checks below react to input and menu IDs as they arrive, before the
                    // second pass plays anything.
                    RogueLib.COMMAND.DATA commandData = RogueLib.CommandQueueManager.Instance.commandQueue.Dequeue();

                    this.viewCommandList.Add(commandData);


                    if (commandData.messageId == "S01")//PLAYER PHASE
                    {
                        // At the start of the player's phase the status is refreshed, the
                        // active-skill dialog closes, saving is re-enabled and wait times are
                        // saved unless a Lua coroutine is running; the item menu is then opened
                        // through OpenItemMenuItem(true).
                        this.UpdateStatusParam();
                        if (this.dialogActiveSKill.activeSelf)
                        {
                            this.dialogActiveSKill.SetActive(false);
                        }

                        RogueLib.RogueEngine.Instance.StateSaveEnable();
                        if (!this.waitFromLuaCoroutine)
                        {
                            RogueLib.RogueEngine.Instance.StateSaveWaitTimes();
                        }

                        this._uiController.unsetChangeDirectionMode();
                        this._itemManager.OpenItemMenuItem(true);
                    }

                    // Runs for every command in the batch, so direction mode stays on only if S05
                    // is the last command and the item menu is closed; any later command turns it
                    // off again.
                    if (!this._itemManager.isOpen && commandData.messageId == "S05")//OPEN DIRECTION MENU
                    {
                        this._uiController.SetChangeDirectionMode();
                    }
                    else
                    {
                        this._uiController.unsetChangeDirectionMode();
                    }

                    //LOGの自動拡大処理
                    if (commandData.messageId == "S23")//LOG OPEN
                    {
                        logManager.Toggle(false);
                    }

                    //MAPの自動拡大処理
                    if (commandData.messageId == "S34")//MINIMAP OPEN
                    {
                        miniMapManager.ClickMinimap();
                    }


                    //妖精スキル
                    if (commandData.messageId == "S24")
                    {
                        // viewCommandList is dequeued before the fang selection changes.
                        viewCommandList.Dequeue();

                        if (!MonoSingleton<FangMedalManager>.instance.IsOpen)
                        {
                            // If the fang menu is closed it opens on slot 2; otherwise the
                            // selection steps back by one: Index 0 goes to 2, 1 to 0 and 2 to 1.
                            MonoSingleton<FangMedalManager>.instance.SelectFang(2);
                        }
                        else
                        {
                            MonoSingleton<FangMedalManager>.instance.UnselectFang();
                            MonoSingleton<FangMedalManager>.instance.SelectFang((2 + MonoSingleton<FangMedalManager>.instance.Index) % 3);
                        }


                    }
                    if (commandData.messageId == "S25")
                    {
                        viewCommandList.Dequeue();

                        if (!MonoSingleton<FangMedalManager>.instance.IsOpen)
                        {
                            // If the fang menu is closed it opens on slot 0; otherwise the
                            // selection steps forward: (1+Index)%3 sends 0 to 1, 1 to 2 and 2 to
                            // 0.
                            MonoSingleton<FangMedalManager>.instance.SelectFang(0);
                        }
                        else
                        {
                            MonoSingleton<FangMedalManager>.instance.UnselectFang();
                            MonoSingleton<FangMedalManager>.instance.SelectFang((1 + MonoSingleton<FangMedalManager>.instance.Index) % 3);
                        }
                    }
                    if (commandData.messageId == "S26")
                    {
                        viewCommandList.Dequeue();
                    }
                    if (commandData.messageId == "S27")
                    {
                        MonoSingleton<FangMedalManager>.instance.UnselectFang();
                    }
                    if (commandData.messageId == "S28")
                    {
                        MonoSingleton<FangMedalManager>.instance.ActivateFangSkill();
                    }



                    //アイテム

                    if (commandData.messageId == "S30")
                    {
                        // Selection index 100 stands for the floor item and -1 for "no cursor move
                        // yet"; bag slots run from 0 to MaxItem-1.
                        int itemMax = MonoSingleton<ItemMenuManager>.instance.MaxItem;
                        if (itemMax <= 0)
                        {
                            // With no items this returns from mainLoop itself. The rest of this
                            // batch stays in the engine queue, ClearCommandQueue and the playback
                            // pass are skipped, and the commands already moved stay in
                            // viewCommandList.
                            return;
                        }

                        if (!MonoSingleton<ItemMenuManager>.instance.isOpen)
                        {
                            MonoSingleton<ItemMenuManager>.instance.OpenItemMenu();
                            MonoSingleton<ItemMenuManager>.instance.itemListManager.SelectItem(0);
                            // The first press only opens the menu on slot 0; stepping starts with
                            // the next press.
                            return;
                        }
                        else
                        {
                            // Steps forward with wrap-around. With 5 items and slot 4 selected,
                            // (4+1)%5 = 0; if there is a floor item the step lands on 100 instead.
                            // From 100 or -1 it goes back to 0.
                            int newIndex = (MonoSingleton<ItemMenuManager>.instance.selectedItem + 1) % itemMax;

                            if (MonoSingleton<ItemMenuManager>.instance.selectedItem == 100 //1個足元アイテムあり
                                || MonoSingleton<ItemMenuManager>.instance.selectedItem == -1)  //まだ一回もカーソルを移動していない
                            {
                                newIndex = 0;//開く位置は0
                            }
                            else if(newIndex==0 && MonoSingleton<ItemMenuManager>.instance.FloorItem>0)
                            {
                                newIndex = 100;
                            }

                            MonoSingleton<ItemMenuManager>.instance.itemListManager.SelectItem(newIndex);
                        }
                    }
                    if (commandData.messageId == "S31")
                    {
                        int itemMax = MonoSingleton<ItemMenuManager>.instance.MaxItem;
                        if (itemMax <= 0)
                        {
                            return;
                        }

                        if (!MonoSingleton<ItemMenuManager>.instance.isOpen)
                        {
                            MonoSingleton<ItemMenuManager>.instance.OpenItemMenu();
                            // Opening backwards starts on the floor item if there is one, and
                            // otherwise on the last bag slot.
                            MonoSingleton<ItemMenuManager>.instance.itemListManager.SelectItem((MonoSingleton<ItemMenuManager>.instance.FloorItem > 0) ? 100 : (MonoSingleton<ItemMenuManager>.instance.MaxItem - 1));
                            return;
                        }
                        else
                        {
                            // Steps back with wrap-around: with 5 items and slot 0 selected,
                            // (0-1+5)%5 = 4, unless there is a floor item, in which case the step
                            // goes to 100. From 100 or -1 it jumps to the last slot.
                            int newIndex = (MonoSingleton<ItemMenuManager>.instance.selectedItem - 1 + itemMax) % itemMax;
                            if (MonoSingleton<ItemMenuManager>.instance.selectedItem == 100 //1個足元アイテムあり
                                || MonoSingleton<ItemMenuManager>.instance.selectedItem == -1)  //まだ一回もカーソルを移動していない
                            {
                                newIndex = MonoSingleton<ItemMenuManager>.instance.MaxItem - 1;//開く位置は最後尾
                            }
                            else if (MonoSingleton<ItemMenuManager>.instance.selectedItem == 0 && MonoSingleton<ItemMenuManager>.instance.FloorItem > 0)
                            {
                                newIndex = 100;
                            }

                            MonoSingleton<ItemMenuManager>.instance.itemListManager.SelectItem(newIndex);
                        }
                    }
                    if (commandData.messageId == "S32")
                    {
                        MonoSingleton<ItemMenuManager>.instance.OpenItemMenu();
                        // The game state is saved each time this command opens the item menu.
                        SaveData(false);
                        //アイテムメニューを開いた時はセーブする。
                    }
                    if (commandData.messageId == "S33")
                    {
                        //置くモードならそっちの処理を足元or所持品で
                        if (MonoSingleton<ItemMenuManager>.instance.IsPutMode)
                        {
                            //足元アイテムは置けない
                            if (MonoSingleton<ItemMenuManager>.instance.selectedItem == 100 //1個足元アイテムあり
                                || MonoSingleton<ItemMenuManager>.instance.selectedItem == -1)  //まだ一回もカーソルを移動していない
                            {
                                // In put mode neither the floor item nor an unmoved cursor can be
                                // placed, and the current entry must exist and be selected.
                                return;
                            }

                            if (MonoSingleton<ItemMenuManager>.instance.itemListManager.Current == null || !MonoSingleton<ItemMenuManager>.instance.itemListManager.Current.IsSelected)
                            {
                                return;
                            }

                            MonoSingleton<ItemMenuManager>.instance.PutItem(-1);
                        }
                        else if (MonoSingleton<ItemMenuManager>.instance.FloorItem > 0)//置くモードじゃないなら足元アイテムを拾うしかないが
                        {
                            //アイテム拾い
                            if (MonoSingleton<ItemMenuManager>.instance.MaxItem < 8)
                            {
                                // Fewer than 8 bag items means there is room, so the floor item is
                                // picked up directly.
                                MonoSingleton<ItemMenuManager>.instance.Pickup();
                            }
                            else if (MonoSingleton<ItemMenuManager>.instance.isOpen)//カバンが満杯で開いているなら交換動作する
                            {
                                // With a full bag, a swap happens only when the menu is open and a
                                // real bag slot is selected; otherwise nothing happens.
                                if (MonoSingleton<ItemMenuManager>.instance.selectedItem == 100 //1個足元アイテムあり
                                    || MonoSingleton<ItemMenuManager>.instance.selectedItem == -1)  //まだ一回もカーソルを移動していない
                                {
                                    return;
                                }

                                MonoSingleton<ItemMenuManager>.instance.itemListManager.ChangeItem();
                            }
                            else
                            {
                                return;
                            }
                        }
                    }

                    // Raised by S35 when no item is current, so the S38 block below runs for the
                    // same command.
                    bool selectedOnMenu = false;
                    if (commandData.messageId == "S35")
                    {
                        //置くモードのアイテムを使うのはだめ。持ってないのは１回使用扱い
                        if (MonoSingleton<ItemMenuManager>.instance.itemListManager.Current != null && MonoSingleton<ItemMenuManager>.instance.itemListManager.Current.isPut)
                        {
                            // Items marked isPut cannot be used, and this return leaves mainLoop
                            // for this call.
                            return;
                        }

                        if (MonoSingleton<ItemMenuManager>.instance.itemListManager.Current == null)
                        {
                            selectedOnMenu = true;
                        }
                        else
                        {
                            // A current item is used and the state saved; with no current item
                            // selectedOnMenu turns the press into the pick-up action below.
                            MonoSingleton<ItemMenuManager>.instance.itemListManager.UseItem();
                        }

                        ///アイテムを使った場合はセーブする。
                        SaveData(false);
                    }
                    if (commandData.messageId == "S36")
                    {
                        //仮想壷が開いているなら投げるは置くにしてActiveBagへ移動する
                        if (MonoSingleton<ItemMenuManager>.instance.itemListManager.Current != null && MonoSingleton<ItemMenuManager>.instance.vaseItemListManager.isActiveAndEnabled)
                        {
                            // With the vase list showing, throw becomes put: the vase list closes,
                            // put mode opens, and the previous selection index is restored in the
                            // main list.
                            int searchIndex = MonoSingleton<ItemMenuManager>.instance.selectedItem;
                            MonoSingleton<ItemMenuManager>.instance.vaseItemListManager.OnClose();
                            MonoSingleton<ItemMenuManager>.instance.PutMode(false, -1);
                            MonoSingleton<ItemMenuManager>.instance.itemListManager.SelectItem(searchIndex);
                            return;
                        }

                        MonoSingleton<ItemMenuManager>.instance.itemListManager.ThrowItem();

                        ///アイテムを使った場合はセーブする。
                        SaveData(false);
                    }

                    if (commandData.messageId == "S37")
                    {
                        this.fairyAutoButton.KeyPressed();
                    }
                    if (commandData.messageId == "S38" || selectedOnMenu)
                    {
                        //拾うorメニュー操作は置くモードから戻す
                        if (MonoSingleton<ItemMenuManager>.instance.itemListManager.Current != null && MonoSingleton<ItemMenuManager>.instance.itemListManager.Current.IsSelected && MonoSingleton<ItemMenuManager>.instance.itemListManager.Current.isPut)
                        {
                            // A selected put-mode entry is placed; otherwise the checks below run
                            // in order and the first that applies wins: the goal command under the
                            // player, then the auto-move button, then a floor pick-up when the bag
                            // has room.
                            MonoSingleton<ItemMenuManager>.instance.PutItem();
                            return;
                        }
                        else
                        {
                            //足元アイテムを拾う
                            PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
                            if (RogueLib.MapManager.Instance.mapArray[player.position.x, player.position.y].goalCommand != string.Empty)
                            {
                                RogueLib.PlayerManager.Instance.setUnderFoot();
                                return;
                            }
                            else if (this._playerManager.buttonAutoMove.activeInHierarchy)
                            {
                                this._playerManager.buttonAutoMove.GetComponent<AisleAutoMoveManager>().SetAutoMove();
                                return;
                            }
                            else if (MonoSingleton<ItemMenuManager>.instance.FloorItem > 0 && MonoSingleton<ItemMenuManager>.instance.MaxItem < 8)
                            {
                                MonoSingleton<ItemMenuManager>.instance.Pickup();
                            }
                        }
                    }

                    if (commandData.messageId == "P41")//WARP
                    {
                        // Marks the warp as soon as the command is queued. Brave-cursor updates
                        // and the map redraws on player and enemy moves are suppressed until
                        // reserveEffect 4 clears the flag.
                        this.isWarp = true;
                        this.HideBraveCursor();
                    }
                    if (commandData.messageId == "P93")//LAND MINE ON
                    {
                        // Set when the mine command is queued, before playback, so a P51 trap
                        // played earlier in the same batch skips its item and trap refresh; P93
                        // playback clears it.
                        this.isLandmine = true;
                    }

                }

                // The engine queue is emptied once its contents have been copied into
                // viewCommandList.
                RogueLib.CommandQueueManager.Instance.ClearCommandQueue();

                //INFO BAR更新
                this.updateStatus();
            }
            else if (this.viewCommandList.Count == 0)
            {
                // Reached only when the engine produced nothing and nothing is pending, meaning
                // the game is waiting for input: the demo ends, the UI and fairy guide button are
                // re-enabled, and auto play or auto attack resumes.
                this.isDemo = false;
                this._uiController.SetActiveUI(true);
                this.buttonFairyGuide.GetComponent<UIButton>().isEnabled = true;
                if (this.IsAutoPlayFlag)
                {
                    this.SetAutoPlay();
                }
                else if (PlayConfigManager.Instance.game_play_config_autoattack)
                {
                    this.SetAutoAttack();
                }

                if (isAutoOpenItemMenu)
                {
                    // Set by P203 when the OpenItemMenuAfterPutItem option is on, and consumed
                    // here so the menu opens once the game is idle again.
                    OpenItemMenu(false);
                    isAutoOpenItemMenu = false;
                }

                if (IdleExecuteLuaFuctionName != string.Empty)
                {
                    // A stored Lua function name runs once at idle and is then cleared.
                    ScriptMachine.Instance.ExecuteSafe(IdleExecuteLuaFuctionName);
                    IdleExecuteLuaFuctionName = string.Empty;
                }


            }

        }


        // Both flags gather work from the playback pass so that updateItemTrap runs at most once
        // per call, after the loop.
        bool needUpdateItemTrap = false;
        bool isEnemyMoved = false;

        //未消化のコマンドあればそれを実行
        if (!this.is_message_wait && this.viewCommandList.Count > 0)
        {


            // ct counts the commands visited, including the one that breaks out, and that prefix
            // is removed after the loop. For example, a break on the third of five commands
            // removes three and leaves two for later calls. The break is what stops playback after
            // a command that needs screen time.
            int ct = 0;
            foreach (RogueLib.COMMAND.DATA commandData in this.viewCommandList)
            {
                ct++;
                if (commandData.action == RogueLib.COMMAND.ACTION.BGM)
                {
                    // Sound commands carry their file name as JSON in paramYml under "filename".
                    JObject json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);

                    string fileName = json["filename"].ToString();
                    SoundManager.PlayBGM(fileName);
                }
                else if (commandData.action == RogueLib.COMMAND.ACTION.BGMFADE)
                {
                    JObject json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);

                    string fileName = json["filename"].ToString();

                    // A BGM that is not playing yet gets a fade-out of the current track and a
                    // start 0.5 seconds later; a track that is already playing is just played
                    // again.
                    if (!SoundManager.IsPlayBGM(fileName))
                    {
                        SoundManager.FadeoutBGM(0);
                        SoundManager.PlayBGMdeley(fileName, 0.5f);
                    }
                    else
                    {
                        SoundManager.PlayBGM(fileName);
                    }
                }
                else if (commandData.action == RogueLib.COMMAND.ACTION.BGMCONTINUE)
                {
                    JObject json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);

                    string fileName = json["filename"].ToString();
                    SoundManager.PauseBGM(false, fileName);
                }
                else if (commandData.action == RogueLib.COMMAND.ACTION.SOUND)
                {
                    JObject json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);

                    string fileName = json["filename"].ToString();
                    SoundManager.PlaySE(fileName);

                    // An attack miss sound also starts the player's miss swing and ends this
                    // call's playback so the swing can show.
                    if (fileName == "playerAttackMiss")
                    {
                        this._playerManager.SetAttack(false, true);

                        break;
                    }

                }
                else if (commandData.action == RogueLib.COMMAND.ACTION.RESET)
                {

                }
                else if (commandData.action == RogueLib.COMMAND.ACTION.GAMEOVER)
                {
                    SoundManager.PauseBGM(true);
                }
                else if (commandData.action == RogueLib.COMMAND.ACTION.SYSTEM)
                {

                    // System commands only change the display, and every path either breaks or
                    // reaches the continue at the end of this branch, so none of them touch hit
                    // points or the log below.
                    if (commandData.messageId == "S09")//GOAL POSITION　のUPDATE
                    {
                        this.ReUpdateGoal();
                    }

                    if (commandData.messageId == "S10")//瞬間移動者の出現dialog
                    {
                        JObject json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);

                        // The dialog text is a comma-separated list of string keys under "0"; each
                        // key is translated on its own and added as a separate message.
                        string[] message = json["0"].ToString().Split(',');

                        this.fairyDialog.ClearMessage();
                        for (int i = 0; i < message.Length; i++)
                        {
                            this.fairyDialog.AddMessage(StringManager.T(message[i]));
                        }
                        this.fairyDialog.Play(true, true, true, true, false, true);

                        // The break stops playback while the fairy dialog plays; a Lua coroutine
                        // started from the dialog then holds the loop further.
                        break;//Luaはコルーチンで飛ばすのでbreakを挟む
                    }
                    else if (commandData.messageId == "S11")//AROUND PATHの状態更新が行われた
                    {
                        this._playerManager.CheckAutoMoveAvailable();
                        this.UpdateBraveCursor();
                    }
                    else if (commandData.messageId == "S15")
                    {
                        break;
                    }
                    else if (commandData.messageId == "S16")//UPDATE STATUS ICON
                    {
                        JObject json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                        // The JSON decides the target: a true "player" updates the player icon,
                        // otherwise a true "enemy" updates the sprite with that enemyNo. An
                        // enemyNo of 0 or a null slot is ignored.
                        if (json.GetOrDefault("player", false))
                        {
                            this._playerManager.UpdateStatusIcon(json);
                        }
                        else if (json.GetOrDefault("enemy", false))
                        {
                            int enemyNo = json.GetOrDefault("enemyNo", 0);
                            if (enemyNo != 0)
                            {
                                GameObject enemyObject = this.enemyObjectArray[enemyNo];
                                if (enemyObject != null)
                                {
                                    enemyObject.GetComponent<EnemyManager>().UpdateStatusIcon(json);
                                }
                            }
                        }
                    }
                    else if (commandData.messageId == "S17")//PLAY MOVIE
                    {
                        JObject json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                        string fileName = json.GetOrDefault<String>("fileName", String.Empty);
                        if (fileName != String.Empty)
                        {
                            // Nothing plays if fileName is missing; "skip" defaults to false.
                            MoviePlayerManager.Instance.PlayOneShot(fileName, json.GetOrDefault("skip", false));
                        }
                    }
                    else if (commandData.messageId == "S20")//MINIMAP UPDATED
                    {
                        this.miniMapManager.draw();
                    }
                    else if (commandData.messageId == "S99")//SYSTEM ERROR
                    {
                        this.ShowErrorDialog("SYSTEM ERROR");
                    }
                    else if (commandData.messageId == "S03")//RESET　ウエイト時間リセット
                    {
                        RogueEngine.Instance.ResetInputWait();
                    }
                    else if (commandData.messageId == "S06")//UPDATE ENEMY STATUS ICON
                    {
                        this.UpdateEnemyStatusIcon(commandData.targetNo);
                    }

                    else if (commandData.messageId == "S04")//移動以外で向きを変える
                    {
                        // The facing is set in the engine and on the sprite together, so they stay
                        // in step, and the break gives the turn a frame of its own.
                        RogueLib.RogueEngine.Instance.SetPlayerDirection(commandData.direction);
                        this._playerManager.SetDirection(commandData.direction);
                        this.SetTimeScale();

                        break;
                    }
                    else if (commandData.messageId == "S07" && this.GetComponent<EffectAutoMoveManager>() != null)//NOTIFICATION AUTOMOVE(ワープゾーンなど)
                    {
                        // count is the number of steps, and "data" holds them as a flat x,y list.
                        // For count 2 and "3,4,5,4", the points are fromPosition, (3,4) and (5,4),
                        // so the list holds count+1 points.
                        JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                        int nextPositionCount = (int)json["count"];
                        if (nextPositionCount > 0)
                        {
                            // Auto mode 9 selects the AUTO time scale; mode 1 selects LONG for
                            // more than one step and SHORT for one. Any other mode leaves the time
                            // scale unchanged.
                            int mode = json.GetOrDefault("auto", 0);
                            if (mode == 9)
                            {
                                this.SetTimeScale(MOVE_PLAYER_MODE.AUTO);
                            }
                            else if (mode == 1)
                            {
                                if (nextPositionCount > 1)
                                {
                                    this.SetTimeScale(MOVE_PLAYER_MODE.LONG);
                                }
                                else
                                {
                                    this.SetTimeScale(MOVE_PLAYER_MODE.SHORT);
                                }
                            }

                            List<POINT> autoParams = new List<POINT>(nextPositionCount);
                            autoParams.Add(commandData.fromPosition);

                            string[] nextPosistions = json["data"].ToString().Split(',');

                            for (int i = 0; i < nextPositionCount; i++)
                            {
                                autoParams.Add(new POINT(Int32.Parse(nextPosistions[i * 2]), Int32.Parse(nextPosistions[i * 2 + 1])));
                            }
                            this.GetComponent<EffectAutoMoveManager>().Add(ref GameManager.mapObjectArray, ref autoParams);
                        }
                    }
                    else if (commandData.messageId == "S12")//NOTIFICATION INFO DELETED
                    {
                        this.MessageWait(0.6f);
                    }
                    // The next system command in the batch is read without waiting.
                    continue;//以下の処理はスキップ
                }
                else if (commandData.action == RogueLib.COMMAND.ACTION.MOVEPLAYER || commandData.action == RogueLib.COMMAND.ACTION.MOVEENEMY || commandData.action == RogueLib.COMMAND.ACTION.DIRECTIONENEMY)
                {
                    if (commandData.action == RogueLib.COMMAND.ACTION.MOVEPLAYER)//MOVE PLAYER
                    {
                        // A player move ends this call's playback. Enemy moves below do not, so
                        // several enemies can move in one call but never past a player step.
                        this.updateStatusNow();

                        if (!this.isWarp)
                        {
                            // During a warp the step redraw is skipped; the warp effect redraws
                            // the map when it is done.
                            this.updateMap(false, false);
                        }

                        break;//プレイヤーが移動した時はそこで強制中断
                    }
                    else
                    {
                        if (commandData.action == RogueLib.COMMAND.ACTION.MOVEENEMY)//MOVE ENEMY
                        {
                            // A DIRECTIONENEMY command reuses this update with the same from and
                            // to position, so only the facing changes. Either kind requests an
                            // item and trap refresh unless a warp is under way.
                            this.UpdateEnemy(commandData.targetNo, commandData.fromPosition, commandData.toPosition);

                            if (!this.isWarp)
                            {
                                isEnemyMoved = true;
                            }
                        }
                        if (commandData.action == RogueLib.COMMAND.ACTION.DIRECTIONENEMY)//向きだけかえる
                        {
                            this.UpdateEnemy(commandData.targetNo, commandData.fromPosition, commandData.fromPosition);

                            if (!this.isWarp)
                            {
                                isEnemyMoved = true;
                            }
                        }
                    }
                }
                else
                {
                    // Every notification ends playback for this call, through the break at the end
                    // of this branch or the earlier break on an enemy summon.
                    if (commandData.action == RogueLib.COMMAND.ACTION.NOTIFICATION)
                    {
                        if (commandData.messageId == "A01" || commandData.messageId == "A13")//階段
                        {
                            RogueLib.RogueEngine.Instance.StateSaveEnable();
                            if (commandData.dataYml != string.Empty)
                            {
                                JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                                // The stair dialog opens only when the data says the stair is
                                // underfoot and the dialog is not already active; otherwise the
                                // turn goes straight on through eventReady.
                                if (json.GetOrDefault("underfoot", false) && !this._dialogStair.activeSelf)
                                {
                                    this.isStairDialogFirst = true;
                                }
                            }

                            if (this.isStairDialogFirst)
                            {
                                // The guide text depends on the command and the stair direction:
                                // A01 shows A17 when going up and A18 otherwise, and A13 shows
                                // A16.
                                if (commandData.messageId == "A01")
                                {
                                    if (this.isStairUp)
                                    {
                                        this.stairGuide.text = StringManager.T("A17");
                                    }
                                    else
                                    {
                                        this.stairGuide.text = StringManager.T("A18");
                                    }
                                }
                                else
                                {
                                    this.stairGuide.text = StringManager.T("A16");
                                }
                                this.isStairDialogFirst = false;
                                this._dialogStair.SetActive(true);
                                // The UI is disabled while the dialog is open; the stair-dialog
                                // check near the top then holds the loop until the dialog closes.
                                this._uiController.SetActiveUI(false);
                                this.logBuffer.add(StringManager.EditMessage(commandData.messageId, commandData.paramYml));
                            }
                            else
                            {
                                this.eventReady();
                            }
                        }
                        else if (commandData.messageId == "A02")
                        {
                            this.FallDown();
                            this.MessageWait(0.6f);
                        }
                        else if (commandData.messageId == "A03")
                        {
                            // The item number is read from the map cell at toPosition, so the
                            // engine must already have placed the item there. A20 does the same
                            // from exPosition, and A14 starts from the player.
                            this.makeItemObject(RogueLib.MapManager.Instance.mapArray[commandData.toPosition.x, commandData.toPosition.y].itemNo, commandData.toPosition.x, commandData.toPosition.y, false);
                            SoundManager.PlaySE("itemPutOff");
                            this.ShowItems();
                            this.miniMapManager.draw();
                        }
                        else if (commandData.messageId == "A20")
                        {
                            this.makeItemObjectFromPoint(RogueLib.MapManager.Instance.mapArray[commandData.toPosition.x, commandData.toPosition.y].itemNo, commandData.toPosition.x, commandData.toPosition.y, commandData.exPosition);
                            SoundManager.PlaySE("itemPutOff");
                            this.ShowItems();
                            this.miniMapManager.draw();
                        }
                        else if (commandData.messageId == "A14")
                        {
                            this.makeItemObjectFromPlayer(RogueLib.MapManager.Instance.mapArray[commandData.toPosition.x, commandData.toPosition.y].itemNo, commandData.toPosition.x, commandData.toPosition.y);
                            SoundManager.PlaySE("itemPutOff");
                        }
                        else if (commandData.messageId == "A05")//ホームへ戻る
                        {
                            this.logBuffer.add(StringManager.EditMessage(commandData.messageId, commandData.paramYml));
                            SoundManager.StopBGM(0);
                            // The saved run state is deleted before the home scene loads.
                            RogueLib.RogueEngine.Instance.StateDelete();
                            this.SetTimeScale();
                            MonoImortalSingleton<SceneChanger>.instance.ChangeScene("02_Home", new SceneChangerOption() { NoEyeCatch = true }).Subscribe();
                        }
                        else if (commandData.messageId == "A09")//アイテム取得数
                        {
                            JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                            string itemCode = json["itemCode"].ToString();
                            int itemCount = (int)json["itemCount"];
                            // The item counter is saved straight after each addition.
                            this.getItemCounter.AddItem(itemCode, itemCount);
                            this.getItemCounter.Save();
                        }
                        else if (commandData.messageId == "A12")//足元のアイテムが燃えた
                        {
                            MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("10_EffectMagicFire", commandData.fromPosition.x, commandData.fromPosition.y, Vector3.one, null);
                            this.MessageWait(0.2f);
                            for (int i = 0; i < this.itemObjectArray.Length; i++)
                            {
                                // Looks for a sprite whose index is no longer in the map's item
                                // dictionary and that stands on the burned cell, then destroys
                                // only the first match.
                                if (this.itemObjectArray[i] != null && !RogueLib.MapManager.Instance.itemDict.ContainsKey(i))
                                {
                                    ItemSpriteManager itemSprite = this.itemObjectArray[i].GetComponent<ItemSpriteManager>();
                                    if (itemSprite != null && itemSprite.x == commandData.fromPosition.x && itemSprite.y == commandData.fromPosition.y)
                                    {
                                        DestroyImmediate(this.itemObjectArray[i]);
                                        this.itemObjectArray[i] = null;
                                        this.miniMapManager.deleteItem(ref i);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (commandData.messageId == "P41")//PLAYER WARP
                        {
                            this.SetTimeScale();
                            this._playerManager.SetWarp(commandData.fromPosition.x, commandData.fromPosition.y);
                            this.reserveEffect = 4;//readyWarpPlayer
                            this.MessageWait(0.6f);
                        }
                        else if (commandData.messageId == "S13")
                        {
                            this.UpdateStatusAll();
                        }
                        else if (commandData.messageId == "S14")//罠の削除
                        {
                            // Trap sprites are keyed as y*42+x, so a trap at (5,2) uses key 89.
                            // The minimap is told to delete the trap even if no sprite was found.
                            int trapKey = commandData.fromPosition.y * 42 + commandData.fromPosition.x;
                            if (this.trapObjectArray.ContainsKey(trapKey))
                            {
                                Destroy(this.trapObjectArray[trapKey]);
                                this.trapObjectArray.Remove(trapKey);
                            }
                            this.miniMapManager.deleteTrap(ref trapKey);
                        }
                        else
                        {
                            if (commandData.messageId == "E49" || commandData.messageId == "E49@")//敵の召喚
                            {
                                JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                                int enemyNo = (int)json["enemyNo"];
                                RogueLib.EnemyClass summonedEnemy = RogueLib.EnemyManager.Instance.enemyClasses[enemyNo];
                                // A summoned enemy that died before it was drawn is skipped, and
                                // the break still ends playback.
                                if (summonedEnemy.IsDead)
                                {
                                    Debug.Log(string.Format("{0}は召喚されたが、描画される前に死んだ", summonedEnemy.Name));
                                    break;
                                }

                                bool noEffect = json.GetOrDefault("noeffect", false);
                                RogueLib.EnemyClass spawnedEnemy = this.SpawnEnemy(enemyNo);
                                if (!noEffect)
                                {
                                    MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("71_EffectDemonsRock", spawnedEnemy.position.x, spawnedEnemy.position.y, Vector3.one, null);
                                }
                                // Only the plain E49 writes a log line; E49@ summons silently.
                                if (commandData.messageId.Equals("E49"))
                                {
                                    this.logBuffer.add(StringManager.EditMessage(commandData.messageId, commandData.paramYml));
                                }
                                break;
                            }

                            if (commandData.messageId == "E53" || commandData.messageId == "E54")
                            {
                                this.fairyDialog.ClearMessage();
                                this.fairyDialog.AddMessage(StringManager.T(commandData.messageId));
                                // E53 and E54 show the translated text in the fairy dialog instead
                                // of the log. Other notifications are logged only when they carry
                                // parameters.
                                this.fairyDialog.Play(false, false, true, false, false, false);
                            }
                            else if (commandData.paramYml != string.Empty)
                            {
                                this.logBuffer.add(StringManager.EditMessage(commandData.messageId, commandData.paramYml));
                            }
                        }

                        break;
                    }

                    // Every command that gets this far sets the displayed hit points from its own
                    // snapshot before it is played.
                    this.now_hitpoint = commandData.hitPoint;
                    this.updateStatus();

                    if (commandData.action == RogueLib.COMMAND.ACTION.ATTACK)
                    {
                        //攻撃時

                        float messageWaitShortenRate = 0.6f;//複数回攻撃時の時間短縮

                        // The log line is built now and added only after the hit has been set up,
                        // just before the wait.
                        string log = StringManager.EditMessage(commandData.messageId, commandData.paramYml);
                        RogueLib.DamageInfo[] obj = commandData.obj as RogueLib.DamageInfo[];

                        if (commandData.messageId == "P01")//MULTI ATTACK
                        {
                            JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                            // The attack position comes from ATKPOSX and ATKPOSY and defaults to
                            // (0,0). The first hit uses obj[0] and the weapon's element hit
                            // effect.
                            POINT playerAttackPosition = new POINT(json.GetOrDefault("ATKPOSX", 0), json.GetOrDefault("ATKPOSY", 0));

                            string prefab = Master.PlayerElementInfo.GetArmamentHitEffectName();
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetHit2(prefab, playerAttackPosition, obj[0], this.isCriticalHit);

                            int burstCount = (int)json["burstCount"];
                            // Each extra burst hit i uses obj[i+1] and only fires when the
                            // equipped fang in slot i exists and is bursted. Its hit is delayed by
                            // BurstAttackInterval*(i+1), so the hits land one after another.
                            for (int i = 0; i < burstCount; i++)
                            {
                                if (RogueLib.PlayerManager.Instance.playerClass.equippedFangs[i].fang != null && RogueLib.PlayerManager.Instance.playerClass.equippedFangs[i].bursted)
                                {
                                    EnemyClass enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                                    // Enemies without NotDIRECTION or NotLOOKPLAYER are turned to
                                    // face the player before each burst hit.
                                    if (!enemyClass.IsDriverParam("NotDIRECTION") && !enemyClass.IsDriverParam("NotLOOKPLAYER"))
                                    {
                                        this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetDirection(DirectionHelper.InvertDirection(this._playerManager.GetDirection()), true);
                                    }
                                    this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetHit(string.Empty, obj[i + 1], false, this._playerManager.BurstAttackInterval * (i + 1));
                                }
                            }

                            this._playerManager.SetAttack(true, false, burstCount);
                            // isCriticalHit was raised by an earlier P33 in the same batch and is
                            // spent on this hit.
                            this.isCriticalHit = false;

                            if (burstCount > 0)
                            {
                                // The wait grows with the burst. With an interval of 10 and 3
                                // bursts it is 10*3/30+0.6 = 1.6 seconds; with no burst it stays
                                // 0.6.
                                messageWaitShortenRate = ((float)this._playerManager.BurstAttackInterval * burstCount / 30.0f) + 0.6f;
                            }

                            MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint();

                            RogueLib.EnemyClass enemyClassBoss = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                            // After any hit on a boss the boss gauge takes the current maximum and
                            // remaining HP.
                            if (enemyClassBoss != null && enemyClassBoss.IsBoss)
                            {
                                this._bosshpGaugeController.SetMaxHP(enemyClassBoss.maxHitPoint);
                                this._bosshpGaugeController.SetNowHPbyDamage(enemyClassBoss.hitPoint);
                            }


                        }
                        else if (commandData.messageId == "P02")//ONE ATTACK
                        {
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetHit(string.Empty, -1, false, 0);

                            MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint();

                            RogueLib.EnemyClass enemyClassBoss = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                            if (enemyClassBoss != null && enemyClassBoss.IsBoss)
                            {
                                this._bosshpGaugeController.SetMaxHP(enemyClassBoss.maxHitPoint);
                                this._bosshpGaugeController.SetNowHPbyDamage(enemyClassBoss.hitPoint);
                            }


                        }
                        else if (commandData.messageId == "P16")//ONE ATTACK+
                        {
                            JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                            int demage = (int)json["damage"];
                            // The damage comes from the JSON "damage" value; the -1 delay argument
                            // is passed as given.
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetHit(string.Empty, demage, this.isCriticalHit, -1);
                            this.isCriticalHit = false;

                            MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint();

                            RogueLib.EnemyClass enemyClassBoss = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                            if (enemyClassBoss != null && enemyClassBoss.IsBoss)
                            {
                                this._bosshpGaugeController.SetMaxHP(enemyClassBoss.maxHitPoint);
                                this._bosshpGaugeController.SetNowHPbyDamage(enemyClassBoss.hitPoint);
                            }

                        }

                        GameObject eneObj = this.enemyObjectArray[commandData.targetNo];

                        if (commandData.messageId == "E01" || commandData.messageId == "E02" || commandData.messageId == "E08")//ATTACK BY ENEMY
                        {
                            JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);

                            if (eneObj != null)
                            {
                                // A live enemy sprite turns to the attack direction and plays its
                                // attack. E01 applies the DamageInfo in obj with any pending
                                // critical flag from E33, while E02 applies -1 without a critical
                                // flag.
                                eneObj.GetComponent<EnemyManager>().SetDirection(commandData.direction, true);
                                eneObj.GetComponent<EnemyManager>().SetAttack(false, 0);
                            }

                            if (commandData.messageId == "E01")
                            {
                                RogueLib.DamageInfo attack = (RogueLib.DamageInfo)commandData.obj;
                                this._playerManager.SetDamage(attack, this.isCriticalDamage);
                                this.isCriticalDamage = false;
                            }
                            else if (commandData.messageId == "E02")
                            {
                                this._playerManager.SetDamage(-1, false);
                            }

                            // The player's hit points and maximum are taken from the command's
                            // JSON after the hit, overriding the snapshot set above.
                            this.now_hitpoint = (int)json["playerHitPoint"];
                            this.now_maxhitpoint = (int)json["playerMaxHitPoint"];
                            this.updateStatus();
                        }
                        else if (commandData.messageId == "E04")//ATTACK BY DAMAGE
                        {
                            if (eneObj != null)
                            {
                                RogueLib.DamageInfo damageInfo_ = (RogueLib.DamageInfo)commandData.obj;
                                eneObj.GetComponent<EnemyManager>().SetHit(string.Empty, damageInfo_, this.isCriticalHit, -1);
                                this.isCriticalHit = false;
                            }

                            RogueLib.EnemyClass enemyClassBoss = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                            if (enemyClassBoss != null && enemyClassBoss.IsBoss)
                            {
                                this._bosshpGaugeController.SetMaxHP(enemyClassBoss.maxHitPoint);
                                this._bosshpGaugeController.SetNowHPbyDamage(enemyClassBoss.hitPoint);
                            }

                        }




                        // Every attack command logs, waits and ends playback, so each hit gets its
                        // own pause.
                        this.logBuffer.add(log);
                        this.MessageWait(messageWaitShortenRate);
                        break;//攻撃が発生するコマンドはそこで、１つしか中断しない
                    }
                    else if (commandData.action == RogueLib.COMMAND.ACTION.IDLE)
                    {
                        //プレイヤーの場合
                        this.updateStatusNow();

                        // Idle turns refresh the status and burst points, and do not stop
                        // playback.
                        MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(true);
                    }
                    else if (commandData.action == RogueLib.COMMAND.ACTION.PLAINTEXT)
                    {
                        // The message ID is looked up in the stage's message list; a missing key
                        // only produces a warning, with no log line.
                        if (!StageDataManager.Instance.messageList.ContainsKey(commandData.messageId))
                        {
                            Debug.LogWarning("Could not translate TMX message: " + commandData.messageId);
                        }
                        else
                        {
                            this.logBuffer.add(StageDataManager.Instance.messageList[commandData.messageId]);
                        }

                        break;
                    }
                    else
                    {

                        //それ以外のMessageId時のLog追加
                        string messageIdHack = commandData.messageId;

                        if (messageIdHack == "P04")
                        {
                            //METHODの場合はMessageIdに含まれる情報を使う
                            JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                            // For P04, the ID used for logging comes from the data's "messageId";
                            // a missing value becomes "XXX", which is in the excluded list, so
                            // nothing is logged.
                            messageIdHack = json.GetOrDefault("messageId", "XXX");
                        }
                        if (messageIdHack != "S01")
                        {
                            string[] exceptMessageId = new string[] { "P109", "P51@", "E49@", "P94A", "P107", "P27@", "P204@", "XXX" };
                            // Listed IDs are never logged, and neither are commands whose
                            // parameters contain the "1":"@05" entry. Empty results are dropped as
                            // well.
                            if (!exceptMessageId.Contains(messageIdHack) && !commandData.paramYml.Contains("\"1\":\"@05\""))
                            {
                                string result = StringManager.EditMessage(messageIdHack, commandData.paramYml);

                                if (!string.IsNullOrEmpty(result))
                                {
                                    this.logBuffer.add(result);
                                }
                            }
                        }
                    }

                    if (commandData.messageId == "A15")//ドレインDialog
                    {
                        bool activeFangExist = false;
                        RogueLib.PLAYER.FANG[] fangs = RogueLib.PlayerManager.Instance.playerClass.equippedFangs;
                        // The drain dialog opens only if at least one of the three equipped fang
                        // slots holds a bursted fang; the command ends playback either way.
                        for (int i = 0; i < 3; i++)
                        {
                            if (fangs[i] != null && fangs[i].fang != null)
                            {
                                activeFangExist |= fangs[i].bursted;
                            }
                        }

                        if (activeFangExist)
                        {
                            this._dialogDespair.GetComponent<GeneralDialogManager>().OnOpen();

                            this._uiController.SetActiveUI(false);

                            this.logBuffer.add(StringManager.EditMessage(commandData.messageId, commandData.paramYml));
                        }

                        break;
                    }
                    else if (commandData.messageId == "E43" || commandData.messageId == "E48")//MIMIC解除、装飾物切替
                    {

                        // A dummy sprite is hidden, shrunk to zero and detached from the enemy
                        // before the real sprite is shown.
                        if (this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().dummySprite != null)
                        {
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().dummySprite.SetActive(false);
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().dummySprite.transform.localScale = Vector3.zero;
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().dummySprite = null;

                        }

                        bool viewFlag = true;
                        if (commandData.messageId == "E48")
                        {
                            JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                            // For E48 the real sprite is shown only if viewFlag is true, which is
                            // also the default. Otherwise the enemy is hidden on the minimap after
                            // its marker changes from item to enemy.
                            viewFlag = json.GetOrDefault("viewFlag", true);
                        }

                        if (viewFlag)
                        {
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetVisible();
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetSpecial();
                        }


                        SoundManager.PlaySE("unmimic");

                        this.miniMapManager.changeEnemyFromItem(commandData.targetNo);
                        if (!viewFlag)
                        {
                            this.miniMapManager.showEnemy(commandData.targetNo, false);
                        }

                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (commandData.messageId == "E05")//行動
                    {

                        RogueLib.EnemyClass enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                        if (enemyClass != null)
                        {
                            // The sprite takes the facing the engine holds for this enemy before
                            // its special action is shown.
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetDirection(enemyClass.direction, false);
                            this.enemyObjectArray[commandData.targetNo].GetComponent<EnemyManager>().SetSpecial();
                        }

                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (commandData.messageId == "E106")
                    {
                        break;
                    }
                    if (commandData.messageId == "P22")//アイテムを拾ったLOG
                    {
                        needUpdateItemTrap = true;

                        RogueLib.PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;

                        //{ "0": "100" } //@4コード
                        JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                        // Quote characters are stripped before parsing; a value that is still not
                        // a whole number makes int.Parse throw.
                        string geldstr = json["0"].ToString().Replace("\"", string.Empty);
                        int howMuch = int.Parse(geldstr);

                        makeEffectPickupGold2(player.position.x, player.position.y, howMuch);
                        break;
                    }
                    if (commandData.messageId == "P23")//アイテムを拾った
                    {
                        needUpdateItemTrap = true;
                        // itemNo -1 means the floor item. Any other value is a 1-based bag
                        // position, so itemNo 3 reads player.bag[2].
                        if (commandData.itemNo == -1)//足元アイテム
                        {
                            makeEffectPickup();
                            this.updateItemInfo();
                        }
                        else//カバンアイテム
                        {
                            RogueLib.PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
                            ExcelDataManager instance = ExcelDataManager.Instance;
                            Master.Item itemData = instance.GetItemData(player.bag[commandData.itemNo - 1].excelId);
                            // Picking up a fang clears the dungeon: the BGM stops for the jingle,
                            // the clear is saved and saving disabled, isClear is set, and the
                            // countdown at the top of mainLoop starts from now.
                            if (itemData.FittingType.Contains("fang"))
                            {
                                //SE変更: BGM止めなければならない
                                SoundManager.StopBGM(0);
                                SoundManager.PlaySE("jingle_getfang");

                                this._playerManager.SetGet(itemData.Mapchip, 1, 300, 0);
                                RogueLib.RogueEngine.Instance.SystemData.isClear = true;
                                RogueLib.RogueEngine.Instance.StateSave();
                                RogueLib.RogueEngine.Instance.StateSaveDisable();
                                this.isClear = true;
                                this.demoWaitStartTime = UnityEngine.Time.time;

                                this.getFangName = itemData.Name;

                                this.MessageWait(0.6f);

                                break;
                            }

                            makeEffectPickup();
                            // Items whose ExtraType is not NONE are counted, and the fairy shows
                            // the item's description the first time one is obtained in total.
                            if (itemData.ExtraType != "NONE")
                            {
                                this.getItemCounter.AddItem(itemData.ItemCode, 1);
                                if(this.getItemCounter.IsTotalNewGetItem(itemData.ItemCode)){
                                    this.fairyDialog.ClearMessage();
                                    this.fairyDialog.AddMessage(itemData.Description);
                                    this.fairyDialog.Play(false, false, true);
                                    this.getItemCounter.ResetTotalNewGetItem(itemData.ItemCode);

                                    this.MessageWait(0.6f);
                                }
                            }
                            
                            this.updateItemInfo();
                        }

                        break;
                    }
                    else if (commandData.messageId == "P102")//罠見ける命中
                    {
                        needUpdateItemTrap = true;

                        break;
                    }
                    else if (commandData.messageId == "P33")//CRITICAL ATTAK
                    {
                        // P33 only raises the flag and continues, so the next attack in the same
                        // batch is played as a critical hit.
                        this.isCriticalHit = true;

                        continue;
                    }
                    else if (commandData.messageId == "E33")//DAMAGE CRITICAL
                    {
                        this.isCriticalDamage = true;

                        continue;
                    }
                    else if (commandData.messageId == "P08")//UP
                    {
                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (commandData.messageId == "P57")//POINT でのダメージ
                    {
                        SoundManager.PlaySE("playerDamage");
                        float interval = -1.0f;
                        // Without a DamageInfo object the damage is read from paramYml key "1",
                        // and an optional WaitTime is parsed. A WaitTime that fails to parse
                        // becomes 0, because float.TryParse writes 0 on failure.
                        if (commandData.obj == null)
                        {
                            JObject json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                            string geldstr = json["1"].ToString().Replace("\"", string.Empty);
                            int damage = int.Parse(geldstr);

                            this._playerManager.SetDamage(damage, false);
                            
                            if (json.Contains("WaitTime"))
                            {
                                float.TryParse(json["WaitTime"].ToString(), out interval);
                            }
                        }
                        else
                        {
                            this._playerManager.SetDamage(((RogueLib.DamageInfo)commandData.obj), false);
                        }

                        // A negative interval (none given) waits 0.6 seconds, a positive one waits
                        // that long, and exactly 0 sets no wait.
                        if( interval < 0.0f ){
                            this.MessageWait(0.6f);
                        }else if(interval > 0.0f ){
                            this.MessageWait(interval);
                        }
                        break;
                    }
                    else if (commandData.messageId == "P13")//GAME OVER FOUND
                    {
                        // The flag only marks the game over; the block after the loop acts on it
                        // once the engine phase is GAMEOVER.
                        this.gameOverFlag = true;
                        continue;
                    }
                    else if (commandData.messageId == "P04")//敵が死んだ
                    {
                        if (this.enemyObjectArray[commandData.targetNo] != null)
                        {
                            // demoEnemy makes the death check near the top hold the loop until the
                            // enemy's death display is over.
                            this.demoEnemy = commandData.targetNo;
                            this.enemyObjectArray[commandData.targetNo].gameObject.GetComponent<EnemyManager>().SetDead();

                            // A positive itemNo marks a dropped fang, and a non-zero eventNo marks
                            // it as plus-valued.
                            if (commandData.itemNo > 0)//DropFangがある場合
                            {
                                this.enemyObjectArray[commandData.targetNo].gameObject.GetComponent<EnemyManager>().isDropFang = true;
                                this.enemyObjectArray[commandData.targetNo].gameObject.GetComponent<EnemyManager>().isPlusValue = (commandData.eventNo != 0);
                            }

                            RogueLib.EnemyClass enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                            // An invisible enemy is made visible for its death, and its
                            // invisibility is cleared in the engine.
                            if (enemyClass.IsInvisible)
                            {
                                this.enemyObjectArray[commandData.targetNo].gameObject.GetComponent<EnemyManager>().SetVisible();
                                enemyClass.ClearInvisible();
                            }


                        }

                        this.miniMapManager.showEnemy(commandData.targetNo, false);

                        this.MessageWait(0.1f);
                        break;
                    }
                    else if (commandData.messageId == "P117")//FIRE WAVEで倒れる
                    {
                        this.demoEnemy = commandData.targetNo;
                        this.enemyObjectArray[commandData.targetNo].gameObject.GetComponent<EnemyManager>().SetDead();
                        RogueLib.EnemyClass enemyClass = RogueLib.EnemyManager.Instance.enemyClasses[commandData.targetNo];
                        if (enemyClass.IsInvisible)
                        {
                            this.enemyObjectArray[commandData.targetNo].gameObject.GetComponent<EnemyManager>().SetVisible();
                            enemyClass.ClearInvisible();
                        }

                        this.miniMapManager.showEnemy(commandData.targetNo, false);


                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (commandData.messageId == "P21")//足元にアイテム発生した
                    {
                        this._uiController.SetPickUpButton();
                    }
                    else if (commandData.messageId == "P25")//ポーション使用
                    {
                        ExcelDataManager instance1 = ExcelDataManager.Instance;
                        Master.Item itemData = instance1.GetItemData(commandData.itemNo);
                        // Only potion types play the drink animation and stop playback; any other
                        // item continues with the next command.
                        if (itemData.FittingType.Contains("potion") || itemData.FittingType.Contains("posion"))
                        {
                            this._playerManager.SetDrink();

                            this.MessageWait(0.6f);
                            break;
                        }
                    }
                    else if (commandData.messageId == "P173")
                    {
                        this._playerManager.SetThrow();

                        float wait = 0.6f;
                        if (this.m_effectCreator != null)
                        {
                            // The wait is whatever the throw effect returns, or 0.6 seconds if
                            // there is no effect creator. A targetNo of 0 also plays the wall
                            // sound after that wait.
                            wait = this.m_effectCreator.MakeItemThrow(commandData.itemNo, commandData.fromPosition.x, commandData.fromPosition.y, commandData.exPosition.x, commandData.exPosition.y);
                        }

                        if (this.isDropedItem)
                        {
                            this._uiController.SetPickUpButton();
                        }

                        this.MessageWait(wait);

                        if (commandData.targetNo == 0)//地面衝突
                        {
                            StartCoroutine(this.playSoundWait(wait, "item_wall"));
                        }
                        break;

                    }
                    else if (commandData.messageId == "P27" || commandData.messageId == "P27@")
                    {
                        this._playerManager.SetThrow();

                        SoundManager.PlaySE("item_throw");

                        float wait = 0.6f;
                        if (this.m_effectCreator != null)
                        {
                            wait = this.m_effectCreator.MakeItemThrow(commandData.itemNo, commandData.fromPosition.x, commandData.fromPosition.y, commandData.exPosition.x, commandData.exPosition.y);
                        }

                        this.MessageWait(wait);

                        if (commandData.targetNo == 0)//地面衝突
                        {
                            StartCoroutine(this.playSoundWait(wait, "item_wall"));
                        }
                        break;
                    }
                    else if (commandData.messageId == "P28")//巻物
                    {
                        ExcelDataManager instance1 = ExcelDataManager.Instance;
                        Master.Item itemData = instance1.GetItemData(commandData.itemNo);
                        if (this.isDropedItem)
                        {
                            this._uiController.SetPickUpButton();
                        }
                        // Non-scroll items fall through without stopping playback. Scrolls start
                        // the read animation and may request a reserved effect: S02 and S03 store
                        // 8, S06 stores 2, and S07 and S08 store 6.
                        if (itemData.FittingType.Contains("scrool"))
                        {
                            this._playerManager.SetRead();

                            switch (itemData.ItemCode)
                            {
                                case "S02":
                                case "S03":
                                    this.reserveEffect = 8;//updateMapDirect
                                    break;
                                case "S06":
                                    this.reserveEffect = 2;
                                    break;
                                case "S07":
                                case "S08":
                                    this.reserveEffect = 6;
                                    break;
                            }

                            //重なるエフェクト
                            needUpdateItemTrap = true;
                            MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("38_EffectScrollInvoke");
                            this.MessageWait(0.6f);

                            break;
                        }
                    }
                    else if (commandData.messageId == "P37")//武器を振る無効
                    {
                        float messageWaitTime = 0.6f;

                        this._playerManager.SetSwing();

                        this.MessageWait(messageWaitTime);
                        break;
                    }
                    else if (commandData.messageId == "P38")//矢を打つ
                    {
                        SoundManager.PlaySE("shotArrow");

                        this._playerManager.SetArrow();

                        this.updateArrowInfo();

                        float messageWaitTime = 0.6f;

                        if (this.m_effectCreator != null)
                        {
                            // The wait is the length of the arrow effect from fromPosition to
                            // toPosition, or 0.6 seconds with no effect creator.
                            messageWaitTime = this.m_effectCreator.MakeArrow(false, commandData.fromPosition.x, commandData.fromPosition.y, commandData.toPosition.x, commandData.toPosition.y);
                        }

                        this.MessageWait(messageWaitTime);
                        break;
                    }
                    else if (commandData.messageId == "P59")//足元アイテムの交換
                    {
                        // Set here and read by P173 and P28, which show the pick-up button while
                        // it is true.
                        this.isDropedItem = true;

                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (commandData.messageId == "P41")//PLAYER WARP
                    {
                        this.SetTimeScale();

                        this._playerManager.SetWarp(commandData.fromPosition.x, commandData.fromPosition.y);

                        // reserveEffect 4 makes the reserved-effect block redraw the map with the
                        // warp transition once the warp animation ends.
                        this.reserveEffect = 4;//readyWarpPlayer
                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (commandData.messageId == "P42")//ATTACK被ダメージ
                    {
                        break;
                    }
                    else if (commandData.messageId == "P48")//満腹度減少
                    {
                        SoundManager.PlaySE("statusDown");
                    }
                    else if (commandData.messageId == "P65")//満腹度減少
                    {
                        SoundManager.PlaySE("statusDown");
                    }
                    else if (commandData.messageId == "P51" || commandData.messageId == "P51@")//罠
                    {
                        this.SetTimeScale();

                        ExcelDataManager instance = ExcelDataManager.Instance;
                        Master.Trap trapData = instance.GetTrapData(commandData.trapExcelId);

                        RogueLib.MAP.TRAP.TYPE type = RogueLib.MAP.TRAP.Trap.getType(trapData.DriverName);
                        switch (type)
                        {
                            case RogueLib.MAP.TRAP.TYPE.SPECIAL:
                                break;
                            case RogueLib.MAP.TRAP.TYPE.TELEPORTATION:
                                // All three teleport types mark the warp and move the player
                                // sprite straight to fromPosition.
                                this.isWarp = true;
                                this.updateDirectPlayer(commandData.fromPosition);
                                break;
                            case RogueLib.MAP.TRAP.TYPE.TELEPORTATIONENSURE:
                                this.isWarp = true;
                                this.updateDirectPlayer(commandData.fromPosition);
                                break;
                            case RogueLib.MAP.TRAP.TYPE.DIRECTTELEPORTATION:
                                this.isWarp = true;
                                this.updateDirectPlayer(commandData.fromPosition);
                                break;
                            case RogueLib.MAP.TRAP.TYPE.LANDMINE:
                                break;
                            case RogueLib.MAP.TRAP.TYPE.RUST:
                                break;
                            case RogueLib.MAP.TRAP.TYPE.SLEEPINGGAS:
                                break;
                            case RogueLib.MAP.TRAP.TYPE.POISON:
                                break;
                            case RogueLib.MAP.TRAP.TYPE.PIT:
                                break;
                            case RogueLib.MAP.TRAP.TYPE.BEARTRAP:
                                break;
                            case RogueLib.MAP.TRAP.TYPE.EXPLOSION:
                                break;
                        }
                        // SPECIAL traps only end playback. Other trap types play their effect
                        // coroutine, refresh items and traps unless a mine is pending, and wait 1
                        // second after a teleport or 0.6 seconds otherwise.
                        if (type != RogueLib.MAP.TRAP.TYPE.SPECIAL)
                        {
                            base.StartCoroutine(this.makeTrapEffect(type));
                            if (!this.isLandmine) needUpdateItemTrap = true;
                            if (this.isWarp)
                            {
                                this.MessageWait(1f);
                            }
                            else
                            {
                                this.MessageWait(0.6f);
                            }
                        }

                        break;
                    }
                    else if (commandData.messageId == "P53")//敵が階段を発見
                    {
                        needUpdateItemTrap = true;

                        this.MessageWait(0.6f);
                        break;
                    }

                    else if (commandData.messageId == "P72")//自分への状態変化
                    {
                        this._playerManager.SetFangAttack(-1);
                        this.MessageWait(0f);
                        break;
                    }

                    else if (commandData.messageId == "P84")//MAP看破発動
                    {
                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (commandData.messageId == "P90")//MAPを見る
                    {
                        needUpdateItemTrap = true;
                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (commandData.messageId == "P93")//LAND MINE発動
                    {
                        // Clears the pending-mine flag raised when this command was queued.
                        this.isLandmine = false;
                        SoundManager.PlaySE("trapLandmine");

                        if (this.m_effectCreator != null)
                        {
                            this.m_effectCreator.CreateEffectOnEffectRoot("66_EffectMine");
                        }

                        this.MessageWait(1f);
                        break;
                    }
                    else if (commandData.messageId == "P46")//魔竜特効付きのアイテムを盗まれた
                    {
                        JObject json = JsonConvert.DeserializeObject<JObject>(commandData.paramYml);
                        string geldstr = json["0"].ToString().Replace("\"", string.Empty);

                        this._dialogPickupFang.SetActive(true);
                        // The label is filled with the result string that uses the stripped value
                        // from paramYml key "0".
                        this._dialogPickupFang.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = StringManager.T("System:DUNGEON_RESULT_WITH_ITEM", geldstr);

                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (commandData.messageId == "P49")//"フロアの罠や足元アイテムに感知を適用"
                    {
                        updateItemTrap();
                        // P49 refreshes items and traps at once and playback continues.
                        continue;
                    }
                    else if (commandData.messageId == "P129" || commandData.messageId == "P130" || commandData.messageId == "P88")//マップの瞬間マッピング
                    {
                        // The map switches to VIEWTRAP drawing before the player view, enemies,
                        // items and traps are refreshed.
                        RogueLib.MapManager.Instance.SetDrawMapMode("VIEWTRAP");
                        RogueLib.MapManager.Instance.UpdatePlayer();
                        this.ShowAllEnemys();
                        this.updateItemTrap();
                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (commandData.messageId == "P171" || commandData.messageId == "P228")//quaff
                    {
                        JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                        // A quaff or throw requests an item and trap refresh only when its data
                        // says "pickup"; both stop playback.
                        bool pickup = json.GetOrDefault("pickup", false);
                        if (pickup)
                        {
                            needUpdateItemTrap = true;
                        }
                        break;
                    }
                    else if (commandData.messageId == "P172" || commandData.messageId == "P229")//throw
                    {
                        JObject json = JsonConvert.DeserializeObject<JObject>(commandData.dataYml);
                        bool pickup = json.GetOrDefault("pickup", false);
                        if (pickup)
                        {
                            needUpdateItemTrap = true;
                        }
                        break;
                    }
                    else if (commandData.messageId == "P139")//shdow egg
                    {
                        UpdateStatusNow();
                        this.updateStatus();
                        // P139 refreshes the status twice over and playback continues.
                        continue;
                    }
                    else if (commandData.messageId == "P203")//床にアイテムを置いた時
                    {
                        ScriptMachine.Instance.ExecuteSafe("Hooks.PlayerPutItem");

                        SoundManager.PlaySE("getItem");

                        needUpdateItemTrap = true;

                        this.MessageWait(0.6f);

                        // The option defaults to false; when set, the item menu opens again on the
                        // next idle call.
                        if (Configure.GetBool("Game.OpenItemMenuAfterPutItem", false))
                        {
                            isAutoOpenItemMenu = true;
                        }

                        break;
                    }
                    else if (commandData.messageId == "P204" || commandData.messageId == "P204@")//床にアイテムを置いた時
                    {

                        needUpdateItemTrap = true;

                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (commandData.messageId == "P205")//捨てたものが壊れた
                    {
                        // The Lua hook receives the target position as its only argument.
                        ScriptMachine.Instance.ExecuteSafe("Hooks.PlayerThrowAndBrokenFolder", new object[] {commandData.toPosition});

                        needUpdateItemTrap = true;

                        this.MessageWait(0.6f);
                        break;
                    }
                    else if (!string.IsNullOrEmpty(commandData.messageId))
                    {
                        // Any other non-empty ID is offered to GameManagerCommandPresentation; a
                        // command that is created is executed and ends playback, and with none
                        // created playback simply continues.
                        GameManagerCommandPresentation.Command command = GameManagerCommandPresentation.Command.Create(commandData.messageId, commandData);
                        if (command != null)
                        {
                            command.Execute(this);
                            break;
                        }
                    }
                }
            }

            if (this.viewCommandList.Count > 0 && ct > 0)
            {
                // Removes the played prefix, including the command that stopped the loop, so it is
                // not played twice.
                this.viewCommandList.RemoveRange(0, ct);//Queue
            }


            //止まって表示を書き換える前のタイミング
            if (this.viewCommandList.Count == 0)
            {
                // Once the batch is fully played, leftover status icons on the player and on every
                // acting enemy are reset.
                this._playerManager.UpdateStatusIcon(null);
                this.UpdateFootOnButton();
                //終わりに敵にステータスが残っていた場合はリセットする
                foreach (int actionNo in RogueLib.EnemyManager.Instance.actionList)
                {
                    if (this.enemyObjectArray[actionNo] != null)
                    {
                        this.enemyObjectArray[actionNo].GetComponent<EnemyManager>().UpdateStatusIcon();
                    }
                }
                bool end = false;
                UnityEngine.Color color = new UnityEngine.Color(1, 1, 1);
                // The gauge is shown when any boss shares the player's room; it takes the first
                // font colour for that boss's element, and with several bosses the last one in the
                // list wins.
                foreach (RogueLib.EnemyClass enemy in RogueLib.EnemyManager.Instance.enemyClasses)
                {
                    if (enemy.IsBoss && enemy.inRoomNo == this.inRoomNo)
                    {
                        end = true;
                        color = DfangUtil.GetElementFontColors((RogueLib.ELEMENT.TYPE)enemy.elementType)[0];
                    }
                }
                //下画面にボスのHPを表示している部屋にいるか
                if (end)
                {
                    // The colour is set only as the gauge is switched on, so an open gauge keeps
                    // its colour.
                    if (!this._bosshpGaugeController.transform.parent.gameObject.activeInHierarchy)
                    {
                        this._bosshpGaugeController.SetColor(color);
                        this._bosshpGaugeController.transform.parent.gameObject.SetActive(true);
                    }
                }
                else
                {
                    this._bosshpGaugeController.transform.parent.gameObject.SetActive(false);
                }
            }
        }

        //敵がエフェクトを経由して移動した場合はここで表示を更新したほうが早い
        if (needUpdateItemTrap || isEnemyMoved)
        {
            // Runs once after playback however many commands asked for it.
            updateItemTrap();
        }

        if (this.gameOverFlag && RogueLib.RogueEngine.Instance.phase == PHASE.GAMEOVER) //死亡判定+
        {
            //チュートリアル時はセルフリタイアに

            bool might_tutorial = (RenriRia.CS.PlayerPrefs.GetBool("in_tutorial_dungeon", true) == true);
            // A missing in_tutorial_dungeon key counts as a tutorial, so the death becomes a
            // retirement.
            if ( might_tutorial )
            {
                this.gameOverFlag = false;
                this.Retire();
                return;
            }
            else if (!RogueLib.RogueEngine.Instance.IsPlayLuaEventFlag && !this.fairyDialog.IsRunning)
            {                
                // The game over is handled only when no Lua event and no fairy dialog is running;
                // until then the flag stays set and the check repeats on later calls. GAMEOVERING
                // is set first so this branch runs once.
                RogueLib.RogueEngine.Instance.phase = PHASE.GAMEOVERING;
                this.gameOverFlag = false;
                this.UpdateStatusNow();
                this.updateStatus();

                if (this.IsAutoPlayFlag)
                {
                    this.OnAutoButton();
                }               

                JObject jsonData = new JObject();
                jsonData["dungeon_id"] = this.dungeonNo;
                jsonData["stage_id"] = RogueLib.RogueEngine.Instance.Stage.stageId;
                jsonData["floor"] = RogueLib.RogueEngine.Instance.GetFloorNo();
                jsonData["continue"] = RogueLib.RogueEngine.Instance.SystemData.continueCount;
                jsonData["time"] = RogueLib.RogueEngine.Instance.SystemData.playTime;
                jsonData["dungeon_start_uuid"] = RogueLib.RogueEngine.Instance.SystemData.playGuid;
                // The retire request reports the dungeon, stage, floor, continues, play time and
                // run id; its response is ignored.
                WebApiManager.Instance.Request("game/retire", jsonData, (result) =>
                {

                });
                SoundManager.PauseBGM(true);
                SoundManager.PlaySE("playerDead");
                this._dialogGameOver.SetActive(true);
                this._itemManager.CloseItemMenu();
                this._uiController.SetActiveUI(false);
                this.is_gameover = true;
                this._playerManager.SetDead();
                this.MessageWait(0.6f);

                // Pending view commands are dropped and the engine runs one more time without a
                // frame update.
                this.viewCommandList.Clear();
                RogueLib.RogueEngine.Instance.Run();

                RogueLib.RogueEngine.Instance.UpdateFrame(false);
                this.buttonLogView.SetActive(false);
                this.buttonAuto.gameObject.SetActive(false);
            }
        }
 

        //Dialogが終わったらもどす。
        if (!this._dialogGameOver.activeSelf)
        {
            RogueLib.PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
            // While the game-over dialog is not shown, the sprite always faces the direction the
            // engine holds for the player.
            this._playerManager.SetDirection(player.direction);
        }



    }

}
