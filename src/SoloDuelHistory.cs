/*
 * Holds a solo dungeon run's record for Lua, stored in a static RecordCache by Id. It keeps the
 * stage, seed, party and friend fangs with their statuses, boss HP and run counters in nested data
 * classes.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Master;
using SLua;

[CustomLuaClass]
public class SoloDuelHistory : RecordCacheItem
{
	public long Id;

	public int DungeonId;

	public int StageId;
	public int StageNum;
	public string Seed;
	public int OverkillScore;
	public int AssistGauge;
	public FangStatusData[] FangStatuses;

	public DateTime RecoveryDate;

	public MonsterFang [] Fangs;
	/// <summary>
	/// Starts as an empty instance, so the counters read as zero instead of throwing on null.
	/// </summary>
	public StatsInfoData StatsInfo = new StatsInfoData();

	public FriendInfo Friend;

	public MonsterFang[] FriendFangs;
	public FriendFangStatsData[] FriendFangStatuses;

	public BossStatusData[] BossStatuses;

	public static RecordCache<SoloDuelHistory> Cache = new RecordCache<SoloDuelHistory>();

	public long GetId()
	{
		return Id;
	}

	public class FangStatusData
	{
		public FangStatusData(){}
		public FangStatusData(long id, int maxhp, int hp, int exp, int attack, int defense)
		{
			Id = id;
			MaxHp = maxhp;
			Hp = hp;
			Exp = exp;
			Attack = attack;
			Defense = defense;
		}
		
		public long Id;
		public int MaxHp;
		public int Hp;
		public int Exp;
		public int Attack;
		public int Defense;

		/// <summary>
		/// The argument order differs from the constructor's. For example, new FangStatusData(7,
		/// 100, 80, 5, 12, 9) prints "id:7 HP:80/100 EXP:5 ATK:12 DEF:9".
		/// </summary>
		public override string ToString()
		{
			return string.Format("id:{0} HP:{1}/{2} EXP:{3} ATK:{4} DEF:{5}",
								 Id, Hp, MaxHp, Exp, Attack, Defense);
		}
	}

	public class FriendFangStatsData
	{
		public long Id;
		public override string ToString()
		{
			return string.Format("id:{0}",Id);
		}
	}

	public class BossStatusData
	{
		public long Id;
		public int Hp;
		public int MaxHp;

		public override string ToString()
		{
			// Prints current HP before MaxHp, for example "id:3 HP:40 MaxHp:120".
			return string.Format("id:{0} HP:{1} MaxHp:{2}",Id, Hp, MaxHp);
		}
	}

	public class UseItemData
	{
		public UseItemData(){}
		public UseItemData(int id, int num)
		{
			StackItemId = id;
			StackItemNum = num;
		}
		public int StackItemId;
		public int StackItemNum;
		public override string ToString()
		{
			return string.Format("id:{0} num:{1}",StackItemId, StackItemNum);
		}
	}

	public class StatsInfoData
	{
		public int MaxBrave;
		public int CountSkillFinished;
		public int CountUseAssistSkill;
		public int CountKilledBoss;
		public int CountUsedItems;
		public int CountUsedContinue;
	}
}
