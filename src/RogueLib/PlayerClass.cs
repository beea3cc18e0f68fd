/*
 * Keeps the player's movement and combat bookkeeping on top of the shared character data, and
 * turns player actions into queued COMMAND entries instead of changing the view directly. Movement
 * sets the position and room number, moves the player onto the nearest movable floor when the
 * target is not walkable, and passes room or aisle entry to PlayerManager. Damage, kills and fang
 * protection checks also go through the PlayerManager singleton. The attacker fields keep the
 * first adjacent and the first ranged enemy that hit the player until ResetTarget zeroes them.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Linq;
using static RogueLib.PathFinder;
using RoguePVP;

namespace RogueLib{
	/// <summary>
	/// プレイヤー情報.
	/// </summary>
	public class PlayerClass : PLAYER.DATA
	{
		public DIRECTION saveNewDirection;				// 進行方向

		public POINT saveAttackPosition = new POINT();	// 攻撃前の位置
		public POINT saveNewPosition = new POINT();		// 進行方向の座標
		public int lastTargetEnemyNo;					// 最後に攻撃した敵の座標
		/// <summary>
		/// Zero means no attacker is recorded, because FromAttacked writes this only while it is
		/// still zero.
		/// </summary>
		public int playerDamagedEnemyNo;				// プレイヤーが最後に攻撃を受けた敵の座標
		public int playerDamagedRangeEnemyNo;			// プレイヤーが最後に遠距離攻撃を受けた敵の座標
		/// <summary>
		/// The value CalcRayLine gave for the ranged attacker, which is always greater than 1 when
		/// set.
		/// </summary>
		public int playerDamagedRange;					// 同距離
		public bool isMoved;							// 行動したかどうか
		public bool isLockDirectionFlag;				// 進行方向を固定するか
		public bool isCounterSoulAttackFlag;			// 反射攻撃発動するか

		///	コンストラクタ
		public PlayerClass()
		{
			// Reset runs first so the base character data is initialised before the player-only
			// flags are cleared.
			Reset();

			isMoved = false;
			isLockDirectionFlag = false;
			isCounterSoulAttackFlag = false;
		}

		/// <summary>
		/// ダンジョンクリア時の処理
		/// </summary>
		public void GoalForDungeonClear()
		{
			// A dungeon clear clears status ailments through the base reset, while a stage clear
			// below removes only poison, weakness, power-up and keep-brave and restarts the brave
			// chain.
			ResetStatusAilment(false);
		}

		/// <summary>
		/// ステージクリア時の処理
		/// </summary>
		public void GoalForStageClear()
		{
			ClearPoison();
			ClearWeakened();
			ClearPowerUp();
			ClearKeepBrave();

			braveChainCount = 0;
			braveChainInTurn = false;
		}

		/// <summary>
		/// Zeroing these lets the next FromAttacked record a fresh first attacker, and it also
		/// releases the direction lock.
		/// </summary>
		public void ResetTarget(){
			lastTargetEnemyNo = 0;
			playerDamagedEnemyNo = 0;
			playerDamagedRangeEnemyNo = 0;
			playerDamagedRange = 0;
			isLockDirectionFlag = false;
		}

		/// <summary>
		/// Shortcut to the PlayerManager singleton.
		/// </summary>
		public PlayerManager m{ get { return PlayerManager.Instance; } }

		public override WALKFLY WalkFlyType {
			get {
				return WALKFLY.WALK;
			}
		}

		/// <summary>
		/// The facing is not written here: a system command S04 built from the current position and
		/// the requested direction is queued, and the change comes from that command.
		/// </summary>
		public override void SetDirection(DIRECTION direction)
		{
			var c1 = new COMMAND.DATA(COMMAND.ACTION.SYSTEM,"S04");
			c1.FromDirection(position, direction);
			COMMAND.Helper.Add(c1);
		}

		public override void SetDirectionForLua(int direction)
		{
			SetDirection((DIRECTION)direction);
		}

		public override IEnumerable<ELEMENT.TYPE> GetStatusElements(IEnumerable<ELEMENT.TYPE> without = null)
		{
			var elements = GetStatusElementsCoomon().ToList();
			if (IsSleep)
			{
				elements.Add(ELEMENT.TYPE.DEEPSLEEP);
			}

			elements.RemoveValues(without);

			return elements;
		}
		public override CharacterType Type
		{
			get { return CharacterType.Player; }
		}
		public override string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Queues a P148 command whose start and end are both the current position, so the player
		/// is redrawn in place with its current facing.
		/// </summary>
		public override void Update(){
			var c1 = new COMMAND.DATA("P148");
			c1.FromToDirection(position, position, direction);
			COMMAND.Helper.Add(c1);
		}

		/// <summary>
		/// プレイヤーを動かす
		/// </summary>
		public override void MoveTo(POINT pos, bool damaged = false)
		{
			MapManager m = MapManager.Instance;
			PlayerManager p = PlayerManager.Instance;

			// Walkability is tested on the target before the position changes, and the result
			// decides whether the position must be corrected below.
			bool isInWall = m.FloorIsWalkableNow(pos);

			POINT start = new POINT(position);
			position.Set(pos);

			// The room number is read again after any correction below, because the final tile can
			// belong to a different room.
			inRoomNo = m.mapArray[position.x, position.y].roomNo;
			m.UpdatePlayer();

			var c1 = new COMMAND.DATA("P148");
			c1.FromToDirection(start, position, direction);
			if (damaged)
			{
				c1.itemNo = 1;
			}
			// The first P148 shows the step to the requested tile, and itemNo 1 marks it as a
			// damage-driven move.
			COMMAND.Helper.Add(c1);

			if (!isInWall)
			{
				//通路を壁扱いにしているので、現在地が一瞬壁扱いになってしまうことがあります。
				//リア充の爆発方向に向かって移動している時に発見。

				POINT p0 = new POINT(this.position);
				// Searches within 10 of the current tile for the nearest floor a walker can move
				// onto now; a second P148 then shows the jump from the requested tile to the
				// corrected one.
				this.position = m.PathFinder.FindNearest(this.position, 10, false, m.FloorIsMovableNow(WALKFLY.WALK));
				inRoomNo = m.mapArray[position.x, position.y].roomNo;

				var c2 = new COMMAND.DATA("P148");
				c2.FromToDirection(p0, position, direction);
				if (damaged)
				{
					c2.itemNo = 1;
				}
				COMMAND.Helper.Add(c2);
			}

			// A room tile that is not a door counts as entering a room, and the monster-house bit
			// travels with it; doors and corridor tiles count as aisles.
			if (m.mapArray[position.x, position.y].roomNo != 0 && m.mapArray[position.x, position.y].isDoorBit == 0)
			{
				bool isMonsterHouse = m.mapArray[position.x, position.y].isMonsterHouseBit == 1;

				p.CheckNewRoom(inRoomNo, isMonsterHouse);
				p.IsOnStartRoomFlag = true;
			}
			else
			{
				p.CheckNewAisle(position.x, position.y);
			}

			saveNewPosition.Set(position);
		}
			
		/// <summary>
		/// プレイヤーにダメージを与える
		/// </summary>
		/// <returns>死亡したかどうか.</returns>
		public override bool AddDamage(DamageInfo damage)
		{
			PlayerManager.Instance.addDamage(damage, true);

			// PlayerManager applies the damage, so the result is the death state read after that
			// call.
			if (IsDead)
			{
				return true;
			}

			return false;
		}

		public override void AddDamageNoAfterCheck(DamageInfo damage)
		{
			PlayerManager.Instance.addDamage(damage, true);
		}

		public override void OnAfterDamaged(CharacterData target)
		{
			// Only enemy targets get the follow-up; other character types are ignored here and in
			// OnKillEntity.
			if (target is EnemyClass)
			{
				(target as EnemyClass).AfterDamaged(false, true);
			}
		}

		public override void OnKillEntity(CharacterData target, bool damage_direct = false)
		{
			if (target is EnemyClass)
			{
				PlayerManager.Instance.KilledEnemy((target as EnemyClass).enemyNo, true, damage_direct);
			}
		}

		public override bool IsProtected(string element, bool showMessage = true)
		{
			var p = PlayerManager.Instance;

			// When the DF-1153 configuration flag is on, any element ending in MAGIC gets no
			// protection, before invincibility or fangs are checked.
			if (Configure.GetBool("DF-1153", false) && 
			    element.EndsWith("MAGIC")) {
				Debug.Log (string.Format ("Check PLAYER Protect:{0} BLOCK !!", element));
				return false;
			}
			// Invincibility blocks every element except TELEPORT, MISSILE and BLOWBACK, so those
			// three always fall through to the fang check.
			if (IsInvincible && element != "TELEPORT" && element != "MISSILE" && element != "BLOWBACK")
			{
				if (showMessage)
				{
					SpecialUtil.ShowEffect(position, null, "protected", -1, StringManager.Format("P170", Name));
				}
				else
				{
					COMMAND.Helper.Add("P194");
				}
				return true;
			}
			// Any non-zero result counts as protected, and only a result of 1 queues the extra P76
			// message.
			int r = p.FangProtectCheck(element, true, showMessage,false);
			if (r == 1 && showMessage)
			{
				COMMAND.Helper.Add("P76");
			}
			return r != 0;
		}

		public override RogueLib.ELEMENT.TYPE GetElement()
		{
			return elementType;
		}

		public override void UpdateStatusIcon()
		{
            // The status counters are packed into one JSON object flagged with player true and
            // sent as a single S16 system command.
            var data = new JObject();
            data["sleepRateCount"] = sleepRateCount;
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
            data["keepBraveRateCount"] = keepBraveRateCount;
            data["sealRateCount"] = sealRateCount;
            data["player"] = true;
            
            string json = JsonConvert.SerializeObject(data, Formatting.None);
            COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S16", json);
		}

		public override void SkipTurn(int n = 1)
		{
			// -1はすべて回復、n回数だけ半減
			if (n == -1)
			{
				turnCounter = 0;
			}
			else
			{
				// The counter is halved but never drops below n; for example, a counter of 7 with
				// n 1 gives max(1, 3) = 3, and a counter of 1 with n 1 stays 1.
				turnCounter = Mathf.Max(n, turnCounter / 2);
			}
		}

		public override void FromAttacked(CharacterData from)
		{
			var e = from as EnemyClass;
			if (e != null)
			{
				// A result of 1 is treated as an adjacent hit and a result above 1 as a ranged hit
				// at that distance; any other value records nothing.
				int direct = DirectionHelper.CalcRayLine(position, from.position);
				if (direct == 1)
				{
					if (playerDamagedEnemyNo == 0)
					{
						playerDamagedEnemyNo = e.enemyNo;
					}
				}
				else if (direct > 1)
				{
					if (playerDamagedRangeEnemyNo == 0)
					{
						playerDamagedRangeEnemyNo = e.enemyNo;
						playerDamagedRange = direct;
					}
				}
			}
		}

		public bool IsArmamentAbility(ArmKind armKind, Master.AbilityTemplate.Types.Special special, string paramName="")
		{
			float num;
			int count;
			_ArmamentAbility(armKind, special, paramName, out num, out count);
			// All matching ability values are added into one chance before a single roll, so
			// abilities of 10 and 15 on gear of that kind roll once at 25.
			return RogueDataManager.Random.Probability(num);
		}

		void _ArmamentAbility(ArmKind armKind, Master.AbilityTemplate.Types.Special special, string paramName, out float num, out int count)
		{
			num = 0;
			count = 0;
			// Entries with no armament are skipped; every ability with the requested special on
			// gear of the requested kind adds its Num, and count gets the number of matches.
			foreach (var armament in equippedArmament)
			{
				if (armament.armament == null)
				{
					continue;
				}

				if (armament.armament.ArmKind == armKind)
				{
					foreach (var ability in armament.armament.Abilities)
					{
						if (ability.Special == special)
						{
							num += ability.Num;
							count++;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The player never reports a skill as ready through this override.
		/// </summary>
		public override bool UpdateSkillReady(int value)
		{
			return false;
		}
	}
}
