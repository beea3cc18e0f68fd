/*
 * Item effects are built as a singly linked chain of SpecialItem objects. Create turns a command
 * key into an instance of the class registered under that key with SpecialItemIDAttribute, or into
 * a Lua wrapper when no class is registered. The caller then fills in Param, ItemTarget, ItemNo
 * and the other settings, and ExecuteStart runs Execute on each link in order.
 */
using System;
using Newtonsoft.Json.Linq;
using RogueLib.PLAYER;
using SLua;
using RenriRia.CS;

namespace RogueLib
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SpecialItemIDAttribute : RegisterAttribute
    {
        /// <summary>
        /// The keys are handed to RegisterAttribute, and Create finds a class by the command string
        /// passed to it. One class can carry several keys.
        /// </summary>
        public SpecialItemIDAttribute(params string[] keys) : base(keys)
        {
        }
    }

    [CustomLuaClass]
    public class SpecialItem
    {
        public enum ITEM_TARGET
        {
            NONE, PLAYERBAG, MAPITEM, PLAYER, BAG
        }
        protected SpecialItem next;

        protected JToken param;

        protected ITEM_TARGET itemTarget;

        protected int folderItemNo;

        protected string overwriteCheckName = string.Empty;

        protected int[] itemNo = new int[0];

        protected POINT position = new POINT();

        public SpecialItem Next { get { return next; } set { next = value; } }

        public JToken Param { set { param = value; } }

        public string OverwriteCheckName { set { overwriteCheckName = value; } }

        public ITEM_TARGET ItemTarget { set { itemTarget = value; } }

        public int FolderItemNo { get { return folderItemNo; } set { folderItemNo = value; } }

        public int[] ItemNo { get { return itemNo; } set { itemNo = value; } }

        public POINT Position { get { return position; } set { position = new POINT(value); } }

        /// <summary>
        /// Each Param accessor reads from a nested param object when the token has one and from the
        /// token itself otherwise, defaulting to empty, 0, 0f or false. Param must be set before
        /// any of them is called.
        /// </summary>
        public string ParamString(string name)
        {
            if (param["param"] != null) {
                return param["param"].GetOrDefault(name, string.Empty);
            } else {
                return param.GetOrDefault(name, string.Empty);
            }
        }

        public int ParamInt(string name)
        {
            if (param["param"] != null) {
                return param["param"].GetOrDefault(name, 0);
            } else {
                return param.GetOrDefault(name, 0);
            }
        }

        public float ParamFloat(string name)
        {
            if (param["param"] != null) {
                return param["param"].GetOrDefault(name, 0f);
            } else {
                return param.GetOrDefault(name, 0f);
            }
        }

        public bool ParamBool(string name)
        {
            if (param["param"] != null) {
                return param["param"].GetOrDefault(name, false);
            } else {
                return param.GetOrDefault(name, false);
            }
        }

        /// <summary>
        /// A string such as 3~5 is a range, so RangeInt is called with 3 and 6, the upper bound
        /// raised by one. A '~' at index 0 is not taken as a range. Any other text that int.Parse
        /// rejects throws FormatException.
        /// </summary>
        public int ParamIntParse(string parseText)
        {
            if (parseText == string.Empty) {
                return 0;
            }
            if (parseText.IndexOf('~') > 0) {
                var tmp1 = parseText.Split('~');
                return RogueDataManager.Random.RangeInt(int.Parse(tmp1[0]), int.Parse(tmp1[1]) + 1);
            } else {
                return int.Parse(parseText);
            }
        }

        /// <summary>
        /// An unregistered key raises NotRegisterdClass, and the key then becomes the Lua wrapper's
        /// LuaType, which is its default script function name.
        /// </summary>
        public static SpecialItem Create(string type)
        {
            try {
                var specialItem = RegisterAttributeContainer<SpecialItem, SpecialItemIDAttribute>.CreateEmptyObject(type);
                return specialItem;
            } catch (NotRegisterdClass) {
                return new SpecialItems.Lua(type);
            }
        }

        /// <summary>
        /// アイテム効果の起動
        /// </summary>
        public void ExecuteStart()
        {
            // Target settings are not passed along the chain, so each link has to be configured on
            // its own. Each link's Execute finishes before the next link starts.
            Execute();
            if (Next != null) {
                Next.ExecuteStart();
            }
        }
        public virtual void Execute()
        {
        }
    }
}
