using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// The mall's page switching, its buttons and inputs (each raising its event for
    /// GAMallMediator), the address pages (list, new, modify, province/city/area pickers), the
    /// shop and landmark pickers, the timers and the small text helpers. GAMallView.InitView.cs
    /// binds the prefab's nodes to these handlers; GAMallView.ItemList.cs and GAMallView.OrderPages.cs
    /// fill the item list and the order pages.
    /// </summary>
    public partial class GAMallView
    {
        /// <summary>
        /// The page now shown (a _panelVar key, ConstantManager.Mall_MainPage_LeftCategory while
        /// the left category menu is open).
        /// </summary>
        private string _currentview = ConstantManager.Mall_MainPage;

        /// <summary>
        /// Id of the address open on the modify page.
        /// </summary>
        private string _modifyAddressIdVar = string.Empty;

        /// <summary>
        /// Seconds to wait before another verification code may be asked for.
        /// </summary>
        private const float GetverCodeWait = 60f;

        /// <summary>
        /// The player's saved receiving addresses, the first one used for orders.
        /// </summary>
        public List<ReceivingInfo> Func_receivinflist
        {
            get { return ReceivinflistVar; }
            set { ReceivinflistVar = value ?? new List<ReceivingInfo>(); }
        }

        #region pages

        /// <summary>
        /// Shows one page (a _panelVar key) and hides the others; an empty or unknown key hides
        /// them all.
        /// </summary>
        public void Func_SetPanelShow(string name)
        {
            if (_panelVar == null)
            {
                return;
            }
            foreach (KeyValuePair<string, Transform> panel in _panelVar)
            {
                if (panel.Value != null)
                {
                    panel.Value.gameObject.SetActive(panel.Key == name);
                }
            }
            if (!string.IsNullOrEmpty(name))
            {
                _currentview = name;
            }
        }

        public void ShowMallPanel()
        {
            Func_SetPanelShow("MainPanel");
            Func_InitMainUI();
        }

        public void ShowOrderPanel()
        {
            Func_SetPanelShow("OrderPanel");
            Func_InitOrderUI();
        }

        public void ShowNewAddressPanel()
        {
            Func_SetPanelShow("NewAddressPanel");
            Func_SetInput(NewAddress_NameInputVar, string.Empty);
            Func_SetInput(NewAddress_PhoneInputVar, string.Empty);
            Func_SetInput(NewAddress_AddressInputVar, string.Empty);
            Func_AddressProxy().ReSetData();
            Func_FillProvinces(NewAddress_ProvincesListVar, NewAddress_CityListVar, NewAddress_AreaListVar, null, null, null);
        }

        public void ShowModifyAddressPanel()
        {
            Func_SetPanelShow("ModifyAddressPanel");
        }

        public void ShowConsigneeInfoPanel()
        {
            Func_SetPanelShow("ConsigneeInfoPanel");
            Func_CreatAddressList(ReceivinflistVar);
        }

        public void ShowQQInputPanel()
        {
            Func_SetPanelShow("QQInputPanel");
            Func_SetInput(QQInput_InputVar, string.Empty);
            QQInput_tipsVar.gameObject.SetActive(false);
        }

        public void ShowPayInputPanel()
        {
            Func_SetPanelShow("PayInputPanel");
            Func_SetInput(PayInput_InputVar, string.Empty);
            PayInput_tipsVar.gameObject.SetActive(false);
        }

        public void ShowPhoneInputPanel()
        {
            Func_SetPanelShow("PhoneInputPanel");
            Func_SetInput(PhoneInput_InputVar, string.Empty);
            Func_InitPhoneInputUI();
        }

        public void ShowVirtualSuccessfulPanel()
        {
            Func_SetPanelShow("VirtualSuccessfulPanel");
            Func_InitVirtualSuccessful();
        }

        /// <summary>
        /// The order check page of a prize type (the page itself reads the prize being exchanged).
        /// </summary>
        public void ShowOrderConfirmPanel(int type)
        {
            Func_SetPanelShow("OrderConfirmPanel");
            Func_InitOrderConfirmUI();
        }

        public void ShowGenerateOrdersPanel()
        {
            Func_SetPanelShow("GenerateOrdersPanel");
            Func_InitGenerateOrdersUI();
        }

        public void ShowOrderListPanel()
        {
            Func_SetPanelShow("OrderListPanel");
            Func_InitOrderListUI();
        }

        public void ShowEntityShopSuccessfulPanel()
        {
            Func_SetPanelShow("EntityShopSuccessfulPanel");
            Func_InitEntityShopSuccessfulUI();
        }

        /// <summary>
        /// The express information of an order opens over the order list.
        /// </summary>
        public void ShowLogisticsPanel()
        {
            Func_SetPanelShow("OrderListPanel");
            Transform logistics = OrderListPanelVar.Find("Logistics");
            logistics.gameObject.SetActive(true);
            logistics.Find("ordernumber").GetComponent<UILabel>().text = GAMallProxy.expressinfo.OrdersID;
            logistics.Find("company").GetComponent<UILabel>().text = GAMallProxy.expressinfo.CourierCompany;
            logistics.Find("courierid").GetComponent<UILabel>().text = GAMallProxy.expressinfo.CourierID;
            logistics.Find("note").GetComponent<UILabel>().text = GAMallProxy.expressinfo.OrderNote;
        }

        /// <summary>
        /// Picking a row of the order list asks for that order's delivery.
        /// </summary>
        private void Func_SelectOrderBtnEvent(GameObject go)
        {
            int index = OrderListVar.IndexOf(go.transform);
            if (index >= 0 && feg != null)
            {
                feg(_orderitemlistVar[index].OrdersID);
            }
        }

        /// <summary>
        /// Scanning a prize cabinet is the flicking screen's job; the mall hands over to it.
        /// </summary>
        public void ShowFlickingPanel()
        {
            GameFacade.Instance.SendNotification(GAFlickingMediator.SHOW);
        }

        public void ShowFlickingSuccessfulPanel()
        {
            ShowVirtualSuccessfulPanel();
        }

        #endregion

        #region main and item pages

        private void Func_BackOff_LobbyPanel(GameObject go)
        {
            Func_Close();
        }

        private void Func_BackOff_MainPanel(GameObject go)
        {
            ShowMallPanel();
        }

        private void Func_BackOff_SecondPanel(GameObject go)
        {
            Func_SetPanelShow("SecondPanel");
        }

        private void Func_BackOff_OrderPanel(GameObject go)
        {
            ShowOrderPanel();
        }

        private void Func_BackOff_ConsigneeInfoEvent(GameObject go)
        {
            ShowConsigneeInfoPanel();
        }

        /// <summary>
        /// The dark background closes the category menu.
        /// </summary>
        private void Func_CloseBlackBGEvent(GameObject go)
        {
            Main_BlackBGVar.gameObject.SetActive(false);
            Main_LeftCategoryPanelVar.gameObject.SetActive(false);
            Main_TopSortingPanelVar.gameObject.SetActive(false);
            _currentview = ConstantManager.Mall_MainPage;
        }

        /// <summary>
        /// A category button (named by its category number) asks for that category's first page.
        /// </summary>
        private void Func_SetCategorySelectedEvent(GameObject go)
        {
            categoryVar = go.name;
            currcategoryVar = go.name;
            currmainpageindexVar = 1;
            Func_CloseBlackBGEvent(go);
            if (fdp != null)
            {
                fdp(go.name);
            }
        }

        /// <summary>
        /// A sorting button (named by its sorting number) marks itself and asks for the first page.
        /// </summary>
        private void Func_SetSortingSelectedEvent(GameObject go)
        {
            sortingVar = go.name;
            currsortingVar = go.name;
            currmainpageindexVar = 1;
            if (topSortingListVar != null)
            {
                foreach (Transform sorting in topSortingListVar)
                {
                    sorting.Find("selecticon").GetComponent<UISprite>().enabled = sorting.gameObject == go;
                }
            }
            if (fdq != null)
            {
                fdq(go.name);
            }
        }

        /// <summary>
        /// An item tile: its hidden "ID" label holds the prize id.
        /// </summary>
        private void Func_SelectMallItem(GameObject go)
        {
            string id = go.transform.Find("ID").GetComponent<UILabel>().text;
            if (fdr != null)
            {
                fdr(id);
            }
        }

        /// <summary>
        /// The item page: name, price, stock, note and id of the prize, with the count set back to 1;
        /// the page's submit exchanges one of this prize.
        /// </summary>
        public void Func_InitSencondUI(Detail detail)
        {
            _currdetailVar = detail;
            FlickingNumVar = 1;
            GAMallProxy.goodsexchange.id = detail.PrizeID;
            GAMallProxy.goodsexchange.style = detail.PrizeVirtual;
            GAMallProxy.goodsexchange.prizevalue = detail.PrizeValue;
            GAMallProxy.goodsexchange.num = "1";
            Func_SetPanelShow("SecondPanel");
            Func_SetLabel(Second_NameVar, detail.PrizeName);
            Func_SetLabel(Second_PriceVar, Func_FN(detail.PrizeValue));
            Func_SetLabel(Second_InventoryVar, detail.Inventory);
            Func_SetLabel(Second_NoteVar, detail.Note);
            Func_SetLabel(Second_IDVar, detail.PrizeID);
            Func_SetLabel(Second_WalletVar, playerVar != null ? Func_FN(playerVar.PangXieVar.ToString()) : string.Empty);
            bool sales = !string.IsNullOrEmpty(detail.SalesTimer) && detail.SalesTimer != "0";
            Second_SalsVar.gameObject.SetActive(sales);
            Second_NormalVar.gameObject.SetActive(!sales);
            Second_EntityShopVar.gameObject.SetActive(detail.PrizeVirtual == "0");
            Func_ShowEntityShopNum();
        }

        private void Func_Second_SubmitBtnEvent(GameObject go)
        {
            if (fds != null)
            {
                fds();
            }
        }

        /// <summary>
        /// The picture details of the item submit the exchange like the item page does.
        /// </summary>
        private void Func_GraphicDetails_SubmitBtnEvent(GameObject go)
        {
            Func_Second_SubmitBtnEvent(go);
        }

        private void Func_EntityShopAdd(GameObject go)
        {
            int max = 99;
            int inventory;
            if (_currdetailVar != null && int.TryParse(_currdetailVar.Inventory, out inventory) && inventory > 0)
            {
                max = inventory;
            }
            if (FlickingNumVar < max)
            {
                FlickingNumVar++;
            }
            Func_ShowEntityShopNum();
        }

        private void Func_EntityShopReduce(GameObject go)
        {
            if (FlickingNumVar > 1)
            {
                FlickingNumVar--;
            }
            Func_ShowEntityShopNum();
        }

        private void Func_ShowEntityShopNum()
        {
            Func_SetLabel(Second_EntityShopVar.Find("num"), FlickingNumVar.ToString());
        }

        /// <summary>
        /// How many of a physical prize the player takes.
        /// </summary>
        public int Func_GetEntityShopNum()
        {
            return FlickingNumVar;
        }

        /// <summary>
        /// The player's head: the list of the player's orders.
        /// </summary>
        private void Func_GenerateOrdersBtnEvent(GameObject go)
        {
            if (feh != null)
            {
                feh();
            }
        }

        /// <summary>
        /// The mall's coin counts the player's crabs; beans come from the player's info.
        /// </summary>
        public void Func_RefreshCarbExUserInfo()
        {
            if (playerVar != null)
            {
                Func_SetLabel(Main_WalletVar.Find("text"), Func_FN(playerVar.PangXieVar.ToString()));
            }
        }

        #endregion

        #region order, inputs and sharing

        /// <summary>
        /// The order page's "next": the player's addresses (as this page keeps them) are listed to
        /// pick or change one, and asked for again.
        /// </summary>
        private void Func_ShowConsigneeInfoEvent(GameObject go)
        {
            ShowConsigneeInfoPanel();
            if (fdy != null)
            {
                fdy();
            }
        }

        private void Func_OrderSubimtBtnEvent(GameObject go)
        {
            if (feb != null)
            {
                feb();
            }
        }

        /// <summary>
        /// The QQ number for a room card prize; an empty or non-numeric number is refused.
        /// </summary>
        private void Func_QQSubimtBtnEvent(GameObject go)
        {
            string qq = Func_GetInput(QQInput_InputVar);
            if (!Func_IsDigits(qq, 5, 12))
            {
                Func_ShowTips(QQInput_tipsVar, "请输入正确的QQ号码");
                return;
            }
            GAMallProxy.goodsexchange.inputvalues = qq;
            if (fec != null)
            {
                fec();
            }
        }

        /// <summary>
        /// The pay account for a red packet prize; an empty account is refused.
        /// </summary>
        private void Func_PaySubimtBtnEvent(GameObject go)
        {
            string account = Func_GetInput(PayInput_InputVar);
            if (account.Length == 0)
            {
                Func_ShowTips(PayInput_tipsVar, "请输入收款账号");
                return;
            }
            GAMallProxy.goodsexchange.inputvalues = account;
            if (fed != null)
            {
                fed();
            }
        }

        /// <summary>
        /// The phone number for a phone bill prize: 11 digits, else refused.
        /// </summary>
        private void Func_PhoneSubimtBtnEvent(GameObject go)
        {
            string phone = Func_GetInput(PhoneInput_InputVar);
            if (!Func_IsDigits(phone, 11, 11))
            {
                Func_ShowTips(PhoneInput_ticpVar, "请输入11位手机号码");
                return;
            }
            GAMallProxy.goodsexchange.inputvalues = phone;
            if (fee != null)
            {
                fee();
            }
        }

        private void Func_QQInput_OnValueChange(GameObject go, bool isSelect)
        {
            Func_TrimOnLeave(go, isSelect);
            QQInput_tipsVar.gameObject.SetActive(false);
        }

        private void Func_PayInput_OnValueChange(GameObject go, bool isSelect)
        {
            Func_TrimOnLeave(go, isSelect);
            PayInput_tipsVar.gameObject.SetActive(false);
        }

        private void Func_PhoneInput_OnValueChange(GameObject go, bool isSelect)
        {
            Func_TrimOnLeave(go, isSelect);
            PhoneInput_ticpVar.gameObject.SetActive(false);
        }

        /// <summary>
        /// The exchange's success pages offer sharing it.
        /// </summary>
        private void Func_ShowSharePanel(GameObject go)
        {
            Func_SetPanelShow("SharePanel");
        }

        private void Func_CloseSharePanel(GameObject go)
        {
            ShowMallPanel();
        }

        private void Func_ShareFriendsBtn(GameObject go)
        {
            if (fej != null)
            {
                fej(null);
            }
        }

        private void Func_ShareCircleBtn(GameObject go)
        {
            if (fek != null)
            {
                fek(null);
            }
        }

        private void Func_SharePasteQQ(GameObject go)
        {
            if (fel != null)
            {
                fel(null);
            }
        }

        private void Func_ShareSavePicture(GameObject go)
        {
            if (fem != null)
            {
                fem(null);
            }
        }

        private void Func_ShareSavePhoto(GameObject go)
        {
            if (feo != null)
            {
                feo(null);
            }
        }

        /// <summary>
        /// The order rows of the order list are made again on each open.
        /// </summary>
        private void Func_DectoryOrderListItem()
        {
            if (OrderListVar == null)
            {
                return;
            }
            foreach (object row in OrderListVar)
            {
                GameObject go = row as GameObject;
                if (go != null)
                {
                    GameObject.Destroy(go);
                }
            }
            OrderListVar.Clear();
        }

        #endregion

        #region addresses

        private AddressProxy Func_AddressProxy()
        {
            if (addressproxyVar == null)
            {
                addressproxyVar = GameFacade.Instance.RetrieveProxy(AddressProxy.NAME) as AddressProxy;
                GAMallProxy mall = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
                if (mall != null && addressproxyVar.Provinces.Count == 0)
                {
                    mall.Get();
                }
            }
            return addressproxyVar;
        }

        /// <summary>
        /// The address rows (at most six): name, phone and the address read out; each row is named
        /// by its address id. Rows past the list are hidden.
        /// </summary>
        public void Func_CreatAddressList(List<ReceivingInfo> list)
        {
            for (int i = 0; i < ConsigneeInfoObjListVar.Count; i++)
            {
                Transform row = (Transform)ConsigneeInfoObjListVar[i];
                if (list != null && i < list.Count)
                {
                    ReceivingInfo info = list[i];
                    row.gameObject.SetActive(true);
                    Func_SetLabel(row.Find("name"), info.name);
                    Func_SetLabel(row.Find("phone"), info.phone);
                    Func_SetLabel(row.Find("address"), Func_GetProvinces(info.provinces) + Func_GetCity(info.city, info.provinces) + Func_GetArea(info.area, info.city) + info.address);
                    Func_SetLabel(row.Find("id"), info.id);
                }
                else
                {
                    row.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// An address was deleted on the server: it leaves the list, and the list page shows again.
        /// </summary>
        public void Func_RefreshAddressList(string id)
        {
            ReceivinflistVar.RemoveAll(info => info.id == id);
            ShowConsigneeInfoPanel();
        }

        /// <summary>
        /// A new address was saved: it goes first, being the one the order uses.
        /// </summary>
        public void Func_NewAddressAddList(ReceivingInfo info)
        {
            ReceivinflistVar.RemoveAll(old => old.id == info.id);
            ReceivinflistVar.Insert(0, info);
            Func_CreatAddressList(ReceivinflistVar);
        }

        public void Func_ModifyAddressList(ReceivingInfo info)
        {
            int index = ReceivinflistVar.FindIndex(old => old.id == info.id);
            if (index >= 0)
            {
                ReceivinflistVar[index] = info;
            }
            else
            {
                ReceivinflistVar.Insert(0, info);
            }
            Func_CreatAddressList(ReceivinflistVar);
        }

        private ReceivingInfo Func_RowAddress(GameObject row)
        {
            int index = ConsigneeInfoObjListVar.IndexOf(row.transform);
            if (index < 0 || index >= ReceivinflistVar.Count)
            {
                return null;
            }
            return ReceivinflistVar[index];
        }

        private void Func_SelectAddressBtnEvent(GameObject go)
        {
            ReceivingInfo info = Func_RowAddress(go);
            if (info != null && fea != null)
            {
                fea(info.id);
            }
        }

        /// <summary>
        /// The "modify" button of an address row opens the modify page filled with it.
        /// </summary>
        private void Func_ShowModifyAddressEvent(GameObject go)
        {
            ReceivingInfo info = Func_RowAddress(go.transform.parent.gameObject);
            if (info == null)
            {
                return;
            }
            _modifyAddressIdVar = info.id;
            ShowModifyAddressPanel();
            Func_SetLabel(ModifyAddress_IDVar, info.id);
            Func_SetInput(ModifyAddress_NameInputVar, info.name);
            Func_SetInput(ModifyAddress_PhoneInputVar, info.phone);
            Func_SetInput(ModifyAddress_AddressInputVar, info.address);
            AddressProxy proxy = Func_AddressProxy();
            proxy.CurProvince = info.provinces;
            proxy.CurCity = info.city;
            proxy.CurArea = info.area;
            Func_FillProvinces(ModifyAddress_ProvincesListVar, ModifyAddress_CityListVar, ModifyAddress_AreaListVar, info.provinces, info.city, info.area);
        }

        private void Func_ShowNewAddressEvent(GameObject go)
        {
            if (fdz != null)
            {
                fdz();
            }
        }

        private void Func_NewAddressBtn_Back(GameObject go)
        {
            ShowConsigneeInfoPanel();
        }

        private void Func_DeleteAddressEvent(GameObject go)
        {
            if (!string.IsNullOrEmpty(_modifyAddressIdVar) && fdu != null)
            {
                fdu(_modifyAddressIdVar);
            }
        }

        private void Func_SendNewAddress_SubmitBtnEvent(GameObject go)
        {
            Func_SubmitAddress(false, "0", NewAddress_NameInputVar, NewAddress_PhoneInputVar, NewAddress_AddressInputVar);
        }

        private void Func_SendModifyAddress_SubmitBtnEvent(GameObject go)
        {
            Func_SubmitAddress(true, _modifyAddressIdVar, ModifyAddress_NameInputVar, ModifyAddress_PhoneInputVar, ModifyAddress_AddressInputVar);
        }

        /// <summary>
        /// Sends an address when it is complete: a name, an 11 digit phone number, the province,
        /// city and area picked, and the street. Otherwise the player is told what is missing.
        /// </summary>
        private void Func_SubmitAddress(bool modify, string id, Transform nameInput, Transform phoneInput, Transform addressInput)
        {
            string name = Func_GetInput(nameInput);
            string phone = Func_GetInput(phoneInput);
            string street = Func_GetInput(addressInput);
            AddressProxy proxy = Func_AddressProxy();
            string error = null;
            if (name.Length == 0)
            {
                error = "请输入收货人姓名";
            }
            else if (!Func_IsDigits(phone, 11, 11))
            {
                error = "请输入11位手机号码";
            }
            else if (string.IsNullOrEmpty(proxy.CurProvince) || string.IsNullOrEmpty(proxy.CurCity) || string.IsNullOrEmpty(proxy.CurArea))
            {
                error = "请选择所在地区";
            }
            else if (street.Length == 0)
            {
                error = "请输入详细地址";
            }
            if (error != null)
            {
                GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(error, 2f, MsgType.Nomal));
                return;
            }
            if (modify)
            {
                if (fdw != null)
                {
                    fdw(id, proxy.CurProvince, proxy.CurCity, proxy.CurArea, street, name, phone);
                }
            }
            else if (fdv != null)
            {
                fdv(id, proxy.CurProvince, proxy.CurCity, proxy.CurArea, street, name, phone);
            }
        }

        private void Func_NewAddress_NameInput_OnValueChange(GameObject go, bool isSelect)
        {
            Func_TrimOnLeave(go, isSelect);
        }

        private void Func_NewAddress_PhoneInput_OnValueChange(GameObject go, bool isSelect)
        {
            Func_TrimOnLeave(go, isSelect);
        }

        private void Func_NewAddress_AddressInput_OnValueChange(GameObject go, bool isSelect)
        {
            Func_TrimOnLeave(go, isSelect);
        }

        private void Func_ModifyAddress_NameInput_OnValueChange(GameObject go, bool isSelect)
        {
            Func_TrimOnLeave(go, isSelect);
        }

        private void Func_ModifyAddress_PhoneInput_OnValueChange(GameObject go, bool isSelect)
        {
            Func_TrimOnLeave(go, isSelect);
        }

        private void Func_ModifyAddress_AddressInput_OnValueChange(GameObject go, bool isSelect)
        {
            Func_TrimOnLeave(go, isSelect);
        }

        /// <summary>
        /// The region field's arrow opens the province/city/area pickers of the page.
        /// </summary>
        private void Func_InitAddressInputPage(GameObject go)
        {
            AddressInputPanelVar.gameObject.SetActive(true);
        }

        private void Func_CloseAddressInputPanel(GameObject go)
        {
            AddressInputPanelVar.gameObject.SetActive(false);
            string region = Func_AddressProxy().Address;
            Func_SetLabel(NewAddress_RegionInputVar, region);
            Func_SetLabel(ModifyAddress_RegionInputVar, region);
        }

        private void Func_NewAddressProvincesEvent()
        {
            Func_ProvinceChanged(NewAddress_ProvincesListVar, NewAddress_CityListVar, NewAddress_AreaListVar);
        }

        private void Func_NewAddressCityEvent()
        {
            Func_CityChanged(NewAddress_CityListVar, NewAddress_AreaListVar);
        }

        private void Func_NewAddressAreaEvent()
        {
            Func_AreaChanged(NewAddress_AreaListVar, NewAddress_RegionInputVar);
        }

        private void Func_ModifyAddressProvincesEvent()
        {
            Func_ProvinceChanged(ModifyAddress_ProvincesListVar, ModifyAddress_CityListVar, ModifyAddress_AreaListVar);
        }

        private void Func_ModifyAddressCityEvent()
        {
            Func_CityChanged(ModifyAddress_CityListVar, ModifyAddress_AreaListVar);
        }

        private void Func_ModifyAddressAreaEvent()
        {
            Func_AreaChanged(ModifyAddress_AreaListVar, ModifyAddress_RegionInputVar);
        }

        /// <summary>
        /// Lists the provinces (and, for an address being changed, its city and area) on the page's
        /// pickers.
        /// </summary>
        private void Func_FillProvinces(Transform provinces, Transform citys, Transform areas, string province, string city, string area)
        {
            AddressProxy proxy = Func_AddressProxy();
            Func_FillPopup(provinces, proxy.Provinces, province, true);
            Func_FillPopup(citys, string.IsNullOrEmpty(province) ? new Dictionary<string, AddressInfo>() : proxy.GetCitys(province), city, false);
            Func_FillPopup(areas, string.IsNullOrEmpty(city) ? new Dictionary<string, AddressInfo>() : proxy.GetAreas(city), area, false);
        }

        private static void Func_FillPopup(Transform list, Dictionary<string, AddressInfo> places, string selectedId, bool smallName)
        {
            UIPopupList popup = list.GetComponent<UIPopupList>();
            popup.items.Clear();
            string selected = string.Empty;
            foreach (AddressInfo place in places.Values)
            {
                string name = smallName ? place.SmallNameVar : place.NameVar;
                popup.items.Add(name);
                if (place.IDVar == selectedId)
                {
                    selected = name;
                }
            }
            popup.Set(selected, false);
        }

        private static string Func_PlaceId(Dictionary<string, AddressInfo> places, string name, bool smallName)
        {
            foreach (AddressInfo place in places.Values)
            {
                if ((smallName ? place.SmallNameVar : place.NameVar) == name)
                {
                    return place.IDVar;
                }
            }
            return string.Empty;
        }

        private void Func_ProvinceChanged(Transform provinces, Transform citys, Transform areas)
        {
            AddressProxy proxy = Func_AddressProxy();
            proxy.CurProvince = Func_PlaceId(proxy.Provinces, provinces.GetComponent<UIPopupList>().value, true);
            proxy.CurCity = string.Empty;
            proxy.CurArea = string.Empty;
            Func_FillPopup(citys, proxy.GetCitys(proxy.CurProvince), null, false);
            Func_FillPopup(areas, new Dictionary<string, AddressInfo>(), null, false);
        }

        private void Func_CityChanged(Transform citys, Transform areas)
        {
            AddressProxy proxy = Func_AddressProxy();
            proxy.CurCity = Func_PlaceId(proxy.GetCitys(proxy.CurProvince), citys.GetComponent<UIPopupList>().value, false);
            proxy.CurArea = string.Empty;
            Func_FillPopup(areas, proxy.GetAreas(proxy.CurCity), null, false);
        }

        private void Func_AreaChanged(Transform areas, Transform region)
        {
            AddressProxy proxy = Func_AddressProxy();
            proxy.CurArea = Func_PlaceId(proxy.GetAreas(proxy.CurCity), areas.GetComponent<UIPopupList>().value, false);
            Func_SetLabel(region, proxy.Address);
        }

        private string Func_GetProvinces(string id)
        {
            AddressInfo info;
            return id != null && Func_AddressProxy().Provinces.TryGetValue(id, out info) ? info.SmallNameVar : string.Empty;
        }

        private string Func_GetCity(string id, string province)
        {
            AddressInfo info;
            return id != null && Func_AddressProxy().Citys.TryGetValue(id, out info) ? info.NameVar : string.Empty;
        }

        private string Func_GetArea(string id, string city)
        {
            AddressInfo info;
            return id != null && Func_AddressProxy().Area.TryGetValue(id, out info) ? info.NameVar : string.Empty;
        }

        #endregion

        #region shop and landmark pickers

        /// <summary>
        /// The shop last used for a physical prize (or the other shop offered): the next step
        /// exchanges there.
        /// </summary>
        public void Func_ShowChoiceLatelyShopPage()
        {
            Func_SetPanelShow("ChoiceLatelyShopPanel");
        }

        public void Func_ShowChoiceListShopPage()
        {
            Func_SetPanelShow("ChoiceListShopPanel");
        }

        public void Func_ShowChoicelandmarkList1Page()
        {
            Func_SetPanelShow("ChoicelandmarkList1Panel");
        }

        public void Func_ShowChoicelandmarkList2Page()
        {
            Func_SetPanelShow("ChoicelandmarkList2Panel");
        }

        /// <summary>
        /// The first level of places ("id,name;..." from the server); picking one asks for its
        /// second level.
        /// </summary>
        public void Func_ShowChoiceAreaList1Page(string data)
        {
            Func_SetPanelShow("ChoiceAreaList1Panel");
            Func_CreatChoiceRows(ChoiceAreaList1PanelVar, nearlist1Var, data, "1");
        }

        public void Func_CreatNaerList2(string data, GameObject parent)
        {
            Func_SetPanelShow("ChoiceAreaList2Panel");
            Func_CreatChoiceRows(ChoiceAreaList2PanelVar, nearlist2Var, data, "2");
        }

        public void Func_InitChoiceLandMark1(string data)
        {
            Func_SetPanelShow("ChoicelandmarkList1Panel");
            Func_CreatChoiceRows(ChoicelandmarkList1PanelVar, landmark1Var, data, "3");
        }

        /// <summary>
        /// One row per "id,name" entry, made from the page's hidden "item" row under its "Grid";
        /// a row's click asks the server for the next level (shopaddr_select(level, id)).
        /// </summary>
        private void Func_CreatChoiceRows(Transform page, List<Transform> rows, string data, string nextLevel)
        {
            foreach (Transform old in rows)
            {
                GameObject.Destroy(old.gameObject);
            }
            rows.Clear();
            Transform template = page.Find("item");
            Transform grid = page.Find("Grid");
            template.gameObject.SetActive(false);
            foreach (string entry in data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = entry.Split(',');
                GameObject row = GameObject.Instantiate(template.gameObject);
                row.transform.parent = grid;
                row.transform.localScale = Vector3.one;
                row.name = fields[0];
                row.SetActive(true);
                Func_SetLabel(row.transform.Find("name"), fields.Length > 1 ? fields[1] : fields[0]);
                string id = fields[0];
                UIEventListener.Get(row).onClick = delegate (GameObject g)
                {
                    if (shopaddr_select != null)
                    {
                        shopaddr_select(nextLevel, id);
                    }
                };
                rows.Add(row.transform);
            }
        }

        private void Func_BackOfChoiceLatelyShopPage(GameObject go)
        {
            Func_ShowChoiceLatelyShopPage();
        }

        private void Func_BackOfChoiceAreaList1Page(GameObject go)
        {
            Func_SetPanelShow("ChoiceAreaList1Panel");
        }

        private void Func_BackOfChoiceAreaList2Page(GameObject go)
        {
            Func_SetPanelShow("ChoiceAreaList2Panel");
        }

        private void Func_BackOfChoicelandmarkList1Page(GameObject go)
        {
            Func_ShowChoicelandmarkList1Page();
        }

        /// <summary>
        /// Another shop: the places are listed from the first level.
        /// </summary>
        private void Func_ChoiceOtherShop(GameObject go)
        {
            if (shopaddr_select != null)
            {
                shopaddr_select("0", "0");
            }
        }

        /// <summary>
        /// The shop picked on the recent shops page (its slot) is the one the exchange goes to.
        /// </summary>
        private void Func_SelectLately(GameObject go)
        {
            nearshopVar = go == ChoiceLatelyShopPage_shop1Var.gameObject ? 1 : 2;
            ChoiceLatelyShopPage_shop1Var.Find("select").gameObject.SetActive(nearshopVar == 1);
            ChoiceLatelyShopPage_shop2Var.Find("select").gameObject.SetActive(nearshopVar == 2);
        }

        private void Func_SelectShop1(GameObject go)
        {
            if (selectshop != null)
            {
                selectshop();
            }
        }

        #endregion

        #region timers

        /// <summary>
        /// Each frame while the entity shop wait runs: the seconds left show on the confirm page.
        /// </summary>
        private void Func_SetEntityShopTime()
        {
            if (shoplimittimer <= 0f)
            {
                return;
            }
            shoplimittimer -= Time.deltaTime;
            if (EntityShopConfirm_tipsVar != null)
            {
                Func_SetLabel(EntityShopConfirm_tipsVar, Mathf.CeilToInt(Mathf.Max(shoplimittimer, 0f)).ToString());
            }
        }

        /// <summary>
        /// Each frame: the "get verification code" button comes back when its wait is over; until
        /// then the disabled one shows the seconds left.
        /// </summary>
        private void Func_SetGetverCodeTimer()
        {
            if (getvercodetime <= 0f || EntityShopSuccessful_GetverCodeTVar == null)
            {
                return;
            }
            getvercodetime -= Time.deltaTime;
            bool ready = getvercodetime <= 0f;
            EntityShopSuccessful_GetverCodeTVar.gameObject.SetActive(ready);
            EntityShopSuccessful_GetverCodeFVar.gameObject.SetActive(!ready);
            if (!ready)
            {
                Func_SetLabel(EntityShopSuccessful_GetverCodeFVar.Find("Label"), Mathf.CeilToInt(getvercodetime) + "s");
            }
        }

        /// <summary>
        /// Asks the server for the verification code again, once a minute at most.
        /// </summary>
        private void Func_GetverCodeEvent(GameObject go)
        {
            if (getvercodetime > 0f)
            {
                return;
            }
            getvercodetime = GetverCodeWait;
            EntityShopSuccessful_GetverCodeTVar.gameObject.SetActive(false);
            EntityShopSuccessful_GetverCodeFVar.gameObject.SetActive(true);
            if (getverification != null)
            {
                getverification();
            }
        }

        private IEnumerator Func_SnapIcon(Transform icon)
        {
            yield return null;
            if (icon != null)
            {
                icon.localPosition = Vector3.zero;
            }
        }

        #endregion

        #region texts

        /// <summary>
        /// A count with thousands separators: "12345" gives "12,345"; other text is kept.
        /// </summary>
        private string Func_FN(string number)
        {
            long value;
            if (long.TryParse(number, out value))
            {
                return value.ToString("#,##0");
            }
            return number;
        }

        /// <summary>
        /// A sorting title as the chosen one shows it (NGUI colour markup, colour tags stripped
        /// first).
        /// </summary>
        private string Func_ChangeTheTextcolor(string text)
        {
            string plain = text;
            while (plain.StartsWith("[") && plain.IndexOf(']') > 0)
            {
                plain = plain.Substring(plain.IndexOf(']') + 1);
            }
            plain = plain.Replace("[-]", string.Empty);
            return "[ffea00]" + plain + "[-]";
        }

        /// <summary>
        /// Minutes as days, hours and minutes between a prefix and a suffix: 1500 gives "1天1小时0分".
        /// </summary>
        private string Func_ChangeTheMinutesToDay(string minutes, string prefix, string suffix)
        {
            int total;
            if (!int.TryParse(minutes, out total) || total < 0)
            {
                total = 0;
            }
            int day = total / (24 * 60);
            int hour = total % (24 * 60) / 60;
            int minute = total % 60;
            string text = day > 0 ? day + "天" + hour + "小时" + minute + "分" : (hour > 0 ? hour + "小时" + minute + "分" : minute + "分");
            return prefix + text + suffix;
        }

        #endregion

        #region crab exchanges

        /// <summary>
        /// The crabs to beans (cards) exchange page: "crabs,beans;crabs,beans" fills rows
        /// Grid/0 and Grid/1; a row's button asks for that exchange (selectexpxtodou).
        /// </summary>
        public void Func_InitBeanToCardUI(string data)
        {
            Func_SetPanelShow("BeanToCardPanel");
            Func_InitExchangeRows(BeanToCardPanelVar, data, true);
        }

        /// <summary>
        /// The crabs to diamonds exchange page, as the beans one (selectexpxtodiamond).
        /// </summary>
        public void Func_InitBeanToDiamondUI(string data)
        {
            Func_SetPanelShow("BeanToDiamondPanel");
            Func_InitExchangeRows(BeanToDiamondPanelVar, data, false);
        }

        private void Func_InitExchangeRows(Transform page, string data, bool toDou)
        {
            string[] rows = data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < rows.Length && i < 2; i++)
            {
                string[] fields = rows[i].Split(',');
                Transform button = page.Find("ItemScrollView/Grid/" + i + "/blue");
                Func_SetLabel(button.Find("Exchange/Crabvalue"), fields[0]);
                Func_SetLabel(button.Find("Exchange/Beanvalue"), fields.Length > 1 ? fields[1] : string.Empty);
                UIEventListener.Get(button.gameObject).onClick = delegate (GameObject go)
                {
                    SelectPXToDouEvent select = toDou ? fer : fes;
                    if (select != null)
                    {
                        select(go);
                    }
                };
            }
            if (playerVar != null)
            {
                Func_SetLabel(page.Find("TopBorder/Wallet/text"), Func_FN(playerVar.PangXieVar.ToString()));
            }
        }

        /// <summary>
        /// The check page of a physical prize taken at a shop: the prize, how many, its price and
        /// the shop chosen. The offer waits a minute (the confirm page counts it down).
        /// </summary>
        public void Func_InitEntityShopConfirmUI()
        {
            Func_SetPanelShow("EntityShopConfirmPanel");
            Goods_Exchange exchange = GAMallProxy.goodsexchange;
            Func_SetLabel(EntityShopConfirm_nameVar, _currdetailVar != null ? _currdetailVar.PrizeName : string.Empty);
            Func_SetLabel(EntityShopConfirm_numVar, exchange.num);
            Func_SetLabel(EntityShopConfirm_priceVar, Func_FN(exchange.prizevalue));
            Func_SetLabel(EntityShopConfirm_shopidVar, exchange.ShopID);
            Func_SetLabel(EntityShopConfirm_shopaddressVar, exchange.address);
            Func_SetLabel(EntityShopConfirm_bdphoneVar, exchange.phone);
            shoplimittimer = 60f;
        }

        #endregion

        #region helpers

        private static void Func_SetLabel(Transform target, string text)
        {
            if (target == null)
            {
                return;
            }
            UILabel label = target.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = text ?? string.Empty;
            }
        }

        private static string Func_GetInput(Transform input)
        {
            UIInput field = input.GetComponent<UIInput>();
            return field != null && field.value != null ? field.value.Trim() : string.Empty;
        }

        private static void Func_SetInput(Transform input, string value)
        {
            UIInput field = input.GetComponent<UIInput>();
            if (field != null)
            {
                field.value = value;
            }
        }

        private static void Func_TrimOnLeave(GameObject go, bool isSelect)
        {
            UIInput field = go.GetComponent<UIInput>();
            if (!isSelect && field != null && field.value != null)
            {
                field.value = field.value.Trim();
            }
        }

        private static void Func_ShowTips(Transform tips, string text)
        {
            tips.gameObject.SetActive(true);
            Func_SetLabel(tips, text);
        }

        private static bool Func_IsDigits(string text, int minLength, int maxLength)
        {
            if (text.Length < minLength || text.Length > maxLength)
            {
                return false;
            }
            foreach (char c in text)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
