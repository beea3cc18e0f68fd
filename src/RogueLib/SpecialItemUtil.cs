/*
 * Converts effect JSON into a SpecialItem chain. A single object gives one effect, and an array
 * gives effects linked through Next in array order.
 */
using Newtonsoft.Json.Linq;
using RogueLib;

namespace RogueLib
{
    public class SpecialItemUtil
    {
        public SpecialItemUtil()
        {
        }

        /// <summary>
        /// Each entry needs a command key, which is lowercased before lookup. Its param value is
        /// used if present, else its params value, else Param stays unset. A single object without
        /// command returns null.
        /// </summary>
        public static SpecialItem CreateSpecial(JToken param)
        {
            var tmpArray = param as JArray;
            if (tmpArray == null) {
                if (param["command"] == null) {
                    return null;
                }
                var type = ((string)param["command"]).ToLower();
                SpecialItem spec = SpecialItem.Create(type);
                if (param["param"] != null) {
                    spec.Param = param["param"];
                } else if (param["params"] != null) {
                    spec.Param = param["params"];
                }
                return spec;
            } else {
                SpecialItem first = null;
                SpecialItem spec = null;
                // Array entries without command are skipped, so [{command:A},{x:1},{command:B}]
                // gives A followed by B. An array with no usable entry returns null. spec always
                // points at the tail, so new links are appended there.
                foreach (JToken json in tmpArray) {
                    if (json["command"] == null) {
                        continue;
                    }
                    var type = ((string)json["command"]).ToLower();
                    if (first == null) {
                        first = SpecialItem.Create(type);
                        if (json["param"] != null) {
                            first.Param = json["param"];
                        } else if (json["params"] != null) {
                            first.Param = json["params"];
                        }
                        spec = first;
                    } else {
                        spec.Next = SpecialItem.Create(type);
                        if (json["param"] != null) {
                            spec.Next.Param = json["param"];
                        } else if (json["params"] != null) {
                            spec.Next.Param = json["params"];
                        }
                        spec = spec.Next;
                    }
                }
                return first;
            }
        }
    }
}
