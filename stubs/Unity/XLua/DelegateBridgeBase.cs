// Stand-in for the XLua plug-in (XLua.DelegateBridgeBase): what the generated XLua.DelegateBridge methods read (the Lua
// function's reference, its error handler and the Lua environment). No Lua runs here, so no bridge is ever made by the game.
namespace XLua
{
    public abstract class DelegateBridgeBase
    {
        /// <summary>Registry reference of the Lua function the bridge calls.</summary>
        protected int luaReference;

        /// <summary>Registry reference of the error handler pushed before each call.</summary>
        protected int errorFuncRef;

        protected LuaEnv luaEnv;

        protected DelegateBridgeBase()
        {
        }

        protected DelegateBridgeBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
            errorFuncRef = luaenv.errorFuncRef;
        }
    }
}
