/*
 * Runs a WeChat OAuth login chain. Execute receives "code,state"; a real code starts four HTTP
 * calls through HttpProxy in sequence: token exchange, refresh, token check and user info. Each
 * request locks the mask and loading view under "wechatlogin", and each callback releases them
 * before parsing the LitJson reply. The fields carry values between these asynchronous steps, and
 * _state chooses the final branch. The profile is stored on GALoginProxy and then either used to
 * log straight into the game hall or sent to the support server.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using LitJson;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace PelleVex
{

    public class GAOpenWxLoginCmd : SimpleCommand
    {
        /// <summary>
        /// The HTTP callbacks are instance methods, so this same command object carries these
        /// fields from step to step. Both are set in CallBackRefreshToken and read by
        /// GetWxuserinfo.
        /// </summary>
        private string _wxAccess_token = string.Empty;
        private string _wxOpenid = string.Empty;
        /// <summary>
        /// Sent as the form's appid field (token exchange and refresh) and secret field (token
        /// exchange only).
        /// </summary>
        private string _curAppid = string.Empty;
        private string _curappsect = string.Empty;
        /// <summary>
        /// Second comma-separated part of the body. It is compared with "login",
        /// "RegistByWechatToLogin" and "refreshWxInfo" to choose what happens after success or
        /// failure.
        /// </summary>
        private string _state = string.Empty;

        public GAOpenWxLoginCmd() : base()
		{
		}

        public override void Execute(INotification notification)
        {
            // The expected body is "code,state". For example, "abc123,login" gives
            // args[0]="abc123" and _state="login", while "fail,login" takes the failure branch. A
            // non-empty body without a comma throws IndexOutOfRangeException at args[1].
            string code = notification.Body as string;
            GARoomProxy proxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            if (!string.IsNullOrEmpty(code) && code != "-")
            {
                // An answer arrived, so the pending-auth flag is cleared and the auth timer
                // stopped before any network work begins.
                proxy.IsWechatAuthVar = false;
                Main.instance.StopWechatAuthTimer();
                string[] args = code.Split(new[] { ',' });
                _state = args[1];

                if (args[0] != "fail")
                {
                    GetWechatToken(args[0]);
                }
                else
                {
                    // Only the "login" state reacts to a failure, by dealing with the lobby
                    // message box and entering the lobby. Any other state ignores the failure.
                    if (_state == "login") 
                    {
                        GameFacade.Instance.SendNotification("deal lobby messagebox", null);
                        GameFacade.Instance.SendNotification("enter lobby");
                    }
                }
            }
            else
            {
                // With no code, the flag tells whether an auth was pending. It is cleared and the
                // auth timer is started again.
                if (proxy.IsWechatAuthVar)   //主动回到游戏，取消授权
                {
                    proxy.IsWechatAuthVar = false;
                    Main.instance.StartWechatAuthTimer();
                }
            }
        }

        void GetWechatToken(string code)
        {
            // Step one: sends the app id, the app credential and the received code to exchange
            // them for tokens. The mask and loading view are raised right after the call and
            // lowered in CallBackToken.
            string getTokenUrl = "https://api.weixin.qq.com/sns/oauth2/access_token?";
            WWWForm tokenForm = new WWWForm();
            tokenForm.AddField("appid", _curAppid);
            tokenForm.AddField("secret", _curappsect);
            tokenForm.AddField("code", code);
            tokenForm.AddField("grant_type", "authorization_code");
            HttpPacket tokenpacket = new HttpPacket(getTokenUrl, tokenForm, CallBackToken);
            HttpProxy proxy = Facade.RetrieveProxy(HttpProxy.NAME) as HttpProxy;
            proxy.Call(tokenpacket);
            GAUIMask.InstanceVar.Func_Lock("wechatlogin", 30);
            GAUILoading.InstanceVar.Func_Show("wechatlogin");
        }

        void CallBackToken(string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("wechatlogin");
            GAUILoading.InstanceVar.Func_Hide("wechatlogin");
            // re[0] is the value of the reply's first member, whatever its name. It is compared
            // with the listed error codes, and any other value counts as success.
            JsonData re = JsonMapper.ToObject(msg);
            string error = re[0].ToString();
            if (error == "40001" || error == "40029")
            {
                SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("260008"), "授权失败", Confrmbtn));
            }
            else
            {
                // Only refresh_token moves on to step two.
                string access_token = re["access_token"].ToString();
                string refresh_token = re["refresh_token"].ToString();
                RefreshToken(refresh_token);
            }
        }

        void RefreshToken(string refresh_token)
        {
            // Step two: refreshes with the app id and refresh_token. The reply's openid and
            // access_token are what later steps use.
            string refeshTokenUrl = "https://api.weixin.qq.com/sns/oauth2/refresh_token?";
            WWWForm tokenForm = new WWWForm();
            tokenForm.AddField("appid", _curAppid);
            tokenForm.AddField("grant_type", "refresh_token");
            tokenForm.AddField("refresh_token", refresh_token);
            HttpPacket tokenpacket = new HttpPacket(refeshTokenUrl, tokenForm, CallBackRefreshToken);
            HttpProxy proxy = Facade.RetrieveProxy(HttpProxy.NAME) as HttpProxy;
            proxy.Call(tokenpacket);
            GAUIMask.InstanceVar.Func_Lock("wechatlogin", 30);
            GAUILoading.InstanceVar.Func_Show("wechatlogin");
        }

        void CallBackRefreshToken(string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("wechatlogin");
            GAUILoading.InstanceVar.Func_Hide("wechatlogin");
            JsonData re = JsonMapper.ToObject(msg);
            string error = re[0].ToString();
            if (error == "40030")
            {
                SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("260008"), "授权失败", Confrmbtn));
            }
            else
            {
                string openid = re["openid"].ToString();
                string access_token = re["access_token"].ToString();
                // Stored in fields because GetWxuserinfo takes no arguments and reads them from
                // here.
                _wxAccess_token = access_token;
                _wxOpenid = openid;
                CheckAccessToken(_wxAccess_token, _wxOpenid);
            }
        }

        void CheckAccessToken(string access_token,string openid)
        {
            // Step three: checks that the access_token is valid for the openid before the profile
            // is requested.
            string checkTokenUrl = "https://api.weixin.qq.com/sns/auth?";
            WWWForm tokenForm = new WWWForm();
            tokenForm.AddField("access_token", access_token);
            tokenForm.AddField("openid", openid);
            HttpPacket checktokenpacket = new HttpPacket(checkTokenUrl, tokenForm, CallBackCheckToken);
            HttpProxy proxy = Facade.RetrieveProxy(HttpProxy.NAME) as HttpProxy;
            proxy.Call(checktokenpacket);
            GAUIMask.InstanceVar.Func_Lock("wechatlogin", 30);
            GAUILoading.InstanceVar.Func_Show("wechatlogin");
        }
        void CallBackCheckToken(string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("wechatlogin");
            GAUILoading.InstanceVar.Func_Hide("wechatlogin");
            JsonData re = JsonMapper.ToObject(msg);
            string error = re[0].ToString();
            // Only this one value counts as failure. Anything else moves on to the profile
            // request.
            if (error == "40003")
            {
                SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("260008"), "授权失败", Confrmbtn));
            }
            else
            {
                GetWxuserinfo();
            }

        }

        void GetWxuserinfo()
        {
            // Step four: fetches the profile using the token and openid saved in step two.
            string userinfoUrl = "https://api.weixin.qq.com/sns/userinfo?";
            WWWForm tokenForm = new WWWForm();
            tokenForm.AddField("access_token", _wxAccess_token);
            tokenForm.AddField("openid", _wxOpenid);
            HttpPacket getuserinfopacket = new HttpPacket(userinfoUrl, tokenForm, CallBackGetWxUserinfo);
            HttpProxy proxy = Facade.RetrieveProxy(HttpProxy.NAME) as HttpProxy;
            proxy.Call(getuserinfopacket);
            GAUIMask.InstanceVar.Func_Lock("wechatlogin", 30);
            GAUILoading.InstanceVar.Func_Show("wechatlogin");

        }

        void CallBackGetWxUserinfo(string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("wechatlogin");
            GAUILoading.InstanceVar.Func_Hide("wechatlogin");
            JsonData re = JsonMapper.ToObject(msg);
            string error = re[0].ToString();
            if (error == "40003")
            {
                SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("260008"), "授权失败", Confrmbtn));
            }
            else
            {
                string openid = re["openid"].ToString();
                string nick = re["nickname"].ToString();
                string headimgurl = re["headimgurl"].ToString();
                string sex = re["sex"].ToString();
                string unionid = re["unionid"].ToString();
                // An empty head-image URL is replaced with "-", the same empty marker the other
                // commands check for.
                if (string.IsNullOrEmpty(headimgurl))
                {
                    headimgurl = "-";
                }

                GALoginProxy proxy = GameFacade.Instance.RetrieveProxy("LoginProxy") as GALoginProxy;
                proxy.wxopenId = openid;
                proxy.wxnick = nick;
                proxy.wxheadimg = headimgurl;
                // An empty sex defaults to 1; otherwise Convert.ToInt32 parses it, so "2" becomes
                // 2 and a non-numeric value throws FormatException.
                proxy.wxSex = string.IsNullOrEmpty(sex) ? 1 : System.Convert.ToInt32(sex);
                proxy.wxunionId = unionid;

                // This state skips saving the auth time and the support-server upload, and logs in
                // directly.
                if (_state == "RegistByWechatToLogin")//微信功能登录失败自动微信快捷登录
                {
                    UseWxUserInfoToLoginGame(proxy.wxopenId, proxy.wxnick, proxy.wxheadimg, proxy.wxSex, unionid);
                }
                else
                {
                    GARoomProxy roomproxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
                    roomproxy.Func_SaveWxAuthTime();//微信授权时间

                    // The lock key changes from "wechatlogin" to "OpenWxLoginCmd" for the
                    // support-server call. OnSendWxUserinfo releases it.
                    GAUIMask.InstanceVar.Func_UnLock("wechatlogin");
                    GAUILoading.InstanceVar.Func_Hide("wechatlogin");
                    GAUIMask.InstanceVar.Func_Lock("OpenWxLoginCmd", 99);
                    GAUILoading.InstanceVar.Func_Show("OpenWxLoginCmd");
                    // A positional list: nick, head URL, openid and unionid, plus sex only when it
                    // is present. This gives 4 or 5 entries.
                    System.Collections.Generic.List<string> infolist = new System.Collections.Generic.List<string>();
                    infolist.Add(nick);
                    infolist.Add(headimgurl);
                    infolist.Add(openid);
                    infolist.Add(unionid);
                    if (!string.IsNullOrEmpty(sex))
                    {
                        infolist.Add(sex);
                    }
                    SupportConnect.SendToSupportServer(DataCommand.SendWxUserInfo, infolist, OnSendWxUserinfo);
                }
            }
        }

        /// <summary>
        /// result is a single char. '0' shows the server's msg only in the "refreshWxInfo" state.
        /// '1' updates the WeChat info view and then shows a success alert for "refreshWxInfo", or
        /// otherwise updates role info and resends the friend table info. Any other char only
        /// releases the lock.
        /// </summary>
        private void OnSendWxUserinfo(char result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("OpenWxLoginCmd");
            GAUILoading.InstanceVar.Func_Hide("OpenWxLoginCmd");
            if (result == '0')
            {
                if (!string.IsNullOrEmpty(_state) && _state.Equals("refreshWxInfo"))
                {
                    SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(GATextManager.Instance.GetByID("260008"), msg, GATextManager.Instance.GetByID("260007")));
                }
            }
            else if (result == '1')
            {
                SendNotification("RoomMediatorupdatewechatinfo");

                if (!string.IsNullOrEmpty(_state) && _state.Equals("refreshWxInfo"))
                {
                    SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280002"), GATextManager.Instance.GetByID("260007")));
                }
                else  //好友房页面要重新发送协议
                {
                    GameFacade.Instance.SendNotification("update role info");
                    GARoomProxy roomproxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
                    roomproxy.Func_SendFriendTableInfo();
                }
            }
        }

        /// <summary>
        /// Fills LoginData with the login server address, device data, login_type 4 and the WeChat
        /// profile. It then shows the loading mediator, clears its text and starts the game-hall
        /// login, holding the "registByWechat" lock, which is not released here.
        /// </summary>
        private void UseWxUserInfoToLoginGame(string openid, string nick, string headurl, int sex, string unionid)    //用微信直接登录游戏
        {
            GAUIMask.InstanceVar.Func_Lock("registByWechat", 99);
            GAUILoading.InstanceVar.Func_Show("registByWechat");

            LoginData data = new LoginData();
            data.server_ip = GameSdkConfig.LoginSvr_Ip;
            data.server_port = GameSdkConfig.LoginSvr_Port;
            data.machinecode = GAEntry.DeviceID;
            data.os_type = GAEntry.SystemType;
            data.device_type = (int)GAEntry.MobileType;
            data.login_type = 4;
            data.openid = openid;
            data.wx_nickname = nick;
            data.wx_userimg = headurl;
            data.usersex = sex;
            data.wx_unionid = unionid;

            SendNotification("LoadingMediatorshow");
            GALoadingMediator mediator = (GameFacade.Instance.RetrieveMediator("LoadingMediator") as GALoadingMediator);
            mediator.ViewComponent.NothingStr();
            XDataMessage.StartLoginGameHall(data);
            Main.instance.isServerOn = true;
        }

        /// <summary>
        /// Callback for every failure alert in the chain: it sends LoginMediatorshow to go back to
        /// the login screen.
        /// </summary>
        void Confrmbtn()
        {
            SendNotification("LoginMediatorshow");
        }
    }

}
