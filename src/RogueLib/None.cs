/*
 * A special whose effect on a character does nothing.
 */
using RenriRia.CS;
using UnityEngine;

namespace RogueLib
{
    [SpecialID("none")]
    internal class None : Special
    {
        public override void EffectToCharacter(CharacterData target)
        {
        }
    }
}
