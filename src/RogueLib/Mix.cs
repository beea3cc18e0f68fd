/*
 * Runs several child specials as one. Execute builds the children from the "specials" array,
 * copies scope, source, skill type and target fang into each, then runs the base flow. ShowEffect
 * and its delay come from the first child only. EffectToCharacter applies each child to the target
 * in order, with its own checks. Execute must run before ShowEffect or EffectToCharacter, because
 * both read the list it fills.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RogueHelper;
using RenriRia.CS;

namespace RogueLib
{
    [SpecialID("mix")]
    internal class Mix : Special
    {
        List<Special> specials;
        protected override bool CanExecuteDeadOrAlive { get => true; }

        public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir)
        {
            specials = (param["specials"] as JArray).Select(json =>
            {
                var typeLower = ((string)json["type"]).ToLower();
                var special = Special.Create(typeLower);
                special.SetParam(json);
                special.SetScope(Scope);
                special.SetFrom(_from);
                special.skillType = skillType;
                special.targetFang = targetFang;
                if (Configure.GetBool("DF-5034") && targetFang != null && !targetFang.IsIncludeVersion("3.04"))
                {
                    special.SetElement();
                }
                return special;
            }).ToList();
            base.Execute(_from, targets, dir);
        }

        public override void ShowEffect()
        {
            specials[0].ShowEffect();
            Delay = specials[0].Delay;
        }

        public override void EffectToCharacter(CharacterData target)
        {
            foreach (var special in specials)
            {
                special.fromCharacter = fromCharacter;
                // Each child rolls its own hit rate, so some children can apply while others miss.
                // If a child kills the target, the IsDead check skips the children after it.
                if (!RogueDataManager.Random.Probability(special.HitRate)) { continue; }
                if (target.IsDead) { continue; }
                if (!special.CanEffectToCharacter(target)) { continue; }
                // Targets with this driver param accept only Attack and Blowback children.
                if (target.IsDriverParam("ExcludeScope_WithoutAttack")
                    && !(special is Specials.Attack)
                    && !(special is Specials.Blowback))
                { continue; }

                special.EffectToCharacter(target);
                var saveProtect = special.Scope.param.GetOrDefault("protect_type", string.Empty);
                // protect_type is cleared during the revenge check, then restored from the child's
                // scope parameters.
                special.Scope.ProtectType = string.Empty;
                CheckOnRevenge(target, special);
                special.Scope.ProtectType = saveProtect;
            }
        }

        public override void SetElement()
        {
            var specialsJson = param["specials"] as JArray;
            foreach (var json in specialsJson)
            {
                var special = Special.Create(json["type"].ToString());
                special.SetParam(json);
                special.targetFang = targetFang;
                special.param["element"] = json["element"];
                special.SetElement();
                // The loop stops at the first child whose element is non-empty. If no child has
                // one, element keeps the last child's value.
                element = special.element;
                if (!string.IsNullOrEmpty(element))
                {
                    break;
                }
            }
        }
    }
}
