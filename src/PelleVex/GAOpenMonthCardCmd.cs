/*
 * A PureMVC command that refreshes month card data from the support server before asking the
 * mediator to show the panel. Execute sends QUERY_VIP_MONTH_CARD with argument "0" behind a UI
 * lock keyed "openmonthcard". When the store proxy marks a fresh purchase but the card has no days
 * yet, the command waits five seconds and queries again before showing. The state for this retry
 * lives on the command instance, which the coroutine keeps using.
 */
using System.Collections;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
    public class GAOpenMonthCardCmd : SimpleCommand
    {
        public GAOpenMonthCardCmd()
        {
            // Both proxies are looked up once when the command is built, so they must be
            // registered before then.
            storepxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
            mproxy = GameFacade.Instance.RetrieveProxy(GAMonthCardProxy.NAME) as GAMonthCardProxy;
        }

        /// <summary>
        /// 0 before the delayed re-query and 1 after it starts.
        /// </summary>
        private int checkIndex;
        private GAStoreProxy storepxy;
        private GAMonthCardProxy mproxy;
        public override void Execute(INotification notification)
        {
            GetMonthCardData();
        }

        private void GetMonthCardData()
        {
            GAUIMask.InstanceVar.Func_Lock("openmonthcard", 99);
            GAUILoading.InstanceVar.Func_Show("openmonthcard");
            var jin = new List<string>();
            jin.Add("0");
            SupportConnect.SendToSupportServer(DataCommand.QUERY_VIP_MONTH_CARD, jin, OnFluchVipMonthCard);
        }

        private void OnFluchVipMonthCard(char result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("openmonthcard");
            GAUILoading.InstanceVar.Func_Hide("openmonthcard");
            if (result == '0')
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo("提示", msg));
            }
            else if (result == '1')
            {
                // The flag means a purchase was just made, so the card may not yet show remaining
                // days.
                if (storepxy.isBuyVipMonthCardVar)
                {
                    if (null != mproxy.Vipcard && mproxy.Vipcard.left_day > 0)
                    {
                        storepxy.isBuyVipMonthCardVar = false;
                        SendNotification("MonthCardMediatorshow");
                    }
                    else
                    {
                        // StartCheck clears the flag, so the second response takes the outer else
                        // branch. That branch resets checkIndex to 0 and shows the panel, giving
                        // one delayed re-query per purchase unless the flag is set again during
                        // the wait.
                        if (checkIndex == 0)
                        {
                           Main.instance.StartCoroutine(StartCheck());
                        }
                        else
                        {
                            checkIndex = 0;
                            SendNotification("MonthCardMediatorshow");
                        }
                    }
                }
                else
                {
                    checkIndex = 0;
                    storepxy.isBuyVipMonthCardVar = false;
                    SendNotification("MonthCardMediatorshow");
                }
            }
        }
        /// <summary>
        /// It runs on Main.instance because StartCoroutine belongs to MonoBehaviour and a command
        /// is not one; the lock holds through the five-second wait.
        /// </summary>
        IEnumerator StartCheck()
        {
            checkIndex++;
            storepxy.isBuyVipMonthCardVar = false;
            GAUIMask.InstanceVar.Func_Lock("openmonthcard", 99);
            GAUILoading.InstanceVar.Func_Show("openmonthcard");
            yield return new WaitForSeconds(5f);
            GetMonthCardData();
        }
    }
}
