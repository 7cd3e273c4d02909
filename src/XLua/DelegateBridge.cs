/*
 * Forwards C# calls to a single Lua function held by reference. Each public method takes one fixed
 * parameter list, pushes those values onto the Lua stack and calls the function found through
 * luaReference. Every method runs the same steps under luaEnv.luaEnvLock: it pushes the error
 * handler from errorFuncRef, then the function, then the arguments through the shared
 * ObjectTranslator or the raw LuaDLL push calls. It then runs lua_pcall, converts any return
 * values and cuts the stack back to its height before the call. The handler's stack slot, errFunc,
 * anchors all index arithmetic: results start at errFunc + 1, and errFunc - 1 is the height to
 * restore. A non-zero pcall status is handed to luaEnv.ThrowExceptionFromError.
 */
namespace XLua
{
    using System;
	using System.Collections.Generic;

    public partial class DelegateBridge : DelegateBridgeBase
    {
        
        
        /// <summary>
        /// Calls the referenced Lua function with two arguments and keeps nothing it returns,
        /// because pcall is asked for zero results. p0 goes through PushAny, which converts by the
        /// runtime type of the object, while the EffectType value uses Push with its static type.
        /// </summary>
        public void __Gen_Delegate_Imp347(object p0, PelleVex.MahjongSoundPlay.EffectType p1)
        {
            // Holds the environment lock for the whole push, call and pop sequence, so no other
            // thread can change the shared Lua stack in between. .NET monitors are reentrant, so a
            // callback from Lua into C# on the same thread can take this lock again.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                // The code uses the returned value as the handler's stack index. Worked example:
                // with 3 values already on the stack, the handler is at 4, the function at 5 and
                // the two arguments at 6 and 7; afterwards the stack is cut back to height 3,
                // which is errFunc - 1.
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                // The function must be pushed after the handler and before the arguments, because
                // lua_pcall expects the function directly below its arguments.
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                // The count 2 must match the number of values pushed above. lua_pcall removes the
                // function and its arguments, and it runs the handler at errFunc on an error
                // before returning a non-zero status.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                // On a non-zero status the error is handed to luaEnv.ThrowExceptionFromError
                // together with errFunc - 1, the stack height from before this call.
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // Drops the handler and anything left above it, so the stack is exactly as the
                // caller had it. Without this, every call would leave at least the handler slot
                // behind.
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Four arguments and no results. The PersonSex value uses its typed Push overload between
        /// the object arguments, so the Lua side receives the arguments in parameter order.
        /// </summary>
        public void __Gen_Delegate_Imp348(object p0, object p1, PelleVex.PersonSex p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                // p3 is the last argument and ends up on top of the stack; lua_pcall finds the
                // function four slots below it.
                translator.PushAny(L, p3);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Takes the same two arguments as the EffectType method above, but asks pcall for one
        /// result and returns it as a string.
        /// </summary>
        public string __Gen_Delegate_Imp349(object p0, PelleVex.MahjongSoundPlay.EffectType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                // With nresults set to 1, Lua pads a missing return value with nil and drops any
                // extra ones, so exactly one value sits at errFunc + 1 after a successful call.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result is read before settop removes it from the stack; reading it after the
                // cut would see a slot that is no longer in use.
                string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Each of the four arguments goes through PushAny and is converted by the runtime type of
        /// the object passed.
        /// </summary>
        public void __Gen_Delegate_Imp350(object p0, object p1, object p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Passes five values in and reads five back. The Lua function's first return value becomes
        /// the method result, and the next four overwrite the ref parameters in the order they were
        /// passed. Example: if Lua returns true, "a", "b", "c", 7, then p1 to p3 become those
        /// strings, p4 becomes 7 and the method returns true.
        /// </summary>
        public bool __Gen_Delegate_Imp351(object p0, ref string p1, ref string p2, ref string p3, ref int p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // The ref strings and the int are pushed with raw LuaDLL calls rather than through
                // the translator; their values on entry are what the Lua function receives.
                LuaDLL.Lua.lua_pushstring(L, p1);
				LuaDLL.Lua.lua_pushstring(L, p2);
				LuaDLL.Lua.lua_pushstring(L, p3);
				LuaDLL.Lua.xlua_pushinteger(L, p4);
                
                // Five arguments in and five results out; if Lua returns fewer than five values,
                // lua_pcall fills the remaining result slots with nil.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 5, 5, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
				// Results sit from errFunc + 1 upward. The first return value at +1 is the
				// boolean, so the ref outputs start at +2 and end with the integer at +5.
				p1 = LuaDLL.Lua.lua_tostring(L, errFunc + 2);
				p2 = LuaDLL.Lua.lua_tostring(L, errFunc + 3);
				p3 = LuaDLL.Lua.lua_tostring(L, errFunc + 4);
				p4 = LuaDLL.Lua.xlua_tointeger(L, errFunc + 5);
				// The boolean is read last, but still before settop. lua_toboolean gives false for
				// both nil and false, so a missing first return value makes the method return
				// false.
				bool __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                // One settop removes all five results and the handler together.
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Calls with one argument and converts the single result with GetObject for LoginData. The
        /// explicit cast throws InvalidCastException if the object that comes back is of an
        /// unrelated type.
        /// </summary>
        public RenvoVio.BaseCom.LoginData __Gen_Delegate_Imp352(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                RenvoVio.BaseCom.LoginData __gen_ret = (RenvoVio.BaseCom.LoginData)translator.GetObject(L, errFunc + 1, typeof(RenvoVio.BaseCom.LoginData));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the one result to Dictionary&lt;string, PelleVex.Account&gt;. The type passed
        /// to GetObject and the cast target are the same closed generic type.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, PelleVex.Account> __Gen_Delegate_Imp353(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.Dictionary<string, PelleVex.Account> __gen_ret = (System.Collections.Generic.Dictionary<string, PelleVex.Account>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, PelleVex.Account>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument and one result, converted to an XElement through the translator.
        /// </summary>
        public System.Xml.Linq.XElement __Gen_Delegate_Imp354(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Xml.Linq.XElement __gen_ret = (System.Xml.Linq.XElement)translator.GetObject(L, errFunc + 1, typeof(System.Xml.Linq.XElement));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument, with the result converted to a string-keyed dictionary of
        /// PelleVex.AddressInfo in the same way as the Account dictionary above.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, PelleVex.AddressInfo> __Gen_Delegate_Imp355(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.Dictionary<string, PelleVex.AddressInfo> __gen_ret = (System.Collections.Generic.Dictionary<string, PelleVex.AddressInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, PelleVex.AddressInfo>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the return value the same way as the one-argument AddressInfo method, but
        /// pushes a second object argument, and the count 2 given to pcall covers both.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, PelleVex.AddressInfo> __Gen_Delegate_Imp356(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.Dictionary<string, PelleVex.AddressInfo> __gen_ret = (System.Collections.Generic.Dictionary<string, PelleVex.AddressInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, PelleVex.AddressInfo>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the single result to Nearby with GetObject and a cast.
        /// </summary>
        public Nearby __Gen_Delegate_Imp357(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                Nearby __gen_ret = (Nearby)translator.GetObject(L, errFunc + 1, typeof(Nearby));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two object arguments and one result, converted to city.
        /// </summary>
        public city __Gen_Delegate_Imp358(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                city __gen_ret = (city)translator.GetObject(L, errFunc + 1, typeof(city));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The result goes through translator.GetDelegate, the delegate-specific conversion,
        /// instead of GetObject and a cast, producing a PelleVex.GetTextDelegate.
        /// </summary>
        public PelleVex.GetTextDelegate __Gen_Delegate_Imp359(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PelleVex.GetTextDelegate __gen_ret = translator.GetDelegate<PelleVex.GetTextDelegate>(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the single result to PelleVex.AlertButton with GetObject and a cast.
        /// </summary>
        public PelleVex.AlertButton __Gen_Delegate_Imp360(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PelleVex.AlertButton __gen_ret = (PelleVex.AlertButton)translator.GetObject(L, errFunc + 1, typeof(PelleVex.AlertButton));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Like the GetTextDelegate method, the result goes through GetDelegate, here for a
        /// parameterless System.Action.
        /// </summary>
        public System.Action __Gen_Delegate_Imp361(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // GetDelegate reads the slot before settop runs; after the stack is cut back, only
                // the converted delegate remains.
                System.Action __gen_ret = translator.GetDelegate<System.Action>(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Five arguments and no results. The trailing bool uses lua_pushboolean, so Lua receives a
        /// boolean rather than a boxed object.
        /// </summary>
        public void __Gen_Delegate_Imp362(object p0, object p1, object p2, object p3, bool p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                LuaDLL.Lua.lua_pushboolean(L, p4);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 5, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Six arguments, five objects through PushAny and a final bool, which matches the count 6
        /// given to lua_pcall.
        /// </summary>
        public void __Gen_Delegate_Imp363(object p0, object p1, object p2, object p3, object p4, bool p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                LuaDLL.Lua.lua_pushboolean(L, p5);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 6, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Ten arguments and no results. The two BtnColor values in positions 7 and 8 use the typed
        /// Push, and the final bool is pushed raw. If a parameter is added or removed, the count 10
        /// given to lua_pcall must change with it, or a different slot would be called as the
        /// function.
        /// </summary>
        public void __Gen_Delegate_Imp364(object p0, object p1, object p2, object p3, object p4, object p5, object p6, PelleVex.BtnColor p7, PelleVex.BtnColor p8, bool p9)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                translator.PushAny(L, p5);
                translator.PushAny(L, p6);
                translator.Push(L, p7);
                translator.Push(L, p8);
                LuaDLL.Lua.lua_pushboolean(L, p9);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 10, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Takes the same first ten arguments as the method above plus a trailing object p10, so
        /// lua_pcall gets eleven values.
        /// </summary>
        public void __Gen_Delegate_Imp365(object p0, object p1, object p2, object p3, object p4, object p5, object p6, PelleVex.BtnColor p7, PelleVex.BtnColor p8, bool p9, object p10)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                translator.PushAny(L, p5);
                translator.PushAny(L, p6);
                translator.Push(L, p7);
                translator.Push(L, p8);
                LuaDLL.Lua.lua_pushboolean(L, p9);
                // p10 is pushed after the bool, so the Lua side receives it as the eleventh
                // argument.
                translator.PushAny(L, p10);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 11, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Five arguments and no results. The BtnColor in third position uses its typed overload
        /// and the rest go through PushAny.
        /// </summary>
        public void __Gen_Delegate_Imp366(object p0, object p1, PelleVex.BtnColor p2, object p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 5, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Ten object arguments, each through PushAny, and no results.
        /// </summary>
        public void __Gen_Delegate_Imp367(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                translator.PushAny(L, p5);
                translator.PushAny(L, p6);
                translator.PushAny(L, p7);
                translator.PushAny(L, p8);
                translator.PushAny(L, p9);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 10, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Reads the result into a GAGender through translator.Get with an out parameter, the typed
        /// getter, instead of GetObject and a cast.
        /// </summary>
        public PelleVex.GAGender __Gen_Delegate_Imp368(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The declaration and the read share one line; the out call definitely assigns
                // __gen_ret before it is returned.
                PelleVex.GAGender __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Uses the same typed out-parameter read as the GAGender method, here producing a
        /// GAPlayerState.
        /// </summary>
        public PelleVex.GAPlayerState __Gen_Delegate_Imp369(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PelleVex.GAPlayerState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Pushes an object and a GAPlayerState and keeps no results. The typed Push here matches
        /// the typed Get in the method above.
        /// </summary>
        public void __Gen_Delegate_Imp370(object p0, PelleVex.GAPlayerState p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Converts the single result to PelleVex.Player with GetObject and a cast.
        /// </summary>
        public PelleVex.Player __Gen_Delegate_Imp371(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PelleVex.Player __gen_ret = (PelleVex.Player)translator.GetObject(L, errFunc + 1, typeof(PelleVex.Player));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two object arguments and one result converted to XElement; it differs from the
        /// one-argument XElement method only in the extra push and the count 2.
        /// </summary>
        public System.Xml.Linq.XElement __Gen_Delegate_Imp372(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Xml.Linq.XElement __gen_ret = (System.Xml.Linq.XElement)translator.GetObject(L, errFunc + 1, typeof(System.Xml.Linq.XElement));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Reads the result into GAUILib through the typed out-parameter getter.
        /// </summary>
        public PelleVex.GAUILib __Gen_Delegate_Imp373(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PelleVex.GAUILib __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Mixes raw pushes with translator pushes. The uint goes through xlua_pushuint and the int
        /// through xlua_pushinteger, while the three objects use PushAny; the count of 5 covers all
        /// of them.
        /// </summary>
        public void __Gen_Delegate_Imp374(object p0, uint p1, object p2, object p3, int p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushuint(L, p1);
				translator.PushAny(L, p2);
				translator.PushAny(L, p3);
				LuaDLL.Lua.xlua_pushinteger(L, p4);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 5, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Takes no arguments. Only the function sits above the handler, so lua_pcall is given 0,
        /// and the single result replaces the function at errFunc + 1.
        /// </summary>
        public PelleVex.CoroutineManager __Gen_Delegate_Imp375()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PelleVex.CoroutineManager __gen_ret = (PelleVex.CoroutineManager)translator.GetObject(L, errFunc + 1, typeof(PelleVex.CoroutineManager));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Pushes a MsgBody with the typed Push and converts the single result to
        /// System.Collections.IEnumerator with GetObject and a cast.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp376(object p0, PelleVex.CoroutineManager.MsgBody p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same call shape as the MsgBody method, with a MsgBodyList as the second argument.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp377(object p0, PelleVex.CoroutineManager.MsgBodyList p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same shape again, with an AnimationMsgBody argument; the returned IEnumerator is
        /// whatever object the translator maps the Lua result to.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp378(object p0, PelleVex.CoroutineManager.AnimationMsgBody p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Four arguments, with a float in second place, and no results.
        /// </summary>
        public void __Gen_Delegate_Imp379(object p0, float p1, object p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // lua_pushnumber takes a double, so the float widens without loss before Lua sees
                // it.
                LuaDLL.Lua.lua_pushnumber(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// A RestitutionCardAimation argument is pushed with the typed Push, and the one result is
        /// converted to IEnumerator.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp380(object p0, PelleVex.CoroutineManager.RestitutionCardAimation p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // As in each value-returning method here, the result is converted before settop
                // clears errFunc and every slot above it.
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        
    }
}
