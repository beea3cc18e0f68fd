// Stands in for SLua's attributes: CustomLuaClass (a class exported to Lua), LuaBinder (a class whose
// GetBindList registers binders, in its order), DoNotToLua (a member left out of the export).
using System;

namespace SLua
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
    public class CustomLuaClassAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class LuaBinderAttribute : Attribute
    {
        public int order;

        public LuaBinderAttribute(int order)
        {
            this.order = order;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class DoNotToLuaAttribute : Attribute
    {
    }
}
