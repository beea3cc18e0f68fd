/*
 * Keeps the shared state of a solo duel run in one singleton: the duel history, the next stage to
 * play, per-fang attack and defense boosts, items used in the current battle, and whether party 1
 * kept full HP in the last battle. A win is applied by ChangeNextStage, which copies the staged
 * nextStageId into the history, while Lose clears that staged id. Item use is a two-step check:
 * TryUseItem asks the live PVPEngine state whether an item would have any effect, and CanUseItem
 * allows each Special kind once until ResetUsedItem. The flags exposed as int return 1 or 0.
 */
using System.Collections.Generic;

using UnityEngine;

using RogueLib;
using RenriRia.CS;
using RenriRia.SL;
using static UserData;
using DG.Tweening;
using esa.pvp;
using RoguePVP;

// ソロデュエルの情報などの中央管理
[SLua.CustomLuaClass]
public class PVPManagerParam : Singleton<PVPManagerParam> {
	public PvpHistory PvpHistory;
	public SoloDuelHistory SoloDuelHistory;
	public PVPManagerParamMode PlayMode;
	public PVPManagerParamRecordMode RecordMode;
	public bool RecoveryFlag;
	private bool _IsMaxHitPointLastBattleFlag;

	/// <summary>
	/// A nextStageId of 0 means there is no next stage, so a new instance starts with none.
	/// </summary>
	private PVPManagerParam() {
		nextStageId = 0;
	}

	public static PVPManagerParam GetPVPParamInstance() {
		return PVPManagerParam.Instance;
	}

	public int nextStageId { get; set; }

	// 負けると次ステージはオフ状態になる
	public void Lose() {
		nextStageId = 0;
	}

	// バトルに勝ったら更新を行いStageIdを進める
	public bool ChangeNextStage()
	{
		// The copy happens before the check, so after Lose the history's StageId is also set to 0.
		// Example: nextStageId 5 and StageNum 2 give StageId 5, StageNum 3, and a result of true.
		this.SoloDuelHistory.StageId = nextStageId;

		// 次のステージがない場合
		if( this.SoloDuelHistory.StageId == 0 ) {
			return false;
		}

		this.SoloDuelHistory.StageNum++;

		return true;
	}

	// ロード中のStageを設定する
	public void SetNextStage(int id) {
		this.SoloDuelHistory.StageId = id;
	}

	/**
	 * ブースト情報のすべてをリセットします。
	 */
	public void BoostReset() {
		if (this.SoloDuelHistory != null && this.SoloDuelHistory.FangStatuses != null) { 
			foreach (var status in this.SoloDuelHistory.FangStatuses) {
				status.Attack = 0;
				status.Defense = 0;
			}
		}
	}

	/**
	 * 牙IDに対応するブースト情報（攻撃力）を設定します。
	 * 
	 * @param fangId   牙のID
	 * @param val      設定する値
	 */
	public void BoostAttack(long fangId, int val) {
		if (this.SoloDuelHistory != null && this.SoloDuelHistory.FangStatuses != null) {
			foreach (var status in this.SoloDuelHistory.FangStatuses) {
				// Only the first fang with a matching Id is changed, and an unknown id changes
				// nothing.
				if (status.Id == fangId) {
					status.Attack = val;
					break;
				}
			}
		}
		return;
	}
	
	/**
	 * 牙IDに対応するブースト情報（防御力）を設定します。
	 * 
	 * @param fangId   牙のID
	 * @param val      設定する値
	 */
	public void BoostDefense(long fangId, int val) {
		if (this.SoloDuelHistory != null && this.SoloDuelHistory.FangStatuses != null) {
			foreach (var status in this.SoloDuelHistory.FangStatuses) {
				if (status.Id == fangId) {
					status.Defense = val;
					break;
				}
			}
		}
		return;
	}

	public int IsNoUseItem {
		get {
			return usedItems.Count == 0 ? 1 : 0;
		}
	}

	/**
	 * 使用済みアイテムをリセットする。
	 */
	public void ResetUsedItem()
	{
		usedItems.Clear();
	}

	/**
	 * アイテムが効果のある状態で使用できるかどうか判断する。
	 */
	public bool TryUseItem(StackItem item)
	{
		// Resurrect counts as useful if any party-1 member is dead or any living member is below
		// max HP.
		if (item.Special == "resurrect")
		{
			var deadChars = PVPEngine.characters.FindInParty (1);
			foreach (var i in deadChars)
			{
				if (i.enemyClass.IsDead)
				{
					return true;
				}
			}

			var aliveChars = PVPEngine.characters.FindAliveInParty (1);
			foreach (var c in aliveChars)
			{
				if (c.enemyClass.hitPoint < c.enemyClass.maxHitPoint)
				{
					return true;
				}
			}
			return false;
		}
		else if (item.Special == "heal")
		{
			var aliveChars = PVPEngine.characters.FindAliveInParty (1);
			foreach (var i in aliveChars)
			{
				if (i.enemyClass.hitPoint < i.enemyClass.maxHitPoint)
				{
					return true;
				}
			}
			return false;
		}
		else if (item.Special == "assist")
		{
			// The item is refused once the gauge reaches 1200.
			if (PVPManagerParam.Instance.SoloDuelHistory.AssistGauge < 1200)
			{
				return true;
			}
			return false;
		}
		else if (item.Special == "overkill")
		{
			if (PVPEngine.Instance.UsedCandy == 0)
			{
				return true;
			}
			return false;
		}

		// Any other Special value is always treated as usable.
		return true;
	}

	public bool CanUseItem(StackItem item)
	{
		// Matching is by Special, so a second item of the same kind is refused. A success records
		// the item, so this call has a side effect.
		var findItem = usedItems.Find((d)=> {return d.Special == item.Special;});
		if (findItem != null)
		{
			return false;
		}

		usedItems.Add (item);
		return true;
	}

	/**
	 前回のバトルで自分のパーティが最大HPを保っていたかどうかの値。
条件を満たしていれば1、満たしていなければ0
	 */
	public int IsMaxHitPointLastBattle {
		get {
			return this._IsMaxHitPointLastBattleFlag ? 1 : 0;
		}
	}
	
	/**
	 最大HPの状態を更新する。
	 */
	public void UpdateIsMaxHitPoint()
	{
		Party party = PVPEngine.partys.Get1 (1);
		this._IsMaxHitPointLastBattleFlag = party.IsMaxHitPoint == 1 ? true : false;
	}

	public List<StackItem> usedItems = new List<StackItem>();
}
