/*
 * Sends events and character effects to the script named "Specials." plus the lua_type parameter,
 * using the LuaType field when that parameter is missing.
 */
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using RogueHelper;

namespace RogueLib
{
    [SpecialID("lua")]
    internal class Lua : Special
    {
        public string LuaType;
        public Lua() : base()
        {
        }
        public Lua(string luaType) : base()
        {
            LuaType = luaType;
        }

        public override JToken OnEvent(JToken arg)
        {
            var result = ScriptMachine.Instance.Execute("Specials." + param.GetOrDefault("lua_type", LuaType), this, arg);
            // A non-null script result is wrapped as a JValue, and null means no result.
            return result != null 
                ? new JValue(result)
                : null;
        }

        public override void EffectToCharacter(CharacterData target)
        {
            ScriptMachine.Instance.Execute("Specials." + param.GetOrDefault("lua_type", LuaType), this, target);
        }
    }
}
