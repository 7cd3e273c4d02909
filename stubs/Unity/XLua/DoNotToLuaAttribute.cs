// Stand-in for the XLua plug-in (XLua.DoNotToLuaAttribute): hides a member from Lua scripts; no Lua runs here.
using System;

namespace XLua
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class DoNotToLuaAttribute : Attribute
    {
    }
}
