/*
 * Runs turn order for a PVP battle: the battle is configured with Set, GameStart fixes the first
 * party, and each TurnChange moves to the next character that can act under the chosen TURNTYPE.
 * The sequential modes walk the public slot lists, where 0 marks an empty slot and dead characters
 * are skipped, and nowTurn goes up each time the scan wraps around. The lists must be filled
 * before TurnChange is called. IsEndGame reads nowTurn and the parties' hit points to decide when
 * play stops.
 */
using System.Collections.Generic;
using System;
using RogueLib;

using UnityEngine;

namespace RoguePVP {
	public class Rule {
		public enum BATTLETYPE {
			[Name("未定義")]UNDEFINED,
			[Name("チームデスマッチ")]TEAMDEATHMATCH,
		}

		public enum TURNTYPE {
			[Name("未定義")]UNDEFINED,
			[Name("交互")]ROUNDROBIN,
			[Name("交互（死亡は詰める）")]SEQUENTIAL_ENEMY_LIST,
			[Name("順番(順番はずらさない)")]SEQUENTIAL_ENEMY_NO,
			[Name("生成順番")]SEQUENTIAL_COST,
			[Name("ランダム")]RANDOM,
		}

		public BATTLETYPE battleType;
		public TURNTYPE turnType;
		public int maxTurn;
		public int nowTurn;
		public int firstTurnPartyNo;
		public int turnPartyNo;
		public int turnCharacterNo;
		public int sequentialIndex;
		/// <summary>
		/// Slot list for the sequential modes; each entry is a character number, and 0 means the
		/// slot is empty.
		/// </summary>
		public List<int> sequentialCharacterList = new List<int>();
		public List<int> sequentialCharacterList1 = new List<int>();
		public List<int> sequentialCharacterList2 = new List<int>();
		/// <summary>
		/// The sub-list cursors start at -1, so the first increment lands on index 0.
		/// </summary>
		public int sequentialIndex1 = -1;
		public int sequentialIndex2 = -1;

		public Rule(){}

		/// <summary>
		/// ルールを設定
		/// </summary>
		/// <param name="battleType">Battle type.</param>
		/// <param name="turnType">Turn type.</param>
		/// <param name="maxTurn">Max turn.</param>
		public void Set(BATTLETYPE battleType,TURNTYPE turnType,int maxTurn){
			this.battleType = battleType;
			this.turnType = turnType;
			this.maxTurn = maxTurn;

			// nowTurn is not cleared here; GameStart clears it.
			sequentialIndex = 0;
			sequentialIndex1 = -1;
			sequentialIndex2 = -1;
		}

		/// <summary>
		/// ゲーム開始時の設定
		/// </summary>
		public void GameStart(){
			nowTurn = 0;
			turnPartyNo = 0;
			turnCharacterNo = 0;
			List<Party> p = PVPEngine.partys.FindAllParty ();
			if (p.Count == 0){
				//パーティ生成前はプレイヤーのターンフラグを立てて処理すると、タロットが2回生成される（通常は3回）ため
				//回避する為に対応。パーティ生成前にターンフラグを立てる必要はないだろうから問題ないか・・・。
				return;
			}
			// The first party in FindAllParty order moves first.
			Party party = p[0];

			firstTurnPartyNo = turnPartyNo = party.partyNo;
			//ターン順を確定
			if (turnType == TURNTYPE.ROUNDROBIN || turnType == TURNTYPE.SEQUENTIAL_COST
			   || turnType == TURNTYPE.SEQUENTIAL_ENEMY_LIST || turnType == TURNTYPE.SEQUENTIAL_ENEMY_NO) {
				// UNDEFINED matches neither branch, so no turn order is set for it.
				PVPEngine.partys.SetTurnFirst ();
			} else if (turnType == TURNTYPE.RANDOM) {
				PVPEngine.partys.SetTurnRandom ();
			}
			turnCharacterNo = PVPEngine.partys.TurnCharacterNo(turnPartyNo);
			// Marks sub-list 1's first entry as used, so the first SEQUENTIAL_ENEMY_LIST step goes
			// to slot 1 from sub-list 2, and slot 2 then continues at index 1 of sub-list 1.
			sequentialIndex1 = 0;
		}

		/// <summary>
		/// ターン順を返す
		/// </summary>
		/// <returns>The turn order.</returns>
		public List<int> GetTurnPartyList(){
			List<int> res = new List<int>();
			List<Party> p = PVPEngine.partys.FindAllParty ();
			if (p.Count == 0){
				return res;
			}
			if (p.Count == 1){
				res.Add (p [0].partyNo);
				return res;
			}

			// Bounds the rotation: if no party matches firstTurnPartyNo, the list is rotated Count
			// times and comes back in its original order.
			int safeCount = 0;
			//最初に行動するパーティを前に持ってくる
			while(true){
				// For example, parties [2, 1] with firstTurnPartyNo 1 are rotated once to give [1,
				// 2].
				if (firstTurnPartyNo == p[0].partyNo){
					break;
				}
				safeCount++;
				if (p.Count < safeCount){
					break;
				}
				var mv = p [0];
				p.RemoveAt (0);
				p.Add (mv);
			}
			foreach(Party _p in p){
				res.Add (_p.partyNo);
			}
			return res;
		}

		/// <summary>
		/// ゲーム終了か判定
		/// </summary>
		/// <returns>The end game.</returns>
		public bool IsEndGame(){
			List<Party> p = PVPEngine.partys.FindAllParty ();
			foreach(Party _p in p){
				// Any one party whose current total hit points reach zero ends the game.
				if (_p.GetTotalHitPointNow() == 0){
					return true;
				}
			}
			//終了ターン超えたら終了
			if (maxTurn <= nowTurn){
				return true;
			}
			return false;
		}

		public void TurnChange(){
			if (turnType == TURNTYPE.ROUNDROBIN){
				NextTurnRoundRobin ();		
			} else if (turnType == TURNTYPE.SEQUENTIAL_ENEMY_NO){
				NextTurnRoundRobin ();
			} else if (turnType == TURNTYPE.SEQUENTIAL_ENEMY_LIST){
				NextTurnSequentialEnemyList ();
			} else if (turnType == TURNTYPE.SEQUENTIAL_COST){
				NextTurnSequentialCost ();
			} else if (turnType == TURNTYPE.RANDOM){
				NextTurnRandom ();
			}
		}

		/// <summary>
		/// Moves to the next non-empty slot whose character is alive. For example, list [5, 0, 7]
		/// from slot 0 skips slot 1 and stops at 7; from slot 2 it wraps to slot 0, adds one to
		/// nowTurn and picks 5. turnPartyNo is written before the death check, so it holds the
		/// party of the last slot examined.
		/// </summary>
		private void NextTurnRoundRobin(){
			int idx = sequentialIndex;
			while(true){
				sequentialIndex++;
				// Stops after a full lap back to the starting slot, which happens when nobody can
				// act. Slot 0 is met again only after the wrap below, so a start there stops
				// once that slot, checked again, cannot act either.
				if (idx == sequentialIndex) {
					break;
				}
				if (sequentialCharacterList.Count <= sequentialIndex){
					sequentialIndex = 0;
					nowTurn++;
				}
				if (sequentialCharacterList [sequentialIndex] == 0) {
					//ターン無し
					if (idx == sequentialIndex) break;
					continue;
				}

				turnPartyNo = PVPEngine.partys.NextCharacterEnemyNo (sequentialCharacterList [sequentialIndex]);
				if (PVPEngine.enemyManager.enemyClasses[sequentialCharacterList [sequentialIndex]].IsDead) {
					//死亡してる
					if (idx == sequentialIndex) break;
					continue;
				}

				break;
			}
		}

		/// <summary>
		/// Runs the same scan on a copy of the index and leaves sequentialIndex alone, then reports
		/// whether reaching the next character needs a wrap, meaning the round ends. It still
		/// writes turnPartyNo.
		/// </summary>
		public bool CheckNextTurnRoundRobinEnd(){
			int idx = sequentialIndex;
			int idx2 = sequentialIndex;
			bool isNextEnd = false;
			while(true){
				idx2++;
				if (idx == idx2) {
					break;
				}
				if (sequentialCharacterList.Count <= idx2){
					idx2 = 0;
					isNextEnd = true;
				}
				if (sequentialCharacterList [idx2] == 0) {
					//ターン無し
					if (idx == idx2) break;
					continue;
				}

				turnPartyNo = PVPEngine.partys.NextCharacterEnemyNo (sequentialCharacterList [idx2]);
				if (PVPEngine.enemyManager.enemyClasses[sequentialCharacterList [idx2]].IsDead) {
					//死亡してる
					if (idx == idx2) break;
					continue;
				}

				break;
			}
			return isNextEnd;
		}

		//交互ターン死亡者は詰めて処理する
		private void NextTurnSequentialEnemyList(){
			int idx = sequentialIndex;
			while(true){
				sequentialIndex++;
				if (idx == sequentialIndex) {
					break;
				}
				if (sequentialCharacterList.Count <= sequentialIndex){
					sequentialIndex = 0;
					sequentialIndex1 = -1;
					sequentialIndex2 = -1;
					nowTurn++;
				}
				if (sequentialIndex % 2 == 0) {
					if (NextTurnSequentialEnemyList(ref sequentialIndex1, ref sequentialCharacterList1)) {
						break;
					}
				} else {
					if (NextTurnSequentialEnemyList(ref sequentialIndex2, ref sequentialCharacterList2)) {
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns false once the sub-list is used up, and the caller then moves on to the next
		/// slot.
		/// </summary>
		private bool NextTurnSequentialEnemyList(ref int _sequentialIndex, ref List<int> _sequentialCharacterList){
			while(true){
				_sequentialIndex ++;
				if (_sequentialCharacterList.Count <= _sequentialIndex){
					return false;
				}
				if (_sequentialCharacterList [_sequentialIndex] == 0) {
					continue;
				}

				turnPartyNo = PVPEngine.partys.NextCharacterEnemyNo (_sequentialCharacterList [_sequentialIndex]);
				if (PVPEngine.enemyManager.enemyClasses[_sequentialCharacterList [_sequentialIndex]].IsDead) {
					//死亡してる
					continue;
				}
				break;
			}
			return true;
		}

		//生成順で行動
		private void NextTurnSequentialCost(){
			int idx = sequentialIndex;
			while(true){
				sequentialIndex++;
				if (idx == sequentialIndex) {
					break;
				}
				if (sequentialCharacterList.Count <= sequentialIndex){
					sequentialIndex = 0;
					nowTurn++;
				}
				if (sequentialCharacterList [sequentialIndex] == 0) {
					//ターン無し
					if (idx == sequentialIndex) break;
					continue;
				}

				turnPartyNo = PVPEngine.partys.NextCharacterEnemyNo (sequentialCharacterList [sequentialIndex]);
				if (PVPEngine.enemyManager.enemyClasses[sequentialCharacterList [sequentialIndex]].IsDead) {
					//死亡してる
					if (idx == sequentialIndex) break;
					continue;
				}

				break;
			}
		}

		private void NextTurnRandom(){
			// The next party comes from the party set, and a random character from that party is
			// chosen.
			turnPartyNo = PVPEngine.partys.TurnChange (turnPartyNo);
			PVPEngine.partys.NextCharacterRandom (turnPartyNo);
			//1巡したらターン終了
			if (turnPartyNo == firstTurnPartyNo){
				nowTurn++;
			}
		}

		/// <summary>
		/// シーケンシャル系の処理に使用する、ターンキャラクターリストの作成
		/// </summary>
		public void UpdateFirstMoveForSequential(){
			if (sequentialCharacterList.Count > 0){
				// The owner of the first slot becomes the first party, and turnPartyNo is reset to
				// it.
				firstTurnPartyNo = PVPEngine.characters.Get(sequentialCharacterList [0]).partyNo;
				turnPartyNo = firstTurnPartyNo;
			}

			//パーティ毎のターン順も更新
			List<Party> pa = PVPEngine.partys.FindAllParty ();
			foreach (Party p in pa){
				// Each party receives the same slot list so it can set its own first mover.
				p.SetFirstMoveCharacter (sequentialCharacterList);
			}
		}
	}
}
