/*
 * Registers the "change" special item, whose Execute does nothing.
 */
namespace RogueLib.SpecialItems
{
    [SpecialItemID("change")]
    internal class Change : SpecialItem
    {
        public override void Execute()
        {
        }
    }
}
