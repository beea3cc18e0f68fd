/*
 * Returns pow_brave instead of pow when pow_brave is set and the player's brave chain count
 * reaches need_brave (default 0). Otherwise it returns pow.
 */
using Newtonsoft.Json.Linq;
using RenriRia.CS;

namespace RogueLib
{
    [SpecialID("value")]
    internal class Value : Special
    {
        /// <summary>
        /// 引数、または出力結果のパワーを与える。
        /// </summary>
        public override JToken OnEvent(JToken arg)
        {
            if (PlayerManager.Instance.playerClass.braveChainCount >= param.GetOrDefault("need_brave", 0)
                && param["pow_brave"] != null)
            {
                return param.GetOrDefault("pow_brave", 0);
            }
            return pow;
        }
    }
}
