// Stand-in for the XLua plug-in (XLua.LuaException): the error a failed Lua call raises in C#.
using System;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
