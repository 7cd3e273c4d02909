namespace RenvoVio.BaseCom
{
    /// <summary>
    /// Kinds of the hall's message boxes (ClientMessageEvent.On_MessageBox id type): 0 a plain
    /// text with OK, 1 a forced update, 2 an offered update (GAAssetsManager), 7 a recharge
    /// prompt (GATopPriceMatchView); 100 is kept for the mall prompt (GAAlertMediator).
    /// </summary>
    public enum MessageBoxType
    {
        msgtype_noon_text = 0,
        msgtype_recharge_favourable_alert = 7,
        msgyype_check_forcereinstall = 2,
        msgyype_check_forceupdate = 1,
        EXCHANGE_DETAIL_STATE = 3,
        MONTH_CARD = 4,
        msgtype_bank_transfer_recharge = 5,
        msgtype_center_lucky_card = 6,
        msgtype_center_old_user = 8,
        msgtype_change_headimage = 9,
        msgtype_crabjjjjzhanghao = 10,
        msgtype_crabjjjshangxian = 11,
        msgtype_id_error = 12,
        msgtype_license = 13,
        msgtype_login_xieyi2 = 14,
        msgtype_login_xieyi3 = 15,
        msgtype_maintenance = 16,
        msgtype_network_error = 17,
        msgtype_novice_packs = 18,
        msgtype_setphonenum = 19,
        msgtype_shangxianqiyong = 20,
        msgtype_signinalert = 21,
        msgtype_update_idcard = 22,
        msgtype_update_name = 23,
        msgtype_uppateoffline = 24,
        msgtype_wxcallback = 25,
    }
}
