/*
 * Tracks which enemy slot is the current PvP actor and looks it up again in PVPEngine.enemyManager
 * each time playerClass is read, so targetEnemyNo must be set before kill, critical or split logic
 * runs. KilledEnemy has two paths. Under the cover-party end-game condition, the defeated party-2
 * unit (or, for a split child, the BIGBOSS unit) becomes a ghost and the engine is told to skip to
 * its turn. Otherwise the kill is counted, the enemy is marked dead and a death message is queued
 * through Helper. The split helpers find units of the same party through PVPEngine.partys and
 * characters, either to locate the split owner or to copy status between split members.
 */
namespace RogueLib {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using RogueLib.COMMAND;
	using Master;
	using RoguePVP;

	//=================================================================
	/// <summary>
	/// プレイヤーを管理するクラス
	/// </summary>
	//=================================================================
	public sealed class PVPPlayerManager {

		/// <summary>
		/// Each constructor call overwrites this, so Instance returns the most recently built
		/// manager, or null before any exists.
		/// </summary>
		private static PVPPlayerManager instance = null;
		public static PVPPlayerManager Instance{
			get{
				return instance;
			}
		}

		/// <summary>
		/// Slot number used by playerClass; it is 0 after construction and after Reset.
		/// </summary>
		private int enemyNo;

		public int targetEnemyNo{
			get{ return enemyNo; }
			set{ enemyNo = value; }
		}
			
		/// <summary>
		/// Nothing is cached, so changing targetEnemyNo takes effect on the next read.
		/// </summary>
		public EnemyClass playerClass {
			get {  return PVPEngine.enemyManager.FindEnemy (enemyNo);
			}
		}

		public PVPPlayerManager () {
			instance	= this;
			enemyNo = 0;
		}
	
		//-------------------------------------------------------
		/// <summary>
		/// リセット
		/// </summary>
		//-------------------------------------------------------
		public void Reset() {
			enemyNo = 0;
		}

		/// <summary>
		/// The parameter enemyNo hides the field, so inside this method it names the victim, while
		/// playerClass still means the current actor held in the field.
		/// </summary>
		public void KilledEnemy(int enemyNo, bool normalFlag = true, bool killByPlayer = true, bool damage_direct = false)
		{
			EnemyClass target_enemy = PVPEngine.enemyManager.enemyClasses[enemyNo];
			// The ghost path runs only when all four conditions hold: a cover party is active, the
			// victim is in party 2, the rule reports end of game, and a PvP skill has been used.
			if (((PVPManager)MonoSingleton<GameManager>.Instance).IsCoverParty && target_enemy.pvpData.partyNo==2 && PVPEngine.rule.IsEndGame() && PVPEngine.Instance.IsUsedPvpSkill)
            {
				if (Configure.GetBool("Dev"))
				{
					Debug.Log("no:" + target_enemy.enemyNo + "/not killed: " + target_enemy.hitPoint + "/param:" + target_enemy.DriverParamToString());
				}
				EnemyClass enemyClass = PVPEnemyManager.Instance.enemyClasses[target_enemy.enemyNo];
				int no = target_enemy.enemyNo;
				POINT pos = target_enemy.position;
				// For a split child the ghost goes to the party-2 unit with BIGBOSS. If several
				// match, the last one wins; if none match, the charaBossEnemyNo already stored is
				// used.
				if (enemyClass.IsSplitChild())
                {
					List<RoguePVP.Character> claChara = PVPEngine.characters.FindInParty(2);
					foreach (var charaBoss in claChara)
					{
						if (charaBoss.enemyClass.IsDriverParam("BIGBOSS"))
						{
							PVPManager.GetPVPInstance().charaBossEnemyNo = charaBoss.enemyNo;
						}
					}
					no = PVPManager.GetPVPInstance().charaBossEnemyNo;

					EnemyClass enemyClassFromPVP = PVPEngine.enemyManager.FindEnemy(no);

					// If the boss is already a ghost, only the turn hand-off is set, no E187 entry
					// is queued, and FromPos stays at the child's position.
					if (enemyClassFromPVP.IsGhost)
					{
						PVPEngine.Instance.IsSkipTurnToNext = true;
						PVPEngine.Instance.TargetEnemyNo = no;
						PVPEngine.Instance.FromPos = pos;
						PVPEngine.Instance.FromDir = playerClass.direction;
						return;
					}
					enemyClassFromPVP.IsGhost = true;
					// Moves the hand-off origin to the boss so the skipped turn starts from where
					// the boss stands.
					pos = enemyClassFromPVP.position;
				}
				else
				{
					target_enemy.IsGhost = true;
				}

				Helper.Add(new DATA("E187") { targetNo = no });

				if (Configure.GetBool("Dev"))
				{
					EnemyClass enemy2 = PVPEngine.enemyManager.FindEnemy(no);
					Debug.Log("Set Target:"+no +"/ param:"+enemy2.DriverParamToString());
				}
				// These four engine fields must be set together, because the skip flag hands the
				// next turn to TargetEnemyNo starting from FromPos and FromDir.
				PVPEngine.Instance.IsSkipTurnToNext = true;
				PVPEngine.Instance.TargetEnemyNo = no;
				PVPEngine.Instance.FromPos = pos;
				PVPEngine.Instance.FromDir = playerClass.direction;
				return;
			}
			// The kill is credited to the actor in the field, not to the victim number passed in.
			playerClass.pvpData.killCountUp();
			PVPEngine.enemyManager.Dead ( enemyNo );

			Helper.AddSE(target_enemy.ExcelData.DeadSoundName);

			// Default message key. If the victim's Message driver params contain Destroy, its
			// value replaces this key and is sent as messageId in dataYml.
			string messageKey = "P04";
			//メッセージ差し替えあったら
			Dictionary<string, string> driverParams = target_enemy.GetDriverParam ("Message");
			if (driverParams.ContainsKey ("Destroy")) {
				messageKey = driverParams ["Destroy"];
			}
			// A ROCK victim gets only the P117 console entry and the on-die skill check. Its kill
			// count and Dead call have already run, but no P04 entry is queued.
			if (target_enemy.IsContainsDriverParam ("ROCK")) {
				//コンソールに追加で
				Helper.Add(new DATA("P117", "{\"0\":\"" + target_enemy.Name + "\"}") { targetNo = enemyNo });
				playerClass.CheckSkillOnDie(target_enemy);
				return;
			}
			// With the DF-3334-2 flag on, a split child's death message names and targets its
			// split owner, and its direction runs from the actor to the owner. Every other case
			// builds the same entry for the victim itself.
			if (Configure.GetBool("DF-3334-2",false))
			{       //分裂火力UP
				if (target_enemy.IsSplitChild())
				{   // 子供が殺された
					EnemyClass parent = target_enemy.GetSplitOwner();
					if (Configure.GetBool("DF-3334-2.log",false))
					{
						Debug.Log(string.Format("{0}は{1}の子供なので、代わりに{1}が死ぬ！", target_enemy.Name, parent.Name));
					}
					DATA addData = new DATA(ACTION.NONE, "P04", "{\"0\":\"" + ExcelDataManager.Instance.GetEnemyName(parent.excelId) + "\"}")
					{
						dataYml = "{\"messageId\":\"" + messageKey + "\",\"addTime\":3000}",
					};
					addData.targetNo = parent.enemyNo;
					addData.FromToDirection(playerClass.position, parent.position, playerClass.direction);
					Helper.Add(addData);
				}
				else
				{
					DATA addData = new DATA(ACTION.NONE, "P04", "{\"0\":\"" + ExcelDataManager.Instance.GetEnemyName(target_enemy.excelId) + "\"}")
					{
						dataYml = "{\"messageId\":\"" + messageKey + "\",\"addTime\":3000}",
					};
					addData.targetNo = enemyNo;
					addData.FromToDirection(playerClass.position, target_enemy.position, playerClass.direction);
					Helper.Add(addData);
				}
			}
			else
			{
				DATA addData = new DATA(ACTION.NONE, "P04", "{\"0\":\"" + ExcelDataManager.Instance.GetEnemyName(target_enemy.excelId) + "\"}")
				{
					dataYml = "{\"messageId\":\"" + messageKey + "\",\"addTime\":3000}",
				};
				addData.targetNo = enemyNo;
				addData.FromToDirection(playerClass.position, target_enemy.position, playerClass.direction);
				Helper.Add(addData);

			}
		}
		/// <summary>
		/// The chance is the master CriticalHitRate plus the CRITICAL_RATE driver param (0 when
		/// absent). For example, 5 + 10 gives Probability(15). Because enableCriticalHit is never
		/// cleared, the result depends on that roll alone.
		/// </summary>
		public bool IfDefenseCriticalHit(EnemyClass enemy, int enemyexcelId)
		{
			//--------------------------
			// クリティカル計算
			//--------------------------
			Master.Enemy enemyData = ExcelDataManager.Instance.GetEnemyData ( enemyexcelId );
			bool enableCriticalHit = true;
			//クリティカルヒット判定
			int criticalHitRate = enemyData.CriticalHitRate;
			int critical_rate = enemy.GetDriverParamValue ("CRITICAL_RATE", 0);
			criticalHitRate += critical_rate;
			if ( enableCriticalHit && RogueDataManager.Random.Probability ( criticalHitRate ) ) {
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Only an actor with the SPLIT driver param shares damage: its status is copied onto every
		/// in-party member of its party except itself. Without a party, nothing happens.
		/// </summary>
		public void DamageedSplit(){
			if (playerClass.IsDriverParam ("SPLIT"))
			{
				Party party = PVPEngine.partys.FromEnemy (enemyNo);
                if (party == null)
                {
					return;
                }
				List<RoguePVP.Character> c = PVPEngine.characters.FindInParty (party.partyNo);
				foreach (var chara in c)
				{
					if (chara.enemyNo == this.enemyNo)
                    {
						continue;   // 自身なら何もしない
                    }
					PVPEngine.enemyManager.FindEnemy (chara.enemyNo).CopyStatus (playerClass);
				}
			}
		}
		/// <summary>
		/// 分裂状態のオーナー情報を取得する
		/// </summary>
		/// <returns>分裂オーナー</returns>
		public CharacterData GetSplitOwner()
		{
			// A split child is routed straight to party 2's split owner, and the ?. returns null
			// when none exists. Any other unit searches its own party and gets the first owner
			// found, or null.
			EnemyClass enemy = PVPEnemyManager.Instance.enemyClasses[enemyNo];
			if (enemy.IsSplitChild())
			{
				Debug.Log(string.Format("{0}は、DriverParamにSPLIT:CHILD / ADOPTED_CHILDがあるので、処理をボス本体へ流しました。", enemy.Name));
				return PVPEngine.characters.FindInParty(2).Find((RoguePVP.Character character) => { return character.enemyClass.IsSplitOwner(); })?.enemyClass;
			}
			Party party = PVPEngine.partys.FromEnemy(enemyNo);
			if (party==null)
            {
				return null;
            }

			List<RoguePVP.Character> c = PVPEngine.characters.FindInParty(party.partyNo);
			foreach (var chara in c)
            {
				if (chara.enemyClass.IsSplitOwner())
                {
					return chara.enemyClass;
                }
            }
			return null;
		}
		/// <summary>
		/// 分裂状態すべてに、情報をコピーする
		/// </summary>
		/// <param name="characterData">コピー元の情報</param>
		public void CopySplitAll(CharacterData characterData)
		{
			// An adopted split child is searched in PartyNo.ENEMY even without a party; any other
			// unit needs a party. The status goes to every split child in that list.
			Party party = PVPEngine.partys.FromEnemy(enemyNo);
			EnemyClass enemy = PVPEnemyManager.Instance.FindEnemy(enemyNo);
			if (party==null && !enemy.IsSplitAdoptedChild())
            {
				return;
            }
			List<RoguePVP.Character> c = PVPEngine.characters.FindInParty(enemy.IsSplitAdoptedChild() ? PartyNo.ENEMY : party.partyNo);
			foreach (var chara in c)
            {
				if (chara.enemyClass.IsSplitChild())
                {
					chara.enemyClass.CopyStatus(characterData);
                }
            }
		}
		/// <summary>
		/// 分裂状態の原本かどうか？
		/// </summary>
		/// <returns>原本ならtrue、原本でなければfalse</returns>
		public bool IsSplitOwner()
		{
			// Any unit that is not a split child counts as an owner, including units that never
			// split.
			if(playerClass.IsSplitChild())
				
			{
				return false;
			}
			return true;
		}
	}
}
