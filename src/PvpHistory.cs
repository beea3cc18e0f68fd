/*
 * Holds a PvP match record for Lua, stored in a shared RecordCache by Id. Data keeps the stage,
 * seed and each user's grade, points and fangs from before and after the match.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Master;
using SLua;

[CustomLuaClass]
public class PvpHistory : RecordCacheItem
{
	public long Id;
	public int UserId;
	public int TargetId;
	public int Winner;
	public DateTime CreatedAt;
	public HistoryData Data;

	public static RecordCache<PvpHistory> Cache = new RecordCache<PvpHistory>();

	public long GetId()
	{
		return Id;
	}

	public class HistoryData
	{
		public int Version;
		public int StageId;
		public int MaxTurn;
		public string Seed;
		public bool IsFirstPromote;
		public HistoryUser[] Users;
	}

	public class HistoryUser
	{
		public int UserId;
		public string Name;
		public int Grade;
		public int Point;
		public MonsterFang[] Fangs;
		public int GradeAfter;
		public int PointAfter;
		public MonsterFang[] FangsAfter;

		/// <summary>
		/// Indexes PvpGrade.List directly, so Grade must be a valid index into that list.
		/// </summary>
		public PvpGrade GradeClass { get { return PvpGrade.List[Grade]; }}
		public PvpGrade GradeClassAfter { get { return PvpGrade.List[GradeAfter]; }}
	}
}
