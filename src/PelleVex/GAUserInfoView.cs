/*
 * Builds and fills the user-info panel. Func_InitView finds child objects by name, routes their
 * presses to Func_ButtonClick, and takes the UI mask lock. It also sets the head portrait, VIP and
 * WeChat rows from the PlayerProxy's MyInfo. Func_ShowUI and Func_UpdateInfo redraw the name,
 * level, phone, ID card and head rows from a Player passed in by the mediator. The view never acts
 * on a press itself: it raises function with the object's name, or backcenter or exitcenter, and
 * the mediator decides what happens, so child names must match the mediator's cases.
 */
using System;
using UnityEngine;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GAUserInfoView : GAViewBase
    {

        /// <summary>
        /// Root transform of the loaded view. Every lookup in this class goes through it, so it is
        /// only set once Func_InitView has run.
        /// </summary>
        private Transform _panelVar;
        /// <summary>
        /// Carries the pressed GameObject's name, which the mediator matches against its case
        /// labels.
        /// </summary>
        public event Action<string> function;
        public event Action backcenter;
        public event Action exitcenter;

        /// <summary>
        /// Cached in Func_InitView and read by Func_UpdateInfo for the VIP icon.
        /// </summary>
        private GARoomProxy roomProxyVar;

        public GAUserInfoView(UIAsset asset) : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            roomProxyVar = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            _panelVar = _view.transform;
            _panelVar.GetComponent<UIPanel>().depth = 10;
            // Each button gets itself as target and Func_ButtonClick as its callback, which
            // forwards the object's name.
            EffectButtonEvent.Get(_panelVar.Find("btn_changename").gameObject).SetTarget(_panelVar.Find("btn_changename").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("btn_changename").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ButtonClick);

            EffectButtonEvent.Get(_panelVar.Find("btn_binding_idcard").gameObject).SetTarget(_panelVar.Find("btn_binding_idcard").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("btn_binding_idcard").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ButtonClick);

            EffectButtonEvent.Get(_panelVar.Find("btn_changepwd").gameObject).SetTarget(_panelVar.Find("btn_changepwd").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("btn_changepwd").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ButtonClick);

            EffectButtonEvent.Get(_panelVar.Find("btn_bindling_phone").gameObject).SetTarget(_panelVar.Find("btn_bindling_phone").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("btn_bindling_phone").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ButtonClick);

            EffectButtonEvent.Get(_panelVar.FindChild("btn_unbundling_phone").gameObject).SetTarget(_panelVar.FindChild("btn_unbundling_phone").gameObject);
            EffectButtonEvent.Get(_panelVar.FindChild("btn_unbundling_phone").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ButtonClick);

            // bg_photo is wired the same way, but the mediator has no case for its name, so a
            // press on it has no effect there.
            EffectButtonEvent.Get(_panelVar.Find("bg_photo").gameObject).SetTarget(_panelVar.Find("bg_photo").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("bg_photo").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ButtonClick);

            EffectButtonEvent.Get(_panelVar.Find("btn_changeHead").gameObject).SetTarget(_panelVar.Find("btn_changeHead").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("btn_changeHead").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ButtonClick);

            EffectButtonEvent.Get(_panelVar.Find("btnExit").gameObject).SetTarget(_panelVar.Find("btnExit").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("btnExit").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ButtonClick);
            EffectButtonEvent.Get(_panelVar.Find("btnExit").gameObject).IsPressTruePlaySound = false;

            GameObject bg = _panelVar.Find("bg_photo").gameObject;
            var proxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Player info = proxy.MyInfo;
            // Only non-empty IDs shorter than 9 characters load a portrait. For example, HeadIDVar
            // "12" loads the icon for "012", sets the frame sprite to "2" and sets the VIP
            // background to "vip_bg2".
            if (info.HeadIDVar.Length < 9 && info.HeadIDVar.Length != 0)
            {
                bg.transform.Find("photo").GetComponent<UITexture>().mainTexture = GAHeadPortraitView.Func_FindHeadIconToID("0" + info.HeadIDVar);
                bg.GetComponent<UISprite>().spriteName = info.HeadIDVar.Substring(info.HeadIDVar.Length - 1, 1);
                _panelVar.Find("VIPlevel/VIPbg").GetComponent<UISprite>().spriteName = "vip_bg" + info.HeadIDVar.Substring(info.HeadIDVar.Length - 1, 1);
            }
            // When this text entry is empty, the VIP row keeps its prefab state; otherwise it is
            // shown only for "1".
            string bFunVip = GATextManager.Instance.GetByID("260051");
            if (!string.IsNullOrEmpty(bFunVip))
            {
                _panelVar.Find("VIPlevel").gameObject.SetActive(bFunVip == "1");
            }

            // btnExit is also registered with InputMng against Func_ExitCenter, which raises
            // exitcenter so the mediator picks where to return.
            InputMng.instance.Add(_panelVar.Find("btnExit").gameObject, Func_ExitCenter);

            // The lock is keyed by the mediator's NAME, and the mediator's DESTROY handling
            // releases it with the same key.
            GAUIMask.InstanceVar.Func_Lock(GAUserInfoMediator.NAME, 9);
            EffectButtonEvent.SetButtonCallBack(_panelVar.Find("btn_changeAccount").gameObject, false,
                Func_ButtonClick, true);
            _panelVar.Find("btn_changeAccount").gameObject.SetActive(true);

            _panelVar.Find("Label_playerid").GetComponent<UILabel>().text = info.UserIDVar; ;
            _panelVar.Find("title_MicroMsg").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200116");
            // States 0 and 2 both show the bind button, each with its own prompt. Any other value
            // shows the stored WeChat nickname behind a colour prefix and hides the button.
            int state = info.IWCTStateVar;
            string nickname = FriendTable.GetWxUserName();
            if (state == 0)
            {
                _panelVar.Find("Label_MicroMsg").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200115");
                _panelVar.Find("btn_binding_MicroMsg").gameObject.SetActive(true);
            }
            else if (state == 2)
            {
                _panelVar.Find("Label_MicroMsg").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200117");
                _panelVar.Find("btn_binding_MicroMsg").gameObject.SetActive(true);
            }
            else
            {
                _panelVar.Find("Label_MicroMsg").GetComponent<UILabel>().text = "[90674F]" + nickname;
                _panelVar.Find("btn_binding_MicroMsg").gameObject.SetActive(false);
            }

            // The bind button is wired whether or not the branch above hid it.
            EffectButtonEvent.SetButtonCallBack(_panelVar.Find("btn_binding_MicroMsg").gameObject, false,
             Func_tongbu, true);
        }

        /// <summary>
        /// Passed to the alert. It requests WeChat authorisation with body "refreshWxInfo", then
        /// simulates a btnExit press, which the mediator turns into DESTROY.
        /// </summary>
        private void Func_SendWxAuthorizationCall()
        {
            GameFacade.Instance.SendNotification("openwechatauth", "refreshWxInfo");
            Func_ButtonClick(_panelVar.Find("btnExit").gameObject);
        }

        private void Func_tongbu(GameObject go)
        {
            // With WeChat installed, the alert carries Func_SendWxAuthorizationCall; otherwise it
            // holds only texts and no callback.
            if (Main.instance.IsInstallWechat())
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message",
                new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280001"), GATextManager.Instance.GetByID("130012"), Func_SendWxAuthorizationCall, true));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message",
                new AlertInfo(GATextManager.Instance.GetByID("280051"), GATextManager.Instance.GetByID("280052"), GATextManager.Instance.GetByID("280053")));
            }
        }

        public void Func_ShowUI(Player info)
        {
            Func_UpdateInfo(info);
        }


        /// <summary>
        /// Needs Func_InitView to have run first, since it reads _panelVar and roomProxyVar.
        /// </summary>
        public void Func_UpdateInfo(Player info)
        {
            UILabel label_name = _panelVar.Find("Label_name").GetComponent<UILabel>();
            label_name.text = "[490500]" + info.NickVar;

            GameObject btn_changename = _panelVar.Find("btn_changename").gameObject;
            btn_changename.SetActive(info.IsChangeNameVar);

            UILabel label_lv = _panelVar.Find("Label_lv").GetComponent<UILabel>();
            label_lv.text = "" + info.LevelVar;

            UILabel label_phone = _panelVar.Find("Label_phone").GetComponent<UILabel>();
            string phone = Func_DealPhoneNum(info.PhoneVar);
            // The text is set here and again below, and the label is hidden and reshown. The net
            // result is the masked number when bound and the 200020 text otherwise.
            label_phone.text = info.IsBindingPhoneVar ? phone : GATextManager.Instance.GetByID("200020");
            label_phone.gameObject.SetActive(false);

            // bindinfo starts hidden along with its Sprite. It comes back, without the Sprite,
            // only for an unbound phone.
            _panelVar.transform.Find("bindinfo").gameObject.SetActive(false);
            _panelVar.transform.Find("bindinfo/Sprite").gameObject.SetActive(false);
            label_phone.gameObject.SetActive(true);
            if (info.IsBindingPhoneVar)
            {
                label_phone.text = phone;
            }
            else
            {
                _panelVar.transform.Find("bindinfo").gameObject.SetActive(true);
                _panelVar.transform.Find("bindinfo/Label_unbind").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200108");

            }

            // The unbind and bind buttons are mutually exclusive, both keyed on IsBindingPhoneVar.
            GameObject btn_unbind = _panelVar.Find("btn_unbundling_phone").gameObject;
            btn_unbind.SetActive(info.IsBindingPhoneVar);

            GameObject btn_bind = _panelVar.Find("btn_bindling_phone").gameObject;
            btn_bind.SetActive(!info.IsBindingPhoneVar);

            UILabel label_finger = _panelVar.Find("Label_idcard").GetComponent<UILabel>();
            // A bound card shows fourteen asterisks and its last four characters, so IDCardVar
            // needs at least four characters in that case.
            label_finger.text = info.IsBindingIDCardVar ? "**************" + info.IDCardVar.Substring(info.IDCardVar.Length - 4) : GATextManager.Instance.GetByID("200019");

            GameObject btn_binding_finger = _panelVar.Find("btn_binding_idcard").gameObject;
            btn_binding_finger.SetActive(!info.IsBindingIDCardVar);

            GameObject bg = _panelVar.Find("bg_photo").gameObject;
            // An empty ID is not excluded here, unlike in Func_InitView; "0" instead clears the
            // portrait texture below.
            if (info.HeadIDVar.Length < 9 && info.HeadIDVar != "0")
            {
                bg.transform.Find("photo").GetComponent<UITexture>().mainTexture = GAHeadPortraitView.Func_FindHeadIconToID("0" + info.HeadIDVar);
                _panelVar.Find("VIPlevel/VIPbg").GetComponent<UISprite>().spriteName = "vip_bg" + info.HeadIDVar.Substring(info.HeadIDVar.Length - 1, 1);
            }
            if (info.HeadIDVar == "0")
            {
                bg.transform.Find("photo").GetComponent<UITexture>().mainTexture = null;
            }
            // Runs for every ID, so HeadIDVar must be non-empty: Substring(Length - 1) throws on
            // an empty string.
            bg.GetComponent<UISprite>().spriteName = info.HeadIDVar.Substring(info.HeadIDVar.Length - 1, 1);
            int strVipGrade = roomProxyVar.Func_GetMyVipGrade;
            _panelVar.Find("VIPlevel").GetComponent<UITexture>().mainTexture = roomProxyVar.Func_GetVipIcon();
        }

        /// <summary>
        /// Raises backcenter, which the mediator answers by destroying the panel and then showing
        /// the lobby centre.
        /// </summary>
        public  void Func_BackCenter(GameObject go)
        {
            if (backcenter != null)
            {
                backcenter();
            }
        }

        /// <summary>
        /// Masks positions 3 to 8, so "12345678901" becomes "123******01". Up to three characters
        /// pass through unchanged, and null, empty or "-" give an empty string.
        /// </summary>
        private string Func_DealPhoneNum(string msg)
        {
            if (!string.IsNullOrEmpty(msg) && msg != "-")
            {
                string result = string.Empty;
                for (int i = 0; i < msg.Length; i++)
                {
                    char c = msg[i];
                    if (i > 2 && i < 9)
                    {
                        c = '*';
                    }
                    result += c;
                }
                return result;
            }
            return string.Empty;
        }

        /// <summary>
        /// Shared callback for every wired button. Nothing is forwarded when no handler is
        /// attached.
        /// </summary>
        private void Func_ButtonClick(GameObject go)
        {
            if (function != null)
            {
                function(go.name);
            }
        }

        /// <summary>
        /// Public so it can serve as InputMng's callback. It only raises exitcenter.
        /// </summary>
        public void Func_ExitCenter(GameObject go)
        {
            if (exitcenter != null)
            {
                exitcenter();
            }
        }
    }
}
