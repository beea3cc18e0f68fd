/*
 * Holds a user's PvP state for Lua: parties as arrays of fang ids, the selected party indices,
 * grade, points, rankings and a regenerating stamina value stored in Cp, which Dp aliases.
 * Initialize must run first, because GetParty and DpNow read the stored user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Master;
using RenriRia.CS;
using UniRx;
using SLua;

[CustomLuaClass]
public class UserPvp : Singleton<UserData>
{
	public const int DpMax = 3;
	public const int PartyMax = 5;

	UserData user;
	public Int64[][] Parties;
	public int CurrentParty;
	public int CurrentSoloDuelParty;
	public int Grade = 0;
	public int BestGrade = 0;
	public int Point;
	public int Cp;
	public DateTime LastCpChangedAt;
	/// <summary>
	/// Dp and LastDpChangedAt only forward to Cp and LastCpChangedAt, so both names read and write
	/// the same stored values.
	/// </summary>
	public int Dp { get{ return Cp; } set{ Cp = value; } }
	public DateTime LastDpChangedAt {
		get { return LastCpChangedAt; }
		set { LastCpChangedAt = value; } }
	public List<PvpLeagueRanking> Rankings;

	public PvpGrade GradeClass { get { return PvpGrade.List[Grade]; } }

	public void Initialize(UserData _user, JToken json)
	{
		user = _user;
		Rankings =
			JsonUtil.Deserialize<List<PvpLeagueRanking>>
			(json.GetOrDefault<JArray>("rankings", new JArray()));
	}

	public List<List<MonsterFang>> EquipFangSets
	{
		get
		{
			var res = new List<List<MonsterFang>>();
			for (int n = 0; n < Parties.Length; ++n)
			{
				res.Add(GetParty(n).ToList());
			}
			return res;
		}
	}

	// 指定したpvpパーティの装備魔物リストを返す。
	// 装備していない場所はInt64型の0が入る。
	public MonsterFang[] GetParty(int n)
	{
		return
			Parties[n].Select
			(fangId =>
			 {
				 if (fangId == 0L) return default(MonsterFang);
				 // Find gives null when no fang matches, so an unknown id and an empty slot both
				 // come back as null.
				 return user.Fangs.Find(f => f.Id == fangId);
			 })
			.ToArray();
	}

	public PvpLeagueRanking[] UpdateRankings
	(IEnumerable<PvpLeagueRanking> newRankings)
	{
		// Returns the rankings whose Id appears in newRankings, removed before the new ones are
		// added. For example, with ids {1,2} stored and {2,3} given, it returns the old 2 and ends
		// with {1,2,3}.
		var old = Rankings.FindAll(r => newRankings.Any(r2 => r.Id == r2.Id))
			.ToArray();
		Rankings.RemoveAll(r => newRankings.Any(r2 => r.Id == r2.Id));
		Rankings.AddRange(newRankings);
		return old;
	}

	public int DpNow
	{
		get
		{
			if (Dp >= UserPvp.DpMax) return Dp;
			// If the server clock reads earlier than the last change, sec < 0 and the stored Dp is
			// returned.
			var sec = (user.ServerNow - LastDpChangedAt).TotalSeconds;
			if (sec < 0) return Dp;
			// Regained points grow by elapsed seconds divided by the regain period, capped at 3
			// and truncated. For example, Dp 1, a period of 600 and 900 seconds elapsed give 2.5,
			// returned as 2.
			return (int)Math.Min(3, Dp + sec / Configure.GetInt("Home.RegainDpPerSec"));
		}
	}

	public int DpRestSeconds
	{
		get
		{
			DateTime now = DateTime.Now;
			// next is when Dp would be full. The remaining seconds modulo one period give the time
			// to the next point: 900 seconds left with a period of 600 returns 300. This measures
			// against local DateTime.Now, while DpNow uses user.ServerNow.
			DateTime next = LastDpChangedAt.AddSeconds
				(Configure.GetInt("Home.RegainDpPerSec") *
				 (UserPvp.DpMax - Dp));
			return (int)Math.Max(0, (next - now).TotalSeconds) %
				Configure.GetInt("Home.RegainDpPerSec");
		}
	}

	public IObservable<Unit> SaveParty()
	{
		// Sent at once, in the request queue's order, so a duel requested after it fights with
		// these parties; the observable ends when the server has kept them.
		var subj = new AsyncSubject<Unit>();
		var json = new JObject();
		json["parties"] = JArray.FromObject(Parties);
		json["current_party"] = CurrentParty;
		json["current_solo_duel_party"] = CurrentSoloDuelParty;
		WebApiManager.Instance.Request("pvp/save_party", json, res => {
			subj.OnNext(Unit.Default);
			subj.OnCompleted();
		});
		return subj.AsObservable();
	}
}
