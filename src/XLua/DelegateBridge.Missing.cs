/*
 * Hot-patch bridge methods that pass a call on to the Lua function this bridge holds. Each typed
 * method packs its parameters into Call, which pushes them on the Lua stack, runs the function
 * under the error handler and reads back at most one result as the requested Type. Void methods
 * pass null as that Type, so no result is asked for; the others cast Call's object back to their
 * return type. Call touches the Lua state only inside the lock on luaEnv.luaEnvLock, and it leaves
 * the stack at the height it found.
 */
namespace XLua
{
    using System;
	using System.Collections.Generic;

    // The bridge methods that the hot-patch hooks of the first commit's files call and that
    // DelegateBridge.cs does not hold, with the generated signatures and one shared body. An instance parameter comes
    // first as object; a static method has none. Those that name the game's own classes are in
    // DelegateBridge.Missing.Game.cs.
    public partial class DelegateBridge : DelegateBridgeBase
    {
        
        /// <summary>
        /// The body that the generated methods share: calls the Lua function with the arguments and gives its
        /// first result as the type asked for (none for null).
        /// </summary>
        private object Call(Type result, params object[] args)
        {
            // The push, call and pop sequence must run as one unit under this lock, or pushes from
            // another caller on the shared Lua state could interleave with these.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                // Pushes the error handler and gets its stack index, so errFunc - 1 is the height
                // on entry and the function pushed next sits at errFunc + 1. For example, on a
                // stack of 4 slots errFunc is 5, the function lands at 6 and p0 at 7.
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                // Value-type arguments (int, bool, float, Color, Rect) arrive here boxed by the
                // params array.
                foreach (object arg in args)
                    translator.PushAny(L, arg);
                // Lua's pcall pops the function and its args.Length arguments. Asking for 1 result
                // leaves exactly one value at errFunc + 1 (nil when the function returns nothing,
                // the first value when it returns more); asking for 0 discards all results.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, args.Length, result == null ? 0 : 1, errFunc);
                // On failure the error becomes a C# exception, so nothing below runs; errFunc - 1
                // is the stack height before the handler was pushed.
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result has to be read here, before the stack is cut back below it.
                object __gen_ret = result == null ? null : translator.GetObject(L, errFunc + 1, result);
                // Drops the result and the error handler, restoring the height found on entry: in
                // the example above, back to 4. Without this, each call would leave two slots
                // behind on the stack.
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        public void __Gen_Delegate_Imp6(object p0)
        {
            // Passing null as the type asks Lua for no result, and Call's null return is ignored.
            Call(null, p0);
        }

        public string __Gen_Delegate_Imp10(object p0)
        {
            return (string)Call(typeof(string), p0);
        }

        public bool __Gen_Delegate_Imp11(object p0)
        {
            // This is an unboxing cast: if Call gives null, it throws NullReferenceException
            // rather than returning false.
            return (bool)Call(typeof(bool), p0);
        }

        public void __Gen_Delegate_Imp12(object p0, bool p1)
        {
            Call(null, p0, p1);
        }

        public void __Gen_Delegate_Imp16(object p0, object p1, bool p2)
        {
            Call(null, p0, p1, p2);
        }

        public void __Gen_Delegate_Imp17(object p0, object p1)
        {
            Call(null, p0, p1);
        }

        public void __Gen_Delegate_Imp19(object p0, object p1, object p2)
        {
            Call(null, p0, p1, p2);
        }

        public void __Gen_Delegate_Imp26(object p0, int p1, int p2, object p3)
        {
            Call(null, p0, p1, p2, p3);
        }

        public void __Gen_Delegate_Imp27(object p0, int p1)
        {
            Call(null, p0, p1);
        }

        public void __Gen_Delegate_Imp28(object p0, float p1)
        {
            Call(null, p0, p1);
        }

        public System.Collections.Generic.IList<string> __Gen_Delegate_Imp29(object p0)
        {
            return (System.Collections.Generic.IList<string>)Call(typeof(System.Collections.Generic.IList<string>), p0);
        }

        public void __Gen_Delegate_Imp38(object p0, object p1, int p2)
        {
            Call(null, p0, p1, p2);
        }

        public void __Gen_Delegate_Imp41(object p0, int p1, int p2)
        {
            Call(null, p0, p1, p2);
        }

        public void __Gen_Delegate_Imp42(object p0, int p1, bool p2)
        {
            Call(null, p0, p1, p2);
        }

        public string[] __Gen_Delegate_Imp45(object p0, object p1)
        {
            return (string[])Call(typeof(string[]), p0, p1);
        }

        public bool __Gen_Delegate_Imp46(object p0, object p1)
        {
            return (bool)Call(typeof(bool), p0, p1);
        }

        public System.Collections.IEnumerator __Gen_Delegate_Imp47(object p0, int p1, int p2)
        {
            return (System.Collections.IEnumerator)Call(typeof(System.Collections.IEnumerator), p0, p1, p2);
        }

        public System.Collections.IEnumerator __Gen_Delegate_Imp60(object p0, object p1)
        {
            return (System.Collections.IEnumerator)Call(typeof(System.Collections.IEnumerator), p0, p1);
        }

        public System.Collections.IEnumerator __Gen_Delegate_Imp66(object p0, object p1, object p2)
        {
            return (System.Collections.IEnumerator)Call(typeof(System.Collections.IEnumerator), p0, p1, p2);
        }

        public void __Gen_Delegate_Imp82(object p0, PelleVex.GAPlayerSite p1, object p2)
        {
            Call(null, p0, p1, p2);
        }

        public string __Gen_Delegate_Imp112(object p0, object p1)
        {
            return (string)Call(typeof(string), p0, p1);
        }

        public void __Gen_Delegate_Imp158(object p0, int p1, object p2, object p3, int p4)
        {
            Call(null, p0, p1, p2, p3, p4);
        }

        public UnityEngine.Texture __Gen_Delegate_Imp182(object p0, object p1)
        {
            return (UnityEngine.Texture)Call(typeof(UnityEngine.Texture), p0, p1);
        }

        public void __Gen_Delegate_Imp186(object p0, int p1, int p2, bool p3)
        {
            Call(null, p0, p1, p2, p3);
        }

        /// <summary>
        /// There is no leading object parameter, so the three arguments are pushed as given and the
        /// Color result is unboxed.
        /// </summary>
        public UnityEngine.Color __Gen_Delegate_Imp187(UnityEngine.Color p0, UnityEngine.Color p1, float p2)
        {
            return (UnityEngine.Color)Call(typeof(UnityEngine.Color), p0, p1, p2);
        }

        public void __Gen_Delegate_Imp189(object p0, float p1, object p2)
        {
            Call(null, p0, p1, p2);
        }

        public byte[] __Gen_Delegate_Imp383(object p0, object p1, UnityEngine.Rect p2)
        {
            return (byte[])Call(typeof(byte[]), p0, p1, p2);
        }

        public void __Gen_Delegate_Imp426(object p0, object p1, object p2, bool p3)
        {
            Call(null, p0, p1, p2, p3);
        }

        public System.Collections.IEnumerator __Gen_Delegate_Imp487(object p0, object p1, object p2, object p3, object p4)
        {
            return (System.Collections.IEnumerator)Call(typeof(System.Collections.IEnumerator), p0, p1, p2, p3, p4);
        }

        public object __Gen_Delegate_Imp532(object p0)
        {
            // The cast to object does nothing, yet typeof(object) still makes Call ask Lua for one
            // result.
            return (object)Call(typeof(object), p0);
        }
        
        
    }
}
