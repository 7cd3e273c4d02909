// Stand-in for the XLua plug-in (XLua.LuaDLL.Lua): the Lua C API calls that the generated XLua.DelegateBridge makes. There
// is no Lua interpreter: these work on the stand-in stack that LuaEnv keeps, and lua_pcall always fails with an error
// message, since no Lua function can exist here.
using System;

namespace XLua.LuaDLL
{
    public static class Lua
    {
        public const int LUA_ERRRUN = 2;

        internal static void Push(IntPtr L, object o)
        {
            LuaEnv.FromState(L).stack.Add(o);
        }

        /// <summary>Absolute stack position (1-based) of a Lua index; negative indices count from the top.</summary>
        private static int Absolute(LuaEnv env, int index)
        {
            return index < 0 ? env.stack.Count + 1 + index : index;
        }

        internal static object At(IntPtr L, int index)
        {
            LuaEnv env = LuaEnv.FromState(L);
            int i = Absolute(env, index);
            return i >= 1 && i <= env.stack.Count ? env.stack[i - 1] : null;
        }

        public static int lua_gettop(IntPtr L)
        {
            return LuaEnv.FromState(L).stack.Count;
        }

        /// <summary>Cuts the stack to the index, or pads it with nils up to it.</summary>
        public static void lua_settop(IntPtr L, int newTop)
        {
            LuaEnv env = LuaEnv.FromState(L);
            int n = Absolute(env, newTop);
            if (n < 0)
                n = 0;
            while (env.stack.Count > n)
                env.stack.RemoveAt(env.stack.Count - 1);
            while (env.stack.Count < n)
                env.stack.Add(null);
        }

        /// <summary>Pushes the error handler and returns its index. No Lua handler exists: it is nil.</summary>
        public static int load_error_func(IntPtr L, int reference)
        {
            Push(L, null);
            return lua_gettop(L);
        }

        /// <summary>Pushes the registry value of a reference. No Lua function exists here: it is nil.</summary>
        public static void lua_getref(IntPtr L, int reference)
        {
            Push(L, null);
        }

        /// <summary>
        /// Pops the function and its nArgs arguments and, there being no Lua to run it, leaves an error message and
        /// returns LUA_ERRRUN.
        /// </summary>
        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc)
        {
            LuaEnv env = LuaEnv.FromState(L);
            lua_settop(L, env.stack.Count - nArgs - 1);
            Push(L, "attempt to call a Lua function: no Lua runtime in this build");
            return LUA_ERRRUN;
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            Push(L, value);
        }

        public static void lua_pushnumber(IntPtr L, double value)
        {
            Push(L, value);
        }

        public static void lua_pushstring(IntPtr L, string value)
        {
            Push(L, value);
        }

        public static void xlua_pushinteger(IntPtr L, int value)
        {
            Push(L, value);
        }

        public static void xlua_pushuint(IntPtr L, uint value)
        {
            Push(L, value);
        }

        /// <summary>Lua truth: only nil and false are false.</summary>
        public static bool lua_toboolean(IntPtr L, int index)
        {
            object o = At(L, index);
            return o != null && !(o is bool && !(bool)o);
        }

        /// <summary>Strings and numbers give their text; anything else gives null.</summary>
        public static string lua_tostring(IntPtr L, int index)
        {
            object o = At(L, index);
            if (o is string)
                return (string)o;
            if (o is int || o is uint || o is long || o is double)
                return Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
            return null;
        }

        public static double lua_tonumber(IntPtr L, int index)
        {
            object o = At(L, index);
            if (o is int || o is uint || o is long || o is double)
                return Convert.ToDouble(o);
            double d;
            if (o is string && double.TryParse((string)o, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
                return d;
            return 0;
        }

        /// <summary>A number's integer part; 0 for nil or anything not numeric.</summary>
        public static int xlua_tointeger(IntPtr L, int index)
        {
            return (int)lua_tonumber(L, index);
        }
    }
}
