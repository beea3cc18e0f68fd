/*
 * Resolves enemy attacks and status effects against the player inside the partial PlayerManager
 * class. It covers enchant attacks read from an enemy's command string, breath and arrow skill
 * damage, and critical-hit rolls. It also holds the checks by which equipped fangs and passive
 * skills block, scale or answer those attacks. Player state on playerClass changes at once, while
 * messages, sounds and moves are queued as COMMAND entries through COMMAND.Helper.
 * FangProtectCheck is the shared gate: callers treat 0 as unprotected, 2 as passive-ability
 * protection, and 1 or any larger value as fang protection that shows P76. FangGuardCheck folds
 * on_guard passive entries into one damage multiplier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static RogueLib.PathFinder;
using Ionic.Zlib;
using RogueLib;
using System.Linq;

using Newtonsoft.Json.Linq;
using RenriRia.CS;
using DG.Tweening;

	using ELEMENT_NAMESET = RogueLib.ELEMENT.Element;

	namespace RogueLib
	{
			public partial class PlayerManager
		{
			/// <summary>
			/// Applies each effect pair in the enemy's EnchantAttackCommand to the player. It
			/// returns true when at least one pair was applied or blocked; an empty list or only
			/// unknown keys return false.
			/// </summary>
			public bool EnemyEnchantAttack(EnemyClass enemyObject)
			{
				var isAttack = false;
				// Each key names an effect, and for most keys the value is read with int.Parse as
				// a turn count, amount or percent, so a non-numeric value throws.
				var list = RenriRia.CS.StringToDictionary.Parse (enemyObject.ExcelData.EnchantAttackCommand, ",");
				if (list.Count > 0) {
					// isSuccess and isProtectOne make the invincibility effect and the all-protect
					// message appear at most once per call, however many pairs are blocked.
					bool isSuccess = false;
					bool isProtectOne = false;
					string monster_name, skill_name;
					// Rolled once before the loop, so one successful roll blocks every SLEEP,
					// CONFUSE, POISON and ACID pair of this attack together.
					bool prote_type = FangProtectAllCheck (out monster_name, out skill_name);
					foreach (var pair in list) {
						// While the invincibility counter is positive, every key except TELEPORT
						// is blocked. TELEPORT drops into the else branch and can still move the
						// player.
						if (pair.Key != "TELEPORT" && playerClass.invincibleRateCount > 0) {
							isAttack = true;
							if (!isSuccess) {
								isSuccess = true;
								SpecialUtil.ShowEffect (playerClass.position, null, "protected", -1, StringManager.Format ("P170", playerClass.Name));
							}
						} else {
							//全部プロテクト効果
							if (prote_type && (pair.Key == "SLEEP" || pair.Key == "CONFUSE" || pair.Key == "POISON" || pair.Key == "ACID")) {
								isAttack = true;
								if (!isProtectOne) {
									soulInvoke (monster_name, skill_name, null);
									isProtectOne = true;
									COMMAND.DATA protectCommand = new COMMAND.DATA ("P76");
									protectCommand.FromDirection (playerClass.position, playerClass.direction);
									COMMAND.Helper.Add (protectCommand);
								}
								// Skips FangProtectCheck for this pair, so no second roll or
								// message is made once the all-protect has fired.
								continue;
							}
							// checkAllFlag is false, so an ALL-param fang does not block here;
							// that case is handled only by the FangProtectAllCheck roll above.
							int protect = FangProtectCheck (pair.Key, false);
							// FangProtectCheck has already queued its own message for 2, so only 1
							// and larger values add P76 here.
							if (protect == 1 || protect > 2) {
								isAttack = true;
								COMMAND.DATA protectCommand = new COMMAND.DATA ("P76");
								protectCommand.FromDirection (playerClass.position, playerClass.direction);
								COMMAND.Helper.Add (protectCommand);
							} else if (protect == 2) {
								//パッシブスキルの全プロテクト
								isAttack = true;

							} else if (pair.Key == "TELEPORT") {
								isAttack = true;
								// When the stage is not ready for teleport, only the P138 message
								// is queued; otherwise positionTeleport(true) moves the player.
								if (!RogueEngine.Instance.Stage.isTeleportReadyFlag) {
									var teleportCommand = new COMMAND.DATA ("P138");
									teleportCommand.FromDirection (playerClass.position, playerClass.direction);
									COMMAND.Helper.Add (teleportCommand);
								} else {
									positionTeleport (true);
								}
							} else if (pair.Key == "SLEEP") {
								isAttack = true;
								// Sleep is set only when neither sleep nor deep sleep is active,
								// so an existing sleep is not extended. The message and sound are
								// queued either way.
								if ((playerClass.sleepRateCount == 0) && (playerClass.deepSleepRateCount == 0)) {
									playerClass.ResetStatusAilmentForSleep ();
									playerClass.sleepRateCount = int.Parse (pair.Value);
								}

								COMMAND.Helper.AddSE ("effectDamage");
								// The message argument is a JSON object with the player name under
								// "0", prefixed by StringBufferTemporary.Sbt.i; the same pattern
								// is used for every message below.
								var sleepCommand = new COMMAND.DATA ("P43", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
								sleepCommand.FromDirection (playerClass.position, playerClass.direction);
								COMMAND.Helper.Add (sleepCommand);

							} else if (pair.Key == "POISON") {
								isAttack = true;
								// Poison is not applied while the player sleeps or is already
								// poisoned, but the message is still shown.
								if ((playerClass.poisonRateCount == 0) && !playerClass.IsSleep) {
									playerClass.poisonRateCount = int.Parse (pair.Value);
								}
								COMMAND.Helper.AddSE ("effectDamage");
								var poisonCommand = new COMMAND.DATA ("P42", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
								poisonCommand.FromDirection (playerClass.position, playerClass.direction);
								COMMAND.Helper.Add (poisonCommand);
							} else if (pair.Key == "BIND") {
								isAttack = true;
								if ((playerClass.bindRateCount == 0)) {
									playerClass.bindRateCount = int.Parse (pair.Value);
								}
								var bindCommand = new COMMAND.DATA ("P61", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
								bindCommand.FromDirection (playerClass.position, playerClass.direction);
								COMMAND.Helper.Add (bindCommand);

							} else if (pair.Key == "ACID") {
								isAttack = true;
								// ACID first cancels an active power-up and only weakens when
								// there is none. For example, powerUpRateCount 5 becomes 0 and
								// weakenedRateCount stays as it was.
								if (playerClass.powerUpRateCount > 0) {
									playerClass.powerUpRateCount = 0;
								} else if ((playerClass.weakenedRateCount == 0) && !playerClass.IsSleep) {
									playerClass.weakenedRateCount = int.Parse (pair.Value);
								}
								COMMAND.Helper.AddSE ("effectDamage");
								var acidCommand = new COMMAND.DATA ("P104", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
								acidCommand.FromDirection (playerClass.position, playerClass.direction);
								COMMAND.Helper.Add (acidCommand);

							} else if (pair.Key == "CONFUSE") {
								isAttack = true;
								if ((playerClass.confuseRateCount == 0) && !playerClass.IsSleep) {
									playerClass.confuseRateCount = int.Parse (pair.Value);
								}
								var confuseCommand = new COMMAND.DATA ("P62", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
								confuseCommand.FromDirection (playerClass.position, playerClass.direction);
								COMMAND.Helper.Add (confuseCommand);

							} else if (pair.Key == "BLIND") {
								isAttack = true;
								if ((playerClass.blindRateCount == 0) && !playerClass.IsSleep) {
									playerClass.blindRateCount = int.Parse (pair.Value);
								}
								COMMAND.Helper.AddSE ("effectDamage");
								var blindCommand = new COMMAND.DATA ("P128", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
								blindCommand.FromDirection (playerClass.position, playerClass.direction);
								COMMAND.Helper.Add (blindCommand);

							} else if (pair.Key == "HPDRAIN") {
								isAttack = true;

								// The player is never drained below 1 HP, and the enemy gains only
								// what was actually taken. Example: HP 10, drain 15 gives HP -5,
								// then drain = 15 + (-5) - 1 = 9 and HP 1. With HP 1, drain
								// becomes 0 and no message is shown.
								int drain = int.Parse (pair.Value);
								playerClass.hitPoint -= drain;
								if (playerClass.hitPoint < 1) {
									drain = (drain + playerClass.hitPoint) - 1;
									playerClass.hitPoint = 1;
								}
								if (drain > 0) {
									enemyObject.hitPoint += drain;
									// The enemy's gain is capped at its maxHitPoint.
									if (enemyObject.hitPoint > enemyObject.maxHitPoint) {
										enemyObject.hitPoint = enemyObject.maxHitPoint;
									}

									var drainCommand = new COMMAND.DATA ("P143", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\",\"1\":\"" + drain.ToString () + "\"}");
									drainCommand.FromDirection (playerClass.position, playerClass.direction);
									COMMAND.Helper.Add (drainCommand);
								}

							} else if (pair.Key == "MAXHPDRAIN") {
								isAttack = true;
								int drain = int.Parse (pair.Value);
								// Leaves at least 1 max HP. Example: max 20, drain 25 gives drain
								// 19 and max 1.
								if (playerClass.maxHitPoint <= drain) {
									drain = playerClass.maxHitPoint - 1;
								}

								if (drain > 0) {
									// The loss is also subtracted from adjust.maxHP. Current HP is
									// then clamped to the new maximum.
									playerClass.MaxHitPoint = playerClass.maxHitPoint - drain;
									playerClass.adjust.maxHP -= drain;
									if (playerClass.hitPoint > playerClass.maxHitPoint) {
										playerClass.hitPoint = playerClass.maxHitPoint;
									}

									var drainCommand = new COMMAND.DATA ("P139", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\",\"1\":\"" + drain.ToString () + "\"}");
									drainCommand.FromDirection (playerClass.position, playerClass.direction);
									COMMAND.Helper.Add (drainCommand);
								}

							} else if (pair.Key == "STEALGOLD") {
								isAttack = true;
								// The amount is a percent of the player's gold. When that works
								// out to 0 while gold is positive, or exceeds the gold held, all
								// of the player's gold is taken.
								int steal = Calculation.CalcPercent (playerClass.gold, int.Parse (pair.Value));
								if (((steal == 0) && (playerClass.gold > 0)) || (playerClass.gold < steal)) {
									steal = playerClass.gold;
								}
								if (steal > 0) {
									playerClass.gold -= steal;
									enemyObject.gold += steal;
									// After a theft the enemy flees: it escapes the player, drops
									// its current path and gets haste set to
									// Calculation.ContinuousState.
									enemyObject.IsEscapePlayer = true;
									enemyObject.targetPosition.Clear ();
									enemyObject.hasteRateCount = Calculation.ContinuousState;
									var goldCommand = new COMMAND.DATA ("E44", StringBufferTemporary.Sbt.i + "{\"0\":\"" + enemyObject.Name + "\",\"1\":\"" + steal + "\"}");
									goldCommand.targetNo = enemyObject.enemyNo;
									goldCommand.FromDirection (playerClass.position, playerClass.direction);
									COMMAND.Helper.Add (goldCommand);
									COMMAND.Helper.Add (COMMAND.ACTION.NOTIFICATION, "S13");
								} else {
									// With no gold to take, only the E45 message for the enemy is
									// queued.
									var goldCommand = new COMMAND.DATA ("E45", StringBufferTemporary.Sbt.i + "{\"0\":\"" + enemyObject.Name + "\"}");
									goldCommand.targetNo = enemyObject.enemyNo;
									goldCommand.FromDirection (playerClass.position, playerClass.direction);
									COMMAND.Helper.Add (goldCommand);
								}
							} else {
								//INVALID
							}
						}
					}
				}
				return isAttack;
			}

			/// <summary>
			/// Breath damage path. Invincibility shows the protected effect and ends the attack.
			/// Any MISSILE protection cancels it entirely. DRAGONBLESS protection halves the
			/// damage, with P76 shown only for result 1, and an active protect counter halves it
			/// again. Example: 40 becomes 20, then 10 with integer division. No lower bound is
			/// applied before the damage is subtracted.
			/// </summary>
			public void EnemySkillAttackDragonBless(int excelid, int damage, string attribute)
			{
				StopDashMode ();
				if (playerClass.IsInvincible) {
					SpecialUtil.ShowEffect (playerClass.position, null, "protected", -1, StringManager.Format ("P170", playerClass.Name));
					return;
				}
				// This runs before the DRAGONBLESS check, so a MISSILE block skips that roll and
				// its message.
				if (FangProtectCheck ("MISSILE", true, true) > 0) {
					return;
				}
				int result = FangProtectCheck ("DRAGONBLESS", true, true);
				if (result > 0) {
					damage = damage / 2;
					if (result == 1)
					COMMAND.Helper.Add ("P76");
				}
				if(playerClass.protectRateCount>0)
				{
					damage = damage/2;
				}
				playerClass.hitPoint -= damage;

				// The damage message is queued before the death check, so it appears ahead of the
				// death commands.
				COMMAND.Helper.Add ("P57", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.name + "\",\"1\":\"" + damage + "\"}");
				if (playerClass.IsDead) {
					// On death, isSendDeadCommandFlag is set and P13 is queued, followed by a
					// KNOCKOUT command naming the attacker's excel id as targetNo with eventNo 1.
					isSendDeadCommandFlag = true;

					COMMAND.DATA dataP = new COMMAND.DATA ("P13");
					dataP.FromDirection (playerClass.position, playerClass.direction);					
					COMMAND.Helper.Add (dataP);

					dataP = new COMMAND.DATA (COMMAND.ACTION.KNOCKOUT);
					dataP.targetNo = excelid;
					dataP.eventNo = 1;
					dataP.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (dataP);
				}
			}

			/// <summary>
			/// Arrow damage path with the same invincibility and death handling as the breath path.
			/// Here, any MISSILE protection blocks the full damage.
			/// </summary>
			public void EnemySkillAttackShotArrow(int excelid, int damage, string attribute)
			{
				StopDashMode ();
				if (playerClass.IsInvincible) {
					SpecialUtil.ShowEffect (playerClass.position, null, "protected", -1, StringManager.Format ("P170", playerClass.Name));
					return;
				}
				int protect = FangProtectCheck ("MISSILE", true, true);
				// Values 1 and above 2 show P76. Value 2 returns without a message because
				// FangProtectCheck already queued its own.
				if (protect == 1 || protect > 2) {
					COMMAND.Helper.Add ("P76");
					return;
				} else if (protect == 2) {
					return;
				}
				playerClass.hitPoint -= damage;

				COMMAND.Helper.Add ("P57", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.name + "\",\"1\":\"" + damage + "\"}");
				if (playerClass.IsDead) {
					isSendDeadCommandFlag = true;

					COMMAND.DATA dataP = new COMMAND.DATA ("P13");
					dataP.FromDirection (playerClass.position, playerClass.direction);					
					COMMAND.Helper.Add (dataP);

					dataP = new COMMAND.DATA (COMMAND.ACTION.KNOCKOUT);
					dataP.targetNo = excelid;
					dataP.eventNo = 1;
					dataP.FromDirection (playerClass.position, playerClass.direction);
					COMMAND.Helper.Add (dataP);
				}
			}

			/// <summary>
			/// Doubles damage through ref when the critical roll succeeds. The chance is a 5
			/// percent base plus adjust.critical plus the on_critical_check passive sum, truncated
			/// to int. Example: adjust 3 and passive 2.5 give 5 + 3 + 2 = 10 percent.
			/// </summary>
			public bool IfAttackCriticalHit(ref int damage, int enemyexcelId)
			{
				int num = 5;

				//加算アップ値
				int upNum = 0;

				bool isDragon = false;

				num += playerClass.adjust.critical;
				num += (int)CollectPassiveSkillSum("on_critical_check", false, false);

				// Logs the final chance only when the Game.Debug.PassiveSkillLog setting is on.
				if (Configure.GetBool("Game.Debug.PassiveSkillLog", false) == true)
				{
					Debug.Log("クリティカル確率:" + num + "%（基本値:" + 5 + "%）");
				}

				if (!isDragon) {
					if (RogueDataManager.Random.Probability (num + upNum)) {
						damage = damage * 2;
						return true;	
					}
				}
				else 
				{					
					if (RogueDataManager.Random.Probability (num + upNum)) {
						damage = damage * 2;
						return true;
					} 			
				}

				return false;
			}

			/// <summary>
			/// Looks up the enemy's master data by id and returns the result of one Probability
			/// roll with its CriticalHitRate.
			/// </summary>
			public bool IfDefenseCriticalHit(int enemyexcelId)
			{
				Master.Enemy enemyData = ExcelDataManager.Instance.GetEnemyData(enemyexcelId);
				bool isResistance = true;

				if ((isResistance == true) && RogueDataManager.Random.Probability(enemyData.CriticalHitRate))
				{
					return true;
				}

				return false; 
			}

			/// <summary>
			/// Walks the equipped fangs in slot order, considering only a skill of type exactly
			/// "PROTECT" whose param is "ALL". When a fang is bursted, its burst param and burst
			/// power are used instead. The first successful roll returns its fang and skill names;
			/// if none succeeds, both outs are empty.
			/// </summary>
			public bool FangProtectAllCheck(out string monster_name, out string skill_name)
			{
				foreach(var f in playerClass.equippedFangs) {
					if(f != null && f.fang != null && f.fang.PSkill != null && f.fang.PSkill.Type == "PROTECT") {
						string param = f.fang.PSkill.Param;
						int pow = f.fang.PSkill.Pow;
						if(f.bursted) {
							param = f.fang.PSkill.BurstParam;
							pow = f.fang.PSkill.BurstPow;
						}
						if(param == "ALL") {
							//有効
							if(RogueDataManager.Random.Probability(pow)) {
								//発動成功
								monster_name = f.fang.Name;
								skill_name = f.fang.PSkill.Name;
								return true;
							}
						}
					}
				}
				monster_name = string.Empty;
				skill_name = string.Empty;
				return false;
			}

			/// <summary>
			/// Returns a damage multiplier from on_guard passive entries, computed as weak - (1 -
			/// gurad) from a DamageRate built with (1f, 1f). If both start at 1, a single 0.5 guard
			/// entry gives 1 - (1 - 0.5) = 0.5, and no entries give 1.
			/// </summary>
			public float FangGuardCheck(CharacterData fromCharacter,RogueLib.Special special = null)
			{
				PlayerManager.DamageRate rate = new DamageRate(1f,1f);

				if( special != null){
					string damageElement = special.param.GetOrDefault("element","NONE");
					// Floor damage uses only the damage_floor table for its element and returns
					// early. The racetype, area and status tables are skipped in that case.
					if(special.param.GetOrDefault("type",string.Empty).StartsWith("floor_damage")){
						//属性による補正の場合、ダメージ床かどうかで変える。
						rate = GetFangGuardRate("damage_floor",rate,(KeyValuePair<string,JToken> kv)=>{ return damageElement == kv.Key ;});
						return rate.weak - (1f - rate.gurad);
					}
					// For other specials, the element table comes first. Guard factors multiply
					// and weak values add, so the order of the tables does not change the result.
					rate = GetFangGuardRate("element",rate,(KeyValuePair<string,JToken> kv)=>{ return damageElement == kv.Key ;});
				}

				rate = GetFangGuardRate("racetype",rate,(KeyValuePair<string,JToken> kv)=>{ return fromCharacter.IsRaceType(kv.Key);});

				// The area id is turned into a string so it can be compared with the JSON keys.
				string area = string.Empty + MapManager.Instance.DungeonData.area.Id;
				rate = GetFangGuardRate("area",rate,(KeyValuePair<string,JToken> kv)=>{ return area == kv.Key ;});



				rate = GetFangGuardRate("status",rate,(KeyValuePair<string,JToken> kv)=>{ return fromCharacter.IsStatus(kv.Key);});

				return rate.weak - (1f - rate.gurad);
			}

			/// <summary>
			/// Entries below 1 multiply the guard rate and entries of 1 or above add to weak. The
			/// brave variant of the key is used, skill by skill, when enough brave chain is held for
			/// that skill.
			/// </summary>
			private DamageRate GetFangGuardRate(string key,DamageRate Damagerate ,Predicate<KeyValuePair<string,JToken>> filer ){
				// Passive skills are collected afresh on each call, once for each table
				// FangGuardCheck reads.
				var specials = CollectPassiveSkills("on_guard");
				foreach(var pair in specials){
					var param = pair.Special.param;
					string paramKey = key;
					//勇気の残り判定
					if(playerClass.braveChainCount >= param.GetOrDefault("need_brave",0 ) && param[key+"_brave"] != null ){
						paramKey += "_brave";
					}
					if(param[paramKey] != null){
						// The entry is cast to JObject, so it must be an object keyed by element,
						// race, area or status names with numeric values.
						foreach(KeyValuePair<string, JToken> kv in (JObject)param[paramKey]){
							if(filer(kv)){
								float rate = (float)kv.Value;
								if( rate < 1f ){
									Damagerate.gurad *= rate;
								}else{
									Damagerate.weak += rate;
								}
							}
						}
					}
				}
				return Damagerate;
			}

			/// <summary>
			/// Builds a test SpecialFangPair from the setting
			/// tester.TestSoulJson.&lt;event_type&gt;, wrapping its JSON under the event type. Each
			/// created special replaces the previous one, so only the last is returned, paired with
			/// the first equipped fang's data. An empty setting returns a new default pair.
			/// </summary>
			private SpecialFangPair GetDebugSoul(string event_type){
				string key = "tester.TestSoulJson." + event_type;
				string json = string.Empty;
				if(Configure.Get(key , string.Empty) != string.Empty){
					json = "{\""+event_type +"\": "+ Configure.Get(key )+"}";
				}
				RogueLib.PlayerManager.SpecialFangPair res = new RogueLib.PlayerManager.SpecialFangPair();
				if(json != string.Empty ){
					JToken value = JToken.Parse(json);

					IEnumerable<RogueLib.Special> specials = SpecialUtil.CreatePassiveSpecial(value[event_type],this.playerClass);
					foreach(var special in specials)
					{
						res = new SpecialFangPair();
						var pair = res;
						// Reads equippedFangs[0], so at least one fang slot must exist when the
						// setting is used.
						pair.Fang = playerClass.equippedFangs[0].fang;
						pair.PSkill = playerClass.equippedFangs[0].fang.PSkill;
						pair.Special = special;
						res = pair;
					}
				}
				return res;
			}

			/// <summary>
			/// Checks protection in this order: a passive ability returns 2; then, for each fang
			/// slot, a brave on_protect passive returns 1; then that fang's own PROTECT or BIND
			/// skill returns 1 or a parsed number. It returns 0 when nothing blocks. showInvoke
			/// picks the full message naming the status, otherwise a short message unless noEffect
			/// is set.
			/// </summary>
			public int FangProtectCheck(string name, bool checkAllFlag = true ,bool showInvoke = true, bool noEffect = false)
			{
				//パッシブ優先でチェック
				if(BootAbilityOnProtect( name , showInvoke )){
					if( showInvoke ){
						// When GetStatusName yields an empty name, the string still equals the
						// bare colour tag and no message is queued.
						string str = "[FF00FF]" + ELEMENT_NAMESET.GetStatusName(name);
						bool flag = str != "[FF00FF]";
						if (flag)
						{
							str += "[FFFFFF]";
							RogueLib.COMMAND.Helper.Add("P223", StringBufferTemporary.Sbt.i + "{\"0\":\"" + str + "\"}");
						}
					}else if(!noEffect){
						COMMAND.Helper.Add( "P224");
					}
					return 2;
				}

				int index = -1;
				foreach(var f in playerClass.equippedFangs)
				{
					index++;
					//パッシブの勇気プロテクトをチェック
					{
						var result = CollectPassiveSkills("on_protect",index);
						foreach(var spair in result)
						{
							var special = spair.Special;
							// The special's answer for this status must be true, and the brave
							// chain must reach need_brave, which defaults to 0.
							JToken tf = special.OnEvent(name);
							//勇気がある場合プロテクトとなる
							if(tf != null && (bool)tf && playerClass.braveChainCount >= spair.Special.param.GetOrDefault("need_brave",0 ) )
							{
								string fang_name = f.fang.Name;
								string skill_name = spair.PSkill.Name;

								if( showInvoke )
								{
									soulInvoke(fang_name,skill_name);
									string str = "[FF00FF]" + ELEMENT_NAMESET.GetStatusName(name);
									bool flag = str != "[FF00FF]";
									if (flag)
									{
										str += "[FFFFFF]";
										RogueLib.COMMAND.Helper.Add("P189", StringBufferTemporary.Sbt.i + "{\"0\":\"" + str + "\"}");
									}
								}else if(!noEffect){
									COMMAND.Helper.Add( "P194");
								}
								return 1;
							}
						}
					}


					if(f != null && f.fang != null && f.fang.PSkill != null )
					{
						// Matching uses Contains, so any type containing PROTECT or BIND takes
						// part.
						if(f.fang.PSkill.Type.Contains("PROTECT") || f.fang.PSkill.Type.Contains("BIND"))
						{
							string param = f.fang.PSkill.Param;
							int pow = f.fang.PSkill.Pow;
							if(f.bursted)
							{
								param = f.fang.PSkill.BurstParam;
								pow = f.fang.PSkill.BurstPow;
							}
							// For types other than exact "PROTECT", param is a list such as
							// "SLEEP:30,POISON:50". For POISON, the first entry containing the
							// name gives param "POISON" and pow 50.
							if(f.fang.PSkill.Type != "PROTECT")
							{
								//状態異常ごとの確率指定
								string []entries = param.Split(',');
								for(int i = 0; i < entries.Length; i++)
								{
									if(entries[i].Contains(name))
									{
										string []entry = entries[i].Split(':');
										if(entry.Length == 2)
										{
											param = entry[0].Trim();
											pow = int.Parse(entry[1]);
											break;
										}
									}
								}
							}
							// BIND always fires when the param names it, since pow is forced to
							// 100.
							if(param.Contains(name) && name == "BIND")
							{
								pow = 100;
							}
							if(RogueDataManager.Random.Probability(pow))
							{
								//発動成功
								string monster_name = f.fang.Name;
								string skill_name = f.fang.PSkill.Name;
								// An ALL fang blocks only when checkAllFlag is set and the status
								// is one of the five listed; any other status falls through to the
								// next fang.
								if(param == "ALL")
								{
									if(checkAllFlag)
									{
										if(name == "SLEEP" ||
											name == "CONFUSE" ||
											name == "POISON" ||
											name == "ACID" ||
											name == "WEAKENDED"
										)
										{
											soulInvoke(monster_name,skill_name);
											return 1;
										}
									}
								}else {
									//単体状態異常プロテクト
									bool isMatch = param.Contains(name);
									if(!isMatch)
									{
										if((name == "ACID" && param.Contains("ACID")) || (name == "WEAKENDED" && param.Contains("WEAKENDED")))
										{
											isMatch = true;
										}
									}
									if(isMatch)
									{
										soulInvoke(monster_name,skill_name);
										// A param that still holds a colon returns the integer
										// after its first colon instead of 1. Example: "SLEEP:3"
										// returns 3, which callers treat as fang protection.
										if(param.Contains(":")) {
											string []tmparray = param.Split(':');
											return (int.Parse(tmparray[1]));
										}
										return 1;
									}
								}
							}
						}
					}
				}
				return 0;
			}

			/// <summary>
			/// Maps an element or status name to its localized label in magenta and queues P189.
			/// Names outside the switch leave the bare colour tag, so no message is queued.
			/// </summary>
			public void showMessageProtectElement(string element)
			{
				string name = "[FF00FF]";
				switch(element)
				{
				case "ACID":
					name += StringManager.T("System:STAT_ACID");
					break;
				case "BIND":
					name += StringManager.T("System:STAT_BIND");
					break;
				case "BLIND":
					name += StringManager.T("System:STAT_BLIND");
					break;
				case "CONFUSE":
					name += StringManager.T("System:STAT_CONFUSE");
					break;
				case "EXPLOSION":
					name += StringManager.T("System:STAT_BOMB");
					break;
				case "POISON":
					name += StringManager.T("System:STAT_POISON");
					break;
				case "SILENCE":
					name += StringManager.T("System:STAT_SILENCE");
					break;
				case "SLEEP":
					name += StringManager.T("System:STAT_SLEEP");
					break;
				case "SLOW":
					name += StringManager.T("System:STAT_SLOW");
					break;
				case "ARROW":
					name += StringManager.T("System:STAT_ARROW");
					break;
				case "FIRE":
					name += StringManager.T("System:STAT_FIRE");
					break;
				}
				string str = name;
				if(name != "[FF00FF]"){
					str += "[FFFFFF]";
					RogueLib.COMMAND.Helper.Add("P189", StringBufferTemporary.Sbt.i + "{\"0\":\"" + str + "\"}");
				}
			}

			/// <summary>
			/// Checks only bursted fangs of type exactly "PROTECT". Each fang rolls its BurstPow
			/// before its param is matched against the name. The first success returns the number
			/// after a colon, or 1; otherwise it returns 0.
			/// </summary>
			public int GetFangProtectBurstRefrect(string name)
			{
				foreach(var f in playerClass.equippedFangs)
				{

					if(f != null && f.fang != null && f.fang.PSkill != null )
					{
						if(f.fang.PSkill.Type == "PROTECT")
						{
							if(f.bursted)
							{
								string param = f.fang.PSkill.BurstParam;
								int pow = f.fang.PSkill.BurstPow;
								if(RogueDataManager.Random.Probability(pow))
								{
									//発動成功
									string monster_name = f.fang.Name;
									string skill_name = f.fang.PSkill.Name;

									//単体状態異常プロテクト
									bool isMatch = param.Contains(name);
									if(!isMatch)
									{
										if((name == "ACID" && param.Contains("ACID")) || (name == "WEAKENDED" && param.Contains("WEAKENDED")))
										{
											isMatch = true;
										}
									}
									if(isMatch)
									{
										soulInvoke(monster_name,skill_name);
										if(param.Contains(":")) {
											string []tmparray = param.Split(':');
											return (int.Parse(tmparray[1]));
										}
										return 1;
									}
								}
							}
						}
					}
				}
				return 0;
			}

			/// <summary>
			/// Turns the player toward the target and sets isCounterSoulAttackFlag for the whole
			/// check. It first runs on_counter passive skills, then lets each COUNTER fang with a
			/// JSON-object param roll its power and use that skill. If nothing fired, the old
			/// direction is restored; the flag is always cleared before returning.
			/// </summary>
			public bool CheckFangCounter(EnemyClass target)
			{

				//控えソウルによる攻撃
				DIRECTION oldDirection = playerClass.direction;
				playerClass.direction = DirectionHelper.CalcHeadToward(playerClass.position,target.position);
				playerClass.isCounterSoulAttackFlag = true;
				var isInvoke = CollectInvokePskills("on_counter",-1, null,target);

				int index = -1;
				foreach(var f in playerClass.equippedFangs)
				{
					index++;
					// Because && binds tighter than ||, the condition is true for every slot
					// whenever the tester.TestCounterSkillJson setting is non-null.
					if(f != null && f.fang != null && f.fang.PSkill != null && f.fang.PSkill.Type == "COUNTER" ||Configure.Get("tester.TestCounterSkillJson",null) != null )
					{
						string param = f.bursted ? f.fang.PSkill.BurstParam : f.fang.PSkill.Param;
						int pow = f.bursted ? f.fang.PSkill.BurstPow : f.fang.PSkill.Pow;

						if( !param.StartWithJsonObjectChar() ){
							continue;
						}
						if(RogueDataManager.Random.Probability(pow))
						{
							playerClass.direction = DirectionHelper.CalcHeadToward(playerClass.position,target.position);
							//発動成功
							string fang_name = f.fang.Name;
							string skill_name = f.fang.PSkill.Name;
							// The slash reset is queued as a delegate so it runs in command order,
							// ahead of the soul message and the skill.
							COMMAND.Helper.Do(()=>{
								MonoSingleton<PlayerDispManager>.instance.SetSlash( 0 );
								return 0 ;
							});
							soulInvoke(fang_name,skill_name);
							//攻撃実行
							UseSkill(param,true,index);
							isInvoke = true;
						}
					}
				}
				if( ! isInvoke ){
					playerClass.direction = oldDirection;
				}
				playerClass.isCounterSoulAttackFlag = false;
				return isInvoke;
			}

			/// <summary>
			/// Returns false for a dead player. Otherwise it faces the target, keeping the old
			/// direction if the result is NONE, and runs the on_revenge passive skills whose scope
			/// revenge_type array contains protectType. The direction is restored if none fired.
			/// The target is passed on as an EnemyClass cast, which is null for other character
			/// types.
			/// </summary>
			public bool CheckOnRevenge(CharacterData target , string protectType)
			{
				if(playerClass.IsDead){
					return false;
				}
				DIRECTION dtmp =  playerClass.direction;
				DIRECTION next = DirectionHelper.CalcHeadToward(playerClass.position,target.position);
				if(next != DIRECTION.NONE){
					playerClass.direction = next;
				}
				EnemyClass enemyclass = target as EnemyClass;
				var isInvoke = CollectInvokePskills("on_revenge",-1,( (CollectSkillsResult r)=>{
					foreach(JToken value in r.Special.Scope.param["revenge_type"].ToJArray()){
						if((string)value == protectType){
							return true;
						}
					}
					return false;
				}),enemyclass);
				if( ! isInvoke ){
					playerClass.direction = dtmp;
				}
				return isInvoke;
			}

			// 装備している道具のバッグ番号（1始まり）を返す
			public int getEquipmentItem(string type)
			{
				Master.Item itemdata = null;
				// Scans only the first 8 bag slots, skipping empty slots (excelId 0) and
				// unequipped ones. It returns 0 when no equipped item has the type.
				for( int i = 0 ; i < 8 ; i++ ) {
					if( playerClass.bag[i].excelId != 0 && playerClass.bag[i].isEquipmentBit != 0 ) {
						itemdata = ExcelDataManager.Instance.GetItemData(playerClass.bag[i].excelId);
						if(itemdata.Type == type){
							return i+1;
						}
					}
				}
				return 0;
			}

			/// <summary>
			/// Clamps strength to at least 1; for example, -3 returns 1.
			/// </summary>
			public int GetStrength()
			{
				int strength = playerClass.strength;

				if( strength <    1 )	strength =   1;
				
				return strength;
			}

			/// <summary>
			/// Swaps the player with the enemy at index enemyNo. The enemy's position is copied
			/// first because MoveEnemy puts the enemy on the player's tile.
			/// </summary>
			public void SwapPlayerEnemy(int enemyNo)
			{
				EnemyClass enemyobj = EnemyManager.Instance.enemyClasses[enemyNo];
				POINT backup = new POINT(enemyobj.position);

				MapManager.Instance.MoveEnemy(enemyobj, playerClass.position);
				playerClass.position.Set(backup);

				//SOS対策
				playerClass.inRoomNo = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].roomNo;
				MapManager.Instance.UpdatePlayer();

				COMMAND.Helper.AddSE("effectTeleport");
				COMMAND.DATA dataP = new COMMAND.DATA(COMMAND.ACTION.MOVEPLAYER);
				// The move is queued from the new position toward saveNewPosition before that
				// field is overwritten with the enemy's old tile.
				dataP.FromToDirection(playerClass.position, playerClass.saveNewPosition, playerClass.saveNewDirection);
				COMMAND.Helper.Add(dataP);

				// Binds on both sides are cleared, since each one now stands on a different tile.
				playerClass.bindRateCount = 0;
				enemyobj.bindRateCount = 0;

				playerClass.saveNewPosition.Set(backup);
				playerClass.isMoved = true;

				// If the new tile is not walkable, P40 is queued and the player is teleported with
				// positionTeleport(true).
				if (!MapManager.Instance.FloorIsWalkable(playerClass.position))
				{
					COMMAND.Helper.Add("P40");
					positionTeleport(true);
				}
				

				// The room check reads the tile after any teleport. A non-door room tile runs
				// CheckNewRoom with its monster-house flag; anything else runs CheckNewAisle.
				if ((MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].roomNo != 0) && (MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].isDoorBit == 0))
				{
					bool monsterHouse = ((MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].isMonsterHouseBit != 0) ? true : false);
					CheckNewRoom(playerClass.inRoomNo, monsterHouse);
				}
				else
				{
					CheckNewAisle(playerClass.position.x, playerClass.position.y);
				}
			}

		}
	}
