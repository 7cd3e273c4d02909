/*
 * String names for notifications, kept in one static class so the sender and the receiving
 * mediator compare the same text. Observers are matched on the value, not on the constant's name,
 * so each value must equal, character for character, what the receiver listens for. Changing a
 * value without changing the receiver breaks that link silently: nothing fails, and the
 * notification simply reaches no one.
 */
namespace PelleVex
{
    /// <summary>
    /// Notification names that the mall's proxy sends: the mall mediator's own (GAMallMediator's names),
    /// the public alert and the role info refresh.
    /// </summary>
    public static class MediatorEventGlobal
    {
        /// <summary>
        /// The value is spelled differently from the constant's name, and only the value is
        /// compared.
        /// </summary>
        public const string AlertMediator_Message_Public = "AlertMediatorshow_message_public";
        /// <summary>
        /// The value is plain lower-case words with spaces.
        /// </summary>
        public const string UpdateRoleInfo = "update role info";
        /// <summary>
        /// From here on, each value is the mall mediator's prefix followed by an action. Most
        /// values match their constant's name exactly.
        /// </summary>
        public const string MallMediatorShowUI = "MallMediatorShowUI";
        public const string MallMediatorInitMainData = "MallMediatorInitMainData";
        public const string MallMediatorGetGoodsList = "MallMediatorGetGoodsList";
        public const string MallMediatorDetail = "MallMediatorDetail";
        public const string MallMediatorShowMainPanel = "MallMediatorShowMainPanel";
        public const string MallMediatorGetAdresLlist = "MallMediatorGetAdresLlist";
        public const string MallMediatorDeleteAddress = "MallMediatorDeleteAddress";
        public const string MallMediatorNewAddress = "MallMediatorNewAddress";
        public const string MallMediatorModifyAddress = "MallMediatorModifyAddress";
        public const string MallMediatorShowScanningSuccessfulPanel = "MallMediatorShowScanningSuccessfulPanel";
        public const string MallMediatorShowVirtualSuccessfulPanel = "MallMediatorShowVirtualSuccessfulPanel";
        public const string MallMediatorGetGoodsExchange = "MallMediatorGetGoodsExchange";
        public const string MallMediatorGenerateorders = "MallMediatorGenerateorders";
        public const string MallMediatorShowOrderListPanel = "MallMediatorShowOrderListPanel";
        public const string MallMediatorShowEntityShopConfirmPanel = "MallMediatorShowEntityShopConfirmPanel";
        public const string MallMediatorEntityShopSuccessfulPanel = "MallMediatorEntityShopSuccessfulPanel";
        public const string MallMediatorGet_Goods_Express_Info = "MallMediatorGet_Goods_Express_Info";
        public const string MallMediatorRefreshInventory = "MallMediatorRefreshInventory";
        /// <summary>
        /// This value contains a space ("finish data"), unlike its constant's name, and only that
        /// exact text matches.
        /// </summary>
        public const string MallMediatorfinishData = "MallMediatorfinish data";
        public const string MallMediatorbeantocard = "MallMediatorbeantocard";
        public const string MallMediatorbeantodiamond = "MallMediatorbeantodiamond";
        public const string MallMediatorShowChoiceListShopPage = "MallMediatorShowChoiceListShopPage";
        public const string MallMediatorShopAdrCallBack = "MallMediatorShopAdrCallBack";
        public const string MallMediatorAwardInitData = "MallMediatorAwardInitData";
        public const string MallMediatorSetCurrPage = "MallMediatorSetCurrPage";
        /// <summary>
        /// As with MallMediatorfinishData, the value is lower-case words with spaces rather than
        /// the constant's spelling.
        /// </summary>
        public const string MallMediatorRefreshCarbEXUserInfo = "MallMediatorrefresh carb ex user info";
    }
}
