/*
 * Returns the amplification bonus a monster fang gives one attack type in the current dungeon
 * area. It parses the fang's Amplify JSON as an array, picks the entries whose "area" equals the
 * current area id, and reads the multiplier for the attack type's key from that entry's "amplify"
 * object. A fallback is chosen by whether the fang's rarity is "SR+". The result is the multiplier
 * minus one.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Text;
using RenriRia.CS;
using Debug = UnityEngine.Debug;

namespace RogueLib
{
    public class AmplifyUtil
    {
        public AmplifyUtil()
        {
        }

        public static float GetAmplify(MonsterFang fang, AttackType attackType)
        {
            StringBuilder type = new StringBuilder();
            float ampify = 0f;
            int AreaId = MapManager.Instance.DungeonData.area.Id;
            JToken jToken = JsonConvert.DeserializeObject<JToken>(fang.Amplify);
            foreach (JToken j in jToken.ToJArray())
                if((int)j["area"] == AreaId)
                {
                    JToken rate = j["amplify"];
                    if (rate == null)
                    {
                        // An entry without "amplify" gets an empty object, so every key falls back
                        // to its default.
                        rate = new JObject();
                    }
                    Func<string, float, float, float> action = (string element, float srDefalut, float ssrDefault) =>
                    {
                        // The second argument passed to GetOrDefault is chosen here: the SR+ value
                        // when RarityString is exactly "SR+", the other value for any other
                        // rarity.
                        ampify = fang.RarityString == "SR+" ? rate.GetOrDefault<float>(element, ssrDefault) : rate.GetOrDefault<float>(element, srDefalut);
                        return ampify;
                    };
                    switch (attackType)
                    {
                        case AttackType.ATTACK:
                            ampify = action("attack", 1.5f, 2f);
                            break;
                        case AttackType.SKILL:
                            ampify = action("skill", 1.2f, 1.5f);
                            break;
                        case AttackType.SOUL:
                            ampify = action("soul", 1.2f, 1.5f);
                            break;
                        case AttackType.DSKILL:
                            ampify = action("d_skill", 1f, 1f);
                            break;
                    }
                }
            // Example: an SR+ fang with no "attack" key yields 2 - 1 = 1. If no entry matches the
            // area, ampify stays 0 and this returns -1; when several entries match, the last one
            // wins.
            return ampify - 1;
        }
    }
}
