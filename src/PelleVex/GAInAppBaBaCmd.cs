/*
 * Processes a purchase result string: "-" means cancelled, a leading "1" means success, and
 * anything else means failure. On success it either completes a month-card purchase or parses
 * comma-separated amounts, updates the player's balance and shows an alert. It then refreshes the
 * room list, role info and friend-page diamonds. A failure shows an alert with the text after the
 * first character. Flags on the store proxy record which kind of purchase is in progress, and they
 * are cleared here.
 */
using UnityEngine;
using Common;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System;
using PelleVex;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GAInAppBaBaCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string resultString = notification.Body as string;
            if (resultString != "-")
            {
                string res = resultString.Substring(0,1);
                if(res.Equals("1"))
                {
                    //获取月卡Proxy,看看是否该扣续费点
                    GAStoreProxy proxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;

                    // The month-card flag is cleared before the month card proxy is notified, so a
                    // later result is treated as a normal recharge.
                    if (proxy.isBuyVipMonthCardVar)
                    {
                        GAMonthCardProxy mProxy = (GAMonthCardProxy)Facade.RetrieveProxy("MonthCardProxy") as GAMonthCardProxy;
                        proxy.isBuyVipMonthCardVar = false;
                        mProxy.OnMonthCardCzSucess();
                    }
                    else
                    {
                        proxy.isRechargeFavourableVar = false;
                        // After splitting on commas, fields 1 to 3 are the added amount, the new
                        // total and the diamond marker. For "1,500,12000,0", add is 500, allmoney
                        // is 12000 and diamond is 0, which takes the branch below and sets the
                        // balance to 12000.
                        string[] zResult = resultString.Split(',');
                        int add = System.Convert.ToInt32(zResult[1]);
                        int allmoney = int.Parse(zResult[2]);
                        int diamond = int.Parse(zResult[3]);
                        if (diamond == 0)
                        {
                            SendNotification("AlertMediatorshow message", new AlertInfo(
                                GATextManager.Instance.GetByID("260008"),
                                GATextManager.Instance.GetByID("110028", UnitConvert.TransformTextUnit(add)),
                                GATextManager.Instance.GetByID("260007"),
                            Confirm)); //calls the complete callback method on YesClick

                            RenvoVio.BaseCom.MyTableInfo.setAllMoney((int)allmoney);
                        }
                        else
                        {
                            SendNotification("AlertMediatorshow message", new AlertInfo(
                                GATextManager.Instance.GetByID("260008"),
                                GATextManager.Instance.GetByID("111028", UnitConvert.TransformTextUnit(add)),
                                GATextManager.Instance.GetByID("260007"),
                                 Confirm));
                            RenvoVio.BaseCom.MyTableInfo.setDiamond((int)allmoney);
                        }
                        // Marks store data for refresh; the month-card path does not set this.
                        proxy.isNeedUpdateDataVar = true;
                    }

                    SendNotification("RoomMediatorRefresh_GameRoomList");
                    SendNotification("update role info");
                    //更新FriendMediator页面的钻石数据显示
                    SendNotification("RoomMediatorupdatefriendpagediamonds");
                }
                else
                {
                    // Everything after the first character is shown inside the failure text.
                    string zhuyi = resultString.Substring(1);
                    SendNotification("AlertMediatorshow message", new AlertInfo(
                                GATextManager.Instance.GetByID("110074"),
                                GATextManager.Instance.GetByID("110075", zhuyi),
                                GATextManager.Instance.GetByID("110076"),
                           Close));
                }
            }
            else {
                //发送给服务器取消原因
                GAStoreProxy proxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
                // Reports the cancellation to the server with code "0"; Close is an empty callback
                // here.
                proxy.SendCzFailOrCancleToServer("0");
                Close();
            }
        }

        private void Close()
        {
        }

        /// <summary>
        /// Runs when the success alert's confirm button is pressed.
        /// </summary>
        private void Confirm()
        {
            SendNotification("StoreMediatorbacktonetpage");
        }
    }
}
