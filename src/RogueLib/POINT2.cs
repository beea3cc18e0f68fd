/*
 * Pairs a From point with a To point, each stored as the result of calling Clone on the given
 * argument.
 */
namespace RogueLib
{
	/// <summary>
	/// 始点と終点の組
	/// </summary>
	public struct POINT2
	{
		public RogueLib.POINT From;
		public RogueLib.POINT To;

		public POINT2(POINT from, POINT to)
		{
			From = from.Clone() as POINT;
			To = to.Clone() as POINT;
		}
	}
}
