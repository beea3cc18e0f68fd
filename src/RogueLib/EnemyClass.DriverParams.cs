/*
 * Gives an enemy character its behaviour hooks: checks for whether a PVP skill is ready, facing
 * and animation changes queued as commands for playback, forwarding of damage and kills, export of
 * status icons, and a store of driver params that steer per-enemy scripts. Driver params live in
 * cachedDriverParamDict as key to raw value text, copied into keysCache. AddDriverParam and
 * RemoveDriverParam rebuild keysCache after each change, and the lookup methods scan it.
 * GetDriverParam splits a key's value into a small dictionary, and the TYPE entry names the script
 * prefix that ExecuteScript and ExecuteScriptBool call. PVPData holds per-unit PVP counters, with
 * the skill charge gained per event read from configuration in its constructor.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using Newtonsoft.Json.Linq;

using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using RenriRia.CS;

namespace RogueLib {


public	partial class EnemyClass : RogueLib.ENEMY.DATA {

		#region PVP専用処理
		/// <summary>
		/// 攻撃行動からスキル発動できうるか
		/// </summary>
		/// <returns><c>true</c>, if provided pvp skill was ised, <c>false</c> otherwise.</returns>
		public bool	IsProvidedPvpSkill()
		{

			//フィールド上の時には行動スキル or アシストのみ対応 : 中立型かつ、ボス用
			if (pvpData.outside == false && pvpData.IsUsePvpSkill == true) {
				// A unit on the field (outside false) that is flagged to use its PVP skill is
				// refused here, so the probability path further down serves only field units
				// without that flag.
				return false;
			}

			// If any link from fang to PvpSkill to ParamJson is missing, there is no condition
			// data, and the answer is false.
			if(pvpData.fang == null || 
			   pvpData.fang.PvpSkill == null || 
			   pvpData.fang.PvpSkill.ParamJson == null) {
				return false;
			}

			//トランプ状態なら使用させない
			if(IsConfuse || IsHallucinatory || IsSilence || IsSleep || IsSleepParalysis || IsDeepSleep) {
				// Any one of these six states blocks the skill. This runs before providedPvpSkill,
				// so a blocked unit never bumps its party's TURN counters.
				return false;
			}

			//中立
			if (pvpData.outside == true) {
				// For an outside unit that uses its skill, every provided condition must be met;
				// like the assist below, it then fires without the probability roll.
				if (pvpData.IsUsePvpSkill == true) {
					// A skill whose JSON has no provided entry is refused.
					var providedList = pvpData.fang.PvpSkill.ParamJson ["provided"];
					if (providedList == null) {
						return false;
					}
					// Every entry must pass, and the first failing one ends the check.
					foreach (var provided in providedList) {
						if (providedPvpSkill (provided)==false)
							return false;
					}
					return true;
				}
				//確定なら行動できた
				else if (pvpData.IsAssistPvpSkill == true) {
					// An assist skill is granted to an outside unit as soon as it gets here, with
					// no condition checks at all.
					return true;
				} else {
					return false;
				}
			}

			// Field path: each entry must pass its condition and then its own roll, so two entries
			// at 50 must both win their rolls.
			try{
				var providedList = pvpData.fang.PvpSkill.ParamJson ["provided"];
				if (providedList == null) {
					return false;
				}
				foreach (var provided in providedList) {
					if (providedPvpSkill (provided)==false)
						return false;

					// An entry without "prob" rolls at 100.
					if(RogueDataManager.Random.Probability(provided.GetOrDefault("prob",100))==false)
						return false;
				}
			} catch {
				// Any exception while reading the JSON or rolling is swallowed and treated as not
				// ready; the log line appears only under the "Dev" condition.
				Configure.Condition ("Dev", () => {
					Debug.Log ("<color=red><b>PVPスキル展開エラー</b></color>");	//展開出来ないことはあり得るので、OVERFLOWを見れてない人もバグに気づけるように
				});
				return false;
			}
			return true;
		}

		//スキルの発動条件を満たしているか
		private bool	providedPvpSkill(JToken provided)
		{
			string target = provided.GetOrDefault ("target", string.Empty);
			string type = provided.GetOrDefault ("type", string.Empty);
			var percentage = provided.GetOrDefault ("percentage", 0.0f);

			// The charge rule comes from configuration. An empty or unknown mode falls through to
			// false, so no skill is ever ready.
			switch (Configure.Get ("PVP.Rule.ChargeSkillMode", string.Empty)) {
			case "TURN":
				// TURN mode is ready once skillTurn is exactly 0. PVPData's constructor sets it to
				// -1, which does not pass.
				if(pvpData.skillTurn == 0) {
					// Before reporting ready, the party counter matching a Charge of 3, 5 or 8 is
					// bumped. Any other Charge skips the count but still returns true.
					if(pvpData.fang.PvpSkill.Charge == 3) {
						var party = PVPEngine.partys.FromEnemy(enemyNo);
						party.countupSkill3();
					} else if(pvpData.fang.PvpSkill.Charge == 5) {
						var party = PVPEngine.partys.FromEnemy(enemyNo);
						party.countupSkill5();
					} else if(pvpData.fang.PvpSkill.Charge == 8) {
						var party = PVPEngine.partys.FromEnemy(enemyNo);
						party.countupSkill8();
					}

					return true;
				}
				break;
			case "GAUGE":
				// GAUGE mode compares the accumulated charge with the skill's cost: 30 against a
				// cost of 30 passes, 29 does not. Nothing is deducted here.
				if(pvpData.chargedSkillPower >= pvpData.fang.PvpSkill.Charge) {
					return true;
				}
				break;
			}

			return false;
		}
		#endregion PVP専用処理
		
		/// <summary>
		/// 射線方向の変更
		/// </summary>
		/// <param name="idx">Index.</param>
		public void SetDirectionFromLua (int idx)
		{
			// The target position is the current one, so the MOVEENEMY action turns the enemy in
			// place rather than moving it.
			saveNewPosition.Set (position);
			// An idx outside the eight-direction table's range throws.
			saveNewDirection	= DirectionHelper.dir8[idx];

			// State takes the new facing at once; the queued action only carries it to playback.
			direction = saveNewDirection;

			var action	= COMMAND.Helper.CreateAction("MOVEENEMY");
			action.targetNo	 = enemyNo;
			action.FromToDirection(position, saveNewPosition, saveNewDirection);
			COMMAND.Helper.Add(action);

		}

		/// <summary>
		/// スクリプト名の実行
		/// </summary>
		/// <returns><c>true</c>, if lua was funced, <c>false</c> otherwise.</returns>
		/// <param name="funcName">Func name.</param>
		public bool FuncLua(string funcName) {
			// The enemy itself is the only script argument. The result tells whether the
			// TYPE-prefixed function existed and ran, not what it returned.
			return	ExecuteScript(funcName, new object[] { this });
		}

		/// <summary>
		/// Plays the boss pattern once, while the one-argument SetSSAnimation loops it.
		/// </summary>
		public void SetSSAnimationNoLoop(string animName){
			SetSSAnimation (animName, false);
		}

		public void SetSSAnimation(string animName){
			SetSSAnimation (animName, true);
		}

		/// <summary>
		/// 専用ボス基盤のアニメーションを制御
		/// </summary>
		/// <param name="animName">Anim name.</param>
		private void SetSSAnimation(string animName , bool isLoop){
			try{
				// Any exception from the boss panel is ignored, so a script may ask for a pattern
				// the current boss does not have.
				BOSSPanel.Instance.SetPTN(animName,isLoop);
			} catch {
				//PRESSの場合の処理が定義されていない場合は、そのまま流ればよい。
			}

		}

		/// <summary>
		/// 敵キャラの向き設定
		/// </summary>
		/// <param name="direction">Direction.</param>
		public override	void SetDirection(DIRECTION direction){
			this.direction	= direction;

			// Unlike SetDirectionFromLua, this queues DIRECTIONENEMY with only the current
			// position.
			var action	= new COMMAND.DATA(COMMAND.ACTION.DIRECTIONENEMY);
			action.targetNo	 = enemyNo;
			action.FromDirection(position, direction);
			COMMAND.Helper.Add(action);
		}

		/// <summary>
		/// 敵キャラの向き設定
		/// </summary>
		/// <param name="direction">Direction.</param>
		public override	void SetDirectionForLua(int direction){
			// The int is cast straight to DIRECTION without a range check, so a script must pass
			// the enum's numeric value.
			SetDirection((DIRECTION)direction);
		}

		/// <summary>
		/// 憑依モンスターメッセージ
		/// </summary>
		public void	EnchantInvoke() {
			// Plays the soul effect at the enemy's position with the enemy's enchant attack sound.
			SpecialUtil.ShowEffect(position, "35_EffectSoulInvoke", ExcelData.EnchantAttackSoundName, 0.5f, null);
		}

		/// <summary>
		/// コマンドログの作成
		/// </summary>
		/// <param name="skillName">スキル発動メッセージ</param>
		/// <param name="enchant">憑依メッセージ付与</param>
		public void SpecialMotion(string skillName,bool enchant = false){
			// Falls back to a generic voice when the decision's boot skill sound is null or empty.
			string voiceName		= string.IsNullOrEmpty(decision.bootSkillSound) ? "monsterSkillAttack" : decision.bootSkillSound;	// 発声はスキル依存にしたい
			COMMAND.Helper.AddSE(voiceName);

			// With enchant set, the queue order is sound, then effect, then message.
			if (enchant == true) {
				ShowEffect("35_EffectSoulInvoke");
			}

			AddCommandE05 (skillName);

		}

		private void AddCommandE05(string skillName)
		{
			// The payload is a JSON object whose "0" is the enemy's name and "1" the skill name,
			// built by string concatenation after the StringBufferTemporary.Sbt.i prefix.
			var action	= new COMMAND.DATA("E05", StringBufferTemporary.Sbt.i + "{\"0\":\"" +Name+ "\",\"1\":\"" + skillName + "\"}" );
			action.targetNo	 = enemyNo;
			// From and to are both the current position, which anchors the message where the enemy
			// stands.
			action.FromToDirection(position, position, direction);
			COMMAND.Helper.Add(action);


		}


		/// <summary>
		/// 技で妨害ということだが、何らかの理由で再行動するか
		/// </summary>
		/// <returns></returns>
		public override	bool	SkillInterrupt(ELEMENT.TYPE elementType) {
			// True only when the TYPE script defines BeforeSkillProtect and returns a bool true. A
			// missing function or a non-bool result means no interrupt.
			if (ExecuteScriptBool("BeforeSkillProtect", new object[] { this, elementType.DefineName() } ) == true) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// 敵種の取得
		/// </summary>
		public override	CharacterType Type { get { return CharacterType.Enemy; } }

		/// <summary>
		/// 敵名の取得
		/// </summary>
		public override	string Name { get {	return ExcelDataManager.Instance.GetEnemyName(excelId, mimeticExcelId);	} }

		/// <summary>
		///	敵の更新せい
		/// </summary>
		public override	void Update() {
			// Re-queues MOVEENEMY at the current spot and facing, refreshing the displayed enemy
			// without moving it.
			var action	= new COMMAND.DATA(COMMAND.ACTION.MOVEENEMY);
			action.targetNo	 = enemyNo;
			action.FromToDirection(position, position, direction);
			COMMAND.Helper.Add(action);
		}

		/// <summary>
		/// 移動を行う
		/// </summary>
		/// <param name="to">移動先の座標</param>
		/// <param name="damaged">被ダメージであるか、デフォルトはfalse</param>
		public override	void	MoveTo(POINT to, bool damaged=false) {
			//移動を行う
			MapManager.Instance.MoveEnemy(this, to);
		}

		/// <summary>
		/// ダメージを受ける
		/// </summary>
		/// <param name="damage">与えるダメージ</param>
		/// <returns>生死判定</returns>
		public override bool AddDamage(DamageInfo damage) {
			// Only explosion damage keeps its element; every other hit is applied as NONE.
			// AfterDamaged runs only when AddDamaged returns true.
			if(damage.Element == ELEMENT.TYPE.EXPLOSION) {
				if(AddDamaged(ELEMENT.TYPE.EXPLOSION, damage, 0))	AfterDamaged(false, true);
			} else {
				if(AddDamaged(ELEMENT.TYPE.NONE, damage, 0))AfterDamaged(false, true);
			}

			// Returns the death state after the hit, whether or not AfterDamaged ran.
			return IsDead;
		}

		/// <summary>
		/// ダメージを受ける(AfterDamagedの呼び出しを行わない）
		/// </summary>
		/// <param name="damage">ダメージ量</param>
		public override void AddDamageNoAfterCheck(DamageInfo damage) {
			// Matches AddDamage's non-explosion path but never calls AfterDamaged, so the caller
			// must handle the follow-up.
			AddDamaged(ELEMENT.TYPE.NONE, damage, 0);
		}

		/// <summary>
		/// ダメージを与えた後の処理
		/// </summary>
		/// <param name="target">ターゲット</param>
		public override void OnAfterDamaged(CharacterData target) {
			//ダメージを与えた後に相手がまだ生きていれば
			if (target is EnemyClass) {
				(target as EnemyClass).AfterDamaged(false, true);
			}
		}

		/// <summary>
		/// エンティティを倒した場合の処理
		/// </summary>
		/// <param name="target">倒した対象</param>
		public override void OnKillEntity(CharacterData target, bool damage_direct=false) {
			//プレイヤーならなにもしない
			if (target is EnemyClass) {
				// The scene name picks the manager: "03_Game" reports to PlayerManager, and any
				// other scene reports to PVPPlayerManager, which also receives damage_direct.
				if (DfangUtil.GetSceneName () == "03_Game") {
					PlayerManager.Instance.KilledEnemy ((target as EnemyClass).enemyNo, true, false);
				} else {
					PVPPlayerManager.Instance.KilledEnemy ((target as EnemyClass).enemyNo, true, false, damage_direct);
				}
			}
		}

		/// <summary>
		///	属性を取得する
		/// </summary>
		public override ELEMENT.TYPE	GetElement() { return (ELEMENT.TYPE)this.elementType; }

		/// <summary>
		/// ステータスアイコンを表示する
		/// </summary>
		public override void UpdateStatusIcon() {
			//ルアービルド対策
			JObject data = new JObject();
			data["sleepRateCount"] = sleepRateCount;
			data["deepSleepRateCount"] = deepSleepRateCount;
			data["poisonRateCount"] = poisonRateCount;
			data["bindRateCount"] = bindRateCount;
			data["stunRateCount"] = stunRateCount;
			data["hasteRateCount"] = hasteRateCount;
			data["slowRateCount"] = slowRateCount;
			data["blindRateCount"] = blindRateCount;
			data["weakenedRateCount"] = weakenedRateCount;
			data["protectRateCount"] = protectRateCount;
			data["silenceRateCount"] = silenceRateCount;
			data["invincibleRateCount"] = invincibleRateCount;
			data["confuseRateCount"] = confuseRateCount;
			data["hallucinatoryRateCount"] = hallucinatoryRateCount;
			data["powerUpRateCount"] = powerUpRateCount;
            data["dormantRateCount"] = dormantRateCount; 
			data["sleepParalysisRateCount"] = sleepParalysisRateCount;
			data["skillReadyRateCount"] = skillReadyRateCount;
			data["silence2RateCount"] = silence2RateCount;
			// The enemy flag and enemyNo tell the receiver of S16 which unit's icons to refresh.
			data["enemy"] = true;
			data["enemyNo"] = enemyNo;

			//JSON変換
			var liveStatusJson = JsonConvert.SerializeObject (data, Newtonsoft.Json.Formatting.None);
			// Serialized without indentation and queued as the SYSTEM command S16.
			COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S16", liveStatusJson);
		}

		/// <summary>
		/// ターン数ｎ分だけ行動スキップ
		/// </summary>
		/// <param name="n">skipTurn:0で跳ね上がるのとかは面白い。-1指定で0が設置される</param>
		public	override	void	SkipTurn(int n = 1) {
			// -1 clears the counter. Otherwise the counter becomes the larger of n and half its
			// current value, using integer division: counter 10 with n 1 gives 5, and counter 1
			// with n 3 gives 3.
			if(n == -1) turnCounter = 0;
			else		turnCounter = Mathf.Max(n,turnCounter/2); // 既存のキャラクターと挙動合わせために変更
		}


		#region スキルコマンド処理テンプレート

		/// <summary>
		/// 種族カテゴリチェック処理
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public	override bool	IsRaceType(string type) {
			// RaceType is a comma list compared entry by entry with exact equality, so spaces
			// around an entry count as part of it.
			if (ExcelData.RaceType != string.Empty) {
				string[] types	= ExcelData.RaceType.Split(',');
				for (int i=0;i < types.Length;++i) {
					if (types[i] == type) {
						return	true;
					}
				}
			}
			return	false;
		}
		/// <summary>
		/// 属性カテゴリチェック
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public	override	bool	IsProperty(string type) {
			// Only the argument is upper-cased; Property is compared as stored. "all" in any case
			// matches every enemy.
			type = type.ToUpperInvariant();
			if(type == "ALL") return true;

			return	ExcelData.Property == type;
		}

		/// <summary>
		/// 被攻撃時に更新するタイプ
		/// </summary>
		/// <param name="from">攻撃してきた相手</param>
		public	override	void	FromAttacked(CharacterData from) {
			// Any attacker that is not an EnemyClass, null included, counts as the player.
			EnemyClass enemy = from as EnemyClass;
			if(enemy != null)	IsLastAttackedPlayer	= false;
			else				IsLastAttackedPlayer	= true;
		}

		/// <summary>
		/// 攻撃を受ける前に状態異常から解除しておく
		/// </summary>
		public override	void BeforeWasAttacked() {
			// The three release checks run in this fixed order before the attack lands.
			IsBeforeWasAttacked();
			IsBeforeWasAttackedSleepParalysis();
			IsBeforeWasAttackedSleep();
		}

		/// <summary>
		/// 現在行われている状態異常のリストの取得
		/// </summary>
		/// <param name="without"></param>
		/// <returns></returns>
		public override IEnumerable<ELEMENT.TYPE>	GetStatusElements(IEnumerable<ELEMENT.TYPE> without = null) {
			// The common list is copied into a new list so DEEPSLEEP can be appended, and then
			// every type in without is removed.
			List<ELEMENT.TYPE> currentElements	= new List<ELEMENT.TYPE>(GetStatusElementsCoomon());
		
			if (IsDeepSleep==true)	currentElements.Add(ELEMENT.TYPE.DEEPSLEEP);

			currentElements.RemoveValues(without);

			return	currentElements;
		}


		//******** 特殊経機能

		/// <summary>
		/// driverParamの表示
		/// </summary>
		/// <value>The drive parameter.</value>
		public string DriverParamToString() {
			// Builds comma-joined entries of key or key:value, so {A:"", B:"3"} becomes "A,B:3",
			// the same shape that AddDriverParam parses. Order follows the dictionary's
			// enumeration.
			StringBuilder	str	= new StringBuilder();
			foreach(var p in cachedDriverParamDict) {
				if(str.Length != 0) str.Append( ",");
				str.Append(p.Key);
				//バリューがある時だけ
				if(p.Value != string.Empty) str.Append(":").Append(p.Value);
			}
			return	str.ToString();
		}

		/// <summary>
		/// driverParamに含まれているか
		/// </summary>
		/// <param name="findKey">検索対象</param>
		public override	bool	IsContainsDriverParam(string findKey) {
			// This is a prefix match, so a findKey of "SPLIT" also matches a key such as "SPLIT2".
			for(int i=0;i<keysCache.Length;++i){
				//セパレータのキー検索の場合は前方一致もみる
				if(keysCache[i].StartsWith(findKey)){ 
					return	true;
				}
			}
			return false;
		}
		/// <summary>
		/// driverParam自身かどうか
		/// </summary>
		/// <param name="findKey">検索対象</param>
		/// <returns></returns>
		public override	bool	IsDriverParam(string findKey) {
			// Exact match, unlike the prefix match in IsContainsDriverParam.
			for(int i=0;i<keysCache.Length;++i){
				if(keysCache[i] == findKey){ 
					return	true;
				}
			}
			return false;
		}
		/// <summary>
		/// driverParamの追加
		/// </summary>
		/// <param name="paramText">Param text.</param>
		public void AddDriverParam(string paramText) {
			// The text is comma-separated entries of key or key:value. Only the whole text is
			// trimmed, so "A, B" stores the key " B". Only the part after the first colon is kept:
			// "A:1:2" stores "1". An existing key is overwritten.
			string[]	split	= paramText.Trim().Split(',');
			for(int i=0;i<split.Length;++i){
				string[]	sp	= split[i].Split(':');
				if(cachedDriverParamDict.ContainsKey(sp[0])) {
					if (sp.Length > 1) {
						cachedDriverParamDict[sp[0]]	= sp[1];
					} else {
						cachedDriverParamDict[sp[0]]	= string.Empty;
					}
				} else {
					if (sp.Length > 1) {
						cachedDriverParamDict.Add(sp[0], sp[1]);
					} else {
						cachedDriverParamDict.Add(sp[0], string.Empty);
					}
				}
			}
			// keysCache is rebuilt after every add so that the scanning lookups see the new keys.
			keysCache	= new string[cachedDriverParamDict.Keys.Count];
			cachedDriverParamDict.Keys.CopyTo(keysCache, 0);

			// A substring test on the whole text, so SILENCE2 appearing anywhere, even inside a
			// value, starts the seal.
			if(paramText.Contains("SILENCE2") == true) {
				SetSilence2();
			}
		}

		/// <summary>
        /// 抹消封印の開始
        /// </summary>
		private void SetSilence2() {
			// The turn count comes from a plain value ("SILENCE2:3") or from an "s" sub-key
			// ("SILENCE2:s=3"). If neither is present or the text is not an int, an error is
			// logged and nothing is applied.
			var param = GetDriverParam("SILENCE2");
			string turnstr;
			if(!param.TryGetValue("SILENCE2",out turnstr) && !param.TryGetValue("s",out turnstr)) {
				Debug.LogError("driverParamにSILENCE2が設定されていません！");
				return;
			}
			int turn = 0;
			if(!int.TryParse(turnstr,out turn)) {
				Debug.LogError("turnの指定が間違っています！");
				return;
			}
			UpdateSilence2(turn);
		}

		/// <summary>
		/// driverParamの削除
		/// </summary>
		/// <param name="findKey">Param text.</param>
		public void RemoveDriverParam(string findKey) {
			// Removing an absent key does nothing, and keysCache is left as it was.
			if(cachedDriverParamDict.ContainsKey(findKey)){
				cachedDriverParamDict.Remove(findKey);
				keysCache	= new string[cachedDriverParamDict.Keys.Count];
				cachedDriverParamDict.Keys.CopyTo(keysCache, 0);
			}
		}
		/// <summary>
		/// 指定したキーの文字列をkey-valueリスト形式で取得
		/// </summary>
		/// <param name="findKey">キーワード</param>
		/// <returns></returns>
		public Dictionary<string,string> GetDriverParam(string findKey) {
			Dictionary<string,string> ret	= new Dictionary<string, string>();
			// keysCache is null until something has been added, and the result is then empty.
			if(keysCache != null) {
				for(int i=0;i<keysCache.Length;++i){
					if(keysCache[i] == findKey){
						// "a=1&b=2" gives {a:1, b:2}, and a part without "=" becomes a key with an
						// empty value. "x=5" alone gives {x:5}, and a plain "5" gives
						// {findKey:"5"}. A duplicated sub-key makes Add throw.
						string val = cachedDriverParamDict.ContainsKey(findKey) ? cachedDriverParamDict[findKey] :string.Empty;
                        var datas = val.Split ('&');
						if (datas.Length > 1) {
							for(int c=0;c<datas.Length;c++) {
								var vals = datas[c].Split('=');
								if (vals.Length >= 2) {
									ret.Add(vals[0],vals[1]);
								} else {
									ret.Add(datas[c], string.Empty);
								}
							}
						} else {
                            var data = val.Split ('=');
							if (data.Length >= 2) {
								ret.Add(data[0],data[1]);
							} else {
								ret.Add(findKey, val);
							}
						}

						// Only the first matching key is expanded.
						return	ret;
					}
				}
			}
			return	ret;
		}

		/// <summary>
		/// Returns a value only when it is stored in plain form; the sub-key form gives an empty
		/// string.
		/// </summary>
		public string GetDriverParamParam(string name) {
			var value = GetDriverParam(name);
			if(value.ContainsKey(name)) {
				return value[name];
			}
			return string.Empty;
		}
		/// <summary>
		/// driverParamにあるTYPEの値を取得
		/// </summary>
		/// <returns>The drive parameter type.</returns>
		public string GetDriverParamType() {
			// The plain TYPE value, or empty when TYPE is absent or written as sub-keys.
			var value = GetDriverParam("TYPE");
			if (value.ContainsKey("TYPE")) {
				return	value["TYPE"];
			}
			return string.Empty;
		}

		/// <summary>
		/// スクリプト実行
		/// </summary>
		/// <param name="funcName">スクリプト内にある関数名</param>
		/// <param name="parameters">引数</param>
		/// <returns></returns>
		public bool ExecuteScript(string funcName,params object[] parameters) {
			// Calls "<TYPE>.<funcName>": TYPE:Golem with funcName OnTurn runs "Golem.OnTurn". The
			// script's return value is discarded.
			var script = GetDriverParam("TYPE");
			if(script.ContainsKey("TYPE")) {
				string name = script["TYPE"]+"."+funcName;
				if(ScriptMachine.Instance.HasFunction(name)) {
					ScriptMachine.Instance.Execute(name,parameters);
					return	true;
				}
			}
			return	false;
		}

		/// <summary>
		/// 実行して返り値を返す
		/// </summary>
		/// <param name="funcName"></param>
		/// <param name="parameters"></param>
		/// <returns></returns>
		public bool ExecuteScriptBool(string funcName,object[] parameters) {
			var script = GetDriverParam("TYPE");
			if(script.ContainsKey("TYPE")) {
				string name = script["TYPE"]+"."+funcName;
				if(ScriptMachine.Instance.HasFunction(name)) {
					// Only a boxed bool result counts; null or any other type gives false.
					object res = ScriptMachine.Instance.Execute(name,parameters);
					if(res != null && res is bool) {
						return (bool)res; //実行結果を返す
					}
				}
			}
			return	false;
		}


		/// <summary>
		/// 指定したキー名があって、そのキー名のリストが確率で返ってきたとき
		/// 使うとき:driverParam内で行動をランダムで制御したい時
		/// </summary>
		/// <returns><c>true</c>, if check driver parameter was ised, <c>false</c> otherwise.</returns>
		/// <param name="name">Name.</param>
		public bool IsCheckDriverParamRate(string name) {
			if(IsDriverParam(name)==false)
				return	false;

			var value = GetDriverParam(name);

			int rate = 0;
			// The rate is a percentage. A value of 0 or less, 100 or more, or text that fails to
			// parse (TryParse leaves 0) always returns true, while "X:30" rolls Probability(30).
			int.TryParse (value[name], out rate);

			if (rate <= 0 || 100 <= rate) {
				return true;
			}

			if(RogueDataManager.Random.Probability(rate)) {
				return	true;
			}

			return	false;
		}

		/// <summary>
		/// 指定した名前の値を取得する
		/// </summary>
		/// <returns>The check driver parameter value.</returns>
		/// <param name="name">Name.</param>
		public T GetDriverParamValue<T>(string name,T defaultValue) {
			if(IsDriverParam(name)==false) {
				return	defaultValue;
			}

			var value = GetDriverParam(name);
			double res = 0;
			// Parsed as a double and converted to T. Zero or unparsable text returns defaultValue,
			// so a stored 0 looks like an absent key. "R:2.5" read as int becomes 2, because
			// Convert rounds half to even.
			double.TryParse (value [name], out res);
			if (res == 0) {
				return	defaultValue;
			}
			return	(T)Convert.ChangeType (res, typeof(T));
		}

		/// <summary>
		/// DriverParamの内容を更新
		/// </summary>
		/// <param name="param"></param>
		public void UpdateDriverParam(string funcName,Dictionary<string,string> param) {
			// Rebuilds "k=v&k=v" in enumeration order, then removes the key and re-adds it as
			// "funcName:..." so GetDriverParam reads back the same sub-keys. Keys and values must
			// not contain , : & or = because these are the split characters.
			StringBuilder str = new StringBuilder();
			foreach(KeyValuePair<string,string> pair in param) {
				if(str.Length == 0) {
					str.Append(pair.Key + "=" + pair.Value);
				} else {
					str.Append("&" + pair.Key + "=" + pair.Value);
				}
			}
			RemoveDriverParam(funcName);
			AddDriverParam(funcName + ":" + str.ToString());
		}

		/// <summary>
		/// Applies each entry through ModifyDriverParam in enumeration order.
		/// </summary>
		public void ModifyDriverParams(Dictionary<string,int> param) {
			foreach(KeyValuePair<string,int> pair in param) {
				ModifyDriverParam(pair.Key,pair.Value);
			}
		}

		/// <summary>
		/// driverParamを変更する
		/// </summary>
		/// <param name="funcName"></param>
		/// <param name="value"></param>
		public void ModifyDriverParam(string funcName, int value) {
			//特殊対応が必要なものを先に処理して抜ける
			if(funcName == "HP_UP") {
				// These three are percentage stat boosts and are not stored as params. maxHitPoint
				// 200 with value 15 adds 30 to both the maximum and the current HP, and fractions
				// are truncated: 199 at 15 adds 29.
				var add = (int)(maxHitPoint * (value / 100.0f));
				MaxHitPoint = maxHitPoint + add;
				hitPoint += add;
			} else if(funcName == "ATTACK_UP") {
				var add = (int)(attack * (value / 100.0f));
				attack += add;
			} else if(funcName == "DEFENSE_UP") {
				var add = (int)(defense * (value / 100.0f));
				defense += add;
			} else if(IsDriverParam(funcName)) {
				var param = GetDriverParam(funcName);
				if(param.ContainsKey(funcName)) {
					int v;
					if(int.TryParse(param[funcName],out v)) {
						v += value;
						AddDriverParam(funcName + ":" + v);
					}
				} else {
					AddDriverParam(funcName);
				}
			} else {
				// A new key is added bare when value is 0 and with the value otherwise.
				if(value != 0) {
					AddDriverParam(funcName + ":" + value);
				} else {
					AddDriverParam(funcName);
				}
			}
		}



		//******** 特殊処理

		/// <summary>
		/// 分裂前に加算するドライバの有無をチェック
		/// </summary>
		/// <returns><c>true</c>, if split param was ised, <c>false</c> otherwise.</returns>
		public bool	IsSplitParam() {
			// True whenever SPLIT holds a plain value of any kind; the sub-key form does not
			// count.
			var param = GetDriverParam("SPLIT");
			return	param.ContainsKey("SPLIT");
		}

		/// <summary>
		/// 分裂させるドライバか
		/// </summary>
		/// <returns><c>true</c>, if split owner was ised, <c>false</c> otherwise.</returns>
		public bool	IsSplitOwner() {
			var param = GetDriverParam("SPLIT");
			// Either "OWNER" or "ORNER" marks the owner.
			return param.ContainsKey("SPLIT") && (param["SPLIT"] == "OWNER" || param["SPLIT"] == "ORNER");
		}
		/// <summary>
		/// 分裂体か
		/// </summary>
		/// <returns><c>true</c>, if split child was ised, <c>false</c> otherwise.</returns>
		public bool	IsSplitChild() {
			var param = GetDriverParam("SPLIT");
			// ADOPTED_CHILD also counts as a child, so this is true for both kinds.
			return param.ContainsKey("SPLIT") && (param["SPLIT"] == "CHILD" || param["SPLIT"] == "ADOPTED_CHILD");
		}
		/// <summary>
		/// 吸収された分裂体か
		/// </summary>
		/// <returns><c>true</c>, if split child was ised, <c>false</c> otherwise.</returns>
		public bool	IsSplitAdoptedChild() {
			var param = GetDriverParam("SPLIT");
			return param.ContainsKey("SPLIT") && param["SPLIT"] == "ADOPTED_CHILD";
		}

		/// <summary>
		/// 分裂元のドライバを取得
		/// </summary>
		/// <returns>The split owner driver.</returns>
		public EnemyClass	GetSplitOwner() {

			//自分が吸収済みだった場合、世界一体の分裂体をさがさないといけない。
			if(PVPEnemyManager.Instance.FindEnemy(enemyNo).IsSplitAdoptedChild()) {
				// For an adopted child, the search looks in party 2, and gives null if no owner is
				// found there.
				return PVPEngine.characters.FindInParty (2).Find(
                    (character) => character.enemyClass.IsSplitOwner())?.enemyClass;
			} else {
				// 元の陣営から
				var party = PVPEngine.partys.FromEnemy(enemyNo);
				// A unit that belongs to no party has no owner.
				if(party == null)	return	null;

				// The first owner found in the unit's own party is returned.
				var list = PVPEngine.characters.FindInParty(party.partyNo);
				foreach(var character in list) {
					if(character.enemyClass.IsSplitOwner()) {
						return character.enemyClass;
					}
				}
			}
			//存在しない
			return	null;
		}
		#endregion

		/// <summary>
		/// 指定座標がプレイヤーの位置か
		/// </summary>
		/// <param name="point">座標</param>
		/// <returns></returns>
		private bool	IsPlayerPosition(POINT point) {
			// Compares with the player's position using POINT equality.
			return	point == PlayerData.position;
		}

		/// <summary>
		/// 牙の付け替え状態をリセット
		/// </summary>
		/// <returns></returns>
		private float	ResetPvpFangChange() {
			((PVPManager)MonoSingleton<GameManager>.Instance).ResetFangChange(enemyNo);
			// Always returns 0 after the reset.
			return	0f;
		}

		/// <summary>
		/// PVPデータ
		/// </summary>
		public partial class PVPData {
			/// <summary>
			/// An enemyNo of 0 silences the "[POINT]" debug logs in the methods below.
			/// </summary>
			public int			enemyNo;
			public int			partyNo;
			/// <summary>
			/// Selects the neutral branch in IsProvidedPvpSkill.
			/// </summary>
			public bool			outside;
			public MonsterFang	fang;

			/// <summary>
			/// Charge added per event, read once in the constructor, so later configuration changes
			/// do not reach an existing PVPData.
			/// </summary>
			private int	chargeSkillbyAttack;
			private int	chargeSkillbyAttackCritical;
			private int	chargeSkillbyDamage;
			private int	chargeSkillbyDamageCritical;
			private int	chargeSkillbyPartyAttack;
			private int	chargeSkillbyPartyAttackCritical;
			private int	chargeSkillbyPartyDamage;
			private int	chargeSkillbyPartyDamageCritical;
			private int	chargeSkillbySpecialAttack;
			private int	chargeSkillbyPartySpecialAttack;
			private int	chargeSkillbyPartySpecialDamage;
			private int	chargeSkillbyPartyDead;
			private int	chargeSkillbyEnemyDead;
			private int	chargeSkillbyKill;
			private int	chargeSkillbyEnemyUseSkill;

			/// <summary>
			/// Values are kept in the library's Obscured wrapper types, and the properties convert
			/// them implicitly to plain bool, int and long.
			/// </summary>
			private ObscuredBool	_isLeader			= false;
			private ObscuredBool	_isUseLeaderSkill	= false;
			private ObscuredBool	_isUsePvpSkill		= false;
			private ObscuredBool	_isAssistPvpSkill	= false;
			private ObscuredLong	_yoDamage			= 0L;
			private ObscuredLong	_hiDamage			= 0L;
			private ObscuredInt		_attackCount		= 0;
			private ObscuredInt		_criticalCount		= 0;
			private ObscuredInt		_killCount			= 0;
			private ObscuredInt		_useSkillCount		= 0;
			private ObscuredInt		_damageCount		= 0;
			private ObscuredInt		_criticalDamageCount	= 0;
			private ObscuredInt		_specialCount		= 0;
			private ObscuredInt		_chargedSkillPower	= 0;
			private ObscuredInt		_skillTurn			= 0;

			public PVPData() {
				_yoDamage				= 0L;
				_hiDamage				= 0L;
				_attackCount			= 0;
				_criticalCount			= 0;
				_killCount				= 0;
				_useSkillCount			= 0;
				_damageCount			= 0;
				_criticalDamageCount	= 0;
				_specialCount			= 0;
				// -1 keeps TURN-mode readiness, which waits for exactly 0, off until the value is
				// set.
				_skillTurn				= -1;

				// The defaults apply when a key is missing: 10 per attack or special attack, 5 for
				// most party events, and 0 for damage taken, kills and enemy skill use.
				chargeSkillbyAttack					= Configure.GetInt("PVP.Correction.ChargeSkill.Attack", 10);
				chargeSkillbyAttackCritical			= Configure.GetInt("PVP.Correction.ChargeSkill.AttackCritical", 10);
				chargeSkillbyDamage					= Configure.GetInt("PVP.Correction.ChargeSkill.Damage", 0);
				chargeSkillbyDamageCritical			= Configure.GetInt("PVP.Correction.ChargeSkill.DamageCritical", 0);
				chargeSkillbyPartyAttack			= Configure.GetInt("PVP.Correction.ChargeSkill.PartyAttack", 5);
				chargeSkillbyPartyAttackCritical	= Configure.GetInt("PVP.Correction.ChargeSkill.PartyAttackCritical", 5);
				chargeSkillbyPartyDamage			= Configure.GetInt("PVP.Correction.ChargeSkill.PartyDamage", 0);
				chargeSkillbyPartyDamageCritical	= Configure.GetInt("PVP.Correction.ChargeSkill.PartyDamageCritical", 0);
				chargeSkillbySpecialAttack			= Configure.GetInt("PVP.Correction.ChargeSkill.SpecialAttack", 10);
				chargeSkillbyPartySpecialAttack		= Configure.GetInt("PVP.Correction.ChargeSkill.PartySpecialAttack", 5);
				chargeSkillbyPartySpecialDamage		= Configure.GetInt("PVP.Correction.ChargeSkill.PartySpecialDamage", 5);
				chargeSkillbyPartyDead				= Configure.GetInt("PVP.Correction.ChargeSkill.PartyDead", 5);
				chargeSkillbyEnemyDead				= Configure.GetInt("PVP.Correction.ChargeSkill.EnemyDead", 5);
				chargeSkillbyKill					= Configure.GetInt("PVP.Correction.ChargeSkill.Kill", 0);
				chargeSkillbyEnemyUseSkill			= Configure.GetInt("PVP.Correction.ChargeSkill.EnemyUseSkill", 0);
			}

			/// <summary>
			/// リーダーか
			/// </summary>
			public bool IsLeader {
				get { return _isLeader; }
				set { _isLeader = value; }
			}

			/// <summary>
			/// リーダースキルを使用するか
			/// </summary>
			public bool IsUseLeaderSkill {
				get { return _isUseLeaderSkill; }
				set { _isUseLeaderSkill = value; }
			}

			/// <summary>
			/// PVPスキルを使用するか
			/// </summary>
			public bool IsUsePvpSkill {
				get { return _isUsePvpSkill; }
				set { _isUsePvpSkill = value; }
			}

			/// <summary>
			/// アシストのPVPスキルか
			/// </summary>
			public bool IsAssistPvpSkill {
				get { return _isAssistPvpSkill; }
				set { _isAssistPvpSkill = value; }
			}

			/// <summary>
			/// 与ダメージ
			/// </summary>
			public long yoDamage {
				get { return _yoDamage; }
			}

			public void yoDamageAdd(int value) {
				// Values of zero or less are ignored, so the total only grows. The sum is done as
				// a long, so many int additions do not wrap.
				if (value <= 0) {
					if (enemyNo != 0) {
						Debug.Log("[POINT] enemyNo:" + enemyNo + " yoDamageが0以下(<color=green>" + value + "</color>)なので加算なし");
					}
					return;
				}
				long total = _yoDamage + value;
				if (enemyNo != 0) {
					Debug.Log("[POINT] enemyNo:" + enemyNo + " yoDamage + <color=green>" + value + "</color> => " + total);
				}
				_yoDamage = total;
			}

			/// <summary>
			/// 被ダメージ
			/// </summary>
			public long hiDamage {
				get { return _hiDamage; }
			}

			/// <summary>
			/// Follows the same rules as yoDamageAdd, for damage taken.
			/// </summary>
			public void hiDamageAdd(int value) {
				if (value <= 0) {
					if (enemyNo != 0) {
						Debug.Log("[POINT] enemyNo:" + enemyNo + " hiDamageが0以下(<color=red>" + value + "</color>)なので加算なし");
					}
					return;
				}
				long total = _hiDamage + value;
				if (enemyNo != 0) {
					Debug.Log("[POINT] enemyNo:" + enemyNo + " hiDamage + <color=red>" + value + "</color> => " + total);
				}
				_hiDamage = total;
			}

			/// <summary>
			/// 攻撃回数
			/// </summary>
			public int attackCount {
				get { return _attackCount; }
			}

			public void attackCountUp() {
				if (enemyNo != 0) {
					Debug.Log("[POINT] enemyNo:" + enemyNo + " attackCount + 1 -> " + (_attackCount + 1));
				}
				// Each attack raises the count, adds this unit's charge, and passes the party
				// share to skillPowerChargeParty.
				_attackCount++;
				_chargedSkillPower += chargeSkillbyAttack;
				skillPowerChargeParty(chargeSkillbyPartyAttack);
			}

			/// <summary>
			/// クリティカル回数
			/// </summary>
			public int criticalCount {
				get { return _criticalCount; }
			}

			public void criticalCountUp() {
				if (enemyNo != 0) {
					Debug.Log("[POINT] enemyNo:" + enemyNo + " _criticalCount + 1 -> " + (_criticalCount + 1));
				}
				// Each critical adds the critical charge to this unit and the party critical
				// charge through skillPowerChargeParty.
				_criticalCount++;
				_chargedSkillPower += chargeSkillbyAttackCritical;
				skillPowerChargeParty(chargeSkillbyPartyAttackCritical);
			}

			/// <summary>
			/// 撃破数
			/// </summary>
			public int killCount {
				get { return _killCount; }
			}
		}

	}
}
