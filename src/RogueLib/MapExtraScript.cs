/*
 * Declares MapExtraScript, an empty class with no members or behaviour.
 */
namespace RogueLib
{

	public class MapExtraScript
	{
	}

}
