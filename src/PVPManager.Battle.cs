using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UniRx;
using RenriRia.CS;

public partial class PVPManager : GameManager
{
  // Counts the battles started, so a battle loop that a newer battle replaced stops.
  int battleCount;

  /// <summary>
  /// One battle. The engine is set up from the history (PvP and replay) or from the solo duel
  /// state, the stage is built, the parties take the field, and the battle is played back one
  /// frame at a time until it is decided. A replay (OnReplay clears playFlag) or a decided solo
  /// duel stage (EndMainFlag) ends it; Start then runs the next one.
  /// </summary>
  IEnumerator StartMain() {
    // Battle token: a newer StartMain bumps battleCount, which stops this loop and keeps this run
    // from setting EndMainFlag.
    int battle = ++battleCount;
    playFlag = true;
    startBack = false;
    isStarted = false;
    is_gameover = false;
    is_disp_result = false;
    is_pvp_pause = false;
    is_silent_demo = false;
    is_checked_assist_skill = false;
    gameOverFlag = false;
    IsGameOverFlag = false;
    is_play_game = false;
    IsPVPReady = false;
    IsPVPDemoReady = false;
    isClear = false;
    demoEnemy = 0;
    reserveEffect = 0;
    is_message_wait = false;
    viewCommandList.Clear();
    logBuffer.reset(101);

    // Fully qualified because RenriRia.CS also defines a PlayerPrefs. The saved rate picks the
    // time scale key, e.g. rate 2 reads "TimeScale.Game.PVP2".
    pvp_play_speed_rate = UnityEngine.PlayerPrefs.GetInt("pvp_play_speed_rate", 1);
    Singleton<GameManagerParam>.Instance.SpeedMode = GameManagerParam.SPEED_MODE.PVP;
    Time.timeScale = Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.PVP" + pvp_play_speed_rate];

    // 対戦の場
    string seed;
    int maxTurn;
    if (IsSoloDuelMode) {
      stage_id = pvpparam.SoloDuelHistory.StageId;
      history_id = pvpparam.SoloDuelHistory.Id;
      seed = pvpparam.SoloDuelHistory.Seed;
      // A solo duel has no turn limit.
      maxTurn = int.MaxValue;
    }
    else {
      stage_id = pvpparam.PvpHistory.Data.StageId;
      history_id = pvpparam.PvpHistory.Id;
      seed = pvpparam.PvpHistory.Data.Seed;
      maxTurn = pvpparam.PvpHistory.Data.MaxTurn;
    }
    int seedNo;
    // A seed that does not parse leaves seedNo at 0.
    int.TryParse(seed, out seedNo);

    pvpengine.ResetGame();
    pvpengine.ResetDungeon();
    if (!pvpengine.StageLoad(stage_id)) {
      // A stage that fails to load ends setup; closing the error dialog goes to the home scene.
      ShowPvpError("code:P00");
      yield break;
    }
    // 勝てば次のステージへ(ステージ表の次ステージ、なければ0で塔の結果)
    if (IsSoloDuelMode) pvpparam.nextStageId = new RogueLib.MAP.Spawn.Goals().NextStage(1);
    param = new RogueLib.STRUCT.STAGE();
    param.dungeonId = RogueLib.MapManager.Instance.StageData.DungeonId;
    param.stageId = stage_id;
    param.seed = seedNo;
    param.randCounter = 0;
    floorResetP(param);

    // パーティ
    pvpengine.SetRule(RoguePVP.Rule.BATTLETYPE.TEAMDEATHMATCH, RoguePVP.Rule.TURNTYPE.ROUNDROBIN, maxTurn);
    if (IsSoloDuelMode) {
      setParty(1, pvpparam.SoloDuelHistory.Fangs);
      if (pvpparam.SoloDuelHistory.FriendFangs != null) {
        foreach (MonsterFang fang in pvpparam.SoloDuelHistory.FriendFangs) {
          // Friend fangs join party 1 as cover characters.
          pvpengine.SetCoverCharacter(1, fang);
        }
      }
      setBossParty(ExcelDataManager.Instance.GetSoloDuelTeam(stage_id));
      // Runs after both parties are set, since it carries statuses for the player side, friends
      // and bosses.
      pvpengine.PopInfo(pvpparam.SoloDuelHistory.FangStatuses, pvpparam.SoloDuelHistory.FriendFangStatuses, pvpparam.SoloDuelHistory.BossStatuses);
      pvpengine.SetTakeField(1, 2);
    }
    else {
      PvpHistory.HistoryUser[] users = pvpparam.PvpHistory.Data.Users;
      // users[0] is the player side: its fangs, grade and point are kept, and it fights as party
      // 1.
      oldFangs = users[0].Fangs;
      oldGrade = users[0].Grade;
      oldPoint = users[0].Point;
      // 勝者は対戦記録が決める
      is_pvp_win = pvpparam.PvpHistory.Winner == 0;
      setParty(1, users[0].Fangs);
      setParty(2, users[1].Fangs);
      pvpengine.SetTakeField(1, 2);
    }
    pvpengine.UnificationRule(IsSoloDuelMode);
    pvpengine.UseBootSkill(IsSoloDuelMode);
    pvpengine.StartRule();

    if (Configure.GetBool("PvpAutoTest", false)) {
      pvpAutoTest.Init(history_id, seedNo, 0);
    }

    // 敵の姿を読み込んでから並べる
    runFloorResetCoroutine = true;
    StartCoroutine(floorResetCoroutine1());
    // Setup continues only once runFloorResetCoroutine is false again.
    while (runFloorResetCoroutine) {
      yield return 0;
    }
    prepareGame();
    findMedals();
    findSystemButtons();
    IsPVPReady = true;
    updateMap(true, false);
    UpdateHPGaugeAll();
    UpdateStatus();

    // 開戦の演出が終わったら再生を始める
    if (_BattleStartAnimation != null) {
      IsOpeningAnimation = true;
      MakeAnimation(_BattleStartAnimation);
      // WaitForSeconds uses scaled time, so a faster play speed shortens this wait.
      yield return new WaitForSeconds(1.5f);
    }
    OnStartBattle();
    pvpengine.StartStage();
    IsPVPDemoReady = true;
    is_play_game = true;
    SoundManager.PlayBGM(RogueLib.MapManager.Instance.StageData.BgmName);

    // One engine step per frame.
    while (playFlag && !EndMainFlag && battle == battleCount) {
      mainLoop();
      yield return null;
    }
    is_play_game = false;
    if (battle == battleCount) {
      EndMainFlag = true;
    }
  }

  void setParty(int partyNo, MonsterFang[] fangs) {
    // A null list adds nobody. Null entries are skipped but still take an index, so a null first
    // entry leaves the party without a leader.
    if (fangs == null) return;
    for (int i = 0; i < fangs.Length; i++) {
      // 先頭がリーダー
      if (fangs[i] != null) pvpengine.SetCharacter(partyNo, fangs[i], i == 0);
    }
    // 立ち位置はステージの印から
    if (fangs.Length > 0) pvpengine.SetFormation(partyNo, RoguePVP.FORMATION.TYPE.RANDOM);
  }

  // 塔の敵はステージの決闘表から(敵番号順、先頭がリーダー)
  void setBossParty(List<Master.SoloDuel> team) {
    for (int i = 0; i < team.Count; i++) {
      RoguePVP.Character boss = pvpengine.SetCharacter(2, MonsterFang.FromCardId(team[i].Id), i == 0);
      if (boss != null) boss.enemyClass.SetSoloDuelParam(team[i]);
    }
    // A formation is set only when at least one boss was added to the list.
    if (team.Count > 0) pvpengine.SetFormation(2, RoguePVP.FORMATION.TYPE.RANDOM);
  }

  // パーティごとのメダル(牙の一覧)
  void findMedals() {
    foreach (Object o in FindObjectsOfType(typeof(PVPFangMedalManager))) {
      PVPFangMedalManager medal = (PVPFangMedalManager)o;
      if (medal.IsSupport) {
        support_medals = medal.gameObject;
      }
      else if (medal.pvpPartyNo == 1 || medal.pvpPartyNo == 2) {
        // Party numbers 1 and 2 map to slots 0 and 1; other numbers are ignored.
        medals[medal.pvpPartyNo - 1] = medal.gameObject;
      }
    }
  }

  // 再生中のシステムボタン(一時停止、速度、結果)
  void findSystemButtons() {
    button_pause = Util.UIFindName("Button(Pause)").GetComponent<UIButton>();
    button_speed_rate = Util.UIFindName("Button(Speed)").GetComponent<UIButton>();
    button_result = Util.UIFindName("Button(Result)").GetComponent<UIButton>();
  }

  void ShowPvpError(string message) {
    CommonDialog.Instance.Open(StringManager.T("System:ERROR"), message, n => {
      StartCoroutine(nextHomeScene());
    }, "DEFAULT_CLOSE");
  }
}
