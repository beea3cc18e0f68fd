/*
 * Holds a user's rank and points in one league season for Lua, and finds its league through
 * PvpLeague.Dict.
 */
using System;
using Master;
using SLua;

[CustomLuaClass]
public class PvpLeagueRanking
{
	public long Id;
	public int UserId;
	public int PvpLeagueId;
	public int Season;
	public int Point;
	public int Rank;
	public DateTime EnabledAt;
	public DateTime DisabledAt;

	// Leagueの情報へはここから参照する。
	public PvpLeague League
	{ get { return PvpLeague.Dict[PvpLeagueId]; } }
}
