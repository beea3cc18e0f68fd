/*
 * Represents one PvP participant: its party number, the enemy slot created for it by
 * PVPEngine.enemyManager.Generate, and its fang, with the EnemyClass looked up by slot on each
 * access. Update picks a target each turn. A unit escaping danger keeps a pursued target while it
 * lives. Otherwise the target is cleared and UpdateTarget tries, in order, a target in normal
 * attack range, a target reachable by skill, the nearest target by path, and finally a random
 * opponent. A searchTargetNo of 0 means no target.
 */
using System.Linq;

namespace RoguePVP {
    using RogueLib;
    using System.Collections.Generic;
    using System;
    using System.Text;
    using UnityEngine;
    using RogueLib.Algorithm.AStar;
    using Models;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;
    using RenriRia.CS;
    using RogueLib.ExcelSchema;


    public class Character {
		public bool outside { get; private set;}
        public int partyNo { get; private set; }
		public int enemyNo { get; private set; }
		public int searchTargetNo{ get; private set; }
		public int searchRouteDistance{ get; private set; }
		public bool enchantOn { get; set; }
		public MonsterFang fang{ get; private set; }
		public EnemyClass enemyClass{
			get{
				return PVPEngine.enemyManager.FindEnemy(enemyNo);
			}
		}
		public int cost{
			get{
				return this.enemyClass.pvpData.fang.Cost;
			}
		}
		public Attribute Attribute{ get; set; }
	
		/// <summary>
		/// outside is assigned before Generate because Generate receives it; the fang's enemy slot
		/// exists from here on.
		/// </summary>
		public Character( MonsterFang fang, int partyNo, bool isOutside, bool isLeader) {
            outside = isOutside;
			this.partyNo = partyNo;
			this.enemyNo = PVPEngine.enemyManager.Generate( fang, partyNo, isLeader, outside);
			this.fang = fang;
			ResetSearchTarget();
		}

		/// <summary>
		/// Clears identity and targeting but keeps fang and Attribute.
		/// </summary>
		public void Initialize() {
			outside = false;
			this.partyNo = 0;
			this.enemyNo = 0;
			enchantOn = false;
			ResetSearchTarget ();
		}

		/// <summary>
		/// ターゲット探索等の初期設定
		/// 敵が先に動いて、パーティを倒してからも行動するので
		/// 再設定が必要
		/// </summary>
		public void Update() {
			EnemyClass myEnemy = PVPEngine.enemyManager.enemyClasses [enemyNo];
			// A danger-escaping unit keeps its current target while that target is alive. If it
			// has no target or the target is dead, it falls through to a fresh search.
			if (myEnemy.IsDangerEscape)
			{
				// 追跡中の敵を倒さなかった場合は、継続
				if (this.searchTargetNo != 0)
				{
					EnemyClass enemy = PVPEngine.enemyManager.enemyClasses[searchTargetNo];
					if (!enemy.IsDead)
					{
						return;
					}
				}
			}
			ResetSearchTarget();
			UpdateTarget();
		}

		/// <summary>
		/// ターゲット情報の初期化
		/// </summary>
		private void ResetSearchTarget() {
			searchTargetNo = 0;
			// 999 acts as an unset distance, so any real route found by SetRoute is shorter.
			searchRouteDistance = 999;
		}

		private void UpdateTarget() {
			EnemyClass myEnemy = PVPEngine.enemyManager.enemyClasses [enemyNo];
			StringBuilder debugString = new StringBuilder();
			List<int> targetCandidates = new List<int>();

			//敵を攻撃するか、相手パーティを攻撃するかコードで制御不可能な仕様になっているので、芸当にコードを加筆します
			int obje = 0;
			if (myEnemy.IsDriverParam("Obje_Attacker"))
			{
				string strobj_attacker = myEnemy.GetDriverParam("Obje_Attacker")["Obje_Attacker"];
				int.TryParse(strobj_attacker, out obje);
			}
			bool objeAttackMode = RogueDataManager.Random.Probability(obje);
			if (objeAttackMode)
			{
				debugString.AppendLine(string.Format("{0}はオブジェとパーティを攻撃するモード", myEnemy.Name));
				targetCandidates = PVPEngine.characters.FindNotMyPartyAliveCharacter(partyNo);
			}
			// When the broad mode is not rolled or finds nobody, the list falls back to living
			// in-party units of other parties.
			if (targetCandidates.Count==0)
			{
				debugString.AppendLine(string.Format("{0}はパーティだけ攻撃するモード", myEnemy.Name));
				targetCandidates = PVPEngine.characters.FindNotMyPartyAliveEnemy(partyNo);
			}
			debugString.AppendLine("攻撃対象リスト");
			targetCandidates.ForEach(e => debugString.AppendLine(PVPEnemyManager.Instance.FindEnemy(e).Name));
			//攻撃できる方向のリスト作成
			List<int> attackableTargetNoList = new List<int>();

			// First pass: skip invisible and BIGBOSS_COUNTDOWN targets, and keep those for which
			// IsAttackTargetDirection returns a direction.
			foreach (int target in targetCandidates)
			{
				EnemyClass targetEnemy = PVPEngine.enemyManager.enemyClasses[target];
				if (targetEnemy.IsInvisible)
				{
					continue; // ステルスは無理
				}
				if (targetEnemy.IsDriverParam("BIGBOSS_COUNTDOWN"))
				{
					continue; // 見えないターゲットは除外
				}
				DIRECTION d = myEnemy.IsAttackTargetDirection(targetEnemy);
				if (d != DIRECTION.NONE)
				{
					attackableTargetNoList.Add(target);
				}
			}

			// 敵モンスター攻撃以外に、プレイヤー攻撃パターンもある
			if (attackableTargetNoList.Count != 0)
			{
				searchTargetNo = RogueDataManager.Random.Lots(ref attackableTargetNoList);
				searchRouteDistance = 0;
				debugString.AppendLine(string.Format("enemyId:{0}の{1}に攻撃する。", searchTargetNo, PVPEnemyManager.Instance.FindEnemy(searchTargetNo).Name));
				// The collected debug text is written only for party 1 with the PvpLockOn config
				// flag on.
				if (partyNo == 1 && Configure.GetBool("Game.DebugLog.PvpLockOn", false))
				{ UnityEngine.Debug.Log(debugString.ToString()); }
				return;

			}
			else
            {
				var skillCommandStr = myEnemy.ExcelData.SkillAttackCommand.Trim();
				// The skill pass needs both silence states off and a command that starts with "{".
				if (!myEnemy.IsSilence && !myEnemy.IsSilence2 && skillCommandStr.StartsWith("{"))
				{
					// 通常の攻撃では攻撃不可の場合にスキル攻撃判定
					foreach (int target in targetCandidates)
					{
						EnemyClass targetEnemy = PVPEngine.enemyManager.enemyClasses[target];
						if (targetEnemy.IsInvisible)
						{
							continue; // ステルスは無理
						}
						// スキル攻撃情報からスキル戦用を作る
						var point = myEnemy.direction;
						// The unit is turned toward each candidate only for the probe, and its
						// direction is restored right after FindTargets.
						myEnemy.direction = DirectionHelper.CalcHeadToward(myEnemy.position, targetEnemy.position);
						JObject jsonObj = JsonConvert.DeserializeObject<JObject>(skillCommandStr);
						// Pierce is forced on unless NotPIERCE is set, and a straight scope is
						// widened to eightway before the Special is built.
						jsonObj["pierce"] = true;
						if (myEnemy.IsDriverParam("NotPIERCE"))
						{
							jsonObj["pierce"] = false;
						}
						if ((string)jsonObj["scope"] == "straight")
						{
							//距離１の直線攻撃を８方向攻撃に置き換える
							jsonObj["scope"] = "eightway";
						}
						var special = SpecialUtil.CreateSpecialFromSkillJson(
							jsonObj, MapManager.Instance, SpecialScope.TargetType.BOTH, null, AttackType.SKILL);
						// 攻撃方向固定系ドライバーがあれば攻撃可能方向をドライバーに合わせる
						byte FixDriectionBit = 255;
						if (myEnemy.IsDriverParam("FIX_DIR_SATTACK"))
						{
							FixDriectionBit = myEnemy.GetDriverParam("FIX_DIR_SATTACK")["FIX_DIR_SATTACK"].Conv10KeyStringToBit();
						}
						var findList = special.Scope.FindTargets(myEnemy.position, myEnemy.direction, FixDriectionBit);
						myEnemy.direction = point;

						if (special.Scope.Scope == SpecialScope.ScopeType.NONE)
						{
							continue;
						}
						// Skills whose JSON target is "ENEMY" never add a candidate here.
						if (jsonObj.GetOrDefault<string>("target", string.Empty) == "ENEMY")
						{
							continue;
						}
						// A candidate counts only if a found tile equals its position and that
						// tile is not the zero point.
						POINT find = findList.Find(d => d == targetEnemy.position);
						if (find != null && !find.IsZero)
						{
							attackableTargetNoList.Add(target);
						}
					}
				}
				if (attackableTargetNoList.Count != 0)
				{
					searchTargetNo = RogueDataManager.Random.Lots(ref attackableTargetNoList);
					searchRouteDistance = 0;
					return;
				}
				// The path search uses the broad list in objeAttackMode and the opposing-party
				// list otherwise. A random opponent is chosen only if neither search set a target.
				if (objeAttackMode) UpdateNearTargetForNotParty();
				else UpdateNearTargetForAnotherParty();
				if (searchTargetNo == 0) UpdateRandomTargetForAnotherParty();

			}

		}

		//------------------------------
		// 2015.7.17 追加
		/// <summary>
		///  自分以外のパーティメンバーの敵を攻撃する
		/// </summary>
		//------------------------------
		private void UpdateNearTargetForNotParty() {
			EnemyClass myEnemy = PVPEngine.enemyManager.enemyClasses [enemyNo];
			List<int> targetlist = PVPEngine.characters.FindNotMyPartyAliveCharacter (partyNo);
			foreach ( int target in targetlist ) {
				EnemyClass targetEnemy = PVPEngine.enemyManager.enemyClasses [target];
				if (targetEnemy.IsInvisible)
				{
					continue; // ステルスは無理
				}
				// Every reachable visible candidate is offered to SetRoute, which keeps the
				// shortest route.
				List<PathFinderNode> routelist = PVPEngine.enemyManager.GeneratePath ( myEnemy.walkflyType, myEnemy.position, targetEnemy.position, true);
				if (routelist != null&& 0 < routelist.Count) {
					SetRoute ( routelist );
				}
			}
		}

		/// <summary>
		/// 自分の所属するパーティメンバー以外の敵を攻撃する
		/// </summary>
		private void UpdateNearTargetForAnotherParty() {
			EnemyClass myEnemy = PVPEngine.enemyManager.enemyClasses [enemyNo];
			List<int> targetlist = PVPEngine.characters.FindNotMyPartyAliveEnemy (partyNo);
			foreach ( int target in targetlist ) {
				EnemyClass targetEnemy = PVPEngine.enemyManager.enemyClasses [target];
				if (targetEnemy.IsInvisible)
				{
					continue; // ステルスは無理
				}
				List<PathFinderNode> routelist = PVPEngine.enemyManager.GeneratePath(myEnemy.walkflyType, myEnemy.position, targetEnemy.position, true);
				if ( routelist != null && 0 < routelist.Count ) {
					SetRoute(routelist);
				}
			}
		}

		/// <summary>
		/// A route wins only if it is strictly shorter than the best so far, so ties keep the
		/// earlier one. The target becomes whoever occupies the route's last cell. For example:
		/// best 999, a 4-node route ending on slot 7 gives target 7 and distance 4, and a later
		/// 6-node route is ignored.
		/// </summary>
		private void SetRoute(List<PathFinderNode> routelist) {
			// searchRouteDistance(現在保持している最短距離)
			// count(今回の探索路の長さ)
			// の比較を行い、一番近い敵をターゲットとする
			if (this.searchRouteDistance > routelist.Count) {
				// MapのEnemyNoが設定されているということは
				// 何者かがその先にいると言うこと。
				// その場合は目標は敵となる
				int tmpNo = MapManager.Instance.mapArray[routelist[routelist.Count - 1].X, routelist[routelist.Count - 1].Y].enemyNo;
                if (tmpNo != 0)
                {
					this.searchTargetNo = tmpNo;
					this.searchRouteDistance = routelist.Count;
				}
			}
		}

		/// <summary>
		/// 自分の所属するパーティメンバー以外の敵の中からランダムで選択する
		/// </summary>
		private void UpdateRandomTargetForAnotherParty() {
			List<int> targetlist = PVPEngine.characters.FindNotMyPartyAliveEnemy (partyNo);
			// With no opponent alive, the target stays 0.
			if ( targetlist.Count == 0 ) {
				this.searchTargetNo = 0;
				this.searchRouteDistance = 0;
			}
			else {
				this.searchTargetNo = targetlist [RogueDataManager.Random.RangeInt( 0, targetlist.Count )];
				this.searchRouteDistance = 0;
			}
		}

		public override string ToString() {
            StringBuilder res = new StringBuilder();
			EnemyClass myEnemy = PVPEngine.enemyManager.enemyClasses [enemyNo];
            res.AppendLine(string.Format("[enemyNo={0}, searchTargetNo={1}, enemyClass={2}, fang={3}]", enemyNo, this.searchTargetNo, myEnemy.StatusToString(),  fang.ToString()));

			return res.ToString();
		}
	}
}
