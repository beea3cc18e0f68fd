/*
 * Computes a damage bonus from JSON parameters keyed by area id, target trait and player HP
 * percentage. Each matching entry adds its value minus one to a running float, so bonuses add
 * together rather than multiply. The area bonus is checked first and is the only one kept while
 * the player class is sealed. Target and HP checks follow, and some of their matches also request
 * a flash.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace RogueLib
{
    [SpecialID("amplify")]
    internal class Amplify : Special
    {
        /// <summary>
        /// ダメージ計算用のintでのため、floatで計算して返す。
        /// </summary>
        public override AmplifyDamageInfo AmplifyDamage(CharacterData target)
        {
            var amplifier = 0.0f;
            bool showFlash = false;
            // The area id is turned into a string so it can be compared with the JSON keys under
            // "area".
            var nowAreaId = string.Empty + MapManager.Instance.DungeonData.area.Id;

            if (param["area"] != null)
            {
                foreach (var pair in (JObject)param["area"])
                {
                    if (pair.Key == nowAreaId)
                    {
                        // A value of 1.5 adds 0.5, and a value of 1 adds nothing.
                        amplifier += (float)pair.Value - 1;
                    }
                }
            }
            
            if (PlayerManager.Instance.playerClass.IsSeal)
            {
                if (Configure.GetBool("Game.DebugLog.Seal"))
                {
                    Debug.Log($"ソウル封印中なのでエリア特攻以外のon_attackは発動しない。");
                }
                return new AmplifyDamageInfo { Amplifier = amplifier, ShowFlash = showFlash };
            }

            if (param["target"] != null)
            {
                foreach (var pair in (JObject)param["target"])
                {
                    // Non-enemy targets get no target bonus. A status match also flashes, while
                    // driver parameter, race or property matches add without a flash.
                    if (target.Type == CharacterType.Enemy)
                    {
                        if (target.IsStatus(pair.Key))
                        {
                            showFlash = true;
                            amplifier += (float)pair.Value - 1;
                        }
                        else if (target.IsDriverParam(pair.Key)
                                || target.IsRaceType(pair.Key)
                                || target.IsProperty(pair.Key))
                        {
                            amplifier += (float)pair.Value - 1;
                        }
                    }
                }
            }

            if (param["hp"] != null)
            {
                var nowHp = PlayerManager.Instance.playerClass.hitPoint;
                var maxHp = PlayerManager.Instance.playerClass.maxHitPoint;
                foreach (var pair in (JObject)param["hp"])
                {
                    // The key is a percent threshold worked out with integer math. With maxHp 250
                    // and key "30", the threshold is 75, so HP of 75 or less triggers. Every
                    // threshold that is met adds its value.
                    if (nowHp <= maxHp * int.Parse(pair.Key) / 100)
                    {
                        amplifier += (float)pair.Value - 1;
                        showFlash = true;
                    }
                }
            }
            return new AmplifyDamageInfo { Amplifier = amplifier, ShowFlash = showFlash };
        }
    }
}
