using XLua;

namespace PelleVex
{
    /// <summary>
    /// The hot-patch hooks of the room view's methods in GARoomView.DelegatesAndCoroutines.cs. No patch is ever
    /// loaded, so they stay null and the methods run as written.
    /// </summary>
    public partial class GARoomView
    {
        private static DelegateBridge __Hotfix0_CheckRedDiamond;
        private static DelegateBridge __Hotfix0_Func_CloseCreateAndJoinFriendTableUI;
        private static DelegateBridge __Hotfix0_Func_DeletePlayerPrefsSave;
        private static DelegateBridge __Hotfix0_Func_HideConnectFail;
        private static DelegateBridge __Hotfix0_Func_OnpressFastChangeAccount;
        private static DelegateBridge __Hotfix0_Func_SetFastChangeAccount;
        private static DelegateBridge __Hotfix0_Func_SetFriendPanelState;
        private static DelegateBridge __Hotfix0_Func_ShowConnectFriendHallFailLoading;
        private static DelegateBridge __Hotfix0_Func_isFirstMenu;
        private static DelegateBridge __Hotfix0_get_Func_IsFriendTable;
    }
}
