// Stand-in for the XLua plug-in (XLua.LuaEnv): the Lua environment the generated bridges lock and call through. There is
// no Lua interpreter: the environment keeps a plain value stack (LuaDLL.Lua works on it) and every call into Lua fails with
// an error, raised in C# by ThrowExceptionFromError.
using System;
using System.Collections.Generic;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        private static readonly Dictionary<IntPtr, LuaEnv> states = new Dictionary<IntPtr, LuaEnv>();
        private static int nextHandle;

        /// <summary>Taken by every bridge call: the Lua state must not be entered from two threads at once.</summary>
        public readonly object luaEnvLock = new object();

        /// <summary>Handle of this environment's state, passed to every LuaDLL.Lua function.</summary>
        public IntPtr rawL;

        public ObjectTranslator translator;

        internal int errorFuncRef = -1;

        /// <summary>The value stack; slot 1 is index 0.</summary>
        internal readonly List<object> stack = new List<object>();

        public LuaEnv()
        {
            lock (states)
            {
                rawL = new IntPtr(++nextHandle);
                states[rawL] = this;
            }
            translator = new ObjectTranslator(this);
        }

        internal static LuaEnv FromState(IntPtr L)
        {
            lock (states)
            {
                LuaEnv env;
                if (!states.TryGetValue(L, out env))
                    throw new InvalidOperationException("no Lua environment for this state (disposed?)");
                return env;
            }
        }

        /// <summary>
        /// Raises the error message on top of the stack as a LuaException, after cutting the stack back to oldTop.
        /// </summary>
        public void ThrowExceptionFromError(int oldTop)
        {
            object err = stack.Count > 0 ? stack[stack.Count - 1] : null;
            LuaDLL.Lua.lua_settop(rawL, oldTop);
            throw new LuaException(err == null ? "unknown Lua error" : err.ToString());
        }

        public void Dispose()
        {
            lock (states)
            {
                states.Remove(rawL);
            }
            stack.Clear();
        }
    }
}
