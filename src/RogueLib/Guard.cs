/*
 * Decides whether an incoming element is guarded. If the element is in the "element" parameter
 * list, it rolls pow percent, or Prob when pow is zero, and returns true on success. Otherwise it
 * returns null.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UnityEngine;

namespace RogueLib
{
    [SpecialID("guard")]
    internal class Guard : Special
    {
        public override JToken OnEvent(JToken arg)
        {
            var element = (string)arg;
            int invokePercent = pow != 0 ? pow : Prob;
            // Only the parameter side is upper-cased, so a lowercase incoming element never
            // matches.
            if (param["element"].ToJArray().Any(t => ((string)t).ToUpper() == element))
            {
                if (Configure.GetBool("Game.Debug.PassiveSkillLog"))
                {
                    Debug.Log("on_guard判定");
                    Debug.Log("判定対象:" + element);
                    Debug.Log("発動確率:" + invokePercent + "%");
                }
                if (RogueDataManager.Random.Probability(invokePercent)
                    || Configure.GetBool("Game.DebugAlwaysInvokeSoul")) { return true; }
            }
            return null;
        }
    }
}
