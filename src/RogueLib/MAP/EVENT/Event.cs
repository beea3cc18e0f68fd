/*
 * Turns an event name from data into its TYPE by exact, case-sensitive compares; any other name,
 * null included, gives NONE.
 */
namespace RogueLib.MAP.EVENT
{
	public static class Event
	{
		public static TYPE getType(string name)
		{
			if (name == "STAIRS")
			{
				return TYPE.STAIRS;
			}
			if (name == "PITFALL")
			{
				return TYPE.PITFALL;
			}
			// PLAYER is matched on its own yet gives NONE, the same as an unknown name.
			if (name == "PLAYER")
			{
				return TYPE.NONE;
			}
			if (name == "MESSAGE")
			{
				return TYPE.MESSAGE;
			}
			if (name == "ACTION")
			{
				return TYPE.ACTION;
			}
			return TYPE.NONE;
		}
	}
}
