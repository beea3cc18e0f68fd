/*
 * Works out what the player's equipped fangs do through their passive skills ("souls"), and grants
 * the satiety rewards for newly explored rooms and corridors. Most methods walk
 * playerClass.equippedFangs and read each fang's PSkill Param and Pow, or BurstParam and BurstPow
 * once the fang is bursted. Plain string params such as ENCHANT, APPEND, ATTACK, STATUS, BOW or
 * BURSTHP are matched directly, while JSON params are keyed by event name and turned into Special
 * objects. CollectSkills gathers those entries, and CollectInvokePskills filters them, rolls their
 * probability, announces them and executes them. A sealed player makes most collectors return
 * nothing, and a configured debug soul can take the place of slot 0.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using RenriRia.CS;
using RogueLib.DISP;
using RogueLib.COMMAND;
using RogueLib.PLAYER;
using Newtonsoft.Json.Linq;
namespace RogueLib{
	public partial class PlayerManager{
	/// <summary>
	/// Fires the on_enchant event at the target first, then scans the fangs in slot order. The
	/// first ENCHANT fang that passes its pow roll is announced and its param is returned, and
	/// later fangs are not rolled at all. An empty string means no fang fired. Samurai-only
	/// enchants are skipped for other classes.
	/// </summary>
	public string fangEnchantCheck(bool is_dead, EnemyClass target) {
		string param;int pow;JObject json;

		EnemyClass targetTmp = target;
		//付与特性を増やす場合は、ここにイベントを足します。
		CollectInvokePskills("on_enchant", target:targetTmp);
		foreach (PLAYER.FANG f in playerClass.equippedFangs) {
			if (f != null && f.fang != null && f.fang.PSkill != null && f.fang.PSkill.Type.StartsWith("ENCHANT")) {
				//侍専用はクラスを確認
				if (f.fang.PSkill.Type == "ENCHANT:SAMURAI" && (!isSamurai() )) {
					continue;
				}
				param = f.fang.PSkill.Param;
				pow = f.fang.PSkill.Pow;
				if (f.bursted) {
					param = f.fang.PSkill.BurstParam;
					pow = f.fang.PSkill.BurstPow;
				}
				// For a dead target, a JSON param qualifies only if it carries "for_dead": true; a
				// plain-string param is not filtered here.
				if (is_dead && param.StartWithJsonObjectChar()) {
					Debug.Log("???");
					json = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>( param );
					if (json["for_dead"] == null ||  ! ( bool)json["for_dead"]) { continue; }
					Debug.Log(json["for_dead"]);
				}
				Debug.Log("?????????????????????????????");
				Debug.Log( is_dead);
				Debug.Log(param.StartWithJsonObjectChar());
				if (RogueDataManager.Random.Probability(pow) ) {
					String fang_name = f.fang.Name;
					String skill_name = f.fang.PSkill.Name;
					soulInvoke(fang_name, skill_name, null);
					return param;
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Room 0 always counts as unopened. Any other room is open when bit room_no is set in
	/// visitRoomBit, so room 3 tests mask 8.
	/// </summary>
	public bool IsOpenedRoom(int room_no) {
		if (room_no == 0) {
			return false;
		}

		if ((playerClass.visitRoomBit & (1 << room_no)) == 0) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// On the first visit to a room, marks it visited and grants a satiety reward sized by the
	/// room. The reward is clamped to maxSatiety and posted as a message carrying the amount and
	/// the room's corners, and on_new_room then fires. A room whose bit is already set gives
	/// nothing.
	/// </summary>
	public void CheckNewRoom(int room_no, bool eventRoomFlag){
		//過去に訪れている場合は終了
		if ((playerClass.visitRoomBit & (1 << room_no)) > 0) {
			return;
		}

		playerClass.wakeupCall = 60;
		// The 0x1F mask matches the 5-bit shift count C# already applies to int shifts, so this
		// sets the same bit the check above tests.
		playerClass.visitRoomBit |= 1 << (room_no & 0x1F);

		int count =0, satiety = 0;
		if (MapManager.Instance.roomDict.ContainsKey(room_no)){
			//部屋の左上と右下の座標から、部屋の大きさを計算する。
			int minX = 42,minY=68;
			int maxX=0,maxY=0;

			List<POINT> list = new List<POINT>(MapManager.Instance.roomDict[room_no].position);
			for (int i_point = 0, cnt = list.Count; i_point < cnt; i_point++) {
				POINT p = list[i_point];
				if (minX >= p.x) minX = p.x;
				if (minY >= p.y) minY = p.y;
				if (maxX <= p.x) maxX = p.x;
				if (maxY <= p.y) maxY = p.y;
				// Door cells widen the bounding box but are not counted toward the room size.
				if (MapManager.Instance.mapArray[p.x,p.y].isDoorBit == 0) {
					//部屋のマスの数を計算
					++count;
				}
			}

			// Worked example: 36 non-door cells with stepRate 1.5 give (int)15f = 15. An event
			// room adds 30 to make 45, and adjust.satiety of 5 then makes 50.
			if (count <= 40) {
				satiety = (int)(10f * playerClass.stepRate);
			}
			else {
				satiety = (int)(20f * playerClass.stepRate);
			}

			String message= "P94";
			if (eventRoomFlag) {
				satiety += 30;
				message = "P94A";
			}
			// adjust.satiety is raised by TURN status souls in addStatusByFangSkill, so those
			// souls enlarge every new-room reward.
			satiety += playerClass.adjust.satiety;

           	//満腹度回復
			playerClass.satiety += satiety;
			if(playerClass.satiety > playerClass.maxSatiety){
				playerClass.satiety = playerClass.maxSatiety;
			}
			COMMAND.DATA data= new COMMAND.DATA(message){itemNo = satiety, fromPosition = new POINT(minX, minY), toPosition = new POINT(maxX, maxY), exPosition = new POINT(playerClass.position)};
			Helper.Add(data);
			CollectInvokePskills("on_new_room");
		}
	}

	/// <summary>
	/// Adds one satiety for each connected corridor cell still flagged isPlusTurnBit, starting from
	/// the given cell. Standing on a run of 4 flagged cells gives +4, clamped to maxSatiety and
	/// posted with the count. Nothing is posted when the count is 0.
	/// </summary>
	public void CheckNewAisle(int pos_x,int pos_y){
		playerClass.wakeupCall = 50;
		//経路上で新しく踏破した通路があるか?
		int turn= calcPlusTurnRecursive(pos_x,pos_y);
		if(turn > 0){
			playerClass.satiety +=turn;
			if(playerClass.satiety > playerClass.maxSatiety){
				playerClass.satiety = playerClass.maxSatiety;
			}
			COMMAND.DATA data= new COMMAND.DATA("P95"){itemNo = turn};

			Helper.Add(data);
		}
	}

	//ターンプラスする
	private int calcPlusTurnRecursive(int pos_x, int pos_y){
		//あたらしく踏破したマスではない場合は終了
		if(MapManager.Instance.mapArray[pos_x,pos_y].isPlusTurnBit == 0) return 0;

		int sum_turn = 0;
		refCalcPlusTurnRecursive(ref sum_turn, ref pos_x, ref pos_y);

		//新しく踏破したマスをターンプラスしたことにする。
		MapManager.Instance.mapArray[pos_x,pos_y].isPlusTurnBit = 0;

		return sum_turn;
	}
	/// <summary>
	/// Depth-first flood fill over the four neighbours in DirectionHelper.vec4. It adds 1 per cell
	/// to sum_turn and clears each flag, so no cell is counted twice.
	/// </summary>
	private void refCalcPlusTurnRecursive(ref int sum_turn, ref int pos_x, ref int pos_y) {

		//今踏破したマスを数える
		sum_turn += 1;

		//踏破したマスを踏破したことにし、踏破したマスの数を数える。
		MapManager.Instance.mapArray[pos_x,pos_y].isPlusTurnBit = 0;

		int tmp_x, tmp_y;
		for (int i_vec = 0; i_vec < 4; i_vec++) {
			tmp_x = pos_x + DirectionHelper.vec4[i_vec, 0];
			tmp_y = pos_y + DirectionHelper.vec4[i_vec, 1];
			if(MapManager.Instance.mapArray[tmp_x, tmp_y].isPlusTurnBit != 0){
				refCalcPlusTurnRecursive(ref sum_turn, ref tmp_x, ref tmp_y);
			}
		}
	}

	/// <summary>
	/// Uses the Special of the first on_bow_kind skill if there is one, and otherwise the arrow
	/// item's param from master data. First() throws InvalidOperationException on an empty
	/// sequence, and catching it leaves special null so the fallback runs.
	/// </summary>
	private void shotArrow(){
		Special special = null;
		try {
			special = CollectSkills("on_bow_kind").First().Special;
		} catch (InvalidOperationException e) {
		}

		if (special != null) {
			UseSkill(special, false);
		}
		else {
			Master.Item data = ExcelDataManager.Instance.GetItemDataforArrow();
			special = UseSkill(data.Param, false);
		}
	}

	/// <summary>
	/// Converts the offset into an adjacent direction. The result is NONE unless the player's cell
	/// has that direction's bit set in directAttackBit and an enemy (non-zero enemyNo) stands in
	/// the target cell.
	/// </summary>
	public DIRECTION IsReadyAttackForEnemy(int dx, int dy){
		MapManager mapManager = MapManager.Instance;
		DIRECTION direction = DirectionHelper.CalcAdjoinDirection(dx, dy);
		if (direction == DIRECTION.NONE) { return DIRECTION.NONE; }

		if ((mapManager.mapArray[playerClass.position.x, playerClass.position.y].directAttackBit & (byte)direction)== 0) { return DIRECTION.NONE; }
		int enemyNo = mapManager.mapArray[playerClass.position.x + dx, playerClass.position.y + dy].enemyNo;
		if (enemyNo == 0) { return DIRECTION.NONE; }
		return direction;
	}

	/// <summary>
	/// Sums pow over every APPEND fang whose param equals name, with no probability roll. Pows of
	/// 10 and 15 give 25. Passing is_command false suppresses the announcement so the total can be
	/// read silently.
	/// </summary>
	public int fangAppendCheck(string name, bool is_command = true) {
		int total = 0;
		foreach (PLAYER.FANG f in playerClass.equippedFangs) {
			if (f != null && f.fang != null && f.fang.PSkill != null && f.fang.PSkill.Type == "APPEND") {
				String param = f.fang.PSkill.Param;
				int pow = f.fang.PSkill.Pow;
				if (f.bursted) {
					param = f.fang.PSkill.BurstParam;
					pow = f.fang.PSkill.BurstPow;
				}
				String fang_name = f.fang.Name;
				String skill_name = f.fang.PSkill.Name;
				if (param == name) {
					if (is_command) {
						soulInvoke(fang_name, skill_name, null);
					}
					total += pow;
				}
			}
		}
		return total;
	}

	/// <summary>
	/// Builds a (fang, skill, Special) pair for each event entry found in the fangs' JSON params
	/// and custom souls, using CreatePassiveSpecial. While sealed, only on_attack still collects.
	/// fang_no -1 means all slots; otherwise only that slot index is read.
	/// </summary>
	public List<SpecialFangPair> CollectPassiveSkills(string event_type, int fang_no = -1) {
		var list = new List<SpecialFangPair>();
		if (playerClass.IsSeal && event_type != "on_attack") {
			if (Configure.GetBool("Game.DebugLog.Seal", false)) {
				Debug.Log(string.Format("ソウル封印中なので{0}は発動しない。", event_type));
			}
			return list;
		}
		bool debugSoul = Configure.GetBool("Game.DebugSkill.EnableInvokeSoul", false);
		if (debugSoul) {
			SpecialFangPair debugPair = GetDebugSoul(event_type);
			if (debugPair.Fang != null) {
				list.Add(debugPair);
				// When a specific slot above 0 is asked for on_attack or on_protect, the debug
				// pair is removed again, so only that slot's own skills are returned.
				if (fang_no > 0) {
					if (event_type == "on_attack" || event_type == "on_protect") {
						list.Remove(debugPair);
					}
				}
			}
			else {
				debugSoul = false;
			}
		}
		int index = 0;
		// index advances for every slot, null ones included, so it always matches the slot
		// position that fang_no refers to.
		foreach (PLAYER.FANG f in playerClass.equippedFangs) {
			// While a debug soul is active, slot 0's own skills are skipped because the debug pair
			// replaces them.
			if (index == 0 && debugSoul) {
				index++;
				continue;
			}
			if (f != null && f.fang != null && f.fang.PSkill != null) {
				if (fang_no == -1 || index == fang_no) {
					String param = f.bursted ? f.fang.PSkill.BurstParam : f.fang.PSkill.Param;
					// A plain-string param contributes nothing here; only JSON params and custom
					// souls produce pairs.
					if (param.StartWithJsonObjectChar()) {
						JToken json = JToken.Parse(param);
						if (json[event_type] != null) {
							foreach (Special special in SpecialUtil.CreatePassiveSpecial(json[event_type], playerClass)) {
								list.Add(new SpecialFangPair { Fang = f.fang, PSkill = f.fang.PSkill, Special = special });
							}
						}
					}
					foreach (Master.PassiveSkill soul in f.fang.CustomSouls) {
						JObject soulParam = soul.ParamWithBurst(f.bursted);
						if (soulParam[event_type] != null) {
							foreach (Special special in SpecialUtil.CreatePassiveSpecial(soulParam[event_type], playerClass)) {
								list.Add(new SpecialFangPair { Fang = f.fang, PSkill = soul, Special = special });
							}
						}
					}
				}
			}
			index++;
		}
		return list;
	}

	/// <summary>
	/// Returns the largest OnEvent(arg) value among the event's skills. Because max starts at 0,
	/// values of 20 and 35 give 35, while a lone -5 gives 0. A sealed player always gets 0.
	/// </summary>
	public float CollectPassiveSkillMax(string eventName, JToken arg = null) {
		float max = 0f;
		if (playerClass.IsSeal) {
			if (Configure.GetBool("Game.DebugLog.Seal", false)) {
				Debug.Log(string.Format("ソウル封印中なので{0}は発動しない。", eventName));
			}
			return max;
		}
		foreach (SpecialFangPair pair in CollectPassiveSkills(eventName)) {
			JToken value = pair.Special.OnEvent(arg);
			if (value != null) {
				max = Math.Max(max, (float)value);
			}
		}
		return max;
	}

	/// <summary>
	/// Adds up OnEvent(null) for every skill of the event and announces each one unless showInvoke
	/// is false. With amplify, each value is read as an offset from 100, so 120 and 110 give 30
	/// rather than 230.
	/// </summary>
	public float CollectPassiveSkillSum(string eventName, bool amplify = false, bool showInvoke = true) {
		float sum = 0f;
		if (playerClass.IsSeal) {
			if (Configure.GetBool("Game.DebugLog.Seal", false)) {
				Debug.Log(string.Format("ソウル封印中なので{0}は発動しない。", eventName));
			}
			return sum;
		}
		foreach (SpecialFangPair pair in CollectPassiveSkills(eventName)) {
			if (showInvoke) {
				SoulInvoke(pair.Fang.Name, pair.PSkill.Name, null);
			}
			JToken value = pair.Special.OnEvent(null);
			if (value != null) {
				if (amplify) {
					sum += (float)value - 100f;
				}
				else {
					sum += (float)value;
				}
			}
		}
		return sum;
	}

	/// <summary>
	/// Builds a debug skill from the config value under tester.TestSoulJson.&lt;event&gt;, wrapped
	/// as {"event": value}, and binds it to the slot-0 fang. With no config value, it returns a
	/// default result whose Fang is null, which is the case callers test for.
	/// </summary>
	public CollectSkillsResult GetDebugSkill(string event_type) {
		string key = "tester.TestSoulJson." + event_type;
		string json = string.Empty;
		if (Configure.Get(key, string.Empty) != string.Empty) {
			json = "{\"" + event_type + "\": " + Configure.Get(key, null) + "}";
		}
		CollectSkillsResult result = new CollectSkillsResult();
		if (json != string.Empty) {
			JToken token = JToken.Parse(json);
			if (token != null) {
				MonsterFang fang = playerClass.equippedFangs[0].fang;
				result = new CollectSkillsResult {
					seqID = 0,
					Index = 0,
					Fang = fang,
					Special = SpecialUtil.CreateSpecialFromSkillJson(token[event_type], MapManager.Instance, SpecialScope.TargetType.ENEMY, fang, AttackType.SOUL),
					Param = token[event_type],
					PassiveSkill = playerClass.equippedFangs[0].fang.PSkill,
				};
			}
		}
		return result;
	}

	/// <summary>
	/// Collects this event's entries from the fangs' JSON params and custom souls. Each Special is
	/// built with CreateSpecialFromSkillJson, aimed at enemies with the SOUL attack type. Unlike
	/// CollectPassiveSkills, the seal blocks every event here, on_attack included.
	/// </summary>
	public IEnumerable<CollectSkillsResult> CollectSkills(string event_type, int fang_no = -1) {
		var list = new List<CollectSkillsResult>();
		if (playerClass.IsSeal) {
			if (Configure.GetBool("Game.DebugLog.Seal", false)) {
				Debug.Log(string.Format("ソウル封印中なので{0}は発動しない。", event_type));
			}
			return list;
		}
		int index = 0;
		bool debugSoul = Configure.GetBool("Game.DebugSkill.EnableInvokeSoul", false);
		if (debugSoul) {
			CollectSkillsResult debugSkill = GetDebugSkill(event_type);
			if (debugSkill.Fang != null) {
				list.Add(debugSkill);
			}
			else {
				debugSoul = false;
			}
		}
		foreach (PLAYER.FANG f in playerClass.equippedFangs) {
			if (f != null && f.fang != null && f.fang.PSkill != null) {
				if (fang_no == -1 || index == fang_no) {
					// The debug entry was added above whatever fang_no is; with the debug soul
					// active, slot 0's own skills are skipped here.
					if (index == 0 && debugSoul) {
						index++;
						continue;
					}
					String param = f.bursted ? f.fang.PSkill.BurstParam : f.fang.PSkill.Param;
					if (param.StartWithJsonObjectChar()) {
						JToken json = JToken.Parse(param);
						if (json[event_type] != null) {
							// seqID is index * 5 for a slot's own skill and index * 5 + n for its
							// nth custom soul. Slot 2's second custom soul gets 12, and a fifth
							// custom soul would share the next slot's base id.
							list.Add(new CollectSkillsResult {
								seqID = index * 5,
								Index = index,
								Fang = f.fang,
								Special = SpecialUtil.CreateSpecialFromSkillJson(json[event_type], MapManager.Instance, SpecialScope.TargetType.ENEMY, f.fang, AttackType.SOUL),
								Param = json[event_type],
								PassiveSkill = f.fang.PSkill,
							});
						}
					}
					for (int i_soul = 0; i_soul < f.fang.CustomSouls.Length; i_soul++) {
						JObject soulParam = f.fang.CustomSouls[i_soul].ParamWithBurst(f.bursted);
						if (soulParam[event_type] != null) {
							list.Add(new CollectSkillsResult {
								seqID = index * 5 + (i_soul + 1),
								Index = index,
								Fang = f.fang,
								Special = SpecialUtil.CreateSpecialFromSkillJson(soulParam[event_type], MapManager.Instance, SpecialScope.TargetType.ENEMY, f.fang, AttackType.SOUL),
								Param = soulParam[event_type],
								PassiveSkill = f.fang.CustomSouls[i_soul],
							});
						}
					}
				}
			}
			index++;
		}
		return list;
	}

	/// <summary>
	/// Fires every skill of the event that passes the filters and its probability roll. Execute
	/// runs for each fired skill, and the return value tells whether any skill fired. fangNo limits
	/// the scan to one slot, and filter and beforeAction let the caller veto skills or replace the
	/// announcement.
	/// </summary>
	public bool CollectInvokePskills(string eventName, int fangNo = -1, Predicate<CollectSkillsResult> filter = null, EnemyClass target = null, Action<CollectSkillsResult> beforeAction = null) {
		bool invoked = false;
		if (playerClass.IsSeal) {
			if (Configure.GetBool("Game.DebugLog.Seal", false)) {
				Debug.Log(string.Format("ソウル封印中なので{0}は発動しない。", eventName));
			}
			return invoked;
		}
		foreach (CollectSkillsResult skill in CollectSkills(eventName, fangNo)) {
			if (filter != null && !filter(skill)) {
				continue;
			}
			// only_samurai skips the skill for non-samurai players, and need_brave is checked by
			// SpecialUtil.CheckNeedBrave.
			if (JsonExtension.GetOrDefault<bool>(skill.Param, "only_samurai", false) && !isSamurai()) {
				continue;
			}
			if (!SpecialUtil.CheckNeedBrave(JsonExtension.GetOrDefault<int>(skill.Param, "need_brave", 0))) {
				continue;
			}
			// Target filters apply only when a target is given. Outside on_kill, only_dead needs a
			// dead target that is not driven by ROCK; otherwise dead targets are skipped unless
			// for_dead is set. target_without skips the skill if the target has any listed
			// attribute, and target_only skips it unless the target has at least one.
			if (target != null) {
				if (eventName != "on_kill") {
					bool onlyDead = JsonExtension.GetOrDefault<bool>(skill.Param, "only_dead", false);
					bool forDead = JsonExtension.GetOrDefault<bool>(skill.Param, "for_dead", false);
					if (onlyDead) {
						if (!target.IsDead) {
							continue;
						}
						if (target.IsDriverParam("ROCK")) {
							continue;
						}
					}
					else if (!forDead && target.IsDead) {
						continue;
					}
				}
				if (skill.Param["target_without"] != null) {
					bool without = JsonExtension.ToJArray(skill.Param["target_without"]).Any(v => target.HasAttribute((string)v));
					if (without) {
						continue;
					}
				}
				if (skill.Param["target_only"] != null) {
					bool only = JsonExtension.ToJArray(skill.Param["target_only"]).Any(v => target.HasAttribute((string)v));
					if (!only) {
						continue;
					}
				}
			}
			if (Configure.GetBool("Game.Debug.PassiveSkillLog", false)) {
				Debug.Log(eventName + "発動確率:" + skill.Special.Prob + "%");
			}
			// The Game.DebugAlwaysInvokeSoul config setting makes every skill that passed the
			// filters fire regardless of the roll.
			if (RogueDataManager.Random.Probability(skill.Special.Prob) || Configure.GetBool("Game.DebugAlwaysInvokeSoul", false)) {
				if (target != null) {
					DIRECTION oldDirection = playerClass.direction;
					// Turns the player toward the target so that FindTargets scans in that
					// direction. If no direction results, the previous facing is kept.
					playerClass.direction = DirectionHelper.CalcHeadToward(playerClass.position, target.position);
					if (playerClass.direction == DIRECTION.NONE) {
						playerClass.direction = oldDirection;
					}
				}
				List<POINT> targets = skill.Special.Scope.FindTargets(playerClass.position, playerClass.direction, 255);
				// Both beforeAction and no_effect skip the announcement and animation, but the
				// Special still executes below.
				if (beforeAction != null) {
					beforeAction(skill);
				}
				else if (!JsonExtension.GetOrDefault<bool>(skill.Param, "no_effect", false)) {
					soulInvoke(skill.Fang.Name, skill.PassiveSkill.Name, null);
					// An on_floor skill executes at once and returns, so at most one on_floor
					// skill fires per call.
					if (eventName == "on_floor") {
						skill.Special.Execute(playerClass.position, targets, playerClass.direction);
						invoked = true;
						return invoked;
					}
					DIRECTION targetDir = DIRECTION.NONE;
					if (target != null) {
						targetDir = DirectionHelper.CalcHeadToward(playerClass.position, target.position);
					}
					if (targetDir == DIRECTION.NONE) {
						targetDir = playerClass.direction;
					}
					int fangIndex = skill.Index;
					// Helper.Do is handed a lambda that faces the display toward the target and
					// starts the attack animation for the fang's slot. targetDir and fangIndex are
					// captured as this skill's values.
					Helper.Do(() => {
						if (target != null) {
							playerClass.direction = targetDir;
							MonoSingleton<PlayerDispManager>.instance.SetDirection(targetDir);
							MonoSingleton<PlayerDispManager>.instance.SetSlash(0);
						}
						MonoSingleton<GameManager>.instance._playerManager.SetFangAttack(fangIndex);
						return 0f;
					});
				}
				skill.Special.Execute(playerClass.position, targets, playerClass.direction);
				invoked = true;
			}
		}
		return invoked;
	}

	/// <summary>
	/// For each ATTACK fang with param SURPRISE, adds CalcPercent(original damage, pow) when the
	/// hit counts as sleeped or the enemy is bound, asleep or in deep sleep. Every bonus uses the
	/// unmodified damage, so several matching fangs add bonuses on the same base instead of
	/// compounding.
	/// </summary>
	public int FangDirectAttackCorrection(int damage, EnemyClass enemyObject, bool sleeped){
		int len = playerClass.equippedFangs.GetLength(0);
		int hosei_damage = damage;

		for(int i=0;i<len;i++){
			if(playerClass.equippedFangs [i] == null)
				continue;

			{
				var f = playerClass.equippedFangs[i];
				if (f != null && f.fang != null && f.fang.PSkill != null && f.fang.PSkill.Type == "ATTACK") {
					String param = f.fang.PSkill.Param;
					int pow = f.fang.PSkill.Pow;
					if (f.bursted) {
						param = f.fang.PSkill.BurstParam;
						pow = f.fang.PSkill.BurstPow;
					}

					if (param == "SURPRISE") {
						String fang_name = f.fang.Name;
						String skill_name = f.fang.PSkill.Name;

						if (sleeped || enemyObject.IsBind || enemyObject.IsSleep || enemyObject.IsDeepSleep) {
							soulInvoke(fang_name,skill_name);
							damage += Calculation.CalcPercent(hosei_damage, pow);
						}
					}
				}
			}
		}
		return damage;
	}

	/// <summary>
	/// The same rule as FangDirectAttackCorrection, but it matches SNIPER souls for ranged attacks.
	/// </summary>
	public int FangSlingAttackCorrection(int damage, EnemyClass enemyObject, bool sleeped){
		int len = playerClass.equippedFangs.GetLength(0);
		int hosei_damage = damage;
		for(int i=0;i<len;i++){
			if(playerClass.equippedFangs [i] == null)
				continue;

			{
				var f = playerClass.equippedFangs[i];
				if (f != null && f.fang != null && f.fang.PSkill != null && f.fang.PSkill.Type == "ATTACK") {
					String param = f.fang.PSkill.Param;
					int pow = f.fang.PSkill.Pow;
					if (f.bursted) {
						param = f.fang.PSkill.BurstParam;
						pow = f.fang.PSkill.BurstPow;
					}

					if (param == "SNIPER") {
						String fang_name = f.fang.Name;
						String skill_name = f.fang.PSkill.Name;

						if (sleeped || enemyObject.IsBind || enemyObject.IsSleep || enemyObject.IsDeepSleep) {
							soulInvoke(fang_name,skill_name);
							damage += Calculation.CalcPercent(hosei_damage, pow);
						}
					}
				}
			}
		}
		return damage;
	}

	/// <summary>
	/// For every fang whose param contains BOW in the form "...:N", adds N arrows capped at 99.
	/// With 97 arrows and N = 5 the count becomes 99, and the message reports 2. The announcement
	/// and message appear only when the count actually rose.
	/// </summary>
	public void fangBowPlus(){

		int len = playerClass.equippedFangs.GetLength(0);

		for(int i=0;i<len;i++){
			{
				var f = playerClass.equippedFangs[i];
				if (f != null && f.fang != null && f.fang.PSkill != null) {
					String param = f.fang.PSkill.Param;
					if (f.bursted) {
						param= f.fang.PSkill.BurstParam;
					}
					String fang_name = f.fang.Name;
					String skill_name = f.fang.PSkill.Name;

					if (param.Contains("BOW")) {
						int arrowOld = playerClass.arrow;
						if (param.Contains(":")) {
							var str = param.Split(':');
							playerClass.arrow += Int32.Parse(str[1]);
							if (playerClass.arrow > 99) {
								playerClass.arrow = 99;
							}
						}
						if (playerClass.arrow - arrowOld > 0) {
							//特性の起動
							soulInvoke(fang_name,skill_name);
							COMMAND.Helper.Add("P119",(@"{""0"":""" + (playerClass.arrow - arrowOld).ToString() + @"""}"));
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fires on_burst, then makes two passes over the fangs. The first builds a table of burst
	/// effects from their params, and the second applies the table in fang order.
	/// </summary>
	private void checkBurstRecovery() {
		//自キャラクターのルーイン最終ターンにバッドステータスが入っていて(status_weak?)、特性のバーストの効果にHPを回復させる効果が書いてあった場合(HP:回復量)、暴走動作の最後にHP回復をする。
		var skillSoulInveokeTableList = new List<SkillSoulInvokeTableData>();
		string[] param;
		CollectInvokePskills("on_burst");

		foreach (var f in playerClass.equippedFangs) {
			if (f == null || f.fang == null || f.fang.PSkill == null) {
				continue;
			}
			// A param of exactly BURSTHP is compared against the unbursted Param, while the heal
			// amount follows the burst state.
			if (f.fang.PSkill.Param == "BURSTHP") {
				var tableData = new SkillSoulInvokeTableData("BURSTHP",f.fang.Name, f.fang.PSkill.Name);
				tableData.value = f.bursted ? f.fang.PSkill.BurstPow : f.fang.PSkill.Pow;
				skillSoulInveokeTableList.Add(tableData);
			}
			else {
				// PROTECT souls with ACID or WEAKENDED add an entry that clears the weakened state
				// during the second pass.
				if (f.fang.PSkill.Type == "PROTECT" && (f.fang.PSkill.Param == "ACID" || f.fang.PSkill.Param == "WEAKENDED")) {
					var tableData = new SkillSoulInvokeTableData("PROTECTACID",f.fang.Name, f.fang.PSkill.Name);
					skillSoulInveokeTableList.Add(tableData);
					continue;
				}
				if (f.bursted) {
					param = f.fang.PSkill.BurstParam.Split(':');
				}
				else {
					param = f.fang.PSkill.Param.Split(':');
				}

				//暴走時にHP回復ではなく、プロテクトやパワーアップがかかる特性。
				if (param.Length > 1 && param[0] == "BURSTHP") {
					String fang_name = f.fang.Name;
					String skill_name = f.fang.PSkill.Name;

					var tableData = new SkillSoulInvokeTableData("BURSTHP",fang_name, skill_name);
					tableData.value = f.bursted ? f.fang.PSkill.BurstPow : f.fang.PSkill.Pow;
					skillSoulInveokeTableList.Add(tableData);

					var effect = param[1].Trim();
					if (effect == "POWERUP") {
						tableData = new SkillSoulInvokeTableData("POWERUP",fang_name, skill_name);
						tableData.value = int.Parse(param[2]);
						skillSoulInveokeTableList.Add(tableData);
					} else if (effect == "PROTECT") {
						tableData = new SkillSoulInvokeTableData("PROTECT",fang_name, skill_name);
						tableData.value = int.Parse(param[2]);
						skillSoulInveokeTableList.Add(tableData);
					} else if (effect == "INVISIBLE") {
						tableData = new SkillSoulInvokeTableData("INVISIBLE",fang_name, skill_name);
						tableData.value = int.Parse(param[2]);
						skillSoulInveokeTableList.Add(tableData);
					}
				}
			}
		}


		for(int i = 0;i < skillSoulInveokeTableList.Count;i++){
			if(skillSoulInveokeTableList[i].name == "BURSTHP"){
				// A heal runs only for a positive value. The message reports the actual HP
				// difference after AddHitPoint and is skipped when HP did not rise.
				if(skillSoulInveokeTableList[i].value > 0){
					soulInvoke(skillSoulInveokeTableList[i].monster_name,skillSoulInveokeTableList[i].skill_name);
					var hitPoint = playerClass.hitPoint;
					playerClass.AddHitPoint(skillSoulInveokeTableList[i].value);
					if(playerClass.hitPoint > hitPoint){
						int heal = playerClass.hitPoint -hitPoint;
						COMMAND.DATA data= new COMMAND.DATA("P63",(@"{""0"":""" + playerClass.name + @""",""1"":""" + heal +@"""}"));
						data.FromDirection(playerClass.position,playerClass.direction);

						Helper.Add(data);
					}
				}
			}
			else if((skillSoulInveokeTableList[i].name == "PROTECTACID") ||(skillSoulInveokeTableList[i].name == "PROTECT_WEAKENDED")) {
				// The clear, announcement and message happen only if the player is currently
				// weakened.
				if (playerClass.IsWeakened) {
					soulInvoke(skillSoulInveokeTableList[i].monster_name,skillSoulInveokeTableList[i].skill_name);
					playerClass.ClearWeakened();

					COMMAND.DATA data= new COMMAND.DATA("P106",(@"{""0"":""" + playerClass.name + @"""}"));
					data.FromDirection(playerClass.position,playerClass.direction);
					Helper.Add(data);
				}
			}
			else if(skillSoulInveokeTableList[i].name == "POWERUP"){
				//パワーアップ中でなければ、x分のパワーアップ状態にする。
				if(!playerClass.IsPowerUp){
					UseSkill(@"{""scope"":""self"", ""special"":{""type"":""powerup"", ""turn"":" + skillSoulInveokeTableList[i].value + "}}");
				}
			}
			else if(skillSoulInveokeTableList[i].name == "PROTECT"){
				UseSkill(@"{""scope"":""self"", ""special"":{""type"":""protect"", ""turn"":" + skillSoulInveokeTableList[i].value + "}}");
			}
			else if(skillSoulInveokeTableList[i].name == "INVISIBLE"){
				UseSkill(@"{""scope"":""self"", ""special"":{""type"":""invisible"", ""turn"":" + skillSoulInveokeTableList[i].value + "}}");
			}
		}
	}

	/// <summary>
	/// Resets playerClass.adjust before adding the STATUS bonuses of slots 0 to 2, so repeated
	/// calls do not accumulate. It returns the entries that were applied.
	/// </summary>
	private List<SkillSoulInvokeTableData> calcStatusByFangSkill(bool isReset, bool isContinue = false) {
		var skillSoulInveokeTableList = new List<SkillSoulInvokeTableData>();
		playerClass.adjust.Reset(isReset, isContinue);

		for(int i = 0;i< 3;i++){
			addStatusByFangSkill( i ,ref skillSoulInveokeTableList );
		}
		return skillSoulInveokeTableList;
	}

	public void CalcStatusByFangSkillL() {
		calcStatusByFangSkill(false);
	}

	/// <summary>
	/// Adds the pow of a STATUS soul, or its burst pow when bursted, to the adjust field named by
	/// its param; a TURN soul with pow 5 raises adjust.satiety by 5. An unlisted param changes
	/// nothing and adds no entry.
	/// </summary>
	private void addStatusByFangSkill(int fang_no, ref List<SkillSoulInvokeTableData> skillSoulInvokeTableList){
		var f = playerClass.equippedFangs[fang_no];

		if (f != null && f.fang != null && f.fang.PSkill != null  && f.fang.PSkill.Type == "STATUS") {
			String param = f.fang.PSkill.Param;
			int pow = f.fang.PSkill.Pow;
			if (f.bursted) {
				param = f.fang.PSkill.BurstParam;
				pow = f.fang.PSkill.BurstPow;
			}
				var skillSoulInveokeTableData = new SkillSoulInvokeTableData();
				skillSoulInveokeTableData.name = param;
				skillSoulInveokeTableData.monster_name = f.fang.Name;
				skillSoulInveokeTableData.skill_name = f.fang.PSkill.Name;

				switch (param) {
				case "HP":
					playerClass.adjust.cureRate += pow;
					skillSoulInvokeTableList.Add(skillSoulInveokeTableData);
					break;
				case "TURN":
					playerClass.adjust.satiety += pow;
					skillSoulInvokeTableList.Add(skillSoulInveokeTableData);
					break;
				case "ATTACK":
					playerClass.adjust.attack += pow;
					skillSoulInvokeTableList.Add(skillSoulInveokeTableData);
					break;
				case "DEFENSE":
					playerClass.adjust.defense += pow;
					skillSoulInvokeTableList.Add(skillSoulInveokeTableData);
					break;
				case "CRITICAL":
					playerClass.adjust.critical += pow;
					skillSoulInvokeTableList.Add(skillSoulInveokeTableData);
					break;
				case "UPGOLD":
					playerClass.adjust.getGold += pow;
					skillSoulInvokeTableList.Add(skillSoulInveokeTableData);
					break;
				case "SNEAK":
					playerClass.adjust.sneak += pow;
					skillSoulInvokeTableList.Add(skillSoulInveokeTableData);
					break;
				case "MISSUP":
					playerClass.adjust.miss += pow;
					skillSoulInvokeTableList.Add(skillSoulInveokeTableData);
					break;
				}
		}
	}
}
}
