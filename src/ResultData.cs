/*
 * Holds one shared instance of a finished run's results for display: amounts gained next to before
 * and after totals for scale, experience, gold and a stack item, plus fangs, armaments, other
 * items, home level steps and achieved missions. The constructor is private and starts the three
 * item lists empty.
 */
using UnityEngine;
using System.Collections.Generic;

using RenriRia.CS;

public class ResultData : Singleton<ResultData> {
	private ResultData() {
		Fangs = new List<MonsterFang> ();
		Armaments = new List<Armament> ();
		OtherItems = new List<UserData.StackItem> ();
	}

	public string[] PlacementNames = new string[0];

	public class HomeLevel {
		public int Level { get; set; }
		public int CostMax { get; set; }
		public int StaminaMax { get; set; }
		public int NextExpTotal { get; set; }
		public int ExpTotal { get; set; }

		public int ImageBase { get; set; }
		public int ImageObject { get; set; }

	}
	/// <summary>
	/// Not created by the constructor, so this stays null until something assigns it.
	/// </summary>
	public List<HomeLevel> HomeLevelHistory;

	public int Scale { get; set; }
	public int ScaleBefore { get; set; }
	public int ScaleAfter { get; set; }

	public List<MonsterFang> Fangs { get; set; }
	public List<Armament> Armaments { get; set; }

	public int Exp { get; set; }
	public int ExpBefore { get; set; }
	public int ExpAfter { get; set; }
	public int Emerald = 0;
	public int RewardEmerald = 0;
	
	public int Gold { get; set; }
	public int ItemGold { get; set; }
	public int GoldBefore { get; set; }
	public int GoldAfter { get; set; }
	
	public int DungeonId { get; set; }
	public Master.PresentAction DungeonClearPresentAction = null;

	public int StackItemId = 0;
	public int StackItemDropNum = 0;
	public int StackItemRewardNum = 0;
	public int StackItemBefore = 0;
	public int StackItemAfter = 0;
	public float StackItemBaseBonusRate { get; set; }
	public float StackItemDropBonusRate { get; set; }

	public UserData.Mission AchievedMissions = null;
	/// <summary>
	/// The null initializer runs before the constructor body, which then replaces it with an empty
	/// list.
	/// </summary>
	public List<UserData.StackItem> OtherItems = null;
}
