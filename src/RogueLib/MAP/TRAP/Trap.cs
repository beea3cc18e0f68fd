/*
 * Turns a trap name from data into its TYPE using exact, case-sensitive compares. Names are
 * camelCase apart from teleportation_ensure. Anything that does not match, null included, gives
 * NONE, so a misspelt name in data becomes no trap rather than an error.
 */
namespace RogueLib.MAP.TRAP
{
	public static class Trap
	{
		public static TYPE getType(string name)
		{
			if (name == "landMine")
			{
				return TYPE.LANDMINE;
			}
			if (name == "rust")
			{
				return TYPE.RUST;
			}
			if (name == "sleepingGas")
			{
				return TYPE.SLEEPINGGAS;
			}
			if (name == "poison")
			{
				return TYPE.POISON;
			}
			if (name == "teleportation")
			{
				return TYPE.TELEPORTATION;
			}
			if (name == "pit")
			{
				return TYPE.PIT;
			}
			if (name == "bearTrap")
			{
				return TYPE.BEARTRAP;
			}
			if (name == "explosion")
			{
				return TYPE.EXPLOSION;
			}
			// Underscore form; the data must spell it exactly this way.
			if (name == "teleportation_ensure")
			{
				return TYPE.TELEPORTATIONENSURE;
			}
			if (name == "special")
			{
				return TYPE.SPECIAL;
			}
			if (name == "directTeleportation")
			{
				return TYPE.DIRECTTELEPORTATION;
			}
			return TYPE.NONE;
		}
	}
}
