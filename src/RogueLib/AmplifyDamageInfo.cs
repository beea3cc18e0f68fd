/*
 * Pairs a damage multiplier with whether a flash is shown.
 */
namespace RogueLib {
    public struct AmplifyDamageInfo
    {
        public float Amplifier;
        public bool ShowFlash;
    }
}
