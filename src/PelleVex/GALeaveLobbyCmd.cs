/*
 * Tears down the hall UI when the lobby is left. Execute first releases the mask and spinner held
 * under "elteno login". It then sends a fixed run of notifications: the lobby, room and agent-code
 * views are hidden, and the other hall panels' mediators are told to destroy themselves. The
 * command keeps no state and never reads the incoming notification's body, so any body works.
 */
namespace PelleVex
{
    using PureMVC.Interfaces;
    using PureMVC.Patterns;

    /// <summary>
    /// PureMVC runs Execute once for each notification mapped to this command.
    /// </summary>
    public class GALeaveLobbyCmd : SimpleCommand
    {
        // Methods
        public override void Execute(INotification notification)
        {
            // Clears the mask and spinner held under "elteno login" first, so input is not left
            // blocked once the lobby is gone.
            GAUIMask.InstanceVar.Func_UnLock("elteno login");
            GAUILoading.InstanceVar.Func_Hide("elteno login");

            // These three views are only hidden, while the panels after them are destroyed, so a
            // later show can reuse them.
            base.SendNotification("LobbyMediatorhide");
            base.SendNotification("RoomMediatorHide");
            base.SendNotification("AgentCodeMediatorHide");
            // Each name must match a registered notification string exactly, case included, so
            // "destroy" and "Destroy" here are not interchangeable.
            base.SendNotification("LoginMediatordestroy");
            base.SendNotification("WheelToSignUpMediatorDestroy");
            base.SendNotification("UserRecallMediatordestroy");
            base.SendNotification("TopPriceMatchMediatordestroy");
            base.SendNotification("StoreMediatordestroy");
            base.SendNotification("MallMediatorDestroy");
            base.SendNotification("AwardMediatordestroy");
            base.SendNotification("BackPackMediatordestroy");
            base.SendNotification("LogMediatorDestroy");
            base.SendNotification("SafeBoxMediatorDestroy");
            base.SendNotification("UserInfoMediatordestroy");
            base.SendNotification("HeadPortraitMediatorDestroy");
            base.SendNotification("BindingNumMediatordestroy");
            base.SendNotification("ChangeNameMediatordestroy");
            base.SendNotification("GetPasswardMediatordestroy");
            base.SendNotification("GetPassworldMediatordestroy");
            base.SendNotification("MsgMediatordestroy");
            base.SendNotification("SetVoiceMediatordestroy");
            base.SendNotification("QAMediatorDestroy");
            base.SendNotification("TaskMediatordestory");
            base.SendNotification("TicketsMediatorDestroy");
            base.SendNotification("HelpMediatordestroy");
            base.SendNotification("HelpPaiXingYSMediatordestroy");
            base.SendNotification("HelpPaiXingMCMediatordestroy");
            base.SendNotification("HelpPaiXingTDHMediatordestroy");
            base.SendNotification("LogMediatorDestroy");
            base.SendNotification("LuckyCardMediatordestroy");
            base.SendNotification("MonthCardMediatordestroy");
            base.SendNotification("VipMediatordestroy");
            base.SendNotification("PackageGiftMediatordestroy");
            base.SendNotification("ChoosePayTypeMediatordestroy");
            base.SendNotification("RecordMediatordestroy");
            base.SendNotification("MahjongPlayBackMediatordestroy");
            base.SendNotification("PokerPlayBackMediatordestroy");
            base.SendNotification("HelpMainMediatordestroy");
        }
    }
}
