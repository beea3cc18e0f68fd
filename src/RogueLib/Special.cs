/*
 * Runs one skill or item effect against the map. SetParam copies a JSON parameter block into
 * fields, SetScope attaches the SpecialScope that chooses tiles, and Execute resolves the caster,
 * queues visuals on COMMAND.Helper, then passes each hit character to the EffectToCharacter hook
 * that subclasses override. Execute recurses for the scope's loop count and for the chained
 * Scope.Next special, handing the same caster along. CalcBasicDamage and CalcBasicDamage2 turn
 * parameters, caster and target into a flat damage number plus a separate rate. Execute reads
 * Scope and param, so SetParam and SetScope come first, and UsedEnemyNo must be set after SetParam
 * because SetParam resets it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Linq;
using RogueLib.Specials;
using RenriRia.CS;
using UnityEngine;

namespace RogueLib
{
	/// <summary>
	/// Base type for every effect, exposed to Lua by the SLua attribute. Create falls back to the
	/// Lua subclass when no class is registered for a key.
	/// </summary>
	[SLua.CustomLuaClassAttribute]
	public class Special
	{
		/// <summary>
		/// Singletons are captured when the instance is constructed. Execute and SetFrom index
		/// map.mapArray to find who stands on a tile.
		/// </summary>
		public RogueEngine rogue = RogueEngine.Instance;
		public MapManager map = MapManager.Instance;
		public GameEffectCreator effect = MonoSingleton<GameEffectCreator>.instance;

		/// <summary>
		/// The caster. SetFrom fills it only while it is null, so a value assigned beforehand, as
		/// Execute does for Scope.Next, is kept. The solo-duel zero-origin case is the exception
		/// and overwrites it.
		/// </summary>
		public CharacterData fromCharacter;

		/// <summary>
		/// Raw parameter JSON. SetParam copies common keys into fields, and other members read
		/// further keys from it directly, such as sound, floor_effect, amplify, amplify_area,
		/// element, attack_type and no_wakeup.
		/// </summary>
		public JToken param;
		/// <summary>
		/// Inputs to CalcBasicDamage: pow scales the base damage as a percentage, amount is added
		/// flat, direct and maxHpRate add percentages of the caster's attack and maximum HP, and a
		/// nonzero rand rescales the total by a percentage from RangeInt(100, rand).
		/// </summary>
		public int pow;
		public int turn;
		public int amount;
		public int rand;
		public int direct;
		public int maxHpRate;
		/// <summary>
		/// Adds this percentage of the target's own maximum HP in the damage calculation, for
		/// example 10 against 500 maximum HP adds 50.
		/// </summary>
		public int targetMaxHpRate { get; set; }
		public string effectName;
		public string option;
		/// <summary>
		/// When set, Execute plays it through SpecialUtil.ShowJsonEffect and takes Delay from the
		/// result instead of calling ShowEffect. An object whose type is "throw" also makes MISSILE
		/// protection block the effect.
		/// </summary>
		public JToken Effect;

		public SpecialScope Scope { get; private set; }

		/// <summary>
		/// Set on a special after it has run as another scope's Next. With a loop parameter on the
		/// parent scope, this stops the chained special from running again on each loop pass.
		/// </summary>
		private bool executed { get; set; }
		public AttackType skillType { get; set; }

		public int Prob;
		/// <summary>
		/// Arrow effects consume one player arrow before acting, and afterwards drop an item at the
		/// end of straight lines that hit nothing.
		/// </summary>
		public bool IsArrow;

		/// <summary>
		/// Supplies the default element in SetElementForDamageSkill and, in the 03_Game scene, the
		/// Fang amplifier in CalcBasicDamage.
		/// </summary>
		public MonsterFang targetFang;

		/// <summary>
		/// Per-target hit chance in percent, rolled once for each target in Execute. SetParam
		/// defaults it to 100 when hit_rate is absent.
		/// </summary>
		public int HitRate;

		// local pos
		protected POINT from;

		private string _element;
		public string element {
			get { return _element; }
			// Null or empty input is stored as "NONE". The value is also written back into
			// param["element"], creating an empty JObject when param is null, so CalcBasicDamage
			// later sees the same element.
			set {
				_element = !string.IsNullOrEmpty(value) ? value : "NONE"; // NONEに統一する
				if (param == null)
					param = new JObject();
				param["element"] = _element;
			}
		}
		/// <summary>
		/// The base class reports NONE. CanEffectToCharacter passes this value to the target's
		/// SkillInterrupt check.
		/// </summary>
		public virtual ELEMENT.TYPE elementType {
			get { return ELEMENT.TYPE.NONE; } // NONEに統一する
		}

		protected virtual bool CanExecuteDeadOrAlive {
			get { return false; }
		}

		/// <summary>
		/// Seconds until AfterExecute runs. Execute sets it from the JSON effect, returns it from
		/// the queued command, and otherwise leaves whatever value ShowEffect or an earlier run
		/// left.
		/// </summary>
		public float Delay { get; protected set; }

		/// <summary>
		/// PVPで使うとき、どの敵モンスターが使った？
		/// </summary>
		public int UsedEnemyNo { get; set; }

		/// <summary>
		/// Returns the key's value as text for Lua callers. A missing key, which yields a null
		/// token, or a null param raises inside the try and ends as null.
		/// </summary>
		public string GetParamStringFromLua(string name)
		{
			try
			{
				return param[name].ToString();
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Builds an empty instance of the class registered under the key. When the registry throws
		/// NotRegisterdClass, a Lua special carrying the same key is returned instead.
		/// </summary>
		public static Special Create(string type)
		{
			try
			{
				var ret = RegisterAttributeContainer<Special, SpecialIDAttribute>.CreateEmptyObject(type);
				return ret;
			}
			catch (NotRegisterdClass)
			{
				return new Lua(type);
			}
		}

		public PvpAttribute Attribute { get; set; }

		/// <summary>
		/// Each listed field is overwritten, so keys absent from the JSON become 0, null, or 100
		/// for HitRate, and values from an earlier call do not survive. Element, IsArrow and Effect
		/// are not touched here.
		/// </summary>
		public void SetParam(JToken _param)
		{
			param = _param;
			pow = param.GetOrDefault("pow", 0);
			turn = param.GetOrDefault("turn", 0);
			amount = param.GetOrDefault("amount", 0);
			rand = param.GetOrDefault("rand", 0);
			effectName = param.GetOrDefault<string>("effect", null);
			option = param.GetOrDefault<string>("option", null);
			direct = param.GetOrDefault("direct", 0);
			maxHpRate = param.GetOrDefault("max_hp_rate", 0);
			targetMaxHpRate = param.GetOrDefault("target_max_hp_rate", 0);
			Prob = param.GetOrDefault("prob", 0);
			HitRate = param.GetOrDefault("hit_rate", 100);

			UsedEnemyNo = 0;
		}

		public void SetScope(SpecialScope _scope)
		{
			Scope = _scope;
		}

		public string GetSoundName(string defaultName)
		{
			// The sound key wins over the caller's default. A null param also yields the default.
			return param != null && param["sound"] != null ? (string)param["sound"] : defaultName;
		}

		public string GetEffectName(string defaultName)
		{
			return effectName != null ? effectName : defaultName;
		}

		/// <summary>
		/// Finds the caster. Outside the special solo-duel case it looks at the tile under the
		/// origin: a nonzero enemy number there selects that enemy, and zero selects the player,
		/// from the manager that matches the current scene.
		/// </summary>
		public void SetFrom(POINT _from)
		{
			// ワープにより相手の位置がマイナスの座標になるため
			// マイナスの座標をチェックする前にここでコピーをしておく
			from = (POINT)_from.Clone();

			// In a solo duel outside the 03_Game scene, a zero origin is resolved to the enemy at
			// UsedEnemyNo in EnemyManager without reading the map, and any preset caster is
			// replaced.
			if (from.IsZero && (DfangUtil.GetSceneName() != "03_Game") &&
				(Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay))
			{
				fromCharacter = EnemyManager.Instance.enemyClasses[this.UsedEnemyNo];
				return;
			}

			if (fromCharacter == null)
			{
				// Enemy number 0 means no enemy on the tile, so the origin is taken to be the
				// player's tile.
				var enemyNo = map.mapArray[from.x, from.y].enemyNo;
				if (enemyNo != 0)
				{
					if (DfangUtil.GetSceneName() == "03_Game")
						fromCharacter = EnemyManager.Instance.enemyClasses[enemyNo];
					else
						fromCharacter = PVPEngine.enemyManager.enemyClasses[enemyNo];
				}
				else
				{
					if (DfangUtil.GetSceneName() == "03_Game")
						fromCharacter = PlayerManager.Instance.playerClass;
					else
						fromCharacter = PVPEngine.playerManager.playerClass;
				}
			}
		}

		/// <summary>
		/// 範囲経路表示処理
		/// </summary>
		public virtual void ShowPath()
		{
			// Flashes floor tiles along Scope.Path. A floor_effect block replaces the default
			// colour, and a block without a color key yields an empty string, which ends the
			// method without drawing.
			if (this is None) return;
			var color = "23_EffectFloorFlash";
			var speed = 0f;
			var fpoint = false;
			var effect_param = param["floor_effect"];
			if (effect_param != null)
			{
				color = effect_param.GetOrDefault<string>("color", string.Empty);
				speed = effect_param.GetOrDefault<float>("speed", 0);
				fpoint = effect_param.GetOrDefault<bool>("fpoint", false);
			}
			if (color == string.Empty) return;

			var e = MonoSingleton<GameEffectCreator>.instance;
			// Each tile is delayed by 0.2 / speed seconds more than the previous one. With speed 2
			// the tiles appear at 0, 0.1 and 0.2 seconds, and with speed 0 they all appear at
			// once.
			var delay = 0f;
			// With fpoint the origin tile is flashed too. Otherwise any path entry equal to
			// Scope.From is skipped.
			if (fpoint)
			{
				foreach (var item in Scope.Path)
				{
					// A new POINT is built per tile, so each delayed callback draws at its own
					// coordinates.
					var pos = new POINT(item);
					e.Delay(delay, () =>
					{
						e.CreateEffectOnMapRoot(color, pos.x, pos.y, Vector3.one);
					});
					if (speed != 0)
					{
						delay += 0.2f / speed;
					}
				}
			}
			else
			{
				foreach (var item in Scope.Path)
				{
					if (item == Scope.From) continue;
					var pos = new POINT(item);
					e.Delay(delay, () =>
					{
						e.CreateEffectOnMapRoot(color, pos.x, pos.y, Vector3.one);
					});
					if (speed != 0)
					{
						delay += 0.2f / speed;
					}
				}
			}
		}

		public virtual void SetElement()
		{
			// Falls back to "NONE" when param is null or has no element key, and goes through the
			// element setter, so param is updated as well.
			element = param != null ? param.GetOrDefault("element", "NONE") : "NONE";
		}

		protected void SetElementForDamageSkill(string defaultElement = "NONE")
		{
			// Priority order: an explicit element in param, then the target fang's Property, then
			// the caller's default. For example, no param element and a fang with Property "FIRE"
			// gives "FIRE", and with no fang either the result is "NONE".
			var eleByMonsterFang = param != null ? param.GetOrDefault("element", string.Empty) : string.Empty;
			element = !string.IsNullOrEmpty(eleByMonsterFang) ? eleByMonsterFang : (targetFang != null) ? targetFang.Property : defaultElement;
		}

		public virtual void Execute(POINT _from, List<POINT> targets, DIRECTION dir)
		{
			// The caster must be resolved first, because BeforeExecute, revenge checks, the brave
			// checks and the damage formulas all read fromCharacter.
			SetFrom(_from);

			BeforeExecute();

			if (IsArrow)
			{
				var player = PlayerManager.Instance.playerClass;
				// With no arrow the method returns before any visuals, targets, loop passes, Next
				// special or drops. Otherwise one arrow is removed and an arrow display refresh is
				// queued.
				if (!player.IsHaveArrow) return;
				player.SubArrow1();
				COMMAND.Helper.Do(() =>
				{
					MonoSingleton<GameManager>.instance.updateArrowInfo();
					return 0.1f;
				});
			}

			// Queued command that draws the visuals, schedules AfterExecute, and returns Delay to
			// COMMAND.Helper.Do, or 0 during a silent PvP demo.
			COMMAND.Helper.Do(() =>
			{
				// A floor flash via ShowPath is added only when a configuration flag is on, in the
				// 03_Game scene, for a non-None special whose scope is not INVERSE and whose
				// target fang does not include a given version. It is skipped when any entry in
				// Effect already names an EffectFloorFlash effect.
				if (Configure.GetBool("DF-1973-2", false) && DfangUtil.GetSceneName() == "03_Game" && !(this is None) && this.Scope.Scope != SpecialScope.ScopeType.INVERSE && targetFang != null && !targetFang.IsIncludeVersion("3.04"))
				{
					var log_flag = true;
					foreach (var item in Effect.ToJArray())
					{
						if (item.GetOrDefault("effect", string.Empty).Contains("EffectFloorFlash"))
						{
							log_flag = false;
							break;
						}
					}

					if (log_flag)
					{
						ShowPath();
					}
				}

				if (Effect != null)
				{
					Delay = SpecialUtil.ShowJsonEffect(Scope, Effect);
				}
				else
				{
					ShowEffect();
				}

				// AfterExecute waits Delay seconds on the effect creator, so it runs after the
				// effect plays rather than when this command finishes queuing.
				MonoSingleton<GameEffectCreator>.instance.Delay(Delay, () =>
				{
					AfterExecute();
				});

				if ((DfangUtil.GetSceneName() == "05_Pvp") && (MonoSingleton<GameManager>.Instance != null))
				{
					if (((PVPManager)MonoSingleton<GameManager>.Instance).is_silent_demo) return 0f;
				}

				return Delay;
			});

			// Each target tile gets its own HitRate roll. A miss skips the tile entirely,
			// including the wake-up and revenge steps.
			foreach (var target in targets)
			{
				// 当たるかの判定
				if (!RogueDataManager.Random.Probability(HitRate)) continue;

				// A nonzero enemy number selects that enemy from the scene's manager. Otherwise
				// the player counts only if standing exactly on the tile, so an empty tile yields
				// no character and is passed over.
				var eno = map.mapArray[target.x, target.y].enemyNo;
				CharacterData character = null;
				if (eno != 0)
				{
					if (DfangUtil.GetSceneName() == "03_Game")
						character = EnemyManager.Instance.enemyClasses[eno];
					else
					{
						character = PVPEngine.enemyManager.enemyClasses[eno];
						// Behind a configuration flag in PvP, a hit on a split child is redirected
						// to its split owner. If no owner is returned, the child stays the target.
						if (Configure.GetBool("DF-3334", false))
						{
							var enemy = (EnemyClass)character;

							if (Configure.GetBool("DF-3334.log", false)) Debug.Log($"DF-3334 target change test {enemy.enemyNo} {enemy.Name} {enemy.DriverParamToString()}");
							if (enemy.IsSplitChild())
							{
								enemy = enemy.GetSplitOwner();
								if (enemy != null)
								{
									if (Configure.GetBool("DF-3334.log", false)) Debug.Log($"DF-3334 target changed ! {enemy.enemyNo} {enemy.Name} {enemy.DriverParamToString()}");
									character = enemy;
								}
							}
						}
					}
				}
				else
				{
					if (DfangUtil.GetSceneName() == "03_Game")
					{
						if (PlayerManager.Instance.playerClass.position == target)
						{
							character = PlayerManager.Instance.playerClass;
							// The player records the attacker only when the caster is an enemy.
							if (fromCharacter.Type == CharacterType.Enemy)
							{
								character.FromAttacked(fromCharacter);
							}
						}
					}
					else
					{
						if (Configure.GetBool("DF-3334.log", false)) Debug.Log($"DF-3334 not support target change");
						if (PVPEngine.playerManager.playerClass.position == target)
						{
							character = PVPEngine.playerManager.playerClass;
							if (fromCharacter.Type == CharacterType.Enemy)
							{
								character.FromAttacked(fromCharacter);
							}
						}
					}
				}

				if (character != null)
				{
					// Filters run in this order: element interrupt, the scope's protect type,
					// MISSILE protection against thrown effects, the optional wake-up, and the
					// ExcludeScope_WithoutAttack driver parameter. Only characters passing all of
					// them reach EffectToCharacter and the revenge check.
					if (!CanEffectToCharacter(character)) continue;

					// 保護耐性が設定されている場合、効果対象から除外する
					if (!string.IsNullOrEmpty(Scope.ProtectType) && character.IsProtected(Scope.ProtectType, true)) continue;

					// 投擲には反射できない
					if (Effect != null && Effect.Type == JTokenType.Object && Effect.GetOrDefault<string>("type", string.Empty) == "throw")
					{
						if (character.IsProtected("MISSILE", true)) continue;
					}

					// 睡眠パラメータ無視だったら起こす
					if (!param.GetOrDefault("no_wakeup", false))
					{
						character.BeforeWasAttacked();
					}

					// Characters with this driver parameter are affected only by Attack, Blowback
					// and Mix specials. The wake-up above has already happened even when they are
					// skipped here.
					if (character.IsDriverParam("ExcludeScope_WithoutAttack") && !(this is Attack) && !(this is Blowback) && !(this is Mix)) continue;

					EffectToCharacter(character);
					CheckOnRevenge(character, this);
				}
			}

			// Scope.loop starts at the JSON loop value minus 1, so loop 3 gives two extra passes.
			// Each pass finds fresh targets from the same origin and direction, then recurses,
			// decrementing on the way.
			if (Scope.loop > 0)
			{
				//種類が足りない場合、loopが続いていても効果を実行しない
				int need_brave = Scope.param.GetOrDefault("need_brave", 0);
				// A need_brave requirement here needs a chain of at least the value, like the
				// Next check below and ExecuteBraveStatus.
				if (need_brave == 0 || need_brave > 0 && fromCharacter != null && fromCharacter.Type == CharacterType.Player && ((PlayerClass)fromCharacter).braveChainCount >= need_brave)
				{
					Scope.loop--;
					List<POINT> t = Scope.FindTargets(_from, dir);
					Execute(_from, t, dir);
				}
			}

			// Without a loop key in this scope's param, Next runs on every Execute. With one, the
			// innermost loop pass runs Next first and marks it executed, so the outer passes skip
			// it, and Next runs once per chain.
			if (Scope.Next != null)
			{
				if (!Scope.Next.executed || Scope.param["loop"] == null)
				{
					//種類が足りない効果への設定は実行しない
					if (Scope.Next.Scope.param["need_brave"] != null && fromCharacter != null && fromCharacter.Type == CharacterType.Player)
					{
						// Too short a brave chain returns from Execute at this point, which also
						// skips the arrow drop below.
						int need_brave = (int)Scope.Next.Scope.param["need_brave"];
						if (((PlayerClass)fromCharacter).braveChainCount < need_brave)
						{
							return;
						}
					}
					// The enemy number used for the solo-duel origin lookups is handed to this
					// scope, the chained special and its scope. Outside the 03_Game scene this
					// covers both the special and the scopes.
					if (DfangUtil.GetSceneName() != "03_Game") 
					{
						Scope.UsedEnemyNo = UsedEnemyNo;
						Scope.Next.UsedEnemyNo = UsedEnemyNo;
					}
					
					Scope.Next.Scope.UsedEnemyNo = UsedEnemyNo;

					List<POINT> t = Scope.Next.Scope.FindTargets(_from, dir);
					// The chained special shares this caster, so its SetFrom keeps it instead of
					// reading the map.
					Scope.Next.fromCharacter = fromCharacter;
					Scope.Next.Execute(_from, t, dir);
					Scope.Next.executed = true;
				}
			}

			// Each straight line that ends without hitting a target drops item B01 at the position
			// DropPosition reports for that line. A zero drop position means nothing is dropped.
			if (IsArrow)
			{
				// 射程延長していて、何もしてない所を拾う。
				for (int scopeNo = 0; scopeNo < Scope.StraightPaths.Count; scopeNo++)
				{
					if (!Scope.IsHitStraightPathTargets[scopeNo])
					{
						POINT outPos;
						MapManager.Instance.DropPosition(Scope.StraightPaths[scopeNo].From, Scope.StraightPaths[scopeNo].To, out outPos);
						if (!outPos.IsZero)
						{
							RogueEngine.Instance.DropItem("B01", new POINT(outPos), true);
						}
					}
				}
			}
		}

		public virtual bool CanEffectToCharacter(CharacterData target)
		{
			// The target may cancel the effect based on this special's element type, and that
			// result is returned unchanged.
			if (target.SkillInterrupt(this.elementType))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 単独効果のエフェクトを表示する場合
		/// </summary>
		public virtual void ShowEffect()
		{
		}

		/// <summary>
		/// Base hooks do nothing. BeforeExecute runs after the caster is resolved and before the
		/// arrow check, AfterExecute runs after Delay, and EffectToCharacter runs once per target
		/// that passes the filters in Execute.
		/// </summary>
		public virtual void BeforeExecute()
		{
		}

		public virtual void AfterExecute()
		{
		}

		public virtual void EffectToCharacter(CharacterData target)
		{
		}

		public virtual void EffectToMap(POINT target)
		{
		}

		/// <summary>
		/// Default amplification is zero with no flash, for subclasses that add none.
		/// </summary>
		public virtual AmplifyDamageInfo AmplifyDamage(CharacterData target)
		{
			return new AmplifyDamageInfo {
				Amplifier = 0f,
				ShowFlash = false
			};
		}

		/// <summary>
		/// Default response to an event is null, for subclasses without event handling.
		/// </summary>
		public virtual JToken OnEvent(JToken arg)
		{
			return null;
		}

		public int CalcBasicDamageNum(CharacterData target)
		{
			// Returns only the flat number and drops the rate, flags and element that
			// CalcBasicDamage also reports.
			return CalcBasicDamage(target).Num;
		}

		public DamageInfo CalcBasicDamage(CharacterData target)
		{
			var amplifiedByAttribute = false;
			int flightPow = 0;
			int flightAmount = 0;
			// Flight response grows with the caster's lost HP. At 30 of 100 HP the loss is 70
			// percent, so a flight_response_pow of 50 adds 35 to pow, and flight_response_amount
			// scales the same way. Integer division truncates each step.
			if (fromCharacter != null)
			{
				int hitPoint = 100 - fromCharacter.hitPoint * 100 / fromCharacter.maxHitPoint;
				flightPow = hitPoint * param.GetOrDefault("flight_response_pow", 0) / 100;
				flightAmount = hitPoint * param.GetOrDefault("flight_response_amount", 0) / 100;
			}

			int result;

			// Base damage depends on who hits whom. With no caster, and player against player, it
			// is amount plus flight amount. Otherwise a calculated attack is scaled by pow. For
			// example, amount 10, a calculated 200 and pow 100 with flightPow 35 give 10 + 200 *
			// 135 / 100 = 280.
			if (fromCharacter == null)
			{
				result = amount + flightAmount;
			}
			else if (fromCharacter.Type == CharacterType.Player)
			{
				if (target.Type == CharacterType.Player)
				{
					result = amount + flightAmount;
				}
				else
				{
					// やったダメージの値からレベルダウン加算をしないように変更
					// 攻撃力はスキルの効果から計算するのではなくキャラクターの現在の状態から計算する
					result = amount + flightAmount + CalculationBattle.CalcTotalDamageToEnemy
						(target as EnemyClass) * (pow + flightPow) / 100;
				}
			}
			else if (target.Type == CharacterType.Player)
			{
				DamageInfo di = CalculationBattle.CalcDamageEnemyToPlayer(fromCharacter as EnemyClass);
				result = amount + flightAmount + di.Num * (pow + flightPow) / 100;
				amplifiedByAttribute = di.IsAmplifiedByAttribute;
			}
			else
			{
				DamageInfo di = CalculationBattle.CalcDamage(fromCharacter, target);
				result = amount + flightAmount + di.Num * (pow + flightPow) / 100;
				amplifiedByAttribute = di.IsAmplifiedByAttribute;
			}

			// Adds a share of the caster's attack. Attack 80 with direct 50 adds 40, and outside
			// the 03_Game scene a configured correction for solo duel or PvP multiplies it, for
			// example by 1.5 to give 60.
			if (direct > 0)
			{
				var hitPoint = fromCharacter.attack * direct / 100;
				if (DfangUtil.GetSceneName() != "03_Game")
				{
					if (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay)
					{
						hitPoint = (int)(hitPoint * Configure.GetFloat("SoloDuel.Correction.calcHitPoint", 1.0f));
					}
					else
					{
						hitPoint = (int)(hitPoint * Configure.GetFloat("PVP.Correction.calcHitPoint", 1.0f));
					}
				}
				result += hitPoint;
			}
			// Same as the direct share, but based on the caster's maximum HP, with the same
			// scene-dependent correction.
			if (maxHpRate > 0)
			{
				var hitPoint = fromCharacter.maxHitPoint * maxHpRate / 100; 
				if (DfangUtil.GetSceneName() != "03_Game")
				{
					if (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay)
					{
						hitPoint = (int)(hitPoint * Configure.GetFloat("SoloDuel.Correction.calcHitPoint", 1.0f));
					}
					else
					{
						hitPoint = (int)(hitPoint * Configure.GetFloat("PVP.Correction.calcHitPoint", 1.0f));
					}
				}

				result += hitPoint;
			}
			if (targetMaxHpRate > 0)
			{
				result += target.maxHitPoint * targetMaxHpRate / 100;
			}

			// A nonzero rand rescales the running total by a percentage from RangeInt(100, rand),
			// with integer truncation.
			if (rand != 0)
				result = result * RogueDataManager.Random.RangeInt(100, rand) / 100;

			// The rate starts at 1.0 and most bonuses add their excess over 1. An amplify entry of
			// 1.5 for an attribute the target has adds 0.5, so two matching entries of 1.5 give
			// 2.0.
			float dmgRate = 1.0f;
			float limitbreakBonus = 0.0f; //DFANG-623

			if (param["amplify"] != null)
			{
				// The limitbreak_bonus key holds a bonus value rather than an attribute, but it is
				// taken only when the target does not have an attribute of that name.
				foreach (KeyValuePair<string, JToken> pair in (JObject)param["amplify"])
				{
					if (target.HasAttribute(pair.Key))
					{
						dmgRate += (float)pair.Value - 1.0f;
						amplifiedByAttribute = true;
					}
					else if (pair.Key == "limitbreak_bonus") //DFANG-623
					{
						limitbreakBonus = (float)pair.Value;
					}
				}
			}

			// Area ids are compared as text, so amplify_area keys must spell the dungeon area id
			// exactly.
			var ar = "" + MapManager.Instance.DungeonData.area.Id;
			if (param["amplify_area"] != null)
			{
				foreach (KeyValuePair<string, JToken> pair in (JObject)param["amplify_area"])
				{
					if (pair.Key == ar)
					{
						dmgRate += (float)pair.Value - 1.0f;
						amplifiedByAttribute = true;
					}

					if (pair.Key == "limitbreak_bonus") //DFANG-623
					{
						limitbreakBonus = (float)pair.Value;
					}
				}
			}

			// -1 marks that no Fang amplifier was found, and only values of zero or more are
			// added. Heal specials never get one.
			float amplifier = -1.0f;
			if (!(this is Heal))
			{
				// Fang属性によるダメージ補正
				if (DfangUtil.GetSceneName() == "03_Game")
				{
					if (targetFang != null && !string.IsNullOrEmpty(targetFang.Amplify))
					{
						amplifier = AmplifyUtil.GetAmplify(targetFang, this.skillType);
					}
				}
				else
				{
					// Outside the 03_Game scene only DSKILL casts by an enemy from party 1 with a
					// Fang amplify, hitting a different party, get the amplifier. The caster and
					// target are treated as EnemyClass here.
					if (this.skillType == AttackType.DSKILL)
					{
						var enemy = fromCharacter as EnemyClass;
						var pvpData = enemy.pvpData;
						if (pvpData.partyNo == 1)
						{
							if (!string.IsNullOrEmpty(pvpData.fang.Amplify))
							{
								if (pvpData.partyNo != (target as EnemyClass).pvpData.partyNo)
								{
									amplifier = AmplifyUtil.GetAmplify(pvpData.fang, this.skillType);
								}
							}
						}
					}
				}

				if (amplifier >= 0.0f)
				{
					dmgRate += amplifier;
					amplifiedByAttribute = true;
				}
			}

			// A player target's Fang guard result is added as its excess over 1. A rate below 1
			// clears the amplified flag, and a rate of exactly 0 also queues a command.
			if ((DfangUtil.GetSceneName() == "03_Game") && (target.Type == CharacterType.Player))
			{
				dmgRate += (PlayerManager.Instance.FangGuardCheck(fromCharacter, this) - 1.0f);
				if (dmgRate < 1.0f)
				{
					amplifiedByAttribute = false;
					if (dmgRate == 0f)
					{
						COMMAND.Helper.Add("P194");                         // 全攻撃無効化
					}
				}
			}

			// The limit-break bonus counts only when something amplified the hit and the caster is
			// an EnemyClass whose pvpData has a fang. For example, a bonus of 0.1 with a
			// LimitBreakCount of 3 adds 0.3.
			if (limitbreakBonus != 0.0f)
			{
				if (amplifiedByAttribute)
				{
					var enemyClass = fromCharacter as EnemyClass;
					if (enemyClass != null && enemyClass.pvpData.fang != null)
					{
						dmgRate += (limitbreakBonus * enemyClass.pvpData.fang.LimitBreakCount);
					}
				}
			}

			// Element affinity multiplies the whole rate instead of adding to it. A multiplier
			// above 1 sets isDamageBoost.
			ELEMENT.TYPE attackElement = ELEMENT.TYPE.NONE;
			bool isDamageBoost = false;
			if (param["element"] != null)
			{
				attackElement = ELEMENT.Element.GetType(((string)param["element"]).ToUpperInvariant());
				float amp = CalculationBattle.ElementAmplifier(attackElement, target.GetElement(), (target.Type == CharacterType.Player));
				isDamageBoost = amp > 1f;
				dmgRate *= amp;
			}

			// Against enemies, a SUPPRESS_ driver parameter on the target lowers and an INCREASE_
			// parameter on the caster raises a percentage ratio. SUPPRESS 30 and INCREASE 10 give
			// 80, scaling the rate by 0.8, and a negative result is clamped to 0. Values that fail
			// to parse are ignored.
			if (param["attack_type"] != null && target.Type == CharacterType.Enemy)
			{
				string suppress = "SUPPRESS_" + ((string)param["attack_type"]).ToUpperInvariant();
				string increase = "INCREASE_" + ((string)param["attack_type"]).ToUpperInvariant();

				float ratio = 100;

				if (target.IsDriverParam(suppress))
				{
					Dictionary<string, string> driverParam = ((EnemyClass)target).GetDriverParam(suppress);
					int suppressNum;
					if (int.TryParse(driverParam[suppress], out suppressNum))
					{
						ratio -= suppressNum;
					}
				}

				if (fromCharacter != null && fromCharacter.IsDriverParam(increase))
				{
					Dictionary<string, string> driverParam = ((EnemyClass)fromCharacter).GetDriverParam(increase);

					int increaseNum;
					if (int.TryParse(driverParam[increase], out increaseNum))
					{
						ratio += increaseNum;
					}
				}

				if (ratio != 100f)
				{
					dmgRate = (dmgRate * ratio / 100);
					if (dmgRate < 0f) dmgRate = 0f;
				}
			}
			// Damage and rate are returned separately, and applying the rate is left to the
			// caller.
			return new DamageInfo(result, dmgRate, attackElement, true, isDamageBoost, amplifiedByAttribute);
		}

		/// <summary>
		/// Fang属性と属性相性による倍率を掛けない
		/// </summary>
		public DamageInfo CalcBasicDamage2(CharacterData target)
		{
			// Follows CalcBasicDamage step for step up to the rate bonuses, with the same flight,
			// caster-type, direct, HP-rate and rand rules.
			var amplifiedByAttribute = false;
			int flightPow = 0;
			int flightAmount = 0;
			if (fromCharacter != null)
			{
				int hitPoint = 100 - fromCharacter.hitPoint * 100 / fromCharacter.maxHitPoint;
				flightPow = hitPoint * param.GetOrDefault("flight_response_pow", 0) / 100;
				flightAmount = hitPoint * param.GetOrDefault("flight_response_amount", 0) / 100;
			}

			int result;

			if (fromCharacter == null)
			{
				result = amount + flightAmount;
			}
			else if (fromCharacter.Type == CharacterType.Player)
			{
				if (target.Type == CharacterType.Player)
				{
					result = amount + flightAmount;
				}
				else
				{
					// やったダメージの値からレベルダウン加算をしないように変更
					// 攻撃力はスキルの効果から計算するのではなくキャラクターの現在の状態から計算する
					result = amount + flightAmount + CalculationBattle.CalcTotalDamageToEnemy
						(target as EnemyClass) * (pow + flightPow) / 100;
				}
			}
			else if (target.Type == CharacterType.Player)
			{
				DamageInfo di = CalculationBattle.CalcDamageEnemyToPlayer(fromCharacter as EnemyClass);
				result = amount + flightAmount + di.Num * (pow + flightPow) / 100;
				amplifiedByAttribute = di.IsAmplifiedByAttribute;
			}
			else
			{
				DamageInfo di = CalculationBattle.CalcDamage(fromCharacter, target);
				result = amount + flightAmount + di.Num * (pow + flightPow) / 100;
				amplifiedByAttribute = di.IsAmplifiedByAttribute;
			}

			if (direct > 0)
			{
				var hitPoint = fromCharacter.attack * direct / 100;
				if (DfangUtil.GetSceneName() != "03_Game")
				{
					if (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay)
					{
						hitPoint = (int)(hitPoint * Configure.GetFloat("SoloDuel.Correction.calcHitPoint", 1.0f));
					}
					else
					{
						hitPoint = (int)(hitPoint * Configure.GetFloat("PVP.Correction.calcHitPoint", 1.0f));
					}
				}
				result += hitPoint;
			}
			if (maxHpRate > 0)
			{
				var hitPoint = fromCharacter.maxHitPoint * maxHpRate / 100;
				if (DfangUtil.GetSceneName() != "03_Game")
				{
					if (Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay)
					{
						hitPoint = (int)(hitPoint * Configure.GetFloat("SoloDuel.Correction.calcHitPoint", 1.0f));
					}
					else
					{
						hitPoint = (int)(hitPoint * Configure.GetFloat("PVP.Correction.calcHitPoint", 1.0f));
					}
				}

				result += hitPoint;
			}
			if (targetMaxHpRate > 0)
			{
				result += target.maxHitPoint * targetMaxHpRate / 100;
			}

			if (rand != 0)
				result = (result * RogueDataManager.Random.RangeInt(100, rand) / 100);

			// Amplify and area bonuses, the Fang guard and the limit-break bonus add to the rate
			// here exactly as in CalcBasicDamage, and the Fang amplifier block is absent.
			float dmgRate = 1.0f;
			float limitbreakBonus = 0.0f; //DFANG-623

			if (param["amplify"] != null)
			{
				foreach (KeyValuePair<string, JToken> pair in (JObject)param["amplify"])
				{
					if (target.HasAttribute(pair.Key))
					{
						dmgRate += (float)pair.Value - 1.0f;
						amplifiedByAttribute = true;
					}
					else if (pair.Key == "limitbreak_bonus") //DFANG-623
					{
						limitbreakBonus = (float)pair.Value;
					}
				}
			}
			var ar = "" + MapManager.Instance.DungeonData.area.Id;
			if (param["amplify_area"] != null)
			{
				foreach (KeyValuePair<string, JToken> pair in (JObject)param["amplify_area"])
				{
					if (pair.Key == ar)
					{
						dmgRate += (float)pair.Value - 1.0f;
						amplifiedByAttribute = true;
					}
					if (pair.Key == "limitbreak_bonus") //DFANG-623
					{
						limitbreakBonus = (float)pair.Value;
					}
				}
			}

			if ((DfangUtil.GetSceneName() == "03_Game") && (target.Type == CharacterType.Player))
			{
				dmgRate += (PlayerManager.Instance.FangGuardCheck(fromCharacter, this) - 1.0f);
				if (dmgRate < 1.0f)
				{
					amplifiedByAttribute = false;
					if (dmgRate == 0f)
					{
						COMMAND.Helper.Add("P194");                         // 全攻撃無効化
					}
				}
			}

			if (limitbreakBonus != 0.0f)//DFANG-623
			{
				if (amplifiedByAttribute)
				{
					var enemyClass = fromCharacter as EnemyClass;
					if (enemyClass != null && enemyClass.pvpData.fang != null)
					{
						dmgRate += (limitbreakBonus * enemyClass.pvpData.fang.LimitBreakCount);
					}
				}
			}

			ELEMENT.TYPE attackElement = ELEMENT.TYPE.NONE;
			bool isDamageBoost = false;
			// The element multiplier is computed only to set isDamageBoost and is not applied to
			// the rate.
			if (param["element"] != null)
			{
				attackElement = ELEMENT.Element.GetType(((string)param["element"]).ToUpperInvariant());
				float amp = CalculationBattle.ElementAmplifier(attackElement, target.GetElement(), (target.Type == CharacterType.Player));
				isDamageBoost = amp > 1f;
			}

			// The same SUPPRESS_ and INCREASE_ ratio as in CalcBasicDamage still scales the rate.
			if (param["attack_type"] != null && target.Type == CharacterType.Enemy)
			{
				string suppress = "SUPPRESS_" + ((string)param["attack_type"]).ToUpperInvariant();
				string increase = "INCREASE_" + ((string)param["attack_type"]).ToUpperInvariant();

				float ratio = 100;

				if (target.IsDriverParam(suppress))
				{
					Dictionary<string, string> driverParam = ((EnemyClass)target).GetDriverParam(suppress);
					int suppressNum;
					if (int.TryParse(driverParam[suppress], out suppressNum))
					{
						ratio -= suppressNum;
					}
				}

				if (fromCharacter != null && fromCharacter.IsDriverParam(increase))
				{
					Dictionary<string, string> driverParam = ((EnemyClass)fromCharacter).GetDriverParam(increase);

					int increaseNum;
					if (int.TryParse(driverParam[increase], out increaseNum))
					{
						ratio += increaseNum;
					}
				}

				if (ratio != 100f)
				{
					dmgRate = (dmgRate * ratio / 100);
					if (dmgRate < 0f) dmgRate = 0f;
				}
			}
			return new DamageInfo(result, dmgRate, attackElement, true, isDamageBoost, amplifiedByAttribute);
		}

		public virtual bool CheckOnRevenge(CharacterData target, Special special)
		{
			// Only a player hit in the 03_Game scene by a known caster is checked. Each later
			// check overwrites the earlier result, so the last protect type tried decides.
			var can = false;
			if (DfangUtil.GetSceneName() == "03_Game" && target.Type == CharacterType.Player && fromCharacter != null)
			{
				string protectType = special.Scope.ProtectType;
				can = PlayerManager.Instance.CheckOnRevenge(fromCharacter, protectType);
				// A type key is tried as its upper-case form plus MAGIC, then, if it contains
				// FLOOR_DAMAGE, with the FLOOR_DAMAGE_ prefix removed. For example,
				// floor_damage_fire is tried as FLOOR_DAMAGE_FIREMAGIC and then as FIREMAGIC, each
				// only when it differs from the scope's protect type.
				if (special.param["type"] != null)
				{
					string str = protectType;
					protectType = (string)special.param["type"];
					protectType = protectType.ToUpper() + "MAGIC";
					if (protectType != str)
					{
						can = PlayerManager.Instance.CheckOnRevenge(fromCharacter, protectType);
					}
					if (protectType.Contains("FLOOR_DAMAGE"))
					{
						protectType = protectType.Replace("FLOOR_DAMAGE_", string.Empty);
						if (protectType != str)
						{
							can = PlayerManager.Instance.CheckOnRevenge(fromCharacter, protectType);
						}
					}
				}
			}
			return can;
		}

		protected void ExecuteBraveStatus(Special normal, Special force, CharacterData target)
		{
			// The force variant is chosen only when need_brave is positive and the player's brave
			// chain count reaches it. Fields and properties are then copied from this special into
			// the chosen one before it is applied to the target.
			int need_brave = param.GetOrDefault("need_brave", 0);
			int braveChainCount = PlayerManager.Instance.playerClass.braveChainCount;

			Special s;
			if (need_brave > 0 && braveChainCount >= need_brave)
			{
				s = force;
			}
			else
			{
				s = normal;
			}
			s = SpecialUtil.copyFieldsToInheritedClass(s, this);
			s = SpecialUtil.CopyProperties(s, this);
			if (s.CanEffectToCharacter(target))
			{
				s.EffectToCharacter(target);
			}
		}

		public bool IsMagicCircle
		{
			get
			{
				// Walks this special and every special chained through Scope.Next. It returns true
				// on the first attack_type of JET, and for a Mix it looks at each entry in its
				// specials list.
				Special tmp = this;
				do
				{
					if (tmp is Mix)
					{
						List<JToken> specials = tmp.param["specials"].ToList();
						List<JToken> filted = specials.FindAll(element =>
						{
							return element["attack_type"] != null;
						});
						if (filted != null)
						{
							foreach (var item in filted)
							{
								if (item.GetOrDefault("attack_type", string.Empty) == "JET")
								{
									return true;
								}
							}
						}
					}
					else if (tmp.param.GetOrDefault("attack_type", string.Empty) == "JET")
					{
						return true;
					}
					tmp = tmp.Scope.Next;
				} while (tmp != null);

				return false;
			}
		}

		public string SpecialID
		{
			get
			{
				// The base Special itself yields an empty id. A subclass returns the first key of
				// its SpecialIDAttribute, or an empty string when it has none.
				if (!this.GetType().IsSubclassOf(typeof(Special))) return string.Empty;
				SpecialIDAttribute at = (SpecialIDAttribute)System.Attribute.GetCustomAttribute(this.GetType(), typeof(SpecialIDAttribute));
				return at != null ? at.Keys[0] : string.Empty;
			}
		}

		/// <summary>
		/// Classifies a special chain for PvP by walking it through Scope.Next with Validate.
		/// </summary>
		public class PvpAttribute
		{
			private Special Special;

			public PvpAttribute(Special special)
			{
				this.Special = special;
			}

			public bool IsArcher
			{
				get
				{
					// Matches when some special in the chain has an ARROW attack type and its
					// scope parameters lack a true pierce.
					return Validate("ARROW", (p) =>
					{
						return !p.GetOrDefault("pierce", false);
					});
				}
			}

			public bool IsArcherWithPierce
			{
				get
				{
					return Validate("ARROW", p => p.GetOrDefault("pierce", false));
				}
			}

			public bool IsMagic
			{
				get
				{
					// A special counts as magic when it is neither kind of archer and not a magic
					// circle.
					return !IsArcher && !IsArcherWithPierce && !Special.IsMagicCircle;
				}
			}

			/// <summary>
			/// The predicate is tested on each special's scope parameters before its attack_type,
			/// or a Mix's entries, is compared with the value. The first match ends the walk.
			/// </summary>
			private bool Validate(string value, Predicate<JToken> match)
			{
				Special tmp = Special;
				do
				{
					if (match(tmp.Scope.param))
					{
						if (tmp is Mix)
						{
							List<JToken> specials = tmp.param["specials"].ToList();
							List<JToken> filted = specials.FindAll(p =>
							{
								return p["attack_type"] != null;
							});
							if (filted != null && filted.Exists(p => p.GetOrDefault("attack_type", string.Empty) == value))
							{
								return true;
							}
						}
						else if (tmp.param.GetOrDefault("attack_type", string.Empty) == value)
						{
							return true;
						}
					}
					tmp = tmp.Scope.Next;
				} while (tmp != null);

				return false;
			}
		}
	}
}
