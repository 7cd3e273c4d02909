// Stand-in for the XLua plug-in (XLua.LuaCallCSharpAttribute): marks members that Lua scripts may call; no Lua runs here.
using System;

namespace XLua
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class LuaCallCSharpAttribute : Attribute
    {
    }
}
