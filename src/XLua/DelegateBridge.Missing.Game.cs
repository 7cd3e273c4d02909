namespace XLua
{
    using System;
	using System.Collections.Generic;

    // The missing bridge methods whose results are the game's own classes (see
    // DelegateBridge.Missing.cs): they compile together with the files that call them.
    public partial class DelegateBridge : DelegateBridgeBase
    {
        
        public System.Collections.Generic.List<PelleVex.GAUpdateAsset> __Gen_Delegate_Imp105(object p0)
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
                System.Collections.Generic.List<PelleVex.GAUpdateAsset> __gen_ret = (System.Collections.Generic.List<PelleVex.GAUpdateAsset>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PelleVex.GAUpdateAsset>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public PelleVex.GAHeadIconResManager __Gen_Delegate_Imp181()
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
                PelleVex.GAHeadIconResManager __gen_ret = (PelleVex.GAHeadIconResManager)translator.GetObject(L, errFunc + 1, typeof(PelleVex.GAHeadIconResManager));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public PelleVex.GAPokerResManager __Gen_Delegate_Imp183()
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
                PelleVex.GAPokerResManager __gen_ret = (PelleVex.GAPokerResManager)translator.GetObject(L, errFunc + 1, typeof(PelleVex.GAPokerResManager));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public PelleVex.GAShareIconResManager __Gen_Delegate_Imp184()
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
                PelleVex.GAShareIconResManager __gen_ret = (PelleVex.GAShareIconResManager)translator.GetObject(L, errFunc + 1, typeof(PelleVex.GAShareIconResManager));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public PelleVex.GATextureResManager __Gen_Delegate_Imp185()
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
                PelleVex.GATextureResManager __gen_ret = (PelleVex.GATextureResManager)translator.GetObject(L, errFunc + 1, typeof(PelleVex.GATextureResManager));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public VelneRel.GADdzPokerView __Gen_Delegate_Imp270(object p0)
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
                VelneRel.GADdzPokerView __gen_ret = (VelneRel.GADdzPokerView)translator.GetObject(L, errFunc + 1, typeof(VelneRel.GADdzPokerView));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        
    }
}
