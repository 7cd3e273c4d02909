/*
 * Bridge methods whose Lua result is cast to one of the game's classes. Each hands its result type
 * and arguments to the shared Call, so the lock, the Lua stack handling and the turning of Lua
 * errors into exceptions all happen there.
 */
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
            // Call returns object, so this is a reference cast: null passes through, while an
            // object of another type throws InvalidCastException.
            return (System.Collections.Generic.List<PelleVex.GAUpdateAsset>)Call(typeof(System.Collections.Generic.List<PelleVex.GAUpdateAsset>), p0);
        }

        public PelleVex.GAHeadIconResManager __Gen_Delegate_Imp181()
        {
            // With no parameters, Call gets an empty args array, so Lua is called with 0 arguments
            // while still being asked for one result.
            return (PelleVex.GAHeadIconResManager)Call(typeof(PelleVex.GAHeadIconResManager));
        }

        public PelleVex.GAPokerResManager __Gen_Delegate_Imp183()
        {
            return (PelleVex.GAPokerResManager)Call(typeof(PelleVex.GAPokerResManager));
        }

        public PelleVex.GAShareIconResManager __Gen_Delegate_Imp184()
        {
            return (PelleVex.GAShareIconResManager)Call(typeof(PelleVex.GAShareIconResManager));
        }

        public PelleVex.GATextureResManager __Gen_Delegate_Imp185()
        {
            return (PelleVex.GATextureResManager)Call(typeof(PelleVex.GATextureResManager));
        }

        public VelneRel.GADdzPokerView __Gen_Delegate_Imp270(object p0)
        {
            return (VelneRel.GADdzPokerView)Call(typeof(VelneRel.GADdzPokerView), p0);
        }
        
        
    }
}
