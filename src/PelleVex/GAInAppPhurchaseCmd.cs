/*
 * Handles the store's purchase result and, on success, verifies the receipt with a server over
 * HTTP, retrying on failure. The result string is split on commas, and its first field selects
 * failure, success or cancel. A success whose receipt is longer than 50 characters starts the
 * CheckPayment coroutine on Main.instance, which posts the receipt, user id and product id and
 * reads the first character of the reply. FailedRetry chains further CheckPayment runs with a
 * growing count. Close hides the loading indicator and unlocks the mask for the
 * "StoreProxyInAppPhurchase" key after a short delay.
 */
using UnityEngine;
using System.Collections;
using Common;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PelleVex;
using RenvoVio.BaseCom;
using System.Collections.Generic;

namespace PelleVex
{
    public class GAInAppPhurchaseCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string resultString = notification.Body as string;
            if (resultString != "-")
            {
                string[] split = resultString.Split(',');

                switch (split[0])//0是失败,1是成功,2是取消
                {
                    case "0":
                        // Error codes "2" and "4" both close quietly; any other code shows an
                        // alert that includes the third field.
                        if (split[1] != "2" && split[1] != "4")
                        {//商品返回的错误码不是2'取消购买'的情况下.
                            SendNotification("AlertMediatorshow message", new AlertInfo(
                                GATextManager.Instance.GetByID("110074"),
                                GATextManager.Instance.GetByID("110075", split[2]),
                                GATextManager.Instance.GetByID("110076"),
                                Close
                                ));
                        }
                        else
                        {
                            Close();//商品反映错误码等于2的情况下..不弹窗直接调用关闭方法.
                        }

                        break;

                    case "1":

                        if (!string.IsNullOrEmpty(split[1]) && split[1].Length > 50)//检测下回执是否为空;以及长度问题;
                        {
                            // Verification starts as attempt 1 with no delay; the time field is
                            // passed along the retry chain.
                            Main.instance.StartCoroutine(CheckPayment(split[1], split[2], split[3], 1, 0));
                        }
                        else
                        {
                            Close();
                        }
                        break;
                    case "2":
                        Close();
                        break;
                }

            }
            else
            {
                Close();
            }

        }

        IEnumerator CheckPayment(string receipt, string time, string productID, int count, float sec)
        {
            yield return new WaitForSeconds(sec);

            PlayerProxy playerProxy  = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            
            WWWForm form = new WWWForm();
            form.AddField("receipt", receipt);
            form.AddField("userid", playerProxy.MyInfo.UserIDVar);
            form.AddField("productid", productID);

            string url = GAAssetsManager.Instance.SvrConfig[100100012].url;
            Debug.Log("url:" + url + "     productID:"+productID);
            WWW w = new WWW(url, form);


            yield return w;

            // A transport error and a reply starting with "2" both lead to FailedRetry; any other
            // first character except "1" closes without retrying.
            if (w.error == null)//没有报错;
            {
                int addGold = 0;
                string resultStr = w.text.Substring(0, 1);
                if (resultStr.Equals("1"))
                {
                    string information = w.text.Substring(1);
                    // The whole reply, leading "1" included, goes to on_cz_ok, while the fields
                    // below are indexed from the text after that character.
                    RenvoVio.BaseCom.SupportClient.on_cz_ok(w.text);
                    string[] mResult = information.Split(',');
                    addGold = System.Convert.ToInt32(mResult[2]);
                    int totalGold = int.Parse(mResult[3]);

                    // The alert and the balance update happen only in this branch, which depends
                    // on the loading entry for this key. Close, reached after the second failed
                    // check, hides that same key. The role-info and diamond refresh notifications
                    // below are sent either way.
                    if (GAUILoading.InstanceVar.Func_Have("StoreProxyInAppPhurchase"))
                    {
                        int AddMoneytype = int.Parse(mResult[4]);
                        // A reply with more than eight fields carries gift counts in fields 8 to
                        // 11.
                        bool is_have_gift = mResult.Length > 8 ? true : false;
                        List<string> mnorn = new List<string>();
                        List<string> mnValueNorn = new List<string>();
                        if (is_have_gift)
                        {
                            int i = 0;
                          
                            // Each positive count adds its value and a label chosen by its
                            // position. For example, if fields 8 to 11 are "0,5,0,3", the labels
                            // for positions 1 and 3 are added with the values "5" and "3".
                            for (int t = 8; t < 12; t++)
                            {
                                int value = System.Convert.ToInt32(mResult[t]);

                                if (value >0)
                                {
                                    mnValueNorn.Add(mResult[t]);
                                    switch (i)
                                    {
                                        case 0:
                                            mnorn.Add(GATextManager.Instance.GetByID("110108"));
                                            break;
                                        case 1:
                                            mnorn.Add(GATextManager.Instance.GetByID("110109"));
                                            break;
                                        case 2:
                                            mnorn.Add(GATextManager.Instance.GetByID("110112"));
                                            break;
                                        case 3:
                                            mnorn.Add(GATextManager.Instance.GetByID("110110"));
                                            break;
                                        case 4:
                                            mnorn.Add(GATextManager.Instance.GetByID("110111"));
                                            break;
                                    }
                                }
                                i+=1;
                            }

                            // A non-empty thirteenth field is added as an extra label with an
                            // empty value.
                            if (mResult.Length == 13 && mResult[12] != string.Empty)
                            {
                                mnorn.Add(mResult[12]);
                                mnValueNorn.Add(string.Empty);
                            }
                        }
                        string addResult = string.Empty;
                        // Money type 0 writes the total to the gold balance, and any other value
                        // writes it to diamonds; the matching unit label is picked for the
                        // message.
                        if (AddMoneytype == 0)
                        {
                            RenvoVio.BaseCom.MyTableInfo.setAllMoney((int)totalGold);
                            addResult = GATextManager.Instance.GetByID("110108");
                        }
                        else
                        {
                            addResult = GATextManager.Instance.GetByID("110112");
                            RenvoVio.BaseCom.MyTableInfo.setDiamond((int)totalGold);
                        }


                        string message = string.Empty;


                        // One gift entry uses the single-gift template, and two or more use the
                        // first two entries. A gift reply with no positive entry leaves the
                        // message empty.
                        if (is_have_gift)
                        {
                            if (mnorn.Count == 1)
                            {
                                message = GATextManager.Instance.GetByID("110106", UnitConvert.TransformTextUnit(addGold), addResult,mnValueNorn[0], mnorn[0]);
                            }
                            else if (mnorn.Count >= 2)
                            {
                                message = GATextManager.Instance.GetByID("110107", UnitConvert.TransformTextUnit(addGold), addResult, mnValueNorn[0], mnorn[0], mnValueNorn[1], mnorn[1]);
                            }
                        }
                        else {
                            message = GATextManager.Instance.GetByID("110113", UnitConvert.TransformTextUnit(addGold), addResult);
                        }

                        SendNotification("AlertMediatorshow message", new AlertInfo(
                                GATextManager.Instance.GetByID("260008"),
                                message,
                                GATextManager.Instance.GetByID("260007"),
                                Close)); //calls the complete callback method on YesClick
                    }
                    SendNotification("update role info");
                    SendNotification("RoomMediatorupdatefriendpagediamonds");
                }
                else if (resultStr.Equals("2"))
                {
                    string information = w.text.Substring(1);
                    FailedRetry(receipt, time, productID, count);
                }
                else
                {
                    string err_str = w.text.Substring(1);

                    Close();
                }
            }
            else
            {
                FailedRetry(receipt, time, productID, count);
            }
        }

        /// <summary>
        /// Retries stop once count exceeds 7. Traced from the first call, attempts 1 to 3 run
        /// immediately one after another, and the loading is closed when attempt 2 fails. Attempts
        /// 4 to 8 each wait 300 seconds, so at most eight checks run.
        /// </summary>
        void FailedRetry(string receipt, string time, string productID, int count)
        {
            if (count <= 7)
            {
                float sec = 0f;
                if (count == 2)//第二次验证之后关闭购买显示
                {
                    Close();
                }

                if (count > 2)
                {
                    sec = 300f;//从第三次回执验证开始每五分钟验证一次.
                }
                Main.instance.StartCoroutine(CheckPayment(receipt, time, productID, count + 1, sec));
            }
        }

        void Close()
        {
            Main.instance.StartCoroutine(DelayClose());
        }
        /// <summary>
        /// The short wait runs on Main.instance. Hiding the loading and unlocking the mask use the
        /// same key that the success branch checks, so all three must stay in step.
        /// </summary>
        IEnumerator DelayClose()
        {
            yield return new WaitForSeconds(0.1f);
            GAUILoading.InstanceVar.Func_Hide("StoreProxyInAppPhurchase");
            GAUIMask.InstanceVar.Func_UnLock("StoreProxyInAppPhurchase");
        }
    }
}
