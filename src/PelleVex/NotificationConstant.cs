namespace PelleVex
{
    /// <summary>
    /// Notification names that proxies send to mediators they do not reference.
    /// </summary>
    public static class NotificationConstant
    {
        public const string AlertMediatorShow_Message_Public = "AlertMediatorshow_message_public";

        public const string UserRecallMediator_Load = "UserRecallMediatorload";

        public const string UserRecallMediator_Show = "UserRecallMediatorshow";

        public const string UserRecallMediator_GetAwardSuccess = "UserRecallMediatorgetawardsuccess";
    }
}
