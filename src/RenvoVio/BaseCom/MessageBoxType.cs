namespace RenvoVio.BaseCom
{
    /// <summary>
    /// Kinds of the hall's message boxes (ClientMessageEvent.On_MessageBox id type). 100 is kept for the mall prompt.
    /// </summary>
    public enum MessageBoxType
    {
        EXCHANGE_DETAIL_STATE = 1,
        MONTH_CARD = 2,
        msgtype_bank_transfer_recharge = 3,
        msgtype_center_lucky_card = 4,
        msgtype_center_old_user = 5,
        msgtype_change_headimage = 6,
        msgtype_crabjjjjzhanghao = 7,
        msgtype_crabjjjshangxian = 8,
        msgtype_id_error = 9,
        msgtype_license = 10,
        msgtype_login_xieyi2 = 11,
        msgtype_login_xieyi3 = 12,
        msgtype_maintenance = 13,
        msgtype_network_error = 14,
        msgtype_noon_text = 15,
        msgtype_novice_packs = 16,
        msgtype_recharge_favourable_alert = 17,
        msgtype_setphonenum = 18,
        msgtype_shangxianqiyong = 19,
        msgtype_signinalert = 20,
        msgtype_update_idcard = 21,
        msgtype_update_name = 22,
        msgtype_uppateoffline = 23,
        msgtype_wxcallback = 24,
        msgyype_check_forcereinstall = 25,
        msgyype_check_forceupdate = 26,
    }
}
