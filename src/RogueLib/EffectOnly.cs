/*
 * Plays only a visual effect at the source tile, scaled by pow as a percent (zero counts as 100),
 * and can set a delay from params.
 */
using RogueHelper;
using UnityEngine;

namespace RogueLib
{
    [SpecialID("effect_only")]
    internal class EffectOnly : Special
    {
        public override void ShowEffect()
        {
            if (pow == 0) { pow = 100; }
            effect.CreateEffectOnMapRoot(effectName, from.x, from.y, new Vector3(pow / 100.0f, pow / 100.0f));
            if (param["delay"] != null)
            {
                Delay = (int)param["delay"];
            }
        }
    }
}
