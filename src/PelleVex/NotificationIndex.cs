/*
 * Aliases, under the spellings the account commands use, for the NAME and notification constants
 * declared by the proxies and mediators. Each alias is a const, so it takes the target's value at
 * compile time. Commands and receivers therefore always share one string, and a value only ever
 * needs changing where it is declared.
 */
namespace PelleVex
{
    /// <summary>
    /// Names of proxies and notifications used by the account commands, spelled as the
    /// mediators and proxies that receive them declare them (mediator NAME + action).
    /// </summary>
    public static class NotificationIndex
    {
        public const string PlayerProxy_Name = PlayerProxy.NAME;
        public const string ChangeNameProxy_Name = GAChangeNameProxy.NAME;

        public const string AlertMediator_Show_Message_Public = GAAlertMediator.SHOW_MESSAGE_PUBLIC;

        public const string LoginMediator_show = GALoginMediator.SHOW;

        public const string UserInfoMediator_update_role_info = GAUserInfoMediator.UPDATE_ROLE_INFO;

        public const string ChangeNameMediator_Show = GAChangeNameMediator.SHOW;

        /// <summary>
        /// GetPasswardMediator_show holds the change-password mediator's SHOW. The
        /// GetPassworldMediator_ names below hold the get-password mediator's names.
        /// </summary>
        public const string GetPasswardMediator_show = GAChangePasswordMediator.SHOW;

        public const string GetPassworldMediator_show = GAGetPasswordMediator.SHOW;
        public const string GetPassworldMediator_Next = GAGetPasswordMediator.NEXT;
        public const string GetPassworldMediator_destroy = GAGetPasswordMediator.DESTROY;
        public const string GetPassworldMediator_UpdatePhoneNum = GAGetPasswordMediator.UPDATEPHONENUM;
        public const string GetPassworldMediator_UpdateNameNum = GAGetPasswordMediator.UPDATENAMENUM;

        public const string IDVersificationMediatorShow = GAIDVerificationMediator.SHOW;
        public const string IDVersificationMediatorHide = GAIDVerificationMediator.HIDE;
        public const string IDVersificationMediatorDestroy = GAIDVerificationMediator.DESTROY;

        public const string BindingNumMediator_Destroy = GABindingNumMediator.DESTROY;
    }
}
