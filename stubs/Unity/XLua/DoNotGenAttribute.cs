// Stand-in for the XLua plug-in (XLua.DoNotGenAttribute): keeps a member out of XLua's generated wrappers; no Lua runs here.
using System;

namespace XLua
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class DoNotGenAttribute : Attribute
    {
    }
}
