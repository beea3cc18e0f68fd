/*
 * Plays back, on screen, a battle whose rules run in a separate engine. Each frame, mainLoop steps
 * the engine, moves its queued commands into viewCommandList, and turns them into animations,
 * sounds, log lines and timed waits. MessageWait pauses the engine until its duration ends, and
 * mainLoop's NextMessage call resumes it, so most commands get their own pause before the next is
 * shown. Start runs battles in a loop and waits on EndMainFlag after each one; in solo-duel mode
 * it then continues on the same stage, moves to the next stage, or shows the final result. At game
 * over the class saves solo-duel statistics to the server and opens a result or continue dialog.
 * OnBackHome and its helpers send clear or retire requests and return to the home scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;
using UniRx;
using RenriRia.CS;

using SLua;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

[CustomLuaClass]
public partial class PVPManager : GameManager
{
	/// <summary>
	/// Size of the tile window kept active around the camera in UpdateMap. The window starts 4
	/// columns left of and 6 rows above the camera tile, so a camera at (10,20) keeps columns 6 to
	/// 14 and rows 14 to 25 active and deactivates every other map object.
	/// </summary>
	const int drawMapWidth = 9;
	const int drawMapHeight = 12;

	// Demo constants
	const float moveDemoDurationBaseTime = 0.1f;
  
  public GameObject _BattleStartAnimation = null;

  /// <summary>
  /// Index 0 shows party 1's total and maximum hit points, index 1 shows party 2's; a party the
  /// engine no longer returns is shown as 0. They are refreshed at game over, when a command batch
  /// drains with redrawGuageFlag set, and by UpdateHPGaugeAll.
  /// </summary>
  public PVPPartyHitPointGuage[] partyGuage;

  // Ingame task parameters
  bool playFlag = false;
	private RogueLib.STRUCT.STAGE param;
  
  /// <summary>
  /// Speed step appended to the "TimeScale.Game.PVP" key that mainLoop uses to set Time.timeScale
  /// each frame. OnChangeSpeed cycles it 1, 2, 3, 1; boss deaths, skill fever start and the end of
  /// overkill force it back to 1, and makeOverKillIcon raises it to 3 when its medal animation
  /// ends.
  /// </summary>
  int pvp_play_speed_rate;
  UIButton button_speed_rate;
  
  /// <summary>
  /// While set, mainLoop returns right after the clear check, so neither the engine nor the command
  /// list advances. Only OnPause flips it.
  /// </summary>
  bool is_pvp_pause = false;
  UIButton button_pause;
  UIButton button_result;
  /// <summary>
  /// Set from the party hit point totals when P13 is handled in solo-duel mode, with a tie counting
  /// as a win. It chooses the win or lose jingle and effect, whether dispResultDialogOrContinue
  /// shows the result or the continue dialog, and which branch OnBackHome takes.
  /// </summary>
  bool is_pvp_win = false;
  
  public long history_id = 0;
  /// <summary>
  /// Stage of the current solo-duel battle. A continue queues it again, and the game-over analytics
  /// events report it.
  /// </summary>
  public int stage_id = 0;

  bool IsOpeningAnimation;
  
  ////////////////////////////////////////////////////////////////////////////////
  // PVP メダル情報
  GameObject support_medals;

  /// <summary>
  /// Toggled by OnTapScreen while is_play_game is set, then pushed to both sides' medal managers so
  /// their soul text shows or hides together.
  /// </summary>
  public bool IsDispSouls;
  public GameObject objSoulHacker;

  ////////////////////////////////////////////////////////////////////////////////
  // 戦闘前の評価表示用

  // 古い評価
  public MonsterFang[] oldFangs;

  /// <summary>
  /// Once set, mainLoop stops early every frame, and dispResult and the delayed result coroutines
  /// do not open a second dialog. OnReplay clears it.
  /// </summary>
  bool is_disp_result = false;
  PvpLeagueRanking[] oldRankings;
  public int oldGrade;
  public int oldPoint;
  public GameObject objBossMessage;
  public UILabel labelBossMessage;

  ////////////////////////////////////////////////////////////////////////////////

  bool IsTapScreen;
  public Master.PresentCommand BattleReward;
  public GameObject prefabTurnStart;
  public GameObject prefabTurnStartStop;
  /// <summary>
  /// The turn banner that paused play. OnTapScreen and OnUnlock shrink it to zero scale when play
  /// resumes, instead of destroying it.
  /// </summary>
  GameObject dispTurnStartStop;

  /// <summary>
  /// When set, each turn start shows the stopping banner and calls OnPause instead of the timed
  /// banner. OnPushTurnStopMode toggles it.
  /// </summary>
  bool is_turn_stop_mode;

  /// <summary>
  /// Enemy number of the first living party 1 character, taken when an E04 hit is shown in solo
  /// duel. hideEnemy and dispAssistFang place the assist fang on this character's position and
  /// shrink this character to zero scale; ResetFangChange restores it.
  /// </summary>
  int leaderNo;
  public long mvp_fang_id;
  /// <summary>
  /// When true, every turn start shows the stopping banner and pauses. In solo duel it also plays
  /// the sword cut-in for 3.3 s if an assist skill is available, otherwise for 1.3 s.
  /// </summary>
  public bool IsAssistCutinType = false;
  public int AssistSkillPower;

  public bool IsInterMission;
  GameObject objInterMission;

  /// <summary>
  /// Activated when skill fever starts (E100) and deactivated at P13. Its activeInHierarchy is the
  /// test P13 uses to decide whether the overkill medal auras need clearing.
  /// </summary>
  public GameObject objOverKillFilter;

  /// <summary>
  /// Zero-based turn number taken from each S19 command's targetNo; banners show now_turn + 1, so
  /// turn 0 reads "TURN 1".
  /// </summary>
  int now_turn;
  /// <summary>
  /// Makes CheckAssistSkillNotUse run at most once, whichever of skill fever start or game over
  /// comes first.
  /// </summary>
  bool is_checked_assist_skill;
  /// <summary>
  /// Handshake with the Start loop. Start launches StartMain, then polls EndMainFlag each frame.
  /// dispResult and dispSoloDuelResult set it in solo duel, and ContinueSoloDuel sets it together
  /// with ContinueFlag so Start takes the continue path.
  /// </summary>
  bool EndMainFlag;
  bool ContinueFlag;

  public PVPManagerParam pvpparam;
  public RogueLib.PVPEngine pvpengine;

  /// <summary>
  /// Set by OnResult in solo duel to skip to the end. mainLoop then runs the engine to completion
  /// in one frame without animation, and MessageWait becomes a no-op. The P13 handler clears it and
  /// hides ObjSilentDemoFilter.
  /// </summary>
  public bool is_silent_demo = false;
  public GameObject ObjSilentDemoFilter;

  public GameObject ObjOverKill;
  /// <summary>
  /// Looked up only in solo-duel mode in Start and otherwise left null, which is why the overkill
  /// checks in the damage and defeat handlers test it for null first.
  /// </summary>
  OverKillManager overKillManager;

  public bool is_play_game;
  /// <summary>
  /// mainLoop does nothing until OnStartBattle sets this.
  /// </summary>
  bool isStarted;
  /// <summary>
  /// Cleared when floorResetCoroutine1 has loaded every enemy prefab it needs, or has given up
  /// after a load failure.
  /// </summary>
  bool runFloorResetCoroutine = false;

  GameObject bossEnemy;
  int bossEnemyNo;
  /// <summary>
  /// Character number of a boss whose Lua TurnStart function runs at every turn start; 0 or below
  /// disables that call.
  /// </summary>
  public int charaBossEnemyNo;
  /// <summary>
  /// Turn last shown on the turn gear and label. UpdateStatus rotates the gear by the difference
  /// from the engine's current turn.
  /// </summary>
  int last_turn;
  /// <summary>
  /// Set once a leave or replay flow starts, so repeated taps on the same button do nothing.
  /// OnBackHome(force: true) ignores it.
  /// </summary>
  bool startBack = false;
  public DialogGameOver dialogGameOver;
  GameObject effect_assist;
  public bool IsLeaderChangeEnd;

  /// <summary>
  /// Per-tile visibility used by ShowItems, sized 42 by 68 like the map loops in UpdateMap.
  /// CreatePlayerViewArea fills it from one room's mask.
  /// </summary>
  bool[,] viewFlag = new bool[42, 68];
  /// <summary>
  /// Index 0 holds party 1's medal panel and index 1 party 2's. The assist (support) medals are a
  /// separate object, support_medals.
  /// </summary>
  GameObject[] medals = new GameObject[2];
  public bool IsEnemyHpGauge = true;
  /// <summary>
  /// Decides whether the party gauges are redrawn when the current command batch drains. Move
  /// commands and P01 hits set it; reserved effects, pending death animations and P04 defeats clear
  /// it, so the gauge does not jump ahead of the death animation.
  /// </summary>
  bool redrawGuageFlag = true;
  string[] active_souls = new string[2];
  public bool IsGameOverFlag = true;
  /// <summary>
  /// Used only when Configure's "PvpAutoTest" flag is on, to compare the end state of playback with
  /// the values recorded by EndSimu.
  /// </summary>
  PvpAutoTest pvpAutoTest = new PvpAutoTest();

  /// <summary>
  /// Casts the shared GameManager singleton, so it throws InvalidCastException when the current
  /// game manager is a different subclass.
  /// </summary>
  public static PVPManager GetPVPInstance() {
    return (PVPManager)MonoSingleton<GameManager>.instance;
  }

  /// <summary>
  /// These mode checks read the PVPManagerParam singleton on each call rather than the cached
  /// pvpparam, so they give the right answer even before Start assigns that field.
  /// </summary>
  public bool IsPvpPlayMode {
    get {
      return (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.PVPplay) ? true : false;
    }
  }

  public bool IsReplayMode {
    get {
      return (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.PVPreplay) ? true : false;
    }
  }

  public bool IsSoloDuelMode {
    get {
      return (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay) ? true : false;
    }
  }

  public bool IsCoverParty {
    get {
      return IsSoloDuelMode;
    }
  }

	// Use this for initialization
	IEnumerator Start () 
	{
    // Waits until the scene change has finished before reading the parameter and engine
    // singletons.
    yield return MonoImortalSingleton<SceneChanger>.Instance.OnFinishChangeScene.First().StartAsCoroutine();
    
    pvpparam = Singleton<PVPManagerParam>.Instance;
    pvpengine = RogueLib.PVPEngine.Instance;

    Singleton<UserData>.Instance.SoloDuelPlaying = 0;
    
    if (IsSoloDuelMode) {
      // The overkill panel is looked up only in solo duel, so in other modes overKillManager stays
      // null.
      GameObject obj_okm = Util.UIFindName("Panel(20_OverKill)");
      if (obj_okm != null) {
        overKillManager = obj_okm.GetComponent<OverKillManager>();
      }

      // A StageId of 0 means no stage has been chosen yet, so the dungeon's first stage is used.
      if (pvpparam.SoloDuelHistory.StageId == 0) {
        pvpparam.SoloDuelHistory.StageId = StageDataManager.Instance.GetDungeonData(pvpparam.SoloDuelHistory.DungeonId).StartStageId;
      }
    }
    
		// Each pass runs one battle. ContinueFlag and EndMainFlag are reset, StartMain is started
		// as its own coroutine, and this loop yields a frame at a time until EndMainFlag is set.
		// Outside solo duel the block below is skipped and the next pass starts at once.
		while (true) {
			ContinueFlag = false;
	    EndMainFlag = false;

			StartCoroutine(StartMain());
	    while (!EndMainFlag) {
	      yield return 0;
	    }
      
	    if (IsSoloDuelMode) {
        Debug.Log("solo_duel: 次戦チェック開始");

        // Before the next battle, each party 1 character's maximum hit points are rebuilt from its
        // fang's base Hp times PVP.Correction.spawnHitPoint (default 1), truncated to int. For
        // example, Hp 1000 with a factor of 1.25 gives 1250.
        foreach (RoguePVP.Character chara in RogueLib.PVPEngine.characters.FindInParty(1)) {
          chara.enemyClass.MaxHitPoint = ((int)(chara.enemyClass.pvpData.fang.Hp * Configure.GetFloat("PVP.Correction.spawnHitPoint", 1f)));
        }
        
        // On a continue, party 1 is healed to full, the same stage is queued again, the continue
        // count goes up (it stops at int.MaxValue), and used items are reset. The inter-mission
        // save then runs, and the loop waits for its callback to set EndMainFlag before the next
        // pass.
        if (ContinueFlag) {
          foreach (RoguePVP.Character chara in RogueLib.PVPEngine.characters.FindInParty(1)) {
            chara.enemyClass.hitPoint = chara.enemyClass.maxHitPoint;
          }
          
          pvpparam.SetNextStage(stage_id);
          pvpparam.nextStageId = stage_id;

          if(pvpparam.SoloDuelHistory.StatsInfo.CountUsedContinue < int.MaxValue){
            pvpparam.SoloDuelHistory.StatsInfo.CountUsedContinue++;
          }

          pvpparam.ResetUsedItem();

          EndMainFlag = false;
          ReqInterMission((ret) => {
            EndMainFlag = true;
          });
          while (!EndMainFlag) {
            yield return 0;
          }
        }
        else if (!pvpparam.ChangeNextStage()) {
		      dispSoloDuelResult();
          yield break;
        }

        // Clears the saved tower battle data once the run has moved on to its next battle.
        UnityEngine.PlayerPrefs.SetString("tower_battle_param_save_data", string.Empty);
      }
    }
	}

  public void OnStartBattle() {
    isStarted = true;
    IsOpeningAnimation = false;
  }

  public bool IsStarted() {
    return isStarted;
  }

  /// <summary>
  /// Runs one frame of playback. The early returns are ordered on purpose: clear, pause, floor or
  /// fairy start wait, map and enemy movement, message wait, reserved effect, pending death
  /// animation, open dialogs, result and game over. Only after all of them does the game-over block
  /// run, then the command list is refilled and processed.
  /// </summary>
  void mainLoop() {
    if (!isStarted) {
      return;
    }
    // isDemo starts each frame as true. The refill step clears it only when the engine produced
    // nothing and no commands are pending.
    isDemo = true;
    checkMessageWindow();

    // After a clear, the frame only stops the BGM once 3 s have passed since demoWaitStartTime.
    if (isClear) {
      if (demoWaitStartTime + 3f < Time.time) {
        SoundManager.StopBGM();
      }
      return;
    }

    if (is_pvp_pause) {
      return;
    }

    // Floor or fairy start wait. It ends for the fairy when its dialog object has been
    // deactivated.
    if (isFloorStartWait || isFairyStartWait) {
      updateStatus();
      if (fairyDialog != null && !fairyDialog.gameObject.activeSelf) {
        isFairyStartWait = false;
      }
      return;
    }

    // The engine is kept paused here. The refill step below and NextMessage are the places that
    // let it run.
    pvpengine.Pause();
    // The speed-dependent scale applies only until game over; the game-over block switches to the
    // plain "TimeScale.Game" value.
    if (!IsGameOver()) {
      Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP" + pvp_play_speed_rate];
    }

    // While the map scroll or an enemy move tween is running, the frame waits out
    // moveDemoDurationTime and then ends the move. Until then it marks moveFlag and resets
    // stoppedTime so the idle timer below starts again.
    if (isMove || SingletonMonoBehaviour<MapChipManager>.Instance.Moveing) {
      if (moveDemoStartTime + moveDemoDurationTime < Time.time) {
        EndMapMove();
      }
      else {
        stoppedTime = 0f;
        moveFlag = true;
        return;
      }
    }

    // stoppedTime counts seconds since movement stopped and is pinned at -1 after 0.5 s. For
    // example, at 60 fps it reaches about 0.5 after 30 idle frames, then stays at -1 until the
    // next move resets it to 0.
    if (moveFlag) {
      stoppedTime = 0f;
      moveFlag = false;
    }
    else if (stoppedTime > -1f) {
      if (stoppedTime > 0.5f) {
        stoppedTime = -1f;
      }
      else {
        stoppedTime += Time.deltaTime;
      }
    }

    // While a message wait is active no commands are processed. When the wait expires, NextMessage
    // resumes the engine and the next command is shown on the following frame.
    if (is_message_wait) {
      if (messageWaitStartTime + messageWaitDurationTime < Time.time) {
        NextMessage();
      }
      return;
    }

    // reserveEffect is a one-shot effect code set by commands such as P28. It plays on the next
    // free frame and is then cleared; codes without a case here, such as 2 and 6, are cleared
    // without effect. Case 4 pairs with UpdateMap, which skips tweened updates while code 4 is
    // pending.
    if (reserveEffect > 0) {
      redrawGuageFlag = false;
      switch (reserveEffect) {
      case 1:
        SoundManager.PlaySE("13_firebreath");
        break;
      case 4:
        updateMap(true, false);
        break;
      case 7:
        if (m_effectCreator != null) {
          m_effectCreator.CreateEffectOnEffectRoot("66_EffectMine", Vector3.one);
        }
        MessageWait(0.6f);
        break;
      case 8:
        updateMapDirect();
        break;
      }
      reserveEffect = 0;
      return;
    }

    // demoEnemy is the enemy whose death animation is playing. The frame returns here while its
    // EnemyManager reports IsDemoDead. After that, the destroyed count goes up, isAllDestroy is
    // set if no engine enemy is left alive, and item sprites are refreshed.
    if (demoEnemy > 0) {
      redrawGuageFlag = false;
      if (!enemyObjectArray[demoEnemy].GetComponent<EnemyManager>().IsDemoDead()) {
        destroyEnemy++;
        if (!isAllDestroy) {
          bool isAlive = false;
          foreach (RogueLib.EnemyClass en in RogueLib.PVPEngine.enemyManager.FindAllEnemy()) {
            if (!en.IsDead) {
              isAlive = true;
            }
          }
          if (!isAlive) {
            isAllDestroy = true;
          }
        }
        demoEnemy = 0;
        updateItemTrap();
      }
      return;
    }

    if (fairyDialog != null && fairyDialog.gameObject.activeInHierarchy) {
      return;
    }
    if (waitFromLuaCoroutine) {
      return;
    }
    if (is_disp_result) {
      return;
    }
    if (IsGameOver()) {
      return;
    }

    // gameOverFlag comes from the P13 handler. This block runs once per battle, because it moves
    // the engine phase to GAMEOVERING and clears the flag.
    if (gameOverFlag && pvpengine.phase == RogueLib.PHASE.GAMEOVER) {
      logBuffer.add("決着！");
      SoundManager.StopBGM();
      if (RogueLib.PVPEngine.partys.Get1(1) != null) {
        partyGuage[0].MaxValue = RogueLib.PVPEngine.partys.Get1(1).GetTotalMaxHitPoint();
        partyGuage[0].Value = RogueLib.PVPEngine.partys.Get1(1).GetTotalHitPointNow();
      }
      else {
        partyGuage[0].Value = 0;
      }
      if (RogueLib.PVPEngine.partys.Get1(2) != null) {
        partyGuage[1].MaxValue = RogueLib.PVPEngine.partys.Get1(2).GetTotalMaxHitPoint();
        partyGuage[1].Value = RogueLib.PVPEngine.partys.Get1(2).GetTotalHitPointNow();
      }
      else {
        partyGuage[1].Value = 0;
      }
      Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game"];
      pvpengine.phase = RogueLib.PHASE.GAMEOVERING;
      gameOverFlag = false;

      // A party the engine no longer returns counts as 0 hit points in the comparisons and reports
      // below.
      int p1HitPoint = 0;
      if (RogueLib.PVPEngine.partys.Get1(1) != null) {
        p1HitPoint = RogueLib.PVPEngine.partys.Get1(1).GetTotalHitPointNow();
      }
      int p2HitPoint = 0;
      if (RogueLib.PVPEngine.partys.Get1(2) != null) {
        p2HitPoint = RogueLib.PVPEngine.partys.Get1(2).GetTotalHitPointNow();
      }
      if (Configure.GetBool("PvpAutoTest", false)) {
        pvpAutoTest.GameOver(p1HitPoint, p2HitPoint, RogueLib.PVPEngine.rule.nowTurn);
      }

      // On a win the Lua Hooks.BossDead thread runs first. When it emits, party 1 turns to face
      // south, a boss kill is counted in sequential-enemy solo duels, and the win jingle and
      // effect play. A loss in a sequential-enemy solo duel uses the withdrawal effect instead of
      // the usual lose effect.
      if (is_pvp_win) {
        ScriptMachine.ExecuteThreadWithFunctionName("Hooks.BossDead", new object[0]).Subscribe(instance => {
          List<RoguePVP.Character> charas = RogueLib.PVPEngine.characters.FindInParty(1);
          foreach (RoguePVP.Character chara in charas) {
            enemyObjectArray[chara.enemyNo].GetComponent<EnemyManager>().SetDirection(RogueLib.DIRECTION.SOUTH, true);
          }
          if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay && RogueLib.PVPEngine.rule.turnType == RoguePVP.Rule.TURNTYPE.SEQUENTIAL_ENEMY_NO) {
            pvpparam.SoloDuelHistory.StatsInfo.CountKilledBoss++;
          }
          SoundManager.PlaySE("jingle_pvp_win");
          SoundManager.PlaySEdeley("yousei_36_won", 1f);
          MonoSingleton<GameEffectCreator>.instance.CreateEffectOnParent("Effect176_PvpWin", _UIEffectRoot);
        });
      }
      else {
        SoundManager.PlaySE("jingle_pvp_lose");
        SoundManager.PlaySEdeley("yousei_31_lost", 1f);
        if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay && RogueLib.PVPEngine.rule.turnType == RoguePVP.Rule.TURNTYPE.SEQUENTIAL_ENEMY_NO) {
          MonoSingleton<GameEffectCreator>.instance.CreateEffectOnParent("Effect214_TowerWithdrawal", _UIEffectRoot);
        }
        else {
          MonoSingleton<GameEffectCreator>.instance.CreateEffectOnParent("Effect177_PvpLose", _UIEffectRoot);
        }
      }

      // Solo-duel bookkeeping. p1HitPoint >= p2HitPoint advances to pvpparam.nextStageId, so a tie
      // also advances; otherwise the history's current StageId is sent, so that stage is played
      // again. For example, 300 against 300 advances and 299 against 300 stays.
      if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
        if (!is_checked_assist_skill) {
          CheckAssistSkillNotUse();
          is_checked_assist_skill = true;
        }

        int nextStageId = 0;
        FiveRocksUnity.FiveRocks.TrackEvent("soloduel", "start", stage_id.ToString(), string.Empty, 1);
        FiveRocksUnity.FiveRocks.TrackEvent("soloduel", "turn", now_turn.ToString(), string.Empty, 1);
        if (p1HitPoint >= p2HitPoint) {
          nextStageId = pvpparam.nextStageId;
          FiveRocksUnity.FiveRocks.TrackEvent("soloduel", "win", stage_id.ToString(), now_turn.ToString(), 1);
        }
        else {
          nextStageId = pvpparam.SoloDuelHistory.StageId;
          FiveRocksUnity.FiveRocks.TrackEvent("soloduel", "lose", stage_id.ToString(), now_turn.ToString(), 1);
        }

        // The engine fills these lists with its current fang, friend fang and boss statuses. The
        // fang list goes through ResetBaseHp before the three lists are stored in the history and
        // sent below.
        List<SoloDuelHistory.FangStatusData> arFangStatus;
        List<SoloDuelHistory.FriendFangStatsData> arFriendFangStatuses;
        List<SoloDuelHistory.BossStatusData> arBossStatuses;
        pvpengine.PushInfo(out arFangStatus, out arFriendFangStatuses, out arBossStatuses);
        pvpengine.ResetBaseHp(ref arFangStatus);
        pvpparam.SoloDuelHistory.FangStatuses = arFangStatus.ToArray();
        pvpparam.SoloDuelHistory.FriendFangStatuses = arFriendFangStatuses.ToArray();
        pvpparam.SoloDuelHistory.BossStatuses = arBossStatuses.ToArray();

        RoguePVP.Party party = RogueLib.PVPEngine.partys.Get1(1);
        // Party counters are added to the history totals but capped at int.MaxValue. For example,
        // a total of 10 plus 3 skill finishes gives 13, and a sum that would reach int.MaxValue is
        // set to int.MaxValue instead.
        if (0 < party.countSkillFinished) {
          if (pvpparam.SoloDuelHistory.StatsInfo.CountSkillFinished + party.countSkillFinished < int.MaxValue) {
            pvpparam.SoloDuelHistory.StatsInfo.CountSkillFinished += party.countSkillFinished;
          }
          else {
            pvpparam.SoloDuelHistory.StatsInfo.CountSkillFinished = int.MaxValue;
          }
        }
        if (0 < party.countUseAssistSkill) {
          if (pvpparam.SoloDuelHistory.StatsInfo.CountUseAssistSkill + party.countUseAssistSkill < int.MaxValue) {
            pvpparam.SoloDuelHistory.StatsInfo.CountUseAssistSkill += party.countUseAssistSkill;
          }
          else {
            pvpparam.SoloDuelHistory.StatsInfo.CountUseAssistSkill = int.MaxValue;
          }
        }
        if (party.IsKilledBoss && pvpparam.SoloDuelHistory.StatsInfo.CountKilledBoss < int.MaxValue) {
          pvpparam.SoloDuelHistory.StatsInfo.CountKilledBoss++;
        }
        pvpparam.UpdateIsMaxHitPoint();

        // Dev-only console summary of the counters just accumulated.
        Configure.Condition("Dev", () => {
          StringBuilder sbr = new StringBuilder();
          sbr.AppendLine("<color=yellow><b>solo_duel/result</b></color>");
          sbr.AppendLine(string.Format("+ tower_skill_finish:{0}", pvpparam.SoloDuelHistory.StatsInfo.CountSkillFinished));
          sbr.AppendLine(string.Format("+ tower_kill_huge_boss:{0}", pvpparam.SoloDuelHistory.StatsInfo.CountKilledBoss));
          sbr.AppendLine(string.Format("+ tower_use_assist_skill:{0}", pvpparam.SoloDuelHistory.StatsInfo.CountUseAssistSkill));
          sbr.AppendLine("------");
          sbr.AppendLine(string.Format("countSkillFinished:{0}", party.countSkillFinished));
          sbr.AppendLine(string.Format("countUseAssistSkill:{0}", party.countUseAssistSkill));
          sbr.AppendLine(string.Format("IsKilledBoss:{0}", party.IsKilledBoss));
          sbr.AppendLine(string.Format("(IsMaxHitPointLastBattle:{0})", pvpparam.IsMaxHitPointLastBattle));
          Debug.Log(sbr.ToString());
        });

        // Save request for this battle's outcome: the stage to resume on (chosen above), the
        // status snapshots, and the run's running totals.
        JObject req = new JObject()
        {
          {"id", pvpparam.SoloDuelHistory.Id},
          {"stage_id", nextStageId},
          {"fang_statuses", JsonUtil.ToJToken(arFangStatus)},
          {"friend_fang_statuses", JsonUtil.ToJToken(arFriendFangStatuses)},
          {"boss_statuses", JsonUtil.ToJToken(arBossStatuses)},
          {"assist_gauge", pvpparam.SoloDuelHistory.AssistGauge},
          {"overkill_score", pvpparam.SoloDuelHistory.OverkillScore},
          {"max_brave", pvpparam.SoloDuelHistory.StatsInfo.MaxBrave},
          {"count_skill_finished", pvpparam.SoloDuelHistory.StatsInfo.CountSkillFinished},
          {"count_use_assist_skill", pvpparam.SoloDuelHistory.StatsInfo.CountUseAssistSkill},
          {"count_killed_boss", pvpparam.SoloDuelHistory.StatsInfo.CountKilledBoss},
          {"count_used_items", pvpparam.SoloDuelHistory.StatsInfo.CountUsedItems},
          {"count_used_continue", pvpparam.SoloDuelHistory.StatsInfo.CountUsedContinue},
        };
        // On response, the saved tower battle data is cleared, the returned fangs are applied to
        // the user data, and the Lua Hooks.OnTowerBattleEnd runs if it is defined, receiving the
        // engine's enemy manager.
        MonoAutoSingleton<WebApiManager>.instance.Request("solo_duel/result", req, res => {
          UnityEngine.PlayerPrefs.SetString("tower_battle_param_save_data", string.Empty);
          MonsterFang[] fangs = JsonUtil.Deserialize<MonsterFang[]>(res["fangs"]);
          UserData userData = Singleton<UserData>.Instance;
          userData.UpdateFangs(fangs);
          if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.OnTowerBattleEnd")) {
            ScriptMachine.Instance.Execute("Hooks.OnTowerBattleEnd", new object[] { RogueLib.PVPEngine.enemyManager });
          }
        });
      }

      // is_gameover makes later frames stop at the IsGameOver check. Pending view commands are
      // dropped and the engine is stepped once more. The result (or continue) dialog coroutine
      // then waits 4 s of scaled time before opening.
      is_gameover = true;
      MessageWait(0.6f);
      viewCommandList.Clear();
      pvpengine.Run();
      pvpengine.UpdateFrame();
      if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
        StartCoroutine(dispResultDialogOrContinue());
      }
      else {
        StartCoroutine(dispResultDialog());
      }
      return;
    }

    // The engine is stepped only when every previously received command has been shown.
    if (viewCommandList.Count == 0) {
      if (is_silent_demo) {
        // Skip mode runs the engine in a tight loop within this frame and throws away every
        // command except P13, which ends the loop and is kept so the game-over path still runs.
        // Turn starts (S19) still update now_turn, run the turn hooks and charge the assist gauge,
        // and P04 defeats also charge it, so the run's totals match a normal playback.
        bool isEnd = false;
        while (!isEnd) {
          pvpengine.Run();
          pvpengine.UpdateFrame();
          while (RogueLib.CommandQueueManager.Instance.commandQueue.Count > 0) {
            RogueLib.COMMAND.DATA data = RogueLib.CommandQueueManager.Instance.commandQueue.Dequeue();
            if (data.messageId == "P13@" || data.messageId == "P13") {
              IsGameOverFlag = true;
              isEnd = true;
              viewCommandList.Add(data);
              // This break only leaves the inner drain; the outer loop ends through isEnd.
              break;
            }
            if (data.messageId == "S19") {
              if (support_medals != null) {
                support_medals.GetComponent<PVPFangMedalManager>().ChargeAssistSkillPower(
                  Configure.GetInt("SoloDuel.AssistGaugeTurnIncValue", 100)
                  );
              }
              now_turn = data.targetNo;
              if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.TurnStart")) {
                ScriptMachine.Instance.Execute("Hooks.TurnStart");
              }

              if (charaBossEnemyNo > 0) {
                RoguePVP.Character chara = RogueLib.PVPEngine.characters.Get(charaBossEnemyNo);
                chara.enemyClass.FuncLua("TurnStart");
              }
            }
            else if (data.messageId == "P04" && support_medals != null) {
              support_medals.GetComponent<PVPFangMedalManager>().ChargeAssistSkillPower(
                Configure.GetInt("SoloDuel.AssistGaugeTurnIncValue", 100)
                );
            }
          }
        }

        // Death animations were skipped, so dead and ghost enemies are hidden directly.
        foreach (RogueLib.EnemyClass en in RogueLib.PVPEngine.enemyManager.FindAllEnemy()) {
          if (enemyObjectArray[en.enemyNo] != null) {
            if (en.IsDead || en.IsGhost) {
              enemyObjectArray[en.enemyNo].GetComponent<EnemyManager>().SetHidden();
            }
          }
        }

        if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.SkipEnd")) {
          ScriptMachine.Instance.Execute("Hooks.SkipEnd");
        }
      }
      else {
        // Normal mode steps the engine once, with the Lua before-run and after-run hooks around
        // it.
        ScriptMachine.Instance.ExecuteSafe("Hooks.RogueEngineBeforeRun");
        pvpengine.Run();
        pvpengine.UpdateFrame();
        ScriptMachine.Instance.ExecuteSafe("Hooks.RogueEngineAfterRun");

        // Every queued command is copied into viewCommandList, because is_silent_demo is false in
        // this branch. P13 also raises IsGameOverFlag, and P93 raises isLandmine so that a trap
        // command later in the same batch does not set isDemoStop. The S01 and P41 branches only
        // skip the remaining checks; those commands have already been copied.
        if (RogueLib.CommandQueueManager.Instance.commandQueue.Count > 0) {
          logBuffer.addNewLine();
          while (RogueLib.CommandQueueManager.Instance.commandQueue.Count > 0) {
            RogueLib.COMMAND.DATA data = RogueLib.CommandQueueManager.Instance.commandQueue.Dequeue();
            if (!is_silent_demo || data.messageId == "P13" || data.messageId == "P13@") {
              viewCommandList.Add(data);
            }
            if (data.messageId == "P13" || data.messageId == "P13@") {
              IsGameOverFlag = true;
            }
            else if (data.messageId == "S01") {
              continue;
            }
            else if (data.messageId == "P41") {
              continue;
            }
            else if (data.messageId == "P93") {
              isLandmine = true;
            }
          }
          RogueLib.CommandQueueManager.Instance.ClearCommandQueue();
          updateStatus();
        }
        else if (viewCommandList.Count == 0) {
          // Nothing was produced and nothing is pending, so playback is idle.
          isDemo = false;
        }
      }
    }

    // Either flag triggers an item sprite refresh at the end of the frame.
    bool isDemoStop = false;
    bool isEnemyMoved = false;
    // Commands are handled in order. Most visible ones end with break, so only one is shown per
    // frame and its wait holds the next one back; commands that continue or fall through are used
    // up in the same frame. processedCount includes the command that broke the loop. For example,
    // with [S09, MOVEENEMY, ATTACK], S09 continues, MOVEENEMY breaks with a count of 2, and ATTACK
    // stays for a later frame.
    if (!is_message_wait && viewCommandList.Count > 0) {
      int processedCount = 0;
      foreach (RogueLib.COMMAND.DATA data in viewCommandList) {
        processedCount++;

        // The BGM commands carry their track name in the "filename" field of paramYml's JSON.
        if (data.action == RogueLib.COMMAND.ACTION.BGM) {
          JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.paramYml);
          string pathBGM = paramNative["filename"].ToString();
          SoundManager.StopBGM();
          SoundManager.PlayBGM(pathBGM);
        }
        else if (data.action == RogueLib.COMMAND.ACTION.BGMFADE) {
          JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.paramYml);
          string pathBGM = paramNative["filename"].ToString();
          // If the track is not already playing, the current one fades out and the new one starts
          // after 0.5 s; if it is already playing, PlayBGM is called on it directly.
          if (!SoundManager.IsPlayBGM(pathBGM)) {
            SoundManager.FadeoutBGM();
            SoundManager.PlayBGMdeley(pathBGM, 0.5f);
          }
          else {
            SoundManager.PlayBGM(pathBGM);
          }
        }
        else if (data.action == RogueLib.COMMAND.ACTION.BGMCONTINUE) {
          JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.paramYml);
          string pathBGM = paramNative["filename"].ToString();
          SoundManager.PauseBGM(false, pathBGM);
        }
        else if (data.action == RogueLib.COMMAND.ACTION.SOUND) {
          JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.paramYml);
          string se = paramNative["filename"].ToString();
          SoundManager.PlaySE(se);
          // A miss sound ends the batch for this frame.
          if (se == "playerAttackMiss") {
            break;
          }
        }
        else if (data.action == RogueLib.COMMAND.ACTION.RESET) {
          continue;
        }
        else if (data.action == RogueLib.COMMAND.ACTION.GAMEOVER) {
          SoundManager.PauseBGM(true);
        }
        else if (data.action == RogueLib.COMMAND.ACTION.SYSTEM) {
          if (data.messageId == "S09") {
            continue;
          }
          else if (data.messageId == "S10") {
            // S10's paramYml field "0" holds comma-separated string keys. Each is translated and
            // queued into the fairy dialog, which then plays. The batch ends even when there is no
            // dialog.
            if (fairyDialog !=null) {
              JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.paramYml);
              string[] names = paramNative["0"].ToString().Split(',');
              fairyDialog.ClearMessage();
              for (int i = 0; i < names.Length; i++){
                fairyDialog.AddMessage(StringManager.T(names[i]));
              }
              fairyDialog.Play(true, true, true, true, false, true);
            }
            break;
          }
          else if (data.messageId == "S11") {
            continue;
          }
          else if (data.messageId == "S19") {
            now_turn = data.targetNo;
            if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.TurnStart")) {
              ScriptMachine.Instance.Execute("Hooks.TurnStart");
            }

            // In solo duel, the Lua Hooks.OnTowerMonsterDead also runs at every turn start, with
            // the engine's enemy manager.
            if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay && ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.OnTowerMonsterDead")) {
              ScriptMachine.Instance.Execute("Hooks.OnTowerMonsterDead", new object[] { RogueLib.PVPEngine.enemyManager });
            }

            if (charaBossEnemyNo > 0) {
              RoguePVP.Character chara = RogueLib.PVPEngine.characters.Get(charaBossEnemyNo);
              // A true result from the boss's TurnStart script adds a 1 s wait.
              if (chara.enemyClass.FuncLua("TurnStart")) {
                MessageWait(1f);
              }
            }
            
            // Assist cut-in variant: the banner stays up and play pauses. The sword cut-in is
            // longer (3.3 s against 1.3 s) when an assist skill can be used.
            if (IsAssistCutinType) {
              GameObject obj = GameObject.Instantiate(prefabTurnStartStop) as GameObject;
              obj.transform.parent = _UIEffectRoot.transform;
              obj.transform.localPosition = prefabTurnStartStop.transform.localPosition;
              obj.transform.localScale = Vector3.one;
              obj.GetComponent<UILabel>().text = "TURN " + (now_turn + 1);
              obj.transform.FindChild("Label(Shadow)").gameObject.GetComponent<UILabel>().text = obj.GetComponent<UILabel>().text;
              obj.SetActive(true);
              dispTurnStartStop = obj;
              SoundManager.PlaySE("slash");
              UpdateStatus(rest_turn: 0);
              OnPause();
              
              float duration = 1.3f;
              if (support_medals.GetComponent<PVPFangMedalManager>().CheckAssistSkillAvailable()) {
                duration = 3.3f;
              }
              if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay){
                support_medals.GetComponent<PVPFangMedalManager>().CutInSword(duration);
              }
            }
            else if (is_turn_stop_mode == true) {
              GameObject obj = GameObject.Instantiate(prefabTurnStartStop) as GameObject;
              obj.transform.parent = _UIEffectRoot.transform;
              obj.transform.localPosition = prefabTurnStartStop.transform.localPosition;
              obj.transform.localScale = Vector3.one;
              obj.GetComponent<UILabel>().text = "TURN " + (now_turn + 1);
              obj.transform.FindChild("Label(Shadow)").gameObject.GetComponent<UILabel>().text = obj.GetComponent<UILabel>().text;
              obj.SetActive(true);
              dispTurnStartStop = obj;
              SoundManager.PlaySE("slash");
              UpdateStatus(rest_turn: 0);
              OnPause();
            }
            else {
              GameObject obj = GameObject.Instantiate(prefabTurnStart) as GameObject;
              obj.transform.parent = _UIEffectRoot.transform;
              obj.transform.localPosition = prefabTurnStart.transform.localPosition;
              obj.transform.localScale = Vector3.one;
              obj.GetComponent<UILabel>().text = "TURN " + (now_turn + 1);
              obj.transform.FindChild("Label(Shadow)").gameObject.GetComponent<UILabel>().text = obj.GetComponent<UILabel>().text;
              obj.SetActive(true);
              if (support_medals != null) {
                support_medals.GetComponent<PVPFangMedalManager>().ChargeAssistSkillPower(
                  Configure.GetInt("SoloDuel.AssistGaugeTurnIncValue", 100)
                  );
              }
              SoundManager.PlaySE("slash");
              MessageWait(1f);
              UpdateStatus(rest_turn: 0);
            }
          }
          else if (data.messageId == "S99") {
            continue;
          }
          else if (data.messageId == "S03") {
            // S03 releases the engine's input wait so the next engine step can proceed.
            pvpengine.ResetInputWait();
          }
          else if (data.messageId == "S06") {
            UpdateEnemyStatusIcon(data.targetNo);
          }
          else if (data.messageId == "S08") {
            continue;
          }
          else if (data.messageId == "S04") {
            break;
          }
          else if (data.messageId == "S07") {
            // S07 holds a path in dataYml: "count" is the number of points and "data" a flat comma
            // list of x,y pairs, and fromPosition is prepended. For example, count 2 with
            // "3,4,5,4" gives from, (3,4), (5,4). "data" must hold at least 2 × count numbers for
            // int.Parse to succeed.
            EffectAutoMoveManager script = GetComponent<EffectAutoMoveManager>();
            if (script != null) {
              JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.dataYml);
              int count = (int)paramNative["count"];
              if (count > 0) {
                List<RogueLib.POINT> points = new List<RogueLib.POINT>(count);
                points.Add(data.fromPosition);
                string[] pos = paramNative["data"].ToString().Split(',');
                for (int i = 0; i < count; i++) {
                  points.Add(new RogueLib.POINT(int.Parse(pos[i * 2]), int.Parse(pos[i * 2 + 1])));
                }
                script.Add(ref GameManager.mapObjectArray, ref points);
              }
            }
          }
          else if (data.messageId == "S12") {
            MessageWait(0.6f);
          }
          else if (data.messageId == "S18") {
            RoguePVP.Character chara = RogueLib.PVPEngine.characters.Get(data.targetNo);
            if (chara.outside && !pvpengine.IsOverKillMode) {
              int enemyNo = chara.enemyNo;
              EnemyManager script = enemyObjectArray[enemyNo].GetComponent<EnemyManager>();
              if (script != null) {
                pvpparam.SoloDuelHistory.StatsInfo.CountUseAssistSkill++;
                MonoSingleton<GameEffectCreator>.instance.CreateEffectOnUIRoot("Effect209_KizunaCutInA", Vector3.one);
                script.SetEnemyScale(new Vector3(2.5f, 2.5f, 1.0f));
                script.SetPriority(100);
                script.GetTeamIconManager().gameObject.transform.localScale = Vector3.zero;
                ResourceCache.Create<GameObject>("EffectSummon").Subscribe((instance) => {
                  // Unity keeps world position on reparenting, so the sprite is centred on the UI
                  // effect root's origin and then moved under the map effect root at that same
                  // spot.
                  script.transform.parent = _UIEffectRoot.transform;
                  script.transform.localPosition = Vector3.zero;
                  script.transform.localScale = new Vector3(2.5f, 2.5f, 1.0f);
                  script.transform.parent = _mapEffectRoot.transform;
                  instance.transform.parent = script._spriteEnemy.transform;
                  instance.transform.localPosition = Vector3.zero;
                  instance.transform.localScale = Vector3.one;
                  instance.SetActive(true);
                  script.SetVisible();
                });
                StartCoroutine(hideEnemy(script, data.targetNo));
                MessageWait(5f);
              }
            }
            else {
              // Every other S18 goes straight to the skill cut-in. An outside character during
              // overkill is first swapped in for the leader without effects.
              IsLeaderChangeEnd = true;
              if (chara.outside && pvpengine.IsOverKillMode) {
                this.dispAssistFang(data.targetNo);
              }
              this.UseMonsterSkillPVP(data.targetNo, false);
            }
            break;
          }
        }
        else if ((data.action == RogueLib.COMMAND.ACTION.MOVEPLAYER) || (data.action == RogueLib.COMMAND.ACTION.MOVEENEMY) || (data.action == RogueLib.COMMAND.ACTION.DIRECTIONENEMY)) {
          redrawGuageFlag = true;
          if (data.action == RogueLib.COMMAND.ACTION.MOVEPLAYER) {
            updateStatus();
            updateMap(direct: false, teleport: false);
            break;
          }
          else if (data.action == RogueLib.COMMAND.ACTION.MOVEENEMY) {
            UpdateEnemy(data.targetNo, data.fromPosition, data.toPosition);
          }
          else if (data.action == RogueLib.COMMAND.ACTION.DIRECTIONENEMY) {
            UpdateEnemy(data.targetNo, data.fromPosition, data.fromPosition);
          }
          
          isEnemyMoved = true;
          moveDemoStartTime = Time.time;
          isMove = true;
          stoppedTime = 0;
          break;
        }
        else if (data.action == RogueLib.COMMAND.ACTION.NOTIFICATION) {
          // A01 and A13 release the engine's event wait.
          if (data.messageId == "A01" || data.messageId == "A13") {
            eventReady();
          }
          else if (data.messageId == "A02") {
            FallDown();
            MessageWait();
          }
          else if (data.messageId == "A03") {
            // The map cell at toPosition holds the index of the dropped item. Its sprite is
            // created there, and ShowItems then applies viewFlag to all items.
            makeItemObject(RogueLib.MapManager.Instance.mapArray[data.toPosition.x, data.toPosition.y].itemNo, data.toPosition.x, data.toPosition.y);
            SoundManager.PlaySE("itemPutOff");
            ShowItems();
          }
          else if (data.messageId == "A14") {
            makeItemObjectFromPlayer(RogueLib.MapManager.Instance.mapArray[data.toPosition.x, data.toPosition.y].itemNo, data.toPosition.x, data.toPosition.y);
            SoundManager.PlaySE("itemPutOff");
          }
          else if (data.messageId == "A05") {
            logBuffer.add(StringManager.EditMessage(data.messageId, data.paramYml));
            SoundManager.StopBGM();
          }
          else if (data.messageId == "A09") {
          }
          else if (data.messageId == "A12") {
            // Removes the first item sprite on fromPosition whose index has already left the
            // engine's item dictionary, so only the item the engine consumed loses its sprite.
            MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("10_EffectMagicFire", data.fromPosition.x, data.fromPosition.y, Vector3.one);
            MessageWait(0.2f);
            for (int i = 0; i < itemObjectArray.Length; i++) {
              if (itemObjectArray[i] != null) {
                if (!RogueLib.MapManager.Instance.itemDict.ContainsKey(i)) {
                  ItemSpriteManager script = itemObjectArray[i].GetComponent<ItemSpriteManager>();
                  if (script != null) {
                    if (script.x == data.fromPosition.x && script.y == data.fromPosition.y) {
                      Destroy(itemObjectArray[i]);
                      itemObjectArray[i] = null;
                      break;
                    }
                  }
                }
              }
            }
          }
          else if (data.messageId == "P41") {
          }
          else if (data.messageId == "S13") {
          }
          else if (data.messageId == "S14") {
          }
          else if (data.messageId == "E49" || data.messageId == "E49@") {
            // E49 respawns the enemy named by dataYml's "enemyNo" and plays an effect on its tile.
            // The "@" variant does the same but adds no log line.
            JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.dataYml);
            int key = (int)paramNative["enemyNo"];
            RogueLib.EnemyClass sp_lib = SpawnEnemy(key);
            MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("71_EffectDemonsRock", sp_lib.position.x, sp_lib.position.y, Vector3.one);
            if (data.messageId == "E49") {
              logBuffer.add(StringManager.EditMessage(data.messageId, data.paramYml));
            }
          }
          else if (data.messageId == "E53") {
            if (fairyDialog !=null) {
              fairyDialog.ClearMessage();
              fairyDialog.AddMessage(StringManager.T(data.messageId));
              fairyDialog.Play(false, false, true, false, false, false);
            }
          }
          else if (data.messageId == "E54") {
            if (fairyDialog !=null) {
              fairyDialog.ClearMessage();
              fairyDialog.AddMessage(StringManager.T(data.messageId));
              fairyDialog.Play(false, false, true, false, false, false);
            }
          }
          else if (data.messageId == "E100") {
            // Skill fever start: a one-time check of unused assist skills, the fever effect and
            // filter, normal speed, enemy HP bars hidden, the overkill panel reset to the saved
            // score with combo 0, and the medal highlight coroutine. The wait is 0.5 s per
            // overkill member plus 1.5 s, so 3 members give 3.0 s.
            if (!is_checked_assist_skill) {
              CheckAssistSkillNotUse();
              is_checked_assist_skill = true;
            }

            IsLeaderChangeEnd = true;
            string tmp_msg = StringManager.EditMessage(data.messageId, data.paramYml);
            logBuffer.add(tmp_msg);
            MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("Effect213_TowerSkillFever", Vector3.one);
            
            objOverKillFilter.SetActive(true);
            pvp_play_speed_rate = 1;

            for (int i = 0; i < enemyObjectArray.Length; i++) {
              if (enemyObjectArray[i] != null) {
                EnemyManager script = enemyObjectArray[i].GetComponent<EnemyManager>();
                if (script != null) {
                  if (script.GetTeamIconManager() != null) {
                    script.GetTeamIconManager().hpbar.gameObject.SetActive(false);
                  }
                }
              }
            }
            overKillManager.StartOverKillMode();
            overKillManager.SetFeverPoint(pvpparam.SoloDuelHistory.OverkillScore);
            overKillManager.SetComboNumber(0);
            StartCoroutine(makeOverKillIcon());
            MessageWait((0.5f * pvpengine.OverKillNoList.Count) + 1.5f);

            if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.StartSkillFever")) {
              ScriptMachine.Instance.Execute("Hooks.StartSkillFever");
            }
          }
          else if (data.paramYml != string.Empty) {
            logBuffer.add(StringManager.EditMessage(data.messageId, data.paramYml));
          }
          break;
        }
        else if (data.action == RogueLib.COMMAND.ACTION.ATTACK) {
          // The default wait after an attack is 0.6 s. E01 sets it to 0 so a follow-up command
          // shows at once.
          float wait_time = 0.6f;
          String tmp_msg = StringManager.EditMessage(data.messageId, data.paramYml);
          RogueLib.DamageInfo[] obj = data.obj as RogueLib.DamageInfo[];
          // P01 shows the first damage entry on the target. It uses up the critical flag set by an
          // earlier P33 or E33 command and updates the burst points.
          if (data.messageId == "P01") {
            enemyObjectArray[data.targetNo].GetComponent<EnemyManager>().SetHit(string.Empty, obj[0], isCriticalHit, 0);
            isCriticalHit = false;
            
            MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(false);
            
            redrawGuageFlag = true;
          }
          else if (data.messageId == "P02") {
            // P02 shows a miss (-1) and replaces the log line with the "attack from" text.
            enemyObjectArray[data.targetNo].GetComponent<EnemyManager>().SetHit(string.Empty, -1, false, 0);

            JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.paramYml);
            tmp_msg = StringManager.T("System:ATTACK_FROM", (string)paramNative["0"]);
            
            MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(false);
          }
          else if (data.messageId == "P16") {
            // P16 takes its damage number from dataYml instead of a DamageInfo.
            JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.dataYml);
            int damage = (int)paramNative["damage"];
            enemyObjectArray[data.targetNo].GetComponent<EnemyManager>().SetHit(string.Empty, damage, isCriticalHit, -1);
            isCriticalHit = false;

            MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(false);
          }

          GameObject eo = enemyObjectArray[data.targetNo];
          // For E01, E02 and E08 the attacker plays its attack motion, unless its Lua AttackMotion
          // function returns true and handles it itself.
          if (data.messageId == "E01" || data.messageId == "E02" || data.messageId == "E08") {
            if (eo != null) {
              RogueLib.EnemyClass en = RogueLib.PVPEngine.enemyManager.FindEnemy(data.targetNo);
              if (!en.FuncLua("AttackMotion")) {
                eo.GetComponent<EnemyManager>().UpdateStatusIcon(en);
                eo.GetComponent<EnemyManager>().SetDirection(data.direction, true);
                eo.GetComponent<EnemyManager>().SetAttack(false, 0, false);
              }
            }
            if (data.messageId == "E01") {
              isCriticalDamage = false;
              
              JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.paramYml);
              tmp_msg = StringManager.T("System:ATTACK_FROM", (string)paramNative["0"]);
              wait_time = 0;
            }
            else if (data.messageId == "E02") {
              // E02 also marks a second target (targetNo2) as missed and puts the "attack from"
              // text in front of the message.
              GameObject eo2 = enemyObjectArray[data.targetNo2];
              eo2.GetComponent<EnemyManager>().SetHit(string.Empty, -1, false, 0);
              
              JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.paramYml);
              tmp_msg = StringManager.T("System:ATTACK_FROM", (string)paramNative["0"]) + tmp_msg;
            }
          }
          else if (data.messageId == "E04") {
	          if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
              if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.OnTowerMonsterDead")) {
                ScriptMachine.Instance.Execute("Hooks.OnTowerMonsterDead", new object[] { RogueLib.PVPEngine.enemyManager });
              }

              // In solo duel the first living party 1 character becomes the leader that assist
              // fangs swap in for.
              List<RoguePVP.Character> charas = RogueLib.PVPEngine.characters.FindAliveInParty(1);
              foreach (RoguePVP.Character kv in charas) {
                leaderNo = kv.enemyNo;
                break;
              }
            }

            if (eo != null) {
              RogueLib.DamageInfo dmg = (RogueLib.DamageInfo)data.obj;

              RogueLib.EnemyClass en = RogueLib.PVPEngine.enemyManager.FindEnemy(data.targetNo);
              
              // オーバーキル状態でダメージがあれば 点数計算
              if (overKillManager != null &&
                  overKillManager.gameObject.activeInHierarchy &&
                  dmg.IsOverKill) {
	              // During overkill, each hit flagged IsOverKill adds its damage number to the
	              // run's score. For example, a score of 1200 plus a 350 hit gives 1550, and the
	              // combo counter shows the hit's combo.
	              pvpparam.SoloDuelHistory.OverkillScore += dmg.Num;
                overKillManager.SetFeverPoint(pvpparam.SoloDuelHistory.OverkillScore);
                overKillManager.SetComboNumber(dmg.OverKillCombo);
                SoundManager.PlaySE("criticalHit");
              }

              if (en.FuncLua("DamageMotion")) {
                eo.GetComponent<EnemyManager>().SetHit(string.Empty, dmg, isCriticalHit, -1);
                isCriticalHit = false;
              }
              else {
                eo.GetComponent<EnemyManager>().SetHit(string.Empty, dmg, isCriticalHit, -1);
                isCriticalHit = false;
              }
            }
          }
          logBuffer.add(tmp_msg);
          MessageWait(wait_time);
          break;
        }
        else {
          // Any other action: IDLE only refreshes status. PLAINTEXT logs its messageId as is and
          // ends the batch. Everything else is logged through its message template, then handled
          // by messageId below.
          if (data.action == RogueLib.COMMAND.ACTION.IDLE) {
            updateStatus();
          }
          else {
            if (data.action == RogueLib.COMMAND.ACTION.PLAINTEXT) {
              logBuffer.add(data.messageId);
              break;
            }

            string targetMessageId = data.messageId;
            // P04 carries the id of the message to log in dataYml. A missing id becomes "XXX",
            // which is in the skip list, so nothing is logged.
            if (targetMessageId == "P04") {
              JObject dataNative = JsonConvert.DeserializeObject<JObject>(data.dataYml);
              targetMessageId = RenriRia.CS.JsonExtension.GetOrDefault<string>(dataNative, "messageId", "XXX");
            }

            if (targetMessageId != "S01") {
              // These ids are never logged, and neither is any message whose parameters contain
              // "1":"@05".
              String[] skipMids = { "P109", "P51@", "E49@", "P94A", "P107", "P27@", "P204@", "XXX", "P13@" };
              bool skip = skipMids.Contains(targetMessageId);
              skip |= data.paramYml.Contains("\"1\":\"@05\"");
              if (!skip) {
                String paramY = StringManager.EditMessage(targetMessageId, data.paramYml);
                if (!string.IsNullOrEmpty(paramY)) {
                  logBuffer.add(paramY);
                }
              }
            }
          }

          // Ids without a case below reach the GameManagerCommandPresentation fallback at the end;
          // if it has no command for them either, the loop moves on to the next command in the
          // same frame.
          if (data.messageId == "A15") {
            break;
          }
          else if (data.messageId == "E43" || data.messageId == "E48") {
            if (enemyObjectArray[data.targetNo].GetComponent<EnemyManager>().dummySprite != null) {
              enemyObjectArray[data.targetNo].GetComponent<EnemyManager>().dummySprite.SetActive(false);
              enemyObjectArray[data.targetNo].GetComponent<EnemyManager>().dummySprite.transform.localScale = Vector3.zero;
              enemyObjectArray[data.targetNo].GetComponent<EnemyManager>().dummySprite = null;
            }
            bool bViewFlag = true;
            if (data.messageId == "E48") {
              JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.dataYml);
              bViewFlag = RenriRia.CS.JsonExtension.GetOrDefault<bool>(paramNative, "viewFlag", true);
            }
            if (bViewFlag) {
              enemyObjectArray[data.targetNo].GetComponent<EnemyManager>().SetVisible();
              enemyObjectArray[data.targetNo].GetComponent<EnemyManager>().SetSpecial();
            }
            
            SoundManager.PlaySE("unmimic");
            MessageWait();
            break;
          }
          else if (data.messageId == "E05") {
            RogueLib.EnemyClass en = RogueLib.PVPEngine.enemyManager.FindEnemy(data.targetNo);
            if (en != null) {
              enemyObjectArray[data.targetNo].GetComponent<EnemyManager>().SetDirection(en.direction, false);
              enemyObjectArray[data.targetNo].GetComponent<EnemyManager>().SetSpecial();
            }
            MessageWait();
            break;
          }
          else if (data.messageId == "P22") {
            break;
          }
          else if (data.messageId == "P23") {
            break;
          }
          else if (data.messageId == "P102") {
            // P102 stops the demo step so item sprites are refreshed after it.
            isDemoStop = true;
            break;
          }
          else if (data.messageId == "P33") {
            // P33 and E33 only mark the next hit as critical. They do not break, so the hit itself
            // can be shown in the same frame.
            isCriticalDamage = true;
            isCriticalHit = true;
          }
          else if (data.messageId == "E33") {
            isCriticalDamage = true;
            isCriticalHit = true;
          }
          else if (data.messageId == "P08") {
            MessageWait();
            break;
          }
          else if (data.messageId == "P57") {
            SoundManager.PlaySE("playerDamage");
            // A wait time is read from paramYml only when the command carries no object. A
            // negative value (the default) uses the standard wait, 0 skips the wait, and a
            // positive value waits that many seconds.
            float WaitTime = -1f;
            if (data.obj == null) {
              JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.paramYml);
              if (RenriRia.CS.JsonExtension.Contains(paramNative, "WaitTime")) {
                float.TryParse(paramNative["WaitTime"].ToString(), out WaitTime);
              }
            }
            
            isDemoStop = true;
            if (WaitTime < 0.0f) {
              MessageWait();
            }
            else if (WaitTime > 0.0f) {
              MessageWait(WaitTime);
            }
            break;
          }
          else if (data.messageId == "P13" || data.messageId == "P13@") {
            // P13 ends the battle. gameOverFlag is picked up by mainLoop once the engine reaches
            // its GAMEOVER phase, and any skip mode is left so the ending plays normally.
            gameOverFlag = true;
            
            if (is_silent_demo) {
              is_silent_demo = false;
              ObjSilentDemoFilter.SetActive(false);
            }

	          if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
              enableSystemButton(false);
		          // Leaving overkill: slots 0 to 4 belong to medals[0] and slots 5 to 7 to support
		          // medals 0 to 2; every aura is switched off.
		          if (objOverKillFilter.activeInHierarchy) {
			          objOverKillFilter.SetActive(false);
			          pvp_play_speed_rate = 1;
			          for (int i = 0; i < 8; i++) {
				          if (i < 5) {
					          medals[0].GetComponent<PVPFangMedalManager>().SetAura(i, false);
				          }
				          else {
					          support_medals.GetComponent<PVPFangMedalManager>().SetAura(i - 5, false);
				          }
			          }
		          }

              int p1h = 0;
              int p2h = 0;
              if (RogueLib.PVPEngine.partys.Get1(1) != null) {
                p1h = RogueLib.PVPEngine.partys.Get1(1).GetTotalHitPointNow();
              }
              if (RogueLib.PVPEngine.partys.Get1(2) != null) {
                p2h = RogueLib.PVPEngine.partys.Get1(2).GetTotalHitPointNow();
              }
              // The higher total wins and a tie counts as a win; for example, 0 against 0 is a
              // win.
              if (p1h > p2h) {
                is_pvp_win = true;
              }
              else if (p1h < p2h) {
                is_pvp_win = false;
              }
              else {
                is_pvp_win = true;
              }
	          }
            
            // Auto test compares the hit points and turn at P13 with the values recorded by
            // EndSimu.
            if (Configure.GetBool("PvpAutoTest", false)) {
              int tst_p1h = 0;
              if (RogueLib.PVPEngine.partys.Get1(1) != null) {
                tst_p1h = RogueLib.PVPEngine.partys.Get1(1).GetTotalHitPointNow();
              }
              int tst_p2h = 0;
              if (RogueLib.PVPEngine.partys.Get1(2) != null) {
                tst_p2h = RogueLib.PVPEngine.partys.Get1(2).GetTotalHitPointNow();
              }

              pvpAutoTest.P13(tst_p1h, tst_p2h, RogueLib.PVPEngine.rule.nowTurn);
            }
          }
          else if (data.messageId == "P04") {
            // P04 shows a defeat. demoEnemy makes mainLoop wait for the death animation, and the
            // gauge is not redrawn until then.
            redrawGuageFlag = false;
            if (support_medals != null) {
              support_medals.GetComponent<PVPFangMedalManager>().ChargeAssistSkillPower(
                Configure.GetInt("SoloDuel.AssistGaugeTurnIncValue", 100)
                );
            }
	          // During overkill, a BIGBOSS object is deactivated. If its Lua DeadMotion function
	          // returns true, the death, normal speed, Hooks.BOSSDEAD and a 2 s wait follow. Other
	          // enemies die with normal speed, Hooks.DEAD1 and a 1.5 s wait.
	          if (overKillManager != null && overKillManager.gameObject.activeInHierarchy) {
		          RogueLib.EnemyClass enemyClass = RogueLib.PVPEngine.enemyManager.FindEnemy(data.targetNo);
		          if (enemyClass.IsDriverParam("BIGBOSS")) {
			          demoEnemy = data.targetNo;
			          enemyObjectArray[data.targetNo].gameObject.SetActive(false);
			          if (enemyClass.FuncLua("DeadMotion")) {
				          enemyObjectArray[data.targetNo].gameObject.GetComponent<EnemyManager>().SetDead();

				          pvp_play_speed_rate = 1;
				          Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP" + pvp_play_speed_rate];

                  if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.BOSSDEAD")) {
                    ScriptMachine.Instance.Execute("Hooks.BOSSDEAD");
                  }

                  MessageWait(2);
			          }
		          }
		          else {
			          demoEnemy = data.targetNo;
			          enemyObjectArray[data.targetNo].gameObject.GetComponent<EnemyManager>().SetDead();
                pvp_play_speed_rate = 1;
                Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP" + pvp_play_speed_rate];

                if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.DEAD1")) {
                  ScriptMachine.Instance.Execute("Hooks.DEAD1");
                }
                MessageWait(1.5f);
		          }
	          }
	          else {
		          demoEnemy = data.targetNo;
		          RogueLib.EnemyClass enemyClass = RogueLib.PVPEngine.enemyManager.FindEnemy(data.targetNo);
		          if (enemyClass.IsDriverParam("BIGBOSS")) {
			          if (enemyClass.FuncLua("DeadMotion")) {
				          enemyObjectArray[data.targetNo].gameObject.GetComponent<EnemyManager>().SetDead();
				          pvp_play_speed_rate = 1;
				          Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP" + pvp_play_speed_rate];

                  if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.BOSSDEAD")) {
                    ScriptMachine.Instance.Execute("Hooks.BOSSDEAD");
                  }
					        MessageWait(2);
			          }
		          }
		          else {
			          // Normal defeat: a drop is marked when itemNo is above 0, and it gets the
			          // plus-value mark when eventNo is not 0. An invisible enemy is revealed so
			          // its death can be seen.
			          enemyObjectArray[data.targetNo].gameObject.GetComponent<EnemyManager>().SetDead();
			          if (data.itemNo > 0) {
				          enemyObjectArray[data.targetNo].gameObject.GetComponent<EnemyManager>().isDropFang = true;
				          enemyObjectArray[data.targetNo].gameObject.GetComponent<EnemyManager>().isPlusValue = (data.eventNo != 0);
			          }
			          RogueLib.EnemyClass en = RogueLib.PVPEngine.enemyManager.FindEnemy(data.targetNo);

			          if (en.IsInvisible) {
				          enemyObjectArray[data.targetNo].gameObject.GetComponent<EnemyManager>().SetVisible();
				          en.ClearInvisible();
			          }

			          MessageWait(0.6f);
		          }
	          }
            break;
          }
          else if (data.messageId == "P117") {
	          // P117 is a defeat that also charges the assist gauge; it has no boss or overkill
	          // variants.
	          if (support_medals != null) {
		          support_medals.GetComponent<PVPFangMedalManager>().ChargeAssistSkillPower(
			          Configure.GetInt("SoloDuel.AssistGaugeTurnIncValue", 100)
			          );
	          }

          	demoEnemy = data.targetNo;
            enemyObjectArray[data.targetNo].gameObject.GetComponent<EnemyManager>().SetDead();
            RogueLib.EnemyClass en = RogueLib.PVPEngine.enemyManager.FindEnemy(data.targetNo);

            if (en.IsInvisible) {
              enemyObjectArray[data.targetNo].gameObject.GetComponent<EnemyManager>().SetVisible();
              en.ClearInvisible();
            }

            MessageWait(0.6f);
            break;
          }
          else if (data.messageId == "E187") {
            // E187 counts a skill finish, turns the target into a ghost, and attaches the fever
            // target effect 150 units in front of it once loaded.
            pvpparam.SoloDuelHistory.StatsInfo.CountSkillFinished++;

            enemyObjectArray[data.targetNo].gameObject.GetComponent<EnemyManager>().SetGhost();
            ResourceCache.Create<GameObject>("EffectTargetSkillFever").Subscribe((instance) => {
              instance.transform.parent = enemyObjectArray[data.targetNo].gameObject.transform;
              instance.transform.localPosition = new Vector3(0, 0, -150.0f);
              instance.transform.localScale = Vector3.one;
              instance.SetActive(true);
            });
            MessageWait(0.6f);
            break;
          }
          else if (data.messageId == "P25") {
            ExcelDataManager excelData = ExcelDataManager.Instance;
            Master.Item itemData = excelData.GetItemData(data.itemNo);
            // Only potions get a wait and end the batch here. Other items fall through to the
            // presentation fallback.
            if (itemData.FittingType.Contains("potion") || itemData.FittingType.Contains("posion")) {
              MessageWait();
              break;
            }
          }
          else if (data.messageId == "P173") {
            // The throw animation reports its own length, which becomes the wait; it is 0.6 s
            // without an effect creator. A targetNo of 0 plays the wall hit sound when the wait
            // ends.
            float wait = 0.6f;
            if (m_effectCreator != null) {
              wait = m_effectCreator.MakeItemThrow(data.itemNo, data.fromPosition.x, data.fromPosition.y, data.exPosition.x, data.exPosition.y);
            }
            MessageWait(wait);
            if (data.targetNo == 0) {
              StartCoroutine(playSoundWait(wait, "item_wall"));
            }
            break;
          }
          else if (data.messageId == "P27" || data.messageId == "P27@") {
            SoundManager.PlaySE("item_throw");
            float wait = 0.6f;
            if (m_effectCreator != null) {
              wait = m_effectCreator.MakeItemThrow(data.itemNo, data.fromPosition.x, data.fromPosition.y, data.exPosition.x, data.exPosition.y);
            }
            MessageWait(wait);
            if (data.targetNo == 0) {
              StartCoroutine(playSoundWait(wait, "item_wall"));
            }
            break;
          }
          else if (data.messageId == "P28") {
            ExcelDataManager excelData = ExcelDataManager.Instance;
            Master.Item itemData = excelData.GetItemData(data.itemNo);
            // Scroll use schedules the follow-up effect by item code through reserveEffect; codes
            // without a case leave it unchanged. Non-scroll items fall through to the fallback.
            if (itemData.FittingType.Contains("scrool")) {
              switch (itemData.ItemCode) {
              case "S02":
                reserveEffect = 8;
                break;
              case "S03":
                reserveEffect = 8;
                break;
              case "S06":
                reserveEffect = 2;
                break;
              case "S07":
                reserveEffect = 6;
                break;
              case "S08":
                reserveEffect = 6;
                break;
              }
              
              isDemoStop = true;
              MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("38_EffectScrollInvoke", Vector3.one);
              MessageWait(0.6f);
              
              break;
            }
          }
          else if (data.messageId == "P37") {
            // P37 only waits 0.6 s.
            float wait = 0.6f;
            ExcelDataManager excelData = ExcelDataManager.Instance;
            Master.Item itemData = excelData.GetItemData(data.itemNo);
            MessageWait(wait);
            break;
          }
          else if (data.messageId == "P38") {
            // The arrow animation length becomes the wait; it is 0.6 s without an effect creator.
            SoundManager.PlaySE("shotArrow");
            float wait = 0.6f;
            if (m_effectCreator != null) {
              wait = m_effectCreator.MakeArrow(false, data.fromPosition.x, data.fromPosition.y, data.toPosition.x, data.toPosition.y);
            }
            MessageWait(wait);
            break;
          }
          else if (data.messageId == "P59") {
            break;
          }
          else if (data.messageId == "P41") {
            break;
          }
          else if (data.messageId == "P42") {
            break;
          }
          else if (data.messageId == "P51" || data.messageId == "P51@") {
            // Trap activation. SPECIAL traps are used up without an effect. A landmine flagged
            // earlier in the same batch keeps isDemoStop off, and warps wait 1 s instead of the
            // default.
            ExcelDataManager excelData = ExcelDataManager.Instance;
            Master.Trap trapData = excelData.GetTrapData(data.trapExcelId);
            RogueLib.MAP.TRAP.TYPE trap_type = RogueLib.MAP.TRAP.Trap.getType(trapData.DriverName);
            if (trap_type != RogueLib.MAP.TRAP.TYPE.SPECIAL) {
              StartCoroutine(makeTrapEffect(trap_type));
              if (!isLandmine) {
                isDemoStop = true;
              }
              
              if (isWarp) {
                MessageWait(1.0f);
              }
              else {
                MessageWait();
              }
            }
            break;
          }
          else if (data.messageId == "P53") {
            isDemoStop = true;
            MessageWait();
            break;
          }
          else if (data.messageId == "P72") {
            MessageWait(0);
            break;
          }
          else if (data.messageId == "P84") {
            MessageWait(0.6f);
            break;
          }
          else if (data.messageId == "P90") {
            isDemoStop = true;
            MessageWait();
            break;
          }
          else if (data.messageId == "P93") {
            // The landmine explosion clears isLandmine, so later traps stop the demo step again.
            isLandmine = false;
            SoundManager.PlaySE("trapLandmine");
            if (m_effectCreator != null) {
              m_effectCreator.CreateEffectOnEffectRoot("66_EffectMine", Vector3.one);
            }
            MessageWait(1.0f);
            break;
          }
          else if (data.messageId == "P46") {
            break;
          }
          else if (data.messageId == "P129" || data.messageId == "P130" || data.messageId == "P88") {
            break;
          }
          else if (data.messageId == "P171" || data.messageId == "P228") {
            // When dataYml's "pickup" is true the item sprites are refreshed after this command;
            // it ends the batch either way.
            JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.dataYml);
            if (RenriRia.CS.JsonExtension.GetOrDefault<bool>(paramNative, "pickup", false)) {
              isDemoStop = true;
            }
            break;
          }
          else if (data.messageId == "P172" || data.messageId == "P229") {
            JObject paramNative = JsonConvert.DeserializeObject<JObject>(data.dataYml);
            if (RenriRia.CS.JsonExtension.GetOrDefault<bool>(paramNative, "pickup", false)) {
              isDemoStop = true;
            }
            break;
          }

          // Fallback for every id without a case above. When Create returns null the command is
          // used up silently and the loop goes on.
          GameManagerCommandPresentation.Command command = GameManagerCommandPresentation.Command.Create(data.messageId, data);
          if (command != null) {
            command.Execute(this);
            break;
          }
        }
      }

      // Drops every command handled this frame, including the one that ended the batch.
      if (viewCommandList.Count > 0 && processedCount > 0) {
        viewCommandList.RemoveRange(0, processedCount);
      }

      // Once the batch is empty, every enemy's status icon is refreshed, and the party gauges too
      // when redrawGuageFlag allows it.
      if (viewCommandList.Count == 0) {
        foreach (RogueLib.EnemyClass en in RogueLib.PVPEngine.enemyManager.FindAllEnemy()) {
          if (enemyObjectArray[en.enemyNo] != null) {
            enemyObjectArray[en.enemyNo].GetComponent<EnemyManager>().UpdateStatusIcon(en);
          }
        }
        
        if (redrawGuageFlag) {
          if (RogueLib.PVPEngine.partys.Get1(1) != null) {
            partyGuage[0].MaxValue = RogueLib.PVPEngine.partys.Get1(1).GetTotalMaxHitPoint();
            partyGuage[0].Value = RogueLib.PVPEngine.partys.Get1(1).GetTotalHitPointNow();
          }
          else {
            partyGuage[0].Value = 0;
          }
          if (RogueLib.PVPEngine.partys.Get1(2) != null) {
            partyGuage[1].MaxValue = RogueLib.PVPEngine.partys.Get1(2).GetTotalMaxHitPoint();
            partyGuage[1].Value = RogueLib.PVPEngine.partys.Get1(2).GetTotalHitPointNow();
          }
          else {
            partyGuage[1].Value = 0;
          }
        }
      }
    }

    if (isDemoStop || isEnemyMoved) {
      updateItemTrap();
    }
  }
  
  /// <summary>
  /// Loads the enemy prefabs needed for the floor one at a time, first for every enemy and then for
  /// the action list. It yields until each load finishes, and mimicking enemies use their mimic's
  /// data. After a failed load, IsPrepareGameError stays set, so later loads are still requested
  /// but no longer waited for.
  /// </summary>
  IEnumerator floorResetCoroutine1() {
    // Prepare enemy prefabs
    bool IsPrepareGameError = false;
    ExcelDataManager excelData = ExcelDataManager.Instance;
    Transform enemyPrefabsRoot = this._mapRoot.transform.parent.FindChild("EnemyPrefabs");
    foreach (RogueLib.EnemyClass enemyClass in RogueLib.PVPEngine.enemyManager.FindAllEnemy()) {
      Master.Enemy excelEnemyData = excelData.GetEnemyData(enemyClass.mimeticExcelId != 0 ? enemyClass.mimeticExcelId : enemyClass.excelId);
      int kind = excelEnemyData.PrefabId;
      if (_enemyPrefab[kind] == null) {
        EnemyManager.LoadAsync(kind, (eo) => {
          if (eo != null) {
            eo.transform.parent = enemyPrefabsRoot;
            eo.transform.localScale = Vector3.zero;
            _enemyPrefab[kind] = eo;
          }
          else {
            IsPrepareGameError = true; // Error
          }
        });
      }
      while (_enemyPrefab[kind] == null && IsPrepareGameError == false) {
        yield return 0;
      }
    }

    foreach (int enemyNo in RogueLib.PVPEngine.enemyManager.actionList) {
      RogueLib.EnemyClass enemyClass = RogueLib.PVPEngine.enemyManager.enemyClasses[enemyNo];
      Master.Enemy excelEnemyData = excelData.GetEnemyData(enemyClass.mimeticExcelId != 0 ? enemyClass.mimeticExcelId : enemyClass.excelId);
      int kind = excelEnemyData.PrefabId;
      if (_enemyPrefab[kind] == null) {
        EnemyManager.LoadAsync(kind, (eo) => {
          if (eo != null) {
            eo.transform.parent = enemyPrefabsRoot;
            eo.transform.localScale = Vector3.zero;
            _enemyPrefab[kind] = eo;
          }
          else {
            IsPrepareGameError = true; // Error
          }
        });
      }
      while (_enemyPrefab[kind] == null && IsPrepareGameError == false) {
        yield return 0;
      }
    }

    runFloorResetCoroutine = false;
  }
  
  public override void floorResetP(RogueLib.STRUCT.STAGE param)
  {
    // Clears the current map chips and background before the engine builds the next stage.
    SingletonMonoBehaviour<MapChipManager>.Instance.ClearMap();

    if (SingletonMonoBehaviour<MapBGManager>.Instance != null) {
      SingletonMonoBehaviour<MapBGManager>.Instance.ReleasePrefab();
    }
    
		// Up to 5 attempts. After each failure the seed is replaced by GetStageSeed(stageId, 0)
		// before retrying, and a Dev warning logs the dungeon, stage and seed.
		int reTryCnt = 5;
		while (reTryCnt > 0){
	    if (pvpengine.CreateStage(param)) break;

			--reTryCnt;
			if (reTryCnt > 0) {
	      Configure.Condition("Dev", () => {
					Debug.LogWarning("retry CreateStage:"+param.dungeonId+" "+param.stageId+" "+param.seed);
				});
				param.seed = pvpengine.GetStageSeed(param.stageId, 0);
			}
		}
    
    // After 5 failures a tab-separated log with the dungeon, stage and seed is sent to the server.
    // The map is still redrawn directly below.
    if (reTryCnt == 0) {
      StringBuilder sbr = new StringBuilder();
      sbr.Append("cant CreateStage\tfloorResetP\t").Append(param.dungeonId).Append("\t").Append(param.stageId).Append("\t").Append(param.seed);
      MonoAutoSingleton<WebApiManager>.Instance.SendLog(sbr.ToString());
    }
    
    updateMap(direct: true, teleport: false);
  }

  /// <summary>
  /// Rebuilds every object for a new floor: background, items destroyed, enemies destroyed and then
  /// recreated hidden at their engine positions. makeEnemyObject needs each enemy's prefab already
  /// loaded, as floorResetCoroutine1 does.
  /// </summary>
  void prepareGame() {
    if (SingletonMonoBehaviour<MapBGManager>.Instance != null) {
      SingletonMonoBehaviour<MapBGManager>.Instance.LoadPrefab(RogueLib.MapManager.Instance.StageData.bgNameList);
    }

    for (int i = 0; i < itemObjectArray.Length; i++) {
      Destroy(itemObjectArray[i]);
      itemObjectArray[i] = null;
    }
    for (int i = 0; i < enemyObjectArray.Length; i++) {
      Destroy(enemyObjectArray[i]);
      enemyObjectArray[i] = null;
    }

    Resources.UnloadUnusedAssets();
    
    foreach (RogueLib.EnemyClass enemyObject in RogueLib.PVPEngine.enemyManager.FindAllEnemy()) {
      if (enemyObject.mimeticExcelId != 0) {
        makeEnemyObject(enemyObject, enemyObject.position.x, enemyObject.position.y, enemyObject.mimeticExcelId);
      }
      else {
        makeEnemyObject(enemyObject, enemyObject.position.x, enemyObject.position.y, enemyObject.excelId);
      }
      enemyObjectArray[enemyObject.enemyNo].GetComponent<EnemyManager>().SetHidden();
    }
  }

  void makeEnemyObject(RogueLib.EnemyClass enemyObject, int x, int y, int eid) {
    // The enemy's number is also its slot in enemyObjectArray.
    int key = enemyObject.enemyNo;

    // Map y grows downward, so a tile at (3,2) sits at (3 × MC_WIDTH, -2 × MC_HEIGHT).
    Vector3 position = new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0.0f);
    ExcelDataManager excelData = ExcelDataManager.Instance;
    Master.Enemy excelEnemyData = excelData.GetEnemyData(eid);
    int kind = excelEnemyData.PrefabId;
    
    GameObject newObject = GameObject.Instantiate(_enemyPrefab[kind], position, Quaternion.identity) as GameObject;
    newObject.transform.parent = _mapRoot.transform;
    newObject.transform.localPosition = position;
    newObject.transform.localScale = Vector3.one;
    // The tween target is set to the spawn point so a later tween does not pull the object back to
    // an old target.
    newObject.GetComponent<TweenPosition>().to = position;
    enemyObjectArray[key] = newObject.gameObject;
    EnemyManager script = newObject.GetComponent<EnemyManager>();
    script.UpdateStatusIcon(enemyObject);
    script.SetEnemyObjectArrayIdx(key);
    RoguePVP.Character chara = RogueLib.PVPEngine.characters.Get(enemyObject.enemyNo);
    // Team cursor and team number are set only for enemies the engine also tracks as characters.
    if (chara != null) {
      script.SetCursor(chara.partyNo, false);
      script.SetEnemyTeamNo(chara.partyNo);
    }
    script.SetDirection(enemyObject.direction, true);
    if (!enemyObject.IsShowCursor()) {
      script.is_cursor = false;
      script.cursor.SetActive(false);
    }
    if (!enemyObject.IsShowHPGauge()) {
      script.HideTeamIcon();
    }
  }
  
  public override void updateMap(bool direct, bool teleport) {
    UpdateMap(RogueLib.PVPEngine.CameraPosition, direct, teleport);
  }
  
  // カメラ位置更新
  void UpdateMap(RogueLib.POINT pos, bool direct, bool teleport) {
    // A tweened update is skipped when the camera has not moved or when reserveEffect 4 is
    // pending, because that reserved effect redraws the map directly.
    int moveStepX = lastplayer_x - pos.x;
    int moveStepY = lastplayer_y - pos.y;
    if (direct == false) {
      if (((moveStepX == 0) && (moveStepY == 0)) || (reserveEffect == 4)) {
        return;
      }
    }
    
    int showCnt = 0;
    int showCntSv = 0;
    int hideCnt = 0;

    int x0 = pos.x - 4;
    int y0 = pos.y - 6;
    for (int y = 0; y < 68; y++) {
      for (int x = 0; x < 42; x++) {
        if (GameManager.mapObjectArray[x, y] == null) continue;
        // Tiles inside the drawMapWidth × drawMapHeight window are activated and all others
        // deactivated. The counters only tally the changes.
        bool js = x >= x0 && x < x0 + drawMapWidth && y >= y0 && y < y0 + drawMapHeight;
        if (js) {
          ++showCnt;
          if (!GameManager.mapObjectArray[x, y].gameObject.activeSelf) {
            GameManager.mapObjectArray[x, y].gameObject.SetActive(true);
            ++showCntSv;
          }
        }
        else {  // hide off map
          if (GameManager.mapObjectArray[x, y].gameObject.activeSelf) {
            GameManager.mapObjectArray[x, y].gameObject.SetActive(false);
            ++hideCnt;
          }
        }
      }
    }

    // A direct update snaps the chips and map root. The root is placed at the negative of the
    // camera tile, so the camera tile lands at the root's origin.
    if (direct) {
      int rootNo = pvpengine.GetRoomNo(pos.x, pos.y);
      SingletonMonoBehaviour<MapChipManager>.Instance.Move(pos.x, pos.y, rootNo);
      _mapRoot.transform.localPosition = new Vector3(pos.x * -MC_WIDTH, pos.y * MC_HEIGHT, 0.0f);
    }
    else if ((moveStepX != 0) || (moveStepY != 0)) {
      // Steps of more than one tile in total use the long duration. For example, moving from (5,5)
      // to (6,7) is |−1| + |−2| = 3 steps.
      if (Mathf.Abs(moveStepX) + Mathf.Abs(moveStepY) > 1) {
        moveDemoDurationTime = CalcModeDemoDurationTime(true);
      }
      else {
        moveDemoDurationTime = CalcModeDemoDurationTime(false);
      }
      int rootNo = pvpengine.GetRoomNo(pos.x, pos.y);
      SingletonMonoBehaviour<MapChipManager>.Instance.TweenMove(pos.x, pos.y, rootNo, moveDemoDurationTime, this.gameObject, false);
      this._mapRoot.GetComponent<TweenPosition>().from = this._mapRoot.transform.localPosition;
      this._mapRoot.GetComponent<TweenPosition>().to = new Vector3(pos.x * -MC_WIDTH, pos.y * MC_HEIGHT, 0.0f);
      this._mapRoot.GetComponent<TweenPosition>().duration = moveDemoDurationTime;
      this._mapRoot.GetComponent<TweenPosition>().ResetToBeginning();
      this._mapRoot.GetComponent<TweenPosition>().PlayForward();
      moveDemoStartTime = Time.time;
      isMove = true;
      stoppedTime = 0f;
    }
    lastplayer_x = pos.x;
    lastplayer_y = pos.y;

    // Depth is refreshed for every enemy, then again for living enemies in the action list.
    foreach (RogueLib.EnemyClass enemyClass in RogueLib.PVPEngine.enemyManager.FindAllEnemy()) {
      UpdateEnemyPosition(enemyClass, enemyClass.position);
    }

    foreach (int enemyNo in RogueLib.PVPEngine.enemyManager.actionList) {
	    RogueLib.EnemyClass enemyClass = RogueLib.PVPEngine.enemyManager.enemyClasses[enemyNo];
      if (enemyClass.IsDead) continue;
      UpdateEnemyPosition(enemyClass, enemyClass.position);
    }
  }
  
  /// <summary>
  /// Depth follows the row offset from the camera: 10 on the same row, 11 + dy below, 9 + dy above,
  /// kept within 6 to 14. For example, dy 2 gives 13, dy 5 gives 16 and then 14, and dy -4 gives 5
  /// and then 6.
  /// </summary>
  public override void UpdateEnemyPosition(RogueLib.EnemyClass enemy, RogueLib.POINT pos) {
    int depth = 10;

    int parent_dy = pos.y - lastplayer_y;
    if (parent_dy > 0) {
      depth = 11 + parent_dy;
    }
    else if (parent_dy < 0) {
      depth = 9 + parent_dy;
    }
    if (depth > 14) {
      depth = 14;
    }
    if (depth < 6) {
      depth = 6;
    }

    if (enemyObjectArray[enemy.enemyNo] != null) {
      enemyObjectArray[enemy.enemyNo].GetComponent<EnemyManager>().SetDepth(depth);
    }
  }
  
  public override void UpdateEnemy(int enemyNo, RogueLib.POINT from, RogueLib.POINT to) {
    RogueLib.EnemyClass enemyClass = RogueLib.PVPEnemyManager.Instance.enemyClasses[enemyNo];
    if (enemyObjectArray[enemyNo] == null) return;
    // Enemies at 0 hit points are not moved or shown. A move to the current spot only updates the
    // facing.
    if (enemyClass.hitPoint != 0) {
      Vector3 position = new Vector3(MC_WIDTH * to.x, -MC_HEIGHT * to.y, 0);
      if ((position.x != enemyObjectArray[enemyNo].transform.localPosition.x) || (position.y != enemyObjectArray[enemyNo].transform.localPosition.y)) {
        enemyObjectArray[enemyNo].GetComponent<EnemyManager>().Move(enemyObjectArray[enemyNo].transform.localPosition,
                                                                    position,
                                                                    enemyClass.direction);
      }
      else {
        enemyObjectArray[enemyNo].GetComponent<EnemyManager>().SetDirection(enemyClass.direction, false);
      }

      UpdateEnemyPosition(enemyClass, to);
      ShowEnemy(enemyClass, enemyNo, show: true);
    }
  }
  
  /// <summary>
  /// Invisible enemies, and TRAP or TRAPGOLD enemies not yet revealed, stay hidden even when shown.
  /// If the caller asked to show one, its dummy sprite is shown in its place when it has one.
  /// </summary>
  public override void ShowEnemy(RogueLib.EnemyClass enemyData, int eid, bool show) {
    if (enemyObjectArray[eid] == null) return;

    // invisible is force hidden
    bool viewFlag = show;
    if (enemyData.IsInvisible) {
      viewFlag = false;
    }
    // if trap, before step-on hidden
    else if (enemyData.IsDriverParam("TRAP") && !enemyData.IsRevelation) {
      viewFlag = false;
    }
    // if trap-gold, before step-on hidden
    else if (enemyData.IsDriverParam("TRAPGOLD") && !enemyData.IsRevelation) {
      viewFlag = false;
    }

    if (viewFlag) {
      enemyObjectArray[eid].GetComponent<EnemyManager>().SetVisible();
    }
    else {
      enemyObjectArray[eid].GetComponent<EnemyManager>().SetHidden();
      if (show) {
        if (enemyObjectArray[eid].GetComponent<EnemyManager>().dummySprite != null) {
          enemyObjectArray[eid].GetComponent<EnemyManager>().dummySprite.SetActive(true);
        }
      }
    }
  }
  
  /// <summary>
  /// An item sprite is destroyed once its index is no longer in the engine's item dictionary.
  /// </summary>
  public override void updateItemTrap() {
    for (int i = 0; i < itemObjectArray.Length; i++) {
      if (itemObjectArray[i] != null) {
        if (!RogueLib.MapManager.Instance.itemDict.ContainsKey(i)) {
          Destroy(itemObjectArray[i]);
          itemObjectArray[i] = null;
        }
      }
    }
  }

  /// <summary>
  /// Skip mode never waits. The first call of a wait sets it and later calls do nothing until
  /// NextMessage, so a 5 s wait is not shortened by a later MessageWait(0.6f).
  /// </summary>
  public override void MessageWait(float wait_time = 0.6f) {
    if (is_silent_demo) return;

    if (!is_message_wait) {
      pvpengine.Pause();
      is_message_wait = true;
      messageWaitStartTime = Time.time;
      messageWaitDurationTime = wait_time;
    }
  }

  /// <summary>
  /// Ends an active wait and lets the engine run again.
  /// </summary>
  public override void NextMessage() {
    if (is_message_wait) {
      pvpengine.Run();
      is_message_wait = false;
    }
  }

  void checkMessageWindow() {
    if (is_close_message_window && messageDispStartTime + messageDispDurationTime < Time.time) {
      is_close_message_window = false;
    }
  }

  public override void EndMapMove() {
    SingletonMonoBehaviour<MapChipManager>.Instance.EndMapMove();
    isMove = false;
  }

  /// <summary>
  /// The turn gear turns 10 units per turn passed, so going from turn 2 to turn 4 turns it by 20.
  /// The label shows the engine's turn + 1. The skill texts refresh only when skills charge per
  /// turn.
  /// </summary>
  public override void UpdateStatus(int rest_turn = 0) {
    RoguePVP.Rule rule = RogueLib.PVPEngine.rule;
    if (last_turn != rule.nowTurn) {
      int diff = rule.nowTurn - last_turn;
      gearRestTurn.GetComponent<RestTurnGearManager>().RotateGear(diff * 10);
      labelRestTurn.text = string.Empty + (rule.nowTurn + 1);
      last_turn = rule.nowTurn;
    }

    if (Configure.Get("PVP.Rule.ChargeSkillMode", null) == "TURN") {
      medals[0].GetComponent<PVPFangMedalManager>().UpdateSkillText();
      medals[1].GetComponent<PVPFangMedalManager>().UpdateSkillText();
      if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
        support_medals.GetComponent<PVPFangMedalManager>().UpdateSkillText();
      }
    }
  }

  void updateStatus() {
  }

  public override bool IsGameOver() {
    return is_gameover;
  }

  public override void updateMapDirect() {
    updateMap(true, false);
  }

  public override void UpdateEnemyStatusIcon(int enemyNo) {
    RogueLib.EnemyClass enemyClass = RogueLib.PVPEngine.enemyManager.FindEnemy(enemyNo);
    if (enemyObjectArray[enemyNo] != null) {
      enemyObjectArray[enemyNo].GetComponent<EnemyManager>().UpdateStatusIcon(enemyClass);
    }
  }

  public override void eventReady() {
    pvpengine.RemoveEventWait();
  }

  public override void FallDown() {
  }

  public override void ExitApplication() {
  }

  public override void OnApplicationPause(bool pauseStatus){}

  /// <summary>
  /// Places an item sprite on its tile with its map chip image. Money gets effect 0 and everything
  /// else effect 1. At initial placement, an item whose parameters say born "hidden" starts at zero
  /// scale with effect 0.
  /// </summary>
  void makeItemObject(int index, int x, int y, bool is_init = false) {
    Vector3 position = new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0.0f);
    GameObject newObject = GameObject.Instantiate(_itemPrefab, position, Quaternion.identity) as GameObject;
    newObject.transform.parent = _mapRoot.transform;
    newObject.transform.localPosition = position;
    newObject.transform.localScale = new Vector3(1f, 1f, 1f);
    itemObjectArray[index] = newObject.gameObject;
    newObject.GetComponent<ItemSpriteManager>().x = x;
    newObject.GetComponent<ItemSpriteManager>().y = y;

    UISprite sprite = newObject.GetComponent<UISprite>();
    RogueLib.MAP.ITEM.DATA itemData = RogueLib.MapManager.Instance.itemDict[index];
    ExcelDataManager excelData = ExcelDataManager.Instance;
    Master.Item excelItemData = excelData.GetItemData(itemData.excelId);
    UIAtlas atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(excelItemData.Mapchip);
    if (atlas != null) {
      sprite.atlas = atlas;
      sprite.spriteName = excelItemData.Mapchip;
      sprite.MakePixelPerfect();
    }

    if (excelItemData.FittingType.Contains("money")) {
      newObject.GetComponent<ItemSpriteManager>().SetEffect(0);
    }
    else if (excelItemData.FittingType.Contains("fang")) {
      newObject.GetComponent<ItemSpriteManager>().SetEffect(1);
    }
    else {
      newObject.GetComponent<ItemSpriteManager>().SetEffect(1);
    }

    if (is_init) {
      JObject paramJson = excelItemData.ParamJson;
      if (paramJson != null && paramJson["born"] != null) {
        string born = (string)paramJson["born"];
        if (born == "hidden") {
          newObject.transform.localScale = Vector3.zero;
          newObject.GetComponent<ItemSpriteManager>().SetEffect(0);
        }
      }
    }
  }

  /// <summary>
  /// Rebuilds viewFlag from the room at fixed tile (2,2). Nothing is marked when that tile is
  /// outside a room or is a door. Mask keys pack y × 128 + x, so key 261 is tile (5,2), and tiles
  /// whose floorBit is 0 or 16 stay unmarked.
  /// </summary>
  void CreatePlayerViewArea() {
    int x = 2;
    int y = 2;
    RogueLib.MapManager mapManager = RogueLib.MapManager.Instance;
    int roomNo = mapManager.mapArray[x, y].roomNo;
    byte isDoor = mapManager.mapArray[x, y].isDoorBit;

    for (int j = 0; j < 68; j++) {
      for (int i = 0; i < 42; i++) {
        viewFlag[i, j] = false;
      }
    }

    if (roomNo != 0 && isDoor == 0) {
      foreach (KeyValuePair<int, int> kv in mapManager.roomDict[roomNo].maskPattern) {
        int my = kv.Key / 128;
        int mx = kv.Key % 128;
        if (mapManager.mapArray[mx, my].floorBit != 0 && mapManager.mapArray[mx, my].floorBit != 16) {
          viewFlag[mx, my] = true;
        }
      }
    }
  }

  /// <summary>
  /// Shows each item sprite only where viewFlag marks its tile.
  /// </summary>
  void ShowItems() {
    int count = itemObjectArray.Length;
    for (int i = 0; i < count; i++) {
      if (itemObjectArray[i] != null) {
        ItemSpriteManager script = itemObjectArray[i].GetComponent<ItemSpriteManager>();
        if (viewFlag[script.x, script.y]) {
          if (!itemObjectArray[i].activeSelf) {
            itemObjectArray[i].SetActive(true);
          }
        }
        else if (itemObjectArray[i].activeSelf) {
          itemObjectArray[i].SetActive(false);
        }
      }
    }
  }

  void makeItemObjectFromPlayer(int index, int x, int y) {
  }

  /// <summary>
  /// A living enemy gets a fresh object built from its excelId. UpdateEnemy then places and shows
  /// it unless it has 0 hit points.
  /// </summary>
  RogueLib.EnemyClass SpawnEnemy(int enemyNo) {
    RogueLib.EnemyClass enemyClass = RogueLib.PVPEngine.enemyManager.FindEnemy(enemyNo);
    if (!enemyClass.IsDead) {
      if (enemyObjectArray[enemyNo] != null) {
        Destroy(enemyObjectArray[enemyNo]);
        enemyObjectArray[enemyNo] = null;
      }
      makeEnemyObject(enemyClass, enemyClass.position.x, enemyClass.position.y, enemyClass.excelId);
    }
    UpdateEnemy(enemyNo, enemyClass.position, enemyClass.position);
    return enemyClass;
  }

  private IEnumerator playSoundWait(float wait, string target) {
    yield return new WaitForSeconds(wait);
    SoundManager.PlaySE(target);
    yield return 0;
  }
  
  /// <summary>
  /// All three teleport traps play the trap effect after 0.4 s and the teleport effect 0.6 s later.
  /// Waits requested here only take effect if no message wait is already running.
  /// </summary>
  private IEnumerator makeTrapEffect(RogueLib.MAP.TRAP.TYPE trap_type) {
    switch (trap_type) {
    case RogueLib.MAP.TRAP.TYPE.TELEPORTATION:
      yield return new WaitForSeconds(0.4f);
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
      yield return new WaitForSeconds(0.6f);
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("69_EffectTrapTeleport", Vector3.one);
      break;
    case RogueLib.MAP.TRAP.TYPE.TELEPORTATIONENSURE:
      yield return new WaitForSeconds(0.4f);
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
      yield return new WaitForSeconds(0.6f);
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("69_EffectTrapTeleport", Vector3.one);
      break;
    case RogueLib.MAP.TRAP.TYPE.DIRECTTELEPORTATION:
      yield return new WaitForSeconds(0.4f);
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
      yield return new WaitForSeconds(0.6f);
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("69_EffectTrapTeleport", Vector3.one);
      break;
    case RogueLib.MAP.TRAP.TYPE.LANDMINE:
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
      MessageWait();
      break;
    case RogueLib.MAP.TRAP.TYPE.RUST:
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
      yield return new WaitForSeconds(0.6f);
      if (m_effectCreator != null) {
        m_effectCreator.CreateEffectOnEffectRoot("Effect198_NewTrapCleaning", null);
      }
      MessageWait();
      break;
    case RogueLib.MAP.TRAP.TYPE.SLEEPINGGAS:
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
      yield return new WaitForSeconds(1.0f);
      break;
    case RogueLib.MAP.TRAP.TYPE.POISON:
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
      yield return new WaitForSeconds(0.6f);
      MessageWait();
      break;
    case RogueLib.MAP.TRAP.TYPE.PIT:
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
      MessageWait();
      break;
    case RogueLib.MAP.TRAP.TYPE.BEARTRAP:
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
      yield return new WaitForSeconds(0.6f);
      MessageWait();
      break;
    case RogueLib.MAP.TRAP.TYPE.EXPLOSION:
      MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
      yield return new WaitForSeconds(1.6f);
      break;
    }
  }

  /// <summary>
  /// Restores normal time scale before leaving the battle.
  /// </summary>
  public void OnRetireBackHome()
  {
	  Time.timeScale = 1f;
    StartCoroutine(nextHomeScene());
  }

  /// <summary>
  /// Without force, this runs once per leave because of startBack. A PVPplay loss goes home
  /// directly without setting startBack. Solo duel hides the result dialog and then reports a clear
  /// on a win, reports a non-clear for a sequential-enemy loss, or retires otherwise. Other wins
  /// and replays go straight home.
  /// </summary>
  public void OnBackHome(bool force = false)
  {
	  if (startBack == false || force) {
      SoundManager.PlaySE("button_on");

			PVPManagerParam param = pvpparam;
		  if (param.PlayMode != PVPManagerParamMode.SoloDuelPlay && pvpparam.PlayMode != PVPManagerParamMode.PVPreplay && !is_pvp_win) {
	      StartCoroutine(nextHomeScene());
	      return;
		  }

      startBack = true;

      if (param.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
        Time.timeScale = 1f;

        Debug.Log("OnBackHome SoloDuelPlay");

        GameObject target = Util.UIFindName("Panel(90_ResultDialog)");
        target.SetActive(false);

	      if (is_pvp_win) {
	        RoguePVP.Party charas = RogueLib.PVPEngine.partys.Get1(1);

          // soloduel ミッション条件クリアになるか否かを判定
          int tmpVal;
          // Mission indices met by this run are sent with the clear. Missions flagged "continue"
          // or "use_items" are never sent. For example, over_brave with val 50 is met by a party
          // brave of 60, and under_brave with val 50 is not.
          List<int> achievedMissionIdxLst = new List<int>();
          List<JObject> missions = StageDataManager.Instance.dungeonDataDict[RogueLib.PVPEngine.mapManager.StageData.DungeonId].mission_jobject;
          if (missions != null) {
            for (int i = 0; i < missions.Count; i++) {
              // 続投による達成はスキップ
              bool cont = RenriRia.CS.JsonExtension.GetOrDefault<bool>(missions[i], "continue", false);
              if (cont) { continue; }

              // アイテム利用による達成はスキップ
              bool useItems = RenriRia.CS.JsonExtension.GetOrDefault<bool>(missions[i], "use_items", false);
              if (useItems) { continue; }

              string t = (string)missions[i]["type"];
              switch (t)
              {
                case "over_brave":
                  tmpVal = (int)missions[i]["val"];
                  if (tmpVal <= charas.brave) {
                    achievedMissionIdxLst.Add(i);
                  }
                  break;

                case "under_brave":
                  tmpVal = (int)missions[i]["val"];
                  if (charas.brave <= tmpVal) {
                    achievedMissionIdxLst.Add(i);
                  }
                  break;

                case "over_rarity":
                  tmpVal = (int)missions[i]["val"];
                  if (tmpVal <= charas.maxRarity) {
                    achievedMissionIdxLst.Add(i);
                  }
                  break;

                case "under_rarity":
                  tmpVal = (int)missions[i]["val"];
                  if (charas.maxRarity <= tmpVal) {
                    achievedMissionIdxLst.Add(i);
                  }
                  break;

                case "cost":
                  tmpVal = (int)missions[i]["val"];
                  if (charas.cost <= tmpVal) {
                    achievedMissionIdxLst.Add(i);
                  }
                  break;

                case "no_items":
                  if (pvpparam.SoloDuelHistory.StatsInfo.CountUsedItems == 0) {
                    achievedMissionIdxLst.Add(i);
                  }
                  break;

                case "no_continue":
                  if (pvpparam.SoloDuelHistory.StatsInfo.CountUsedContinue == 0) {
                    achievedMissionIdxLst.Add(i);
                  }
                  break;

                case "team":
                  string tgtElement = (string)missions[i]["property"];

                  RogueLib.ELEMENT.TYPE reqElement = RogueLib.ELEMENT.Element.GetType(tgtElement);
                  if (charas.elementType == reqElement) {
                    achievedMissionIdxLst.Add(i);
                  }
                  break;

                case "fang":
                  // A fang mission is met when any listed card id is in the party.
                  for (int j = 0; j < missions[i]["card_id"].Count(); j++) {
                    int tgtCardId = (int)missions[i]["card_id"][j];
                    if (charas.IsFangCardId(tgtCardId)) {
                      achievedMissionIdxLst.Add(i);
                      break;
                    }
                  }
                  break;
                
								case "over_kill":
									tmpVal = (int)missions[i]["val"];
									if (tmpVal <= pvpparam.SoloDuelHistory.OverkillScore)
									{
										achievedMissionIdxLst.Add(i);
                  }
                  break;

                default:
                  break;
              }
            }
          }

          // 闘技場統計
          JArray param_stats = new JArray();
          // Each stat is sent as a [name, value] pair.
          param_stats.Add(new JArray() { "+tower_skill_finish", pvpparam.SoloDuelHistory.StatsInfo.CountSkillFinished });
          param_stats.Add(new JArray() { "+tower_kill_huge_boss", pvpparam.SoloDuelHistory.StatsInfo.CountKilledBoss });
          param_stats.Add(new JArray() { "+tower_use_assist_skill", pvpparam.SoloDuelHistory.StatsInfo.CountUseAssistSkill });
          param_stats.Add(new JArray() { "+tower_same_property", charas.IsSameProperty });
          param_stats.Add(new JArray() { "=tower_full_hp", pvpparam.IsMaxHitPointLastBattle });

          Master.DungeonData dungeon = StageDataManager.Instance.dungeonDataDict[param.SoloDuelHistory.DungeonId];

          // The Lua CalculateTreasurePoint function returns a table whose values are TreasureBonus
          // entries; their points are summed for the request.
          SLua.LuaTable map = ScriptMachine.Instance.Execute("CalculateTreasurePoint", new object[] { param, charas, dungeon }) as SLua.LuaTable;
          TreasureBonus[] bonuses = map.Select(pair => (TreasureBonus)pair.value).ToArray();
	        JObject req = new JObject()
	        {
	          {"id", param.SoloDuelHistory.Id},
            {"treasure_point", bonuses.Sum(b => b.Point)},
            {"missions", new JArray(achievedMissionIdxLst)},
            {"stats", param_stats},
            {"cleared", true} // クリアした時だけ
	        };
	        bool missionAchieved = false;
            
	        // Chained flow: apply the returned treasure results, record the missions the server
	        // reports as achieved, show the treasure frame, show friend info if the friend's
	        // status is Signaled, then open the mission dialog or go home. missionAchieved follows
	        // the server's list, not the local one.
	        WebApiManager.Request("solo_duel/clear", req)
            .SelectMany(_res => {
              SoloDuelClearResult ret = JsonUtil.Deserialize<SoloDuelClearResult>(_res);

              // 獲得した capsules は即時処理
              if (ret.TreasureResults != null) {
                foreach (UserData.PresentCommandResult tgtPresent in ret.TreasureResults) {
                  tgtPresent.UpdateUserData(Singleton<UserData>.Instance);
                }
              }
              
              int[] ai = JsonUtil.Deserialize<int[]>(_res["achieved_mission_idxs"]);
              if (ai.Count() > 0) {
                missionAchieved = true;
              }

              // ミッション達成報酬の登録
              foreach (int idx in ai) {
                UserData.Mission t = new UserData.Mission() { DungeonId = dungeon.Id, MissionIdx = idx };
                Singleton<UserData>.Instance.AchieveMission(t);
              }
              
              FrameOption achieveOption = WindowManager.GetDefaultOption();
              achieveOption.Param = new SoloDuelTreasureManager.Param() {
                Friend = param.SoloDuelHistory.Friend,
                Bonuses = bonuses.ToArray(),
                Boxes = ret.TreasureBoxes,
                FeverPoint = param.SoloDuelHistory.OverkillScore,
              };
              return WindowManager.ShowModalFrame("SoloDuelTreasure", achieveOption);
            })
            .SelectMany(_ => {
	            Master.FriendStatus status = param.SoloDuelHistory.Friend.Status;
	            if (status == Master.FriendStatus.Signaled) {
	              FrameOption fo = WindowManager.GetDefaultOption();
	              fo.Param = param.SoloDuelHistory.Friend;
	              return WindowManager.ShowModalFrame("FriendInfo", fo).AsUnitObservable();
	            }
	            return Observable.Return(Unit.Default);
	          })
	          .Subscribe(_ => {
              if (missionAchieved) {
                CommonDialog.Instance.Open(
                  StringManager.T("System:TOWER_ACHIEVE_MISSION_TITLE"),
                  StringManager.T("System:TOWER_ACHIEVE_MISSION"),
                  _2 => { StartCoroutine(nextHomeScene()); },
                  "DEFAULT_CLOSE"
                );
              }
              else {
	              StartCoroutine(nextHomeScene());
              }
	          });
        }
        else if (RogueLib.PVPEngine.rule.turnType == RoguePVP.Rule.TURNTYPE.SEQUENTIAL_ENEMY_NO) {
	        RoguePVP.Party charas = RogueLib.PVPEngine.partys.Get1(1);
          Master.DungeonData dungeon = StageDataManager.Instance.dungeonDataDict[param.SoloDuelHistory.DungeonId];

          SLua.LuaTable map = ScriptMachine.Instance.Execute("CalculateTreasurePoint", new object[] { param, charas, dungeon }) as SLua.LuaTable;
          TreasureBonus[] bonuses = map.Select(pair => (TreasureBonus)pair.value).ToArray();
	        JObject req = new JObject()
	        {
	          {"id", param.SoloDuelHistory.Id},
            {"treasure_point", bonuses.Sum(b => b.Point)},
	          {"missions", new JArray()},
	          {"stats", new JArray()},
	          {"cleared", false}
	        };
	        bool missionAchieved = false;

	        WebApiManager.Request("solo_duel/clear", req)
            .SelectMany(_res => {
              SoloDuelClearResult ret = JsonUtil.Deserialize<SoloDuelClearResult>(_res);

              // 獲得した capsules は即時処理
              if (ret.TreasureResults != null) {
                foreach (UserData.PresentCommandResult tgtPresent in ret.TreasureResults) {
                  tgtPresent.UpdateUserData(Singleton<UserData>.Instance);
                }
              }

              int[] ai = JsonUtil.Deserialize<int[]>(_res["achieved_mission_idxs"]);
              if (ai.Count() > 0) {
                missionAchieved = true;
              }

              foreach (int idx in ai) {
                UserData.Mission t = new UserData.Mission() { DungeonId = dungeon.Id, MissionIdx = idx };
                Singleton<UserData>.Instance.AchieveMission(t);
              }

              FrameOption achieveOption = WindowManager.GetDefaultOption();
              achieveOption.Param = new SoloDuelTreasureManager.Param() {
                Friend = param.SoloDuelHistory.Friend,
                Bonuses = bonuses.ToArray(),
                Boxes = ret.TreasureBoxes,
              };
              return WindowManager.ShowModalFrame("SoloDuelTreasure", achieveOption);
            })
            .SelectMany(_ => {
	            Master.FriendStatus status = param.SoloDuelHistory.Friend.Status;
	            if (status == Master.FriendStatus.Signaled) {
	              FrameOption fo = WindowManager.GetDefaultOption();
	              fo.Param = param.SoloDuelHistory.Friend;
	              return WindowManager.ShowModalFrame("FriendInfo", fo).AsUnitObservable();
	            }
	            return Observable.Return(Unit.Default);
	          })
	          .Subscribe(_ => {
              if (missionAchieved) {
                CommonDialog.Instance.Open(
                  StringManager.T("System:TOWER_ACHIEVE_MISSION_TITLE"),
                  StringManager.T("System:TOWER_ACHIEVE_MISSION"),
                  _2 => { StartCoroutine(nextHomeScene()); },
                  "DEFAULT_CLOSE"
                );
              }
              else {
	              StartCoroutine(nextHomeScene());
              }
	          });
        }
        else {
            // Any other solo-duel loss retires, then goes home.
            _loadingObject.SetActive(true);
            ReqRetire((bool ret) => { 
              StartCoroutine(nextHomeScene());
            });
        }
      } else {
	      StartCoroutine(nextHomeScene());
      }
    }
  }

	IEnumerator nextHomeScene() {

		PVPManagerParam param = pvpparam;
		// Solo duel returns home with no target frame, PVPplay opens the PvP panel, and any other
		// mode opens the history.
		if (param.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
			HomeManager.Param = null;
    } else if (param.PlayMode == PVPManagerParamMode.PVPplay) {
			HomeManager.Param = new HomeManager.SceneParam(){
				frameUrl = "Panel(31_PvP)"
			};
    } else {
        HomeManager.Param = new HomeManager.SceneParam(){
          frameUrl = "PvpHistory"
        };
    }

    MonoImortalSingleton<SceneChanger>.instance.ChangeScene(
      "02_Home",
      new SceneChangerOption(){
        NoEyeCatch = true,
      }
      ).Subscribe();

    yield return 0;
  }

  /// <summary>
  /// Resets playback flags, normal speed and the result dialog for another viewing.
  /// </summary>
  public void OnReplay()
  {
      if (startBack == false)
      {
          SoundManager.StopBGM();
          startBack = true;
          SoundManager.PlaySE("button_on");

          playFlag = false;
		      is_disp_result = false;
          is_pvp_pause = false;
          Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP1"];
          GameObject obj = Util.UIFindName("Panel(90_ResultDialog)");
          obj.GetComponent<PVPResultDialogManager>().Reset();
      }
  }
  
  public void OnChangeSpeed()
  {
      SoundManager.PlaySE("button_on");

      // Cycles 1, 2, 3, 1 and saves the choice. The new time scale takes effect on mainLoop's next
      // frame.
      pvp_play_speed_rate++;
      if (pvp_play_speed_rate > 3) {
          pvp_play_speed_rate = 1;
      }
	  UnityEngine.PlayerPrefs.SetInt("pvp_play_speed_rate", pvp_play_speed_rate);

	  if (button_speed_rate != null)
	  {
		  button_speed_rate.normalSprite = "button_pvp_speed_" + pvp_play_speed_rate;
	  }
  }
  
  /// <summary>
  /// The whole toggle runs only under Configure's "Dev" condition, so in other builds OnPause does
  /// nothing. The XOR flips the pause; pausing sets the time scale to 0, and resuming restores the
  /// speed-dependent scale.
  /// </summary>
  public void OnPause()
  {
    Configure.Condition("Dev", () => {
      bool b = true;
      SoundManager.PlaySE("button_on");
      is_pvp_pause ^= b;
      if (is_pvp_pause) {
        button_pause.normalSprite = "button_pvp_play";
        Time.timeScale = 0;
      }
      else {
        button_pause.normalSprite = "button_pvp_pause";
        Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP" + pvp_play_speed_rate];
      }
    });
  }

  /// <summary>
  /// Waits 4 s of scaled time, so at a time scale of 2 about 2 real seconds pass. The result then
  /// shows unless it is already up, and auto-test runs go home by themselves.
  /// </summary>
  IEnumerator dispResultDialog() {
    // wait if never finish
    yield return new WaitForSeconds(4f);
    if (!is_disp_result) {
      dispResult();
      if (Configure.GetBool("PvpAutoTest", false)) {
        OnBackHome();
      }
    }
  }

  /// <summary>
  /// Same delay, but a loss opens the continue dialog instead of the result.
  /// </summary>
  IEnumerator dispResultDialogOrContinue() {
    // wait if never finish
    yield return new WaitForSeconds(4f);
    if (!is_disp_result) {
      if (is_pvp_win) {
        dispResult();
      }
      else {
        dispDialogContinue();
      }
    }
  }

  public void ContinueSoloDuel() {
    SoundManager.PlaySE("button_on");
    // A continue needs at least one emerald. On the server's reply, the Start loop takes its
    // continue path through ContinueFlag and EndMainFlag, and clearing is_gameover lets mainLoop
    // run again.
    if (Singleton<UserData>.Instance.Emerald >= 1) {
      string url = Configure.Get("Tower.ContinueURL", "/solo_duel/do_continue");
      JObject req = new JObject()
      {
        {"id", pvpparam.SoloDuelHistory.Id}
      };
      MonoAutoSingleton<WebApiManager>.Instance.Request(url, req, res => {
        Singleton<UserData>.Instance.UpdateEmerald(res);
        if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.OnTowerContinue")) {
          ScriptMachine.Instance.Execute("Hooks.OnTowerContinue", new object[] { RogueLib.PVPEngine.enemyManager });
        }
        ContinueFlag = true;
        EndMainFlag = true;
        dialogGameOver.CloseDialog();
        is_gameover = false;
      });
    }
    else {
      dialogGameOver.OpenNoEmeraldDialog();
    }
  }

  public void RetireSoloDuel() {
    _loadingObject.SetActive(true);
    // Closes the game-over dialog and leaves once the retire request has answered.
    ReqRetire((bool ret) => {
      dialogGameOver.CloseDialog();
      OnRetireBackHome();
    });
  }

  public void OnLoseSoloDuel() {
    dialogGameOver.CloseDialog();
    SoundManager.PlayBGM("bgm_pvp_result");
    GameObject obj = Util.UIFindName("Panel(91_SoloDuelResultDialog)");
    obj.GetComponent<PVPResultDialogManager>().SetResultSoloDuel(
      is_pvp_win,
      RogueLib.PVPEngine.rule.turnType == RoguePVP.Rule.TURNTYPE.SEQUENTIAL_ENEMY_NO
      );
  }

  public void OnResult()
  {
    SoundManager.PlaySE("button_on");

	  // In solo duel the rest of the battle is skipped through skip mode so the run's state still
	  // reaches its end; other modes show the result at once.
	  if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
	    is_silent_demo = true;
		  ObjSilentDemoFilter.SetActive(true);
		  Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP1"];
	  }
	  else
	  {
		  dispResult();
	  }
  }

  /// <summary>
  /// Ends the solo-duel run: overkill mode ends, the dungeon's progress value is saved, the Start
  /// loop is released, the system buttons are disabled and the solo-duel result panel opens at
  /// normal speed.
  /// </summary>
  void dispSoloDuelResult() {
    if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
      // 結果表示されたらオーバーキル終了
      overKillManager.EndOverKillMode();
      int DungeonType = pvpparam.SoloDuelHistory.DungeonId;
      RenriRia.CS.PlayerPrefs.SetInt("dungeon_info_" + DungeonType, 3);
      EndMainFlag = true;
      enableSystemButton(false);
      buttonLogView.gameObject.SetActive(false);
      is_disp_result = true;

      Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP1"];
      SoundManager.StopBGM();
      SoundManager.PlayBGM("bgm_pvp_result");
      GameObject obj = Util.UIFindName("Panel(91_SoloDuelResultDialog)");
      obj.GetComponent<PVPResultDialogManager>().SetResultSoloDuel(
        is_pvp_win,
        RogueLib.PVPEngine.rule.turnType == RoguePVP.Rule.TURNTYPE.SEQUENTIAL_ENEMY_NO
        );
    }
  }
  
  /// <summary>
  /// Opens the continue dialog and blocks further playback through is_disp_result.
  /// </summary>
  void dispDialogContinue() {
    if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
			dialogGameOver.gameObject.SetActive(true);
			dialogGameOver.GetComponent<DialogGameOver>().SetNextButton();
      enableSystemButton(false);
      is_disp_result = true;

      Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP1"];
      SoundManager.StopBGM();
    }
  }
  
  void dispResult() {
    Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP1"];
    
    // In solo duel this only releases the Start loop, which then decides between continuing and
    // showing the result.
    if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
      EndMainFlag = true;
      return;
    }

    if (is_disp_result) return;
    
    enableSystemButton(false);
    buttonLogView.GetComponent<UIButton>().isEnabled = true;
    is_disp_result = true;

    Time.timeScale = RenriRia.CS.Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP1"];
    SoundManager.StopBGM();
    SoundManager.PlayBGM("bgm_pvp_result");
    GameObject obj = Util.UIFindName("Panel(90_ResultDialog)");
    obj.GetComponent<PVPResultDialogManager>().SetResult(is_pvp_win);
  }
  
  public void StopLobiCapture() {
    GameObject obj = null;
    if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
      obj = Util.UIFindName("Panel(91_SoloDuelResultDialog)");
    }
    else {
      obj = Util.UIFindName("Panel(90_ResultDialog)");
    }
    // Hides the movie button on whichever result panel this mode uses.
    GameObject movieObj = obj.transform.FindChild("Container(Animation)/Container(Buttons)/Button (Movie)").gameObject;
    movieObj.SetActive(false);
  }

  public void OpenPVPLogWindow()
  {
  }

  /// <summary>
  /// Clones the target as a sibling at the parent's origin and activates the clone.
  /// </summary>
  public void MakeAnimation(GameObject target) {
    GameObject make_animation = Instantiate(target) as GameObject;
    make_animation.transform.parent = target.transform.parent;
    make_animation.transform.localScale = Vector3.one;
    make_animation.transform.localPosition = Vector3.zero;
    make_animation.SetActive(true);
  }

  private void UseMonsterSkillPVP(int enemyNo, bool hidden_enemy = false) {
    if (m_effectCreator != null) {
      m_effectCreator.MakeSkillCutinPVP(enemyNo, hidden_enemy);
	    // The 2 s wait is started only when an effect creator exists; the sound always plays.
	    MessageWait(2.0f);
    }
    SoundManager.PlaySE("skillCutin");
  }

  public string GetBattleName() {
	  if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
	    return string.Empty;
    }
    // Users[1] in the PvP history is the opponent.
    return pvpparam.PvpHistory.Data.Users[1].Name;
  }

  public void OnTapScreen()
  {
    bool b = true;
    if (!IsTapScreen) {
      IsTapScreen = true;
    }

    // In turn-stop mode a tap while paused resumes play and hides the stopping banner. Otherwise,
    // during play, a tap toggles the soul text.
    if (is_turn_stop_mode && is_pvp_pause) {
      OnPause();
      if (dispTurnStartStop != null) {
        dispTurnStartStop.transform.localScale = Vector3.zero;
      }
      return;
    }

    if (is_play_game) {
	    IsDispSouls ^= b;
	    medals[0].GetComponent<PVPFangMedalManager>().DispSoulText(IsDispSouls);
	    medals[1].GetComponent<PVPFangMedalManager>().DispSoulText(IsDispSouls);
    }
  }
  
  public void OnUnlock(bool force = false)
  {
		// Turn-stop mode or force: resumes play if paused and hides the stopping banner.
		if (is_turn_stop_mode || force) {
      if (is_pvp_pause) {
        OnPause();
        if (dispTurnStartStop != null) {
          dispTurnStartStop.transform.localScale = Vector3.zero;
        }
        return;
      }
    }
  }
  
  public void OnSkipDemo()
  {
    // Ends the current message wait early, as NextMessage does.
    if (is_message_wait) {
      pvpengine.Run();
      is_message_wait = false;
    }
  }

  public void OnTapHPGauge()
  {
    bool b = true;
    // Toggles the HP bar on every enemy team icon.
    IsEnemyHpGauge ^= b;
    for (int i = 0; i < enemyObjectArray.Length; i++) {
      if (enemyObjectArray[i] != null) {
        EnemyManager script = enemyObjectArray [i].GetComponent<EnemyManager> ();
        if (script != null) {
          if (script.GetTeamIconManager() != null) {
            script.GetTeamIconManager().hpbar.gameObject.SetActive(IsEnemyHpGauge);
          }
        }
      }
    }
  }

  public MonsterFang GetOldFang(long id)
  {
		PVPManagerParam param = pvpparam;
	  // Solo duel searches the run's starting fangs first. A fang not found there falls back to
	  // the PvP history's own fangs, and the result is null when neither has it.
	  if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
			foreach (var fang in param.SoloDuelHistory.Fangs) {
				if (fang.Id == id) {
					return fang;
				}
			}
	  }
	  
		foreach (var fang in param.PvpHistory.Data.Users[0].Fangs) {
				if (fang.Id == id) {
					return fang;
				}
	  }
	  return null;
  }

  public MonsterFang GetNewFang(long id)
  {
		PVPManagerParam param = pvpparam;
    // Solo duel reads the fang's current state from the user data; PvP reads the post-battle list.
    // Either can return null.
    if (pvpparam.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
			return Singleton<UserData>.Instance.FindFangById(id);
		}
		
		foreach (var fang in param.PvpHistory.Data.Users[0].FangsAfter) {
      if (fang.Id == id) {
        return fang;
      }
    }
	  return null;
  }
  
  /// <summary>
  /// Users[0] in the PvP history is the player. These getters read the grade and point before and
  /// after the battle.
  /// </summary>
  public int GetOldGrade()
  {
	  PVPManagerParam param = pvpparam;
    return param.PvpHistory.Data.Users[0].Grade;
  }

  public int GetOldPoint()
  {
	  PVPManagerParam param = pvpparam;
    return param.PvpHistory.Data.Users[0].Point;
  }

  public int GetNewGrade()
  {
	  PVPManagerParam param = pvpparam;
    return param.PvpHistory.Data.Users[0].GradeAfter;
  }

  public int GetNewPoint()
  {
	  PVPManagerParam param = pvpparam;
    return param.PvpHistory.Data.Users[0].PointAfter;
  }

  public void NextUploadPVP() {
  }

  /// <summary>
  /// Sets the log, pause, speed and result buttons together.
  /// </summary>
  void enableSystemButton(bool enable) {
    buttonLogView.GetComponent<UIButton>().isEnabled = enable;
    button_pause.isEnabled = enable;
    button_speed_rate.isEnabled = enable;
    button_result.isEnabled = enable;
  }

  public void HideResultButton() {
    // Scaling to zero hides the button while keeping the object active.
    button_result.gameObject.transform.localScale = Vector3.zero;
  }

  public void ShowResultButton() {
    button_result.gameObject.transform.localScale = Vector3.one;
  }
  
  public void OnPushTurnStopMode()
  {
    bool b = true;
    SoundManager.PlaySE("button_on");
    // Flips turn-stop mode and updates the button sprite to match.
    is_turn_stop_mode ^= b;
    UIButton button = Util.UIFindName("Sprite(TurnStop)").GetComponent<UIButton>();
    if (!is_turn_stop_mode) {
      button.normalSprite = "button_pvp_play";
    }
    else {
      button.normalSprite = "button_pvp_pause";
    }
  }
  
  public void OnTurnStart()
  {
    Debug.Log("Cutin Stop");
    GameObject obj = GameObject.Instantiate(prefabTurnStartStop) as GameObject;
    obj.transform.parent = _UIEffectRoot.transform;
    obj.transform.localPosition = prefabTurnStartStop.transform.localPosition;
    obj.transform.localScale = Vector3.one;
    // Uses the engine's current turn, not now_turn, for the banner number.
    obj.GetComponent<UILabel>().text = "TURN " + (RogueLib.PVPEngine.rule.nowTurn + 1);
    obj.transform.FindChild("Label(Shadow)").gameObject.GetComponent<UILabel>().text = obj.GetComponent<UILabel>().text;
    obj.SetActive(true);
    dispTurnStartStop = obj;
    SoundManager.PlaySE("slash");
    MessageWait(1.0f);
    UpdateStatus();
    OnPause();
  }
  
	public void ReqRetire(System.Action<bool> on_result_action)
	{
		StartCoroutine(ReqRetireYield(on_result_action));
	}
	
	/// <summary>
	/// 降参した状態で戦闘終了した場合の処理
	/// </summary>
	/// <param name="on_result_action">On result action.</param>
	/// <returns></returns>
	IEnumerator ReqRetireYield(System.Action<bool> on_result_action) {
		// データ保存共通処理
    List<SoloDuelHistory.FangStatusData> arFangStatus;
    List<SoloDuelHistory.FriendFangStatsData> arFriendFangStatuses;
    List<SoloDuelHistory.BossStatusData> arBossStatuses;

    // Saves the engine's current statuses into the history before the retire request, which sends
    // only the history id and the boss statuses. The coroutine yields until the reply arrives, and
    // the callback runs only then.
    pvpengine.PushInfo(
      out arFangStatus,
      out arFriendFangStatuses,
      out arBossStatuses
      );
		pvpparam.SoloDuelHistory.FangStatuses = arFangStatus.ToArray();
		pvpparam.SoloDuelHistory.FriendFangStatuses = arFriendFangStatuses.ToArray();
		pvpparam.SoloDuelHistory.BossStatuses = arBossStatuses.ToArray();

		JObject req = new JObject()
		{
			{"id", pvpparam.SoloDuelHistory.Id},
			{"boss_statuses", JsonUtil.ToJToken(arBossStatuses)}
		};

		bool is_res = false;
		MonoAutoSingleton<WebApiManager>.instance.Request("solo_duel/retire", req, res => {
			is_res = true;

			if (on_result_action != null) {
				on_result_action(true);
			}
		});
		while (!is_res) {
			yield return 0;
		}
	}

	public void ReqInterMission(System.Action<bool> on_result_action, bool first = false)
	{
		StartCoroutine(ReqInterMissionYield(on_result_action, first));
	}
	
	/// <summary>
	/// Saves progress between battles. With first set, boss statuses already in the history are
	/// kept; otherwise the engine's boss statuses replace them.
	/// </summary>
	IEnumerator ReqInterMissionYield(System.Action<bool> on_result_action, bool first = false) {
		// データ保存共通処理
    List<SoloDuelHistory.FangStatusData> arFangStatus;
    List<SoloDuelHistory.FriendFangStatsData> arFriendFangStatuses;
    List<SoloDuelHistory.BossStatusData> arBossStatuses;

    pvpengine.PushInfo(
      out arFangStatus,
      out arFriendFangStatuses,
      out arBossStatuses
      );
		pvpparam.SoloDuelHistory.FangStatuses = arFangStatus.ToArray();
		pvpparam.SoloDuelHistory.FriendFangStatuses = arFriendFangStatuses.ToArray();
		if (first && pvpparam.SoloDuelHistory.BossStatuses.Length > 0) {
		} else {
			pvpparam.SoloDuelHistory.BossStatuses = arBossStatuses.ToArray();
		}
		
		List<SoloDuelHistory.UseItemData> arUseItems = new List<SoloDuelHistory.UseItemData>();
    // Each used item is sent with a count of 1, and the used-item total grows by the list length
    // up to int.MaxValue. For example, 2 items on a total of 5 give 7.
    foreach (UserData.StackItem tgt_item in pvpparam.usedItems) {
      arUseItems.Add(new SoloDuelHistory.UseItemData(tgt_item.StackItemId, 1));
    }
		
		if (0 < arUseItems.Count) {
			if (pvpparam.SoloDuelHistory.StatsInfo.CountUsedItems + arUseItems.Count < int.MaxValue) {
				pvpparam.SoloDuelHistory.StatsInfo.CountUsedItems += arUseItems.Count;
			}
			else {
				pvpparam.SoloDuelHistory.StatsInfo.CountUsedItems = int.MaxValue;
			}
		}

    Configure.Condition("Dev", () => {
      StringBuilder sbr = new StringBuilder();
      sbr.AppendLine("<color=yellow><b>solo_duel/inter_mission</b></color>");
      sbr.AppendLine(string.Format("+ tower_skill_finish:{0}", pvpparam.SoloDuelHistory.StatsInfo.CountSkillFinished));
      sbr.AppendLine(string.Format("+ tower_kill_huge_boss:{0}", pvpparam.SoloDuelHistory.StatsInfo.CountKilledBoss));
      sbr.AppendLine(string.Format("+ tower_use_assist_skill:{0}", pvpparam.SoloDuelHistory.StatsInfo.CountUseAssistSkill));
      Debug.Log(sbr.ToString());
		});

		JObject req = new JObject()
		{
			{"id", pvpparam.SoloDuelHistory.Id},
			{"fang_statuses", JsonUtil.ToJToken(arFangStatus)},
			{"use_items", JsonUtil.ToJToken(arUseItems)},
			{"assist_gauge", pvpparam.SoloDuelHistory.AssistGauge},
			{"overkill_score", pvpparam.SoloDuelHistory.OverkillScore},
			{"max_brave", pvpparam.SoloDuelHistory.StatsInfo.MaxBrave},
			{"count_skill_finished", pvpparam.SoloDuelHistory.StatsInfo.CountSkillFinished},
			{"count_use_assist_skill", pvpparam.SoloDuelHistory.StatsInfo.CountUseAssistSkill},
			{"count_killed_boss", pvpparam.SoloDuelHistory.StatsInfo.CountKilledBoss},
			{"count_used_items", pvpparam.SoloDuelHistory.StatsInfo.CountUsedItems},
			{"count_used_continue", pvpparam.SoloDuelHistory.StatsInfo.CountUsedContinue},
		};
    
		// Yields until the server replies. The callback runs only on a reply, and the Start loop
		// waits on it.
		bool is_res = false;
		MonoAutoSingleton<WebApiManager>.instance.Request("solo_duel/inter_mission", req, res => {
			is_res = true;

			if (on_result_action != null) {
				on_result_action(true);
			}
		});
		while (!is_res) {
			yield return 0;
		}
	}

	/// <summary>
	/// Summon timeline, in scaled seconds: 0.5 s, then the assist effect 320 units up; 1.5 s, then
	/// the skill cut-in and special pose; 2 s, then the summoned sprite hides and its summon effect
	/// is removed. The fang is then moved onto the leader, a flash plays once loaded, and after 0.4
	/// s the leader shrinks to zero while the fang appears at normal scale facing the leader's
	/// direction. It totals at least 4.4 s, inside the 5 s wait set by S18.
	/// </summary>
	IEnumerator hideEnemy(EnemyManager em, int enemy_no) {
		yield return new WaitForSeconds(0.5f);

		ResourceCache.Create<GameObject>("EffectAssistSkill").Subscribe((instance) => {
			instance.transform.parent = _UIEffectRoot.transform;
			instance.transform.localPosition = new Vector3(0, 320, 0);
			instance.transform.localScale = Vector3.one;
			instance.SetActive(true);
		});

    yield return new WaitForSeconds(1.5f);

    UseMonsterSkillPVP(enemy_no, hidden_enemy: true);
		em.SetSpecial();
    yield return new WaitForSeconds(2f);
		em.SetHidden();
		
		MonoBehaviour.DestroyImmediate(em._spriteEnemy.transform.FindChild("EffectSummon(Clone)").gameObject);
		enemyObjectArray[enemy_no].transform.localPosition = enemyObjectArray[leaderNo].transform.localPosition;
		
    EnemyManager leader = enemyObjectArray[leaderNo].GetComponent< EnemyManager >();
    EnemyManager assist = enemyObjectArray[enemy_no].GetComponent< EnemyManager >();

    bool is_make_flash = true;

    ResourceCache.Create<GameObject>("Effect215_LightBombA").Subscribe((instance) => {
      instance.transform.parent = assist.transform;
      instance.transform.localPosition = Vector3.zero;
      instance.transform.parent = _UIEffectRoot.transform;
      instance.transform.localScale = new Vector3(1f, 1f, 1f);
      instance.SetActive(true);
      is_make_flash = false;
    });
    while (is_make_flash) {
      yield return 0;
    }
    yield return new WaitForSeconds(0.4f);

    enemyObjectArray[leaderNo].transform.localScale = Vector3.zero;

		enemyObjectArray[enemy_no].SetActive(true);
    
    assist.SetEnemyScale(Vector3.one);
    assist.SetDirection(leader.GetDirection(), false);
		assist._spriteEnemy.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The same leader-to-assist swap as the end of hideEnemy, without its effects; used during
	/// overkill.
	/// </summary>
	public void dispAssistFang(int enemy_no)
	{
    enemyObjectArray[enemy_no].transform.localPosition = enemyObjectArray[leaderNo].transform.localPosition;
    EnemyManager leader = enemyObjectArray[leaderNo].GetComponent< EnemyManager >();
    EnemyManager assist = enemyObjectArray[enemy_no].GetComponent< EnemyManager >();
    enemyObjectArray[leaderNo].transform.localScale = Vector3.zero;

    enemyObjectArray[enemy_no].SetActive(true);
    
    assist.SetEnemyScale(Vector3.one);
    assist.SetDirection(leader.GetDirection(), false);
		assist._spriteEnemy.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Undoes the swap: the leader returns to normal scale and the assist object is deactivated.
	/// </summary>
	public void ResetFangChange(int enemyNo) {
		enemyObjectArray[leaderNo].transform.localScale = Vector3.one;
		enemyObjectArray[enemyNo].SetActive(false);
	}

  /// <summary>
  /// Enlarges the footer to 1.23 and hides its gauges, then marks the overkill members. Slots 0 to
  /// 2 map to support medals 0 to 2 and slots 3 to 7 to medals[0] 0 to 4. A second pass lights each
  /// member's aura with a sound, 0.1 s apart, and the speed becomes 3 after a final 0.2 s.
  /// </summary>
  IEnumerator makeOverKillIcon() {
    enableSystemButton(false);
    GameObject obj = Util.UIFindName("Panel(Footer)");
    obj.transform.localScale = new Vector3(1.23f, 1.23f, 1.23f);
    Util.FindName(obj, "AssistGauge").gameObject.SetActive(false);
    Util.FindName(obj, "HPGauge1").gameObject.SetActive(false);
    medals[0].GetComponent<PVPFangMedalManager>().SetOverKillMode(true);
    support_medals.GetComponent<PVPFangMedalManager>().SetOverKillMode(true);

    for (int mno = 0; mno < 8; mno++) {
      if (mno < 3) {
        int tgt_en = support_medals.GetComponent<PVPFangMedalManager>().GetEnemyNo(mno);
        support_medals.GetComponent<PVPFangMedalManager>().SetSelected(mno, pvpengine.OverKillNoList.Contains(tgt_en));
      }
      else {
        int tgt_en = medals[0].GetComponent<PVPFangMedalManager>().GetEnemyNo(mno - 3);
        medals[0].GetComponent<PVPFangMedalManager>().SetSelected(mno - 3, pvpengine.OverKillNoList.Contains(tgt_en));
      }
    }

    for (int mno = 0; mno < 8; mno++) {
      if (mno < 3) {
        int tgt_en = support_medals.GetComponent<PVPFangMedalManager>().GetEnemyNo(mno);
        if (pvpengine.OverKillNoList.Contains(tgt_en)) {
          support_medals.GetComponent<PVPFangMedalManager>().SetAura(mno, true);
          SoundManager.PlaySE("equipItem");
          yield return new WaitForSeconds(moveDemoDurationBaseTime);
        }
      }
      else {
        int tgt_en = medals[0].GetComponent<PVPFangMedalManager>().GetEnemyNo(mno - 3);
        if (pvpengine.OverKillNoList.Contains(tgt_en)) {
          medals[0].GetComponent<PVPFangMedalManager>().SetAura(mno - 3, true);
          SoundManager.PlaySE("equipItem");
          yield return new WaitForSeconds(moveDemoDurationBaseTime);
        }
      }
    }

    yield return new WaitForSeconds(0.2f);
    pvp_play_speed_rate = 3;
  }

  /// <summary>
  /// Undoes makeOverKillIcon, but with slots 0 to 4 on medals[0] and slots 5 to 7 on support medals
  /// 0 to 2.
  /// </summary>
  public void resetFangMedal() {
    medals[0].GetComponent<PVPFangMedalManager>().SetOverKillMode(false);
    support_medals.GetComponent<PVPFangMedalManager>().SetOverKillMode(false);
    for (int i = 0; i < 8; i++) {
      if (i < 5) {
        medals[0].GetComponent<PVPFangMedalManager>().SetSelected(i, false);
      }
      else {
        support_medals.GetComponent<PVPFangMedalManager>().SetSelected(i - 5, false);
      }
    }
    GameObject obj = Util.UIFindName("Panel(Footer)");
    obj.transform.localScale = Vector3.one;
    Util.FindName(obj, "AssistGauge").gameObject.SetActive(true);
    Util.FindName(obj, "HPGauge1").gameObject.SetActive(true);
  }

  /// <summary>
  /// Marks on the assist medals each cover-party character that has a PvP skill flagged as an
  /// assist skill and has not used it.
  /// </summary>
  public void CheckAssistSkillNotUse() {
    List<RoguePVP.Character> charas = RogueLib.PVPEngine.characters.FindInCoverParty(1);
    foreach (RoguePVP.Character chara in charas) {
      if (chara.fang.PvpSkill != null && chara.enemyClass.pvpData.IsAssistPvpSkill && !chara.enemyClass.pvpData.IsUsePvpSkill) {
        support_medals.GetComponent<PVPFangMedalManager>().SetBackUseAssistSkill(chara.enemyNo);
      }
    }
  }

  /// <summary>
  /// Refreshes every enemy status icon and both party gauges at once, whatever redrawGuageFlag
  /// says.
  /// </summary>
  public void UpdateHPGaugeAll() {
    foreach (RogueLib.EnemyClass en in RogueLib.PVPEngine.enemyManager.FindAllEnemy()) {
      if (enemyObjectArray[en.enemyNo] != null) {
        enemyObjectArray[en.enemyNo].GetComponent<EnemyManager>().UpdateStatusIcon(en);
      }
    }
    if (RogueLib.PVPEngine.partys.Get1(1) != null) {
      partyGuage[0].MaxValue = RogueLib.PVPEngine.partys.Get1(1).GetTotalMaxHitPoint();
      partyGuage[0].Value = RogueLib.PVPEngine.partys.Get1(1).GetTotalHitPointNow();
    }
    else {
      partyGuage[0].Value = 0;
    }
    if (RogueLib.PVPEngine.partys.Get1(2) != null) {
      partyGuage[1].MaxValue = RogueLib.PVPEngine.partys.Get1(2).GetTotalMaxHitPoint();
      partyGuage[1].Value = RogueLib.PVPEngine.partys.Get1(2).GetTotalHitPointNow();
    }
    else {
      partyGuage[1].Value = 0;
    }
  }

  /// <summary>
  /// Auto-test record: EndSimu stores the hit points and turn expected at the end. P13 and GameOver
  /// log a red error line with the history id and random seed state whenever the values seen during
  /// playback differ.
  /// </summary>
  private class PvpAutoTest {
    long history_id;
    int startSeedNo;
    int startRandCounter;
    int LastP1Hp;
    int LastP2Hp;
    int LastTurnNo;

    public void Init(long history_id, int seedNo, int randCounter) {
      this.history_id = history_id;
      startSeedNo = seedNo;
      startRandCounter = randCounter;
    }

    /// <summary>
    /// Stores the expected final hit points and turn for later comparison.
    /// </summary>
    public void EndSimu(int p1Hp, int p2hp, int turnNo) {
      LastP1Hp = p1Hp;
      LastP2Hp = p2hp;
      LastTurnNo = turnNo;
    }

    public void P13(int p1Hp, int p2hp, int turnNo) {
      if (LastP1Hp != p1Hp || LastP2Hp != p2hp || LastTurnNo != turnNo) {
        string message = "<color=red><b>Error PVP [P13]! id:" + history_id + " seed:" + startSeedNo + " cnt:" + startRandCounter + " p1=" + LastP1Hp + ":" + p1Hp + " p2=" + LastP2Hp + ":" + p2hp + " turn:" + LastTurnNo + ":" + turnNo + "</b></color>";
        WriteText(message);
        Debug.Log(message);
      }
    }

    public void GameOver(int p1Hp, int p2hp, int turnNo) {
      if (LastP1Hp != p1Hp || LastP2Hp != p2hp || LastTurnNo != turnNo) {
        string message = "<color=red><b>Error PVP [GameOver]! id:" + history_id + " seed:" + startSeedNo + " cnt:" + startRandCounter + " p1=" + LastP1Hp + ":" + p1Hp + " p2=" + LastP2Hp + ":" + p2hp + " turn:" + LastTurnNo + ":" + turnNo + "</b></color>";
        WriteText(message);
        Debug.Log(message);
      }
    }

    /// <summary>
    /// Appends the line to pvplog.txt under Application.dataPath.
    /// </summary>
    void WriteText(string message) {
      System.IO.FileInfo file = new System.IO.FileInfo(Application.dataPath + "/pvplog.txt");
      System.IO.StreamWriter writer = file.AppendText();
      writer.WriteLine(message);
      writer.Flush();
      writer.Close();
    }
  }
}
