/*
 * Runs a Lua script function as an item effect, for the lua key and for any command key that has
 * no registered class.
 */
using Newtonsoft.Json.Linq;
using SLua;
using RenriRia.CS;

namespace RogueLib.SpecialItems
{
    [SpecialItemID("lua")]
    class Lua : SpecialItem
    {
        public string LuaType = string.Empty;
        public Lua()
        {
        }

        public Lua(string luaType)
        {
            LuaType = luaType;
        }

        public override void Execute()
        {
            // The param's function value names the script and falls back to LuaType. A function
            // that is not defined is ignored. The effect object itself is passed to the script.
            var functionName = param.GetOrDefault("function", LuaType);
            if (functionName != string.Empty && ScriptMachine.Instance.HasFunction(functionName)) {
                ScriptMachine.Instance.Execute(functionName, this);
            }
        }
    }
}
