/*
 * Command for saving the player's location. It builds a four-item request from the selected
 * province, city and area in AddressProxy, together with a display name. It sends that request to
 * the support server behind a locking mask and a loading indicator. The callback then releases
 * both and either updates the player's location text or shows the server's message.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using RenvoVio.GameHall;
using UnityEngine;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GASetAddressCmd : SimpleCommand
    {
        /// <summary>
        /// Holds the processed display name between Execute and CallBack.
        /// </summary>
        string msg = string.Empty;
        string name = string.Empty;
        public override void Execute(INotification notification)
        {
            var proxy = GameFacade.Instance.RetrieveProxy("AddressProxy") as AddressProxy;
            var getInfo = new List<string>();
            AddressInfo city = null;

            // Case one: an area is chosen and it differs from the city. The request is province,
            // city, city ID and combined name.
            if (!string.IsNullOrEmpty(proxy.CurArea) && 
                !string.IsNullOrEmpty(proxy.CurCity) && 
                !proxy.CurArea.Equals(proxy.CurCity))
            {
                city = proxy.Citys[proxy.CurCity];
                AddressInfo info1 = proxy.Provinces[proxy.CurProvince];
                AddressInfo info2 = proxy.Citys[proxy.CurCity];
                AddressInfo info3 = proxy.Area[proxy.CurArea];


                getInfo.Add(proxy.CurProvince);
                getInfo.Add(proxy.CurCity);
                getInfo.Add(city.IDVar.Trim());

                // The city name is dropped when the province and city share a non-empty short
                // name. For example, short names "X" and "X" give "X" plus the area name, not "X"
                // plus city plus area.
                if (info1.SmallNameVar != string.Empty && info1.SmallNameVar.Equals(info2.SmallNameVar)) {
                    name = info1.SmallNameVar + info3.NameVar;
                }
                else {
                    name = info1.SmallNameVar + info2.NameVar + info3.NameVar;
                }

                getInfo.Add(name);
            }
            else if(!string.IsNullOrEmpty(proxy.CurArea) && 
                    !string.IsNullOrEmpty(proxy.CurCity) && 
                    proxy.CurArea.Equals(proxy.CurCity)) 
            {
                // Case two: the area equals the city. The name is the province short name plus the
                // city name.
                city = proxy.Citys[proxy.CurCity];
                AddressInfo info1 = proxy.Provinces[proxy.CurProvince];
                AddressInfo info2 = proxy.Citys[proxy.CurCity];
                getInfo.Add(proxy.CurProvince);
                getInfo.Add(proxy.CurCity);
                getInfo.Add(city.IDVar.Trim());

                name = info1.SmallNameVar + info2.NameVar;
                getInfo.Add(name);
            }
            else 
            {
                // Case three: no complete city and area pair. Missing parts are sent as "0", and
                // when an area is set the third item is the province code.
                city = proxy.Provinces[proxy.CurProvince];
                getInfo.Add(proxy.CurProvince);
                if (!string.IsNullOrEmpty(proxy.CurCity)) {
                    getInfo.Add(proxy.CurCity);
                }
                else {
                    getInfo.Add("0");
                }
                if (!string.IsNullOrEmpty(proxy.CurArea)) {
                    getInfo.Add(proxy.CurProvince);
                }
                else {
                    getInfo.Add("0");
                }
                name = proxy.Provinces[proxy.CurProvince].NameVar;
                getInfo.Add(name);
            }

            // Stored in msg so that CallBack can apply it only after the server confirms.
            msg = AddressProxy.DealString(name);
            // The lock times out after 30 and uses the same "set address" key that CallBack
            // releases.
            GAUIMask.InstanceVar.Func_Lock("set address", 30);
            GAUILoading.InstanceVar.Func_Show("set address");
            SupportConnect.SendToSupportServer(DataCommand.EditProvinceCity, getInfo, CallBack);
        }

        private void CallBack(char ch, string str)
        {
            GAUIMask.InstanceVar.Func_UnLock("set address");
            GAUILoading.InstanceVar.Func_Hide("set address");

            // '1' means success. On any other code, str is shown as the error text.
            if (ch.Equals('1'))
            {
                PlayerProxy proxy = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
                Player p = proxy.MyInfo;
                p.HailFromVar = msg;
                SendNotification("UserInfoMediatorupdate role info");
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), "修改所在地成功"));
                SendNotification("SetAddressMediatorhide");
            }
            else 
            {
                SendNotification("SetAddressMediatorhide");
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), str));
            }
        }
    }
}
