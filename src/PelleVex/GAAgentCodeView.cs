/*
 * Drives a group of agent and invite-code panels that sit under one view: an invite-code binding
 * panel, a player card and an agent card (each with a hidden copy used for image capture), an
 * agent-code panel, and a two-step code check. Each public Func_ShowUI* entry sets stateVar and
 * calls Func_getdata. Func_getdata either reuses the static cache flag or asks the support server
 * for data. Func_callback then rebuilds the panels from FriendYhCode and opens the one that
 * stateVar selects. Button handlers send further requests on the same DataCommand, where the first
 * list element picks the operation and sCheckDataVar carries the entered code between the check,
 * confirm and bind steps; each request locks the mask and shows loading under one key, and its
 * callback releases both before handling the reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RenvoVio.BaseCom;
using System.Text.RegularExpressions;
using System.Collections;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;

namespace PelleVex
{
    /// <summary>
    /// Built on GAViewBase, whose _view is the root object; every panel below is found as a named
    /// child of it.
    /// </summary>
    public class GAAgentCodeView : GAViewBase
    {
        /// <summary>
        /// Static, so every instance shares it. After a successful fetch, later Func_getdata calls
        /// skip the server and redraw from the FriendYhCode data already held. A successful bind or
        /// unbind clears it again.
        /// </summary>
        public static bool isAllreadyGetDataVar = false;

        bool _isShow = false;
        //邀请码
        Action<string> function;
        //代理证
        GameObject cardVar;
        GameObject codeVar;
        GameObject iamagentVar;
        GameObject cardShareVar;
        GameObject checkRealAgentVar;
        GameObject secondCheckPanelVar;
        GameObject Btn_copy1Var;
        GameObject Btn_copy2Var;
        GameObject agentCardVar;
        GameObject agentCardShareVar;

        GameObject cardCloseVar;
        GameObject codeCloseVar;
        GameObject iamagentCloseVar;
        GameObject checkRealAgentCloseVar;
        GameObject secondCheckPanelCloseVar;
        GameObject agentCardCloseVar;
        UIInput uiiBindingCodeVar;
        /// <summary>
        /// Tip label of whichever input panel last ran validation. Func_BindCode and Func_CheckData
        /// point it at the "tip" sibling of the pressed button before writing to it.
        /// </summary>
        GameObject tipVar;
        /// <summary>
        /// Code from the check or bind input. Func_BindCode, Func_CheckData and
        /// Func_bindCode(string) set it, and the later bind request (first element "2") sends it
        /// without reading any input again. It must therefore still hold the checked code when the
        /// second panel's bind button is pressed.
        /// </summary>
        string sCheckDataVar;
        /// <summary>
        /// Picks the panel that Func_callback opens: 1 the invite-code panel, 2 one of the two
        /// cards, 3 the agent-code panel. Any other value rebuilds the panels but opens none.
        /// </summary>
        public int stateVar;

        /// <summary>
        /// Adds and removes the handlers in function so that concurrent callers cannot lose an
        /// update. Func_OnClick later invokes the combined delegate with the pressed button's name.
        /// </summary>
        public event Action<string> functionVar
        {
            add
            {
                // Compare-and-swap loop: take a snapshot, build the combined delegate, and store
                // it only if function still equals the snapshot. If another thread changed it in
                // the meantime, CompareExchange returns the newer value and the loop retries
                // against it.
                Action<string> a, b;
                a = function;
                do
                {
                    b = a;
                    a = System.Threading.Interlocked.CompareExchange(ref function, (Action<string>)Delegate.Combine(b, value), a);
                } while ((object)a != (object)b);
            }
            remove
            {
                Action<string> a, b;
                a = function;
                do
                {
                    b = a;
                    // Same loop as add. Delegate.Remove of a handler that is not in the list
                    // returns the snapshot unchanged, so the swap succeeds and the loop ends after
                    // one pass.
                    a = System.Threading.Interlocked.CompareExchange(ref function, (Action<string>)Delegate.Remove(b, value), a);
                } while ((object)a != (object)b);
            }
        }

        public GAAgentCodeView(UIAsset asset) : base(asset)
        {
            // Starts empty rather than null, so the string checks and request lists built from it
            // never see null before any input.
            sCheckDataVar = string.Empty;
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();

            // Each name must exist directly under the view. A missing child makes Find return
            // null, and reading .gameObject then throws.
            cardVar = _view.transform.Find("Card_Share").gameObject;
            cardShareVar = _view.transform.Find("Card_Share_copy").gameObject;
            codeVar = _view.transform.Find("BindCode").gameObject;
            iamagentVar = _view.transform.Find("MyAgentCode").gameObject;
            agentCardVar = _view.transform.Find("Agent_Card_Share").gameObject;
            agentCardShareVar = _view.transform.Find("Agent_Card_Share_copy").gameObject;
            checkRealAgentVar = _view.transform.Find("ProveCode").gameObject;
            secondCheckPanelVar = _view.transform.Find("SecondProve").gameObject;

            // Hides all eight panels, including the two share copies, which are shown only during
            // image capture.
            cardVar.gameObject.SetActive(false);
            agentCardVar.gameObject.SetActive(false);
            codeVar.gameObject.SetActive(false);
            iamagentVar.gameObject.SetActive(false);
            cardShareVar.gameObject.SetActive(false);
            agentCardShareVar.gameObject.SetActive(false);
            checkRealAgentVar.gameObject.SetActive(false);
            secondCheckPanelVar.gameObject.SetActive(false);


            // The check panel is wired once here, with an empty string so that its input label
            // shows the placeholder text. Func_callback does not rebuild it.
            Func_InitCheckRealAgent(string.Empty);
        }

        public GameObject Root
        {
            get { return _view; }
        }

        /// <summary>
        /// 显示UI
        /// </summary>
        public void Func_ShowUI()
        {
            // Returns quietly when the view has not been created yet.
            if (_view == null)
            {
                return;
            }

            _view.SetActive(true);
        }

        public void Func_InitBaseView()
        {
            // Runs only the base class setup, without the panel lookups that this class's
            // Func_InitView override performs.
            base.Func_InitView();
        }

        /// <summary>
        /// Fills the invite-code panel from the static FriendYhCode data and wires its buttons.
        /// Func_callback calls it after every successful fetch, so this runs again each time the
        /// panel data is refreshed.
        /// </summary>
        public void Func_InitCode()
        {
            string sAwardlevel;
            GameObject goVar;
            codeCloseVar = codeVar.transform.Find("BtnClose").gameObject;
            EffectButtonEvent.Get(codeCloseVar).SetTarget(codeCloseVar);
            EffectButtonEvent.Get(codeCloseVar).SetPlayTweenFinishCallBackWithObj(Func_HideUICode);
            Btn_copy1Var = codeVar.transform.Find("Btn_copy1").gameObject;
            EffectButtonEvent.Get(Btn_copy1Var).SetTarget(Btn_copy1Var);
            // Both copy buttons share Func_CopyText, which tells them apart by the digit at the
            // end of the object name.
            EffectButtonEvent.Get(Btn_copy1Var).SetPlayTweenFinishCallBackWithObj(Func_CopyText);

            Btn_copy2Var = codeVar.transform.Find("Btn_copy2").gameObject;
            EffectButtonEvent.Get(Btn_copy2Var).SetTarget(Btn_copy2Var);
            EffectButtonEvent.Get(Btn_copy2Var).SetPlayTweenFinishCallBackWithObj(Func_CopyText);

            codeVar.transform.Find("Table/Lab_Title").GetComponent<UILabel>().text
                = GATextManager.Instance.GetByID("350008");
            codeVar.transform.Find("Table/Tab1/Label1").GetComponent<UILabel>().text
                = GATextManager.Instance.GetByID("350009");
            codeVar.transform.Find("Table/Tab1/Lab_BondAward1").GetComponent<UILabel>().text
                = GATextManager.Instance.GetByID("350054");
            codeVar.transform.Find("Table/Tab2/Label2").GetComponent<UILabel>().text
                = GATextManager.Instance.GetByID("350010");
            codeVar.transform.Find("Table/Tab2/Lab_BondAward2").GetComponent<UILabel>().text
                = FriendYhCode.b_yh_lv + "%";


            // An empty or null yh_code means no code is bound: show the input area. Otherwise show
            // the bound code and the rebind timing.
            if (string.IsNullOrEmpty(FriendYhCode.yh_code))//未绑定
            {
                codeVar.transform.Find("Binding_Code").gameObject.SetActive(true);
                codeVar.transform.Find("Unbind_Code").gameObject.SetActive(false);
                tipVar = codeVar.transform.Find("Binding_Code/tip").gameObject;
                tipVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350012");
                codeVar.transform.Find("Binding_Code/Input/Label").GetComponent<UILabel>().text
                    = GATextManager.Instance.GetByID("350011");
                // Removing before adding leaves exactly one Func_SelectInput subscription, even
                // though this method runs after each fetch.
                UIEventListener.Get(codeVar.transform.Find("Binding_Code/Input").gameObject).onSelect -= Func_SelectInput;
                UIEventListener.Get(codeVar.transform.Find("Binding_Code/Input").gameObject).onSelect += Func_SelectInput;

                goVar = codeVar.transform.Find("Binding_Code/Btn_Bind").gameObject;
                EffectButtonEvent.Get(goVar).SetTarget(goVar);
                EffectButtonEvent.Get(goVar).SetPlayTweenFinishCallBackWithObj(Func_BindCode);
            }
            else//已绑定
            {
                codeVar.transform.Find("Binding_Code").gameObject.SetActive(false);
                codeVar.transform.Find("Unbind_Code").gameObject.SetActive(true);

                codeVar.transform.Find("Unbind_Code/BindingCode").GetComponent<UILabel>().text
                    = GATextManager.Instance.GetByID("350014", FriendYhCode.yh_code);
                // Three cases set the tip and whether unbinding is offered. A nonzero
                // to_noexbang_time shows the formatted time plus no_exbang_day and keeps the
                // unbind button. Otherwise a nonzero to_canexbang_day shows that day count and
                // hides the button. Otherwise the tip is empty and the button shows. Example:
                // to_noexbang_time 1500 is formatted as "1天1小时".
                if (FriendYhCode.to_noexbang_time != 0)
                {
                    sAwardlevel = GATextManager.Instance.GetByID("350015", Func_SetDateFormat(FriendYhCode.to_noexbang_time), FriendYhCode.no_exbang_day.ToString());
                    codeVar.transform.Find("Unbind_Code/Btn_Unbind").gameObject.SetActive(true);
                }
                else if (FriendYhCode.to_canexbang_day != 0)
                {
                    sAwardlevel = GATextManager.Instance.GetByID("350016", FriendYhCode.to_canexbang_day + "天");
                    codeVar.transform.Find("Unbind_Code/Btn_Unbind").gameObject.SetActive(false);
                }
                else
                {
                    sAwardlevel = string.Empty;
                    codeVar.transform.Find("Unbind_Code/Btn_Unbind").gameObject.SetActive(true);
                }
                codeVar.transform.Find("Unbind_Code/Lab_CDTip").GetComponent<UILabel>().text = sAwardlevel;

                // The unbind handler is wired whether or not the button is currently visible;
                // visibility alone decides whether it can be pressed.
                goVar = codeVar.transform.Find("Unbind_Code/Btn_Unbind").gameObject;
                EffectButtonEvent.Get(goVar).SetTarget(goVar);
                EffectButtonEvent.Get(goVar).SetPlayTweenFinishCallBackWithObj(Func_unBindCode);
            }

        }

        /// <summary>
        /// Focus handler for the bind input. Gaining focus resets the tip to its default text,
        /// which clears an earlier error. Losing focus changes nothing.
        /// </summary>
        void Func_SelectInput(GameObject go, bool state)
        {
            if (!state) { return; }
            codeVar.transform.Find("Binding_Code/tip").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350012");
        }


        /// <summary>
        /// Fills the player card and its share copy with the same texts, so the captured image
        /// matches the card on screen.
        /// </summary>
        void Func_InitNormalCard()
        {
            string sText;

            cardCloseVar = cardVar.transform.Find("BtnClose").gameObject;
            EffectButtonEvent.Get(cardCloseVar).SetTarget(cardCloseVar);
            EffectButtonEvent.Get(cardCloseVar).SetPlayTweenFinishCallBackWithObj(Func_HideUICard);
            UIEventListener.Get(cardVar.transform.Find("Mask").gameObject).onClick -= Func_HideUICard;
            UIEventListener.Get(cardVar.transform.Find("Mask").gameObject).onClick += Func_HideUICard;

            sText = string.Empty;
            // sText holds the user id for both PlayerId labels, then is reused for the phone,
            // real-name and code lines.
            sText = XDataMessage.m_GameClient.GetMyUserId();
            cardVar.transform.Find("Lab_PlayerName").GetComponent<UILabel>().text = FriendTable.GetWxUserName();
            cardShareVar.transform.Find("Lab_PlayerName").GetComponent<UILabel>().text = FriendTable.GetWxUserName();
            cardVar.transform.Find("PlayerId").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350000", sText);
            cardShareVar.transform.Find("PlayerId").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350000", sText);

            Func_SetWxHeadIcon(cardVar.transform.Find("HeadIcon").gameObject, cardVar.transform.Find("HeadIcon").GetComponent<UITexture>().mainTexture);
            Func_SetWxHeadIcon(cardShareVar.transform.Find("HeadIcon").gameObject, cardShareVar.transform.Find("HeadIcon").GetComponent<UITexture>().mainTexture);

            // An empty or null mobile shows a fixed text; otherwise the number is inserted into a
            // formatted text.
            if (string.IsNullOrEmpty(FriendYhCode.mobile))
            {
                sText = GATextManager.Instance.GetByID("350002");
            }
            else
            {
                sText = GATextManager.Instance.GetByID("350001", FriendYhCode.mobile);
            }
            cardVar.transform.Find("PhoneNum").GetComponent<UILabel>().text = sText;
            cardShareVar.transform.Find("PhoneNum").GetComponent<UILabel>().text = sText;

            cardVar.transform.Find("logo").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("card-logo");
            cardShareVar.transform.Find("logo").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("card-logo");

            if (!FriendYhCode.IsRealName)
            {
                sText = GATextManager.Instance.GetByID("350003");
            }
            else
            {
                sText = GATextManager.Instance.GetByID("350004");
            }
            cardVar.transform.Find("RealName").GetComponent<UILabel>().text = sText;
            cardShareVar.transform.Find("RealName").GetComponent<UILabel>().text = sText;

            // Code line: without tg_code, the card shows the bound yh_code, or a fallback text
            // when neither code exists. With tg_code, tgcode_state 2 picks a text carrying only
            // the code, and any other state also adds tg_grade.
            if (string.IsNullOrEmpty(FriendYhCode.tg_code))
            {
                if (string.IsNullOrEmpty(FriendYhCode.yh_code))
                {
                    sText = GATextManager.Instance.GetByID("350055");
                }
                else
                {
                    sText = GATextManager.Instance.GetByID("350005", FriendYhCode.yh_code);
                }
            }
            else
            {
                if(FriendYhCode.tgcode_state == 2)
                {
                    sText = GATextManager.Instance.GetByID("350057", FriendYhCode.tg_code);
                }
                else
                {
                    sText = GATextManager.Instance.GetByID("350056", FriendYhCode.tg_code, FriendYhCode.tg_grade.ToString());
                }
            }

            cardVar.transform.Find("AgentCode_Bound").GetComponent<UILabel>().text = sText;
            cardShareVar.transform.Find("AgentCode_Bound").GetComponent<UILabel>().text = sText;

            // Only the visible card gets a share button; it forwards its object name through
            // Func_OnClick.
            EffectButtonEvent.Get(cardVar.transform.Find("Btn_ShareCard").gameObject).SetTarget(cardVar.transform.Find("Btn_ShareCard").gameObject);
            EffectButtonEvent.Get(cardVar.transform.Find("Btn_ShareCard").gameObject).SetPlayTweenFinishCallBackWithObj(Func_OnClick);
        }

        /// <summary>
        /// Fills the agent card and its share copy. The editable id input exists only on the
        /// visible card, while the copy shows a plain label that is hidden when no id is stored.
        /// </summary>
        void Func_InitAgentCard()
        {
            string sText;
            string sCardUrl;
            GAAssetsManager.Asset assetVar;

            agentCardCloseVar = agentCardVar.transform.Find("BtnClose").gameObject;
            EffectButtonEvent.Get(agentCardCloseVar).SetTarget(agentCardCloseVar);
            EffectButtonEvent.Get(agentCardCloseVar).SetPlayTweenFinishCallBackWithObj(Func_HideUIAgentCard);
            UIEventListener.Get(agentCardVar.transform.Find("Mask").gameObject).onClick -= Func_HideUIAgentCard;
            UIEventListener.Get(agentCardVar.transform.Find("Mask").gameObject).onClick += Func_HideUIAgentCard;

            sText = string.Empty;

            agentCardVar.transform.Find("Lab_PlayerName").GetComponent<UILabel>().text = FriendTable.GetWxUserName();
            agentCardShareVar.transform.Find("Lab_PlayerName").GetComponent<UILabel>().text = FriendTable.GetWxUserName();

            // An empty or null tg_weixin_id clears the input and hides the copy's label, so a
            // capture shows no empty id line.
            sText = FriendYhCode.tg_weixin_id;
            if (string.IsNullOrEmpty(sText))
            {
                agentCardVar.transform.Find("Input_MicroMsgId").GetComponent<UIInput>().value = string.Empty;
                agentCardShareVar.transform.Find("Lab_MicroMsgId").GetComponent<UILabel>().text = string.Empty;
                agentCardShareVar.transform.Find("Lab_MicroMsgId").gameObject.SetActive(false);
            }
            else
            {
                agentCardVar.transform.Find("Input_MicroMsgId").GetComponent<UIInput>().value = sText;
                agentCardShareVar.transform.Find("Lab_MicroMsgId").GetComponent<UILabel>().text = sText;
                agentCardShareVar.transform.Find("Lab_MicroMsgId").gameObject.SetActive(true);
            }
            // Remove-then-add keeps a single Func_OnSelectInput subscription across repeated
            // rebuilds.
            UIEventListener.Get(agentCardVar.transform.Find("Input_MicroMsgId").gameObject).onSelect -= Func_OnSelectInput;
            UIEventListener.Get(agentCardVar.transform.Find("Input_MicroMsgId").gameObject).onSelect += Func_OnSelectInput;

            EffectButtonEvent.Get(agentCardVar.transform.Find("Btn_SaveID").gameObject).SetTarget(agentCardVar.transform.Find("Btn_SaveID").gameObject);
            EffectButtonEvent.Get(agentCardVar.transform.Find("Btn_SaveID").gameObject).SetPlayTweenFinishCallBackWithObj(Func_OnClickSave);

            // The validation message starts hidden. Func_OnSelectInput and Func_OnClickSave show
            // and hide it.
            agentCardVar.transform.Find("Input_MicroMsgId/Message").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130251");
            agentCardVar.transform.Find("Input_MicroMsgId/Message").gameObject.SetActive(false);

            EffectButtonEvent.Get(agentCardVar.transform.Find("Btn_PengYouQuan").gameObject).SetTarget(agentCardVar.transform.Find("Btn_PengYouQuan").gameObject);
            EffectButtonEvent.Get(agentCardVar.transform.Find("Btn_PengYouQuan").gameObject).SetPlayTweenFinishCallBackWithObj(Func_OnClick);

            EffectButtonEvent.Get(agentCardVar.transform.Find("Btn_Friend").gameObject).SetTarget(agentCardVar.transform.Find("Btn_Friend").gameObject);
            EffectButtonEvent.Get(agentCardVar.transform.Find("Btn_Friend").gameObject).SetPlayTweenFinishCallBackWithObj(Func_OnClick);

            assetVar = GAAssetsManager.Instance.SvrConfig[100100041u];
            // The QR link uses the agent's own tg_code. If tg_code is null, only the base url and
            // the suffix remain.
            sCardUrl = assetVar.url + FriendYhCode.tg_code + "#wechat_redirect";

            // Each card gets its own QR texture built from the same url, so the hidden copy also
            // carries the code when it is captured.
            agentCardVar.transform.Find("ShareCode").GetComponent<UITexture>().mainTexture = Main.instance.Texture2dQrCode(sCardUrl);
            agentCardShareVar.transform.Find("ShareCode").GetComponent<UITexture>().mainTexture = Main.instance.Texture2dQrCode(sCardUrl);

            // Each head icon first keeps its current texture and then may be replaced by the
            // loaded web image.
            Func_SetWxHeadIcon(agentCardVar.transform.Find("HeadIcon").gameObject, agentCardVar.transform.Find("HeadIcon").GetComponent<UITexture>().mainTexture);
            Func_SetWxHeadIcon(agentCardShareVar.transform.Find("HeadIcon").gameObject, agentCardShareVar.transform.Find("HeadIcon").GetComponent<UITexture>().mainTexture);
        }

        /// <summary>
        /// True when any character lies in U+4E00 to U+9FA5, the common CJK ideograph block.
        /// </summary>
        bool Func_HasChinese(string s)
        {
            return Regex.IsMatch(s, @"[\u4e00-\u9fa5]");
        }

        /// <summary>
        /// Accepts s only if, after trimming, it is non-empty and contains neither such an
        /// ideograph nor an inner space. Example: " ab cd " trims to "ab cd" and fails on the
        /// space; "abc123" passes. Callers check the 6 to 20 length themselves, on the untrimmed
        /// text.
        /// </summary>
        bool Func_CheckWCTIDFormat(string s)
        {
            bool bResult = true;
            s = s.Trim();
            if (Func_HasChinese(s) || string.IsNullOrEmpty(s) || s.Contains(" "))
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Focus handler for the id input. Gaining focus hides the message. Losing focus shows it
        /// unless the value passes Func_CheckWCTIDFormat and has 6 to 20 characters.
        /// </summary>
        void Func_OnSelectInput(GameObject go, bool state)
        {
            string sText;
            if (state)
            {
                go.transform.Find("Message").gameObject.SetActive(false);
            }
            else
            {
                sText = go.GetComponent<UIInput>().value;
                if (Func_CheckWCTIDFormat(sText) &&
                    sText.Length >= 6 && sText.Length <= 20)
                {
                    go.transform.Find("Message").gameObject.SetActive(false);
                }
                else
                {
                    go.transform.Find("Message").gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Rebuilds both cards. Func_callback calls this before it picks which card to open based
        /// on tg_code.
        /// </summary>
        public void Func_InitCard()
        {
            Func_InitNormalCard();
            Func_InitAgentCard();
        }

        /// <summary>
        /// Fills the agent-code panel with tg_code and wires its buttons. The share button opens
        /// the inner share panel, while the manager button and the two inner share buttons forward
        /// their names through Func_OnClick.
        /// </summary>
        public void Func_InitIamAgent()
        {
            GameObject goVar;

            iamagentCloseVar = iamagentVar.transform.Find("BtnClose").gameObject;
            EffectButtonEvent.Get(iamagentCloseVar).SetTarget(iamagentCloseVar);
            EffectButtonEvent.Get(iamagentCloseVar).SetPlayTweenFinishCallBackWithObj(Func_HideUIIamAgent);

            iamagentVar.transform.Find("Lab_Title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350040");
            iamagentVar.transform.Find("Lab_MyCode").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350041",FriendYhCode.tg_code);
            iamagentVar.transform.Find("Btn_ShareAgentCode/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350042");
            iamagentVar.transform.Find("Btn_GotoManager/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350043");
            iamagentVar.transform.Find("Lab_Tip").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350044");

            goVar = iamagentVar.transform.Find("Btn_ShareAgentCode").gameObject;
            EffectButtonEvent.Get(goVar).SetTarget(goVar);
            EffectButtonEvent.Get(goVar).SetPlayTweenFinishCallBackWithObj(Func_ShowSecondPanel);

            goVar = iamagentVar.transform.Find("Btn_GotoManager").gameObject;
            EffectButtonEvent.Get(goVar).SetTarget(goVar);
            EffectButtonEvent.Get(goVar).SetPlayTweenFinishCallBackWithObj(Func_OnClick);

            goVar = iamagentVar.transform.Find("Panel_ShareAgentCode/Btn_ShareToFriend").gameObject;
            EffectButtonEvent.Get(goVar).SetTarget(goVar);
            EffectButtonEvent.Get(goVar).SetPlayTweenFinishCallBackWithObj(Func_OnClick);

            goVar = iamagentVar.transform.Find("Panel_ShareAgentCode/Btn_ShareToMoments").gameObject;
            EffectButtonEvent.Get(goVar).SetTarget(goVar);
            EffectButtonEvent.Get(goVar).SetPlayTweenFinishCallBackWithObj(Func_OnClick);

            goVar = iamagentVar.transform.Find("Panel_ShareAgentCode/BtnClose").gameObject;
            EffectButtonEvent.Get(goVar).SetTarget(goVar);
            EffectButtonEvent.Get(goVar).SetPlayTweenFinishCallBackWithObj(Func_OnClickClose);
            // The inner share panel starts hidden and is opened only by Func_ShowSecondPanel.
            iamagentVar.transform.Find("Panel_ShareAgentCode").gameObject.SetActive(false);
        }

        /// <summary>
        /// A non-empty s is shown in the input label in place of the placeholder; Func_InitView
        /// passes an empty string.
        /// </summary>
        public void Func_InitCheckRealAgent(string s)
        {
            GameObject goVar;

            goVar = checkRealAgentVar.transform.Find("Btn_Proving").gameObject;
            EffectButtonEvent.Get(goVar).SetTarget(goVar);
            EffectButtonEvent.Get(goVar).SetPlayTweenFinishCallBackWithObj(Func_CheckData);

            goVar = checkRealAgentVar.transform.Find("BtnClose").gameObject;
            EffectButtonEvent.Get(goVar).SetTarget(goVar);
            EffectButtonEvent.Get(goVar).SetPlayTweenFinishCallBackWithObj(Func_HideUICheckRealAgent);

            if (string.IsNullOrEmpty(s))
            {
                checkRealAgentVar.transform.Find("Input/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350011");
            }
            else
            {
                checkRealAgentVar.transform.Find("Input/Label").GetComponent<UILabel>().text = s;
            }

            checkRealAgentVar.transform.Find("tip").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350012");
            checkRealAgentVar.transform.Find("Lab_Title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350063");
            checkRealAgentVar.transform.Find("Btn_Proving/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350064");
        }

        /// <summary>
        /// Fills the second check panel from the comma-separated server reply. The reply must have
        /// at least seven fields, because indices 0 to 6 are read; with fewer, indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        void Func_InitSecondCheck(string s)
        { 
            string[] sArray;
            GameObject goVar;
            string sText,sUrl;
            sArray = s.Split(',');
            sText = string.Empty;
            goVar = secondCheckPanelVar.transform.Find("Btn_BindingCode").gameObject;
            secondCheckPanelVar.transform.Find("Btn_BindingCode/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350077");
            EffectButtonEvent.Get(goVar).SetTarget(goVar);
            // This button sends the bind request ("2") with the code that the check step left in
            // sCheckDataVar.
            EffectButtonEvent.Get(goVar).SetPlayTweenFinishCallBackWithObj(Func_bindCode);


            goVar = secondCheckPanelVar.transform.Find("BtnClose").gameObject;
            secondCheckPanelVar.transform.Find("BtnClose/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350078");
            EffectButtonEvent.Get(goVar).SetTarget(goVar);
            EffectButtonEvent.Get(goVar).SetPlayTweenFinishCallBackWithObj(Func_HideUISecondCheck);


            secondCheckPanelVar.transform.Find("Lab_Title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350065");
            secondCheckPanelVar.transform.Find("Label1").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350075");
            secondCheckPanelVar.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350076");
            // Field 0 is shown as it is. Field 1 equal to "0" picks one status text and any other
            // value picks the other. Fields 2 to 5 are inserted into formatted texts.
            secondCheckPanelVar.transform.Find("Table/Label1").GetComponent<UILabel>().text = sArray[0];
            secondCheckPanelVar.transform.Find("Table/Label1_1").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350066");
            if (sArray[1].Equals("0"))
            {
                sText = GATextManager.Instance.GetByID("350070");
            }else
            {
                sText = GATextManager.Instance.GetByID("350069");

            }
            secondCheckPanelVar.transform.Find("Table/Label2").GetComponent<UILabel>().text = sText;
            secondCheckPanelVar.transform.Find("Table/Label2_1").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350067");
            secondCheckPanelVar.transform.Find("Table/Label3").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350071",sArray[2]);
            secondCheckPanelVar.transform.Find("Table/Label4").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350072", sArray[3]);
            secondCheckPanelVar.transform.Find("Table/Label5").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350073", sArray[4]);
            secondCheckPanelVar.transform.Find("Table/Label6").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350072", sArray[5]);
            goVar = secondCheckPanelVar.transform.Find("Texture").gameObject;
            sUrl = GATextManager.Instance.GetByID("350079") + sArray[6];
        }

        /// <summary>
        /// On the cached path, Func_callback runs at once with success '1' and an empty message, so
        /// the panels are rebuilt from data already held. Otherwise a request with no arguments
        /// goes out, and Func_callback runs when the reply arrives.
        /// </summary>
        public void Func_getdata()
        {
            if (isAllreadyGetDataVar)
            {
                Func_callback('1', string.Empty);
            }
            else
            {
                // The mask and the loading indicator share the "AgentCodeMediator" key; each
                // callback below unlocks and hides under the same key.
                GAUIMask.InstanceVar.Func_Lock("AgentCodeMediator", 40);
                GAUILoading.InstanceVar.Func_Show("AgentCodeMediator");
                SupportConnect.SendToSupportServer((DataCommand)77, null, Func_callback);
            }
        }

        /// <summary>
        /// Bind from the invite panel. It reads the code from the label beside the input, not from
        /// UIInput.value, and accepts exactly four characters. It then asks for confirmation;
        /// confirming leads to Func_BindSure, which sends the bind request.
        /// </summary>
        void Func_BindCode(GameObject go)
        {
            sCheckDataVar = go.transform.parent.Find("Input/Label").GetComponent<UILabel>().text;
            string sTipqian = GATextManager.Instance.GetByID("350019");
            tipVar = go.transform.parent.Find("tip").gameObject;
            // A null, empty or non-four-character text only sets the error tip and stops.
            if (string.IsNullOrEmpty(sCheckDataVar) || sCheckDataVar.Length != 4)
            {
                tipVar.GetComponent<UILabel>().text = sTipqian;
                return;
            }

            if (sCheckDataVar.Contains("-") || sCheckDataVar.Equals(GATextManager.Instance.GetByID("350011")))//1整个只有一个-2初始显示值
            {
                tipVar.GetComponent<UILabel>().text = sTipqian;
                return;
            }
            // Reads the label again, so the code shown in the confirmation alert and later sent by
            // Func_BindSure is the current text.
            sCheckDataVar = go.transform.parent.Find("Input/Label").GetComponent<UILabel>().text;
            GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                 GATextManager.Instance.GetByID("350025"),
                 GATextManager.Instance.GetByID("350026", sCheckDataVar),
                 GATextManager.Instance.GetByID("350027"),
                 GATextManager.Instance.GetByID("350028"),
                 Func_AlertCancle,
                 Func_BindSure,
                 BtnColor.red,
                 BtnColor.green,
                 true
                 ));
        }

        /// <summary>
        /// First step of the check flow. It needs at least four characters, where binding needs
        /// exactly four. On a pass it resets the tip and sends the check request ("1"); a
        /// successful reply opens the second panel.
        /// </summary>
        void Func_CheckData(GameObject go)
        {
            sCheckDataVar = go.transform.parent.Find("Input/Label").GetComponent<UILabel>().text;
            string sTipqian = GATextManager.Instance.GetByID("350019");
            tipVar = go.transform.parent.Find("tip").gameObject;
            if (string.IsNullOrEmpty(sCheckDataVar) || sCheckDataVar.Length < 4)
            {
                tipVar.GetComponent<UILabel>().text = sTipqian;
                return;
            }

            if (sCheckDataVar.Contains("-") || sCheckDataVar.Equals(GATextManager.Instance.GetByID("350011")))//1整个只有一个-2初始显示值
            {
                tipVar.GetComponent<UILabel>().text = sTipqian;
                return;
            }
            // The tip is reset before the request, so an earlier error disappears even if the
            // server then fails.
            tipVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350012");

            GAUIMask.InstanceVar.Func_Lock("AgentCodeMediator", 40);
            GAUILoading.InstanceVar.Func_Show("AgentCodeMediator");
            List<string> list = new List<string>();
            list.Add("1");
            list.Add(sCheckDataVar);
            SupportConnect.SendToSupportServer((DataCommand)77, list, Func_CheckDataCallback);
        }

        /// <summary>
        /// Public entry to the same check request, with a code supplied by the caller. Storing that
        /// code in sCheckDataVar is what lets the second panel's bind button send it afterwards.
        /// </summary>
        public void Func_bindCode(string s)
        {
            GAUIMask.InstanceVar.Func_Lock("AgentCodeMediator", 40);
            GAUILoading.InstanceVar.Func_Show("AgentCodeMediator");
            List<string> list = new List<string>();
            list.Add("1");
            sCheckDataVar = s;
            list.Add(sCheckDataVar);
            SupportConnect.SendToSupportServer((DataCommand)77, list, Func_CheckDataCallback);
        }

        /// <summary>
        /// Handler for the second panel's bind button. It sends "2" with sCheckDataVar from the
        /// earlier check and reads no input itself.
        /// </summary>
        void Func_bindCode(GameObject go)
        {
            GAUIMask.InstanceVar.Func_Lock("AgentCodeMediator", 40);
            GAUILoading.InstanceVar.Func_Show("AgentCodeMediator");
            List<string> list = new List<string>();
            list.Add("2");
            list.Add(sCheckDataVar);
            SupportConnect.SendToSupportServer((DataCommand)77, list, Func_bindCodeCallback);
        }

        /// <summary>
        /// Asks for confirmation to unbind and shows the current yh_code; confirming calls
        /// Func_unBindSure.
        /// </summary>
        void Func_unBindCode(GameObject go)
        {
            GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                 GATextManager.Instance.GetByID("350033"),
                 GATextManager.Instance.GetByID("350034", FriendYhCode.yh_code),
                 GATextManager.Instance.GetByID("350035"),
                 GATextManager.Instance.GetByID("350036"),
                 Func_AlertCancle,
                 Func_unBindSure,
                 BtnColor.red,
                 BtnColor.green,
                 true
                 ));
        }

        void Func_AlertCancle()
        {

        }

        /// <summary>
        /// Confirm handler of Func_BindSure's alert. It sends the same bind request as the second
        /// panel's button, and its reply goes to Func_bindCodeCallback.
        /// </summary>
        void Func_BindSure()
        {

            GAUIMask.InstanceVar.Func_Lock("AgentCodeMediator", 40);
            GAUILoading.InstanceVar.Func_Show("AgentCodeMediator");
            List<string> list = new List<string>();
            list.Add("2");
            list.Add(sCheckDataVar);
            SupportConnect.SendToSupportServer((DataCommand)77, list, Func_bindCodeCallback);
        }

        /// <summary>
        /// Sends "3" with whatever sCheckDataVar currently holds; the reply goes to
        /// Func_unBindCodeCallback.
        /// </summary>
        void Func_unBindSure()
        {
            GAUIMask.InstanceVar.Func_Lock("AgentCodeMediator", 40);
            GAUILoading.InstanceVar.Func_Show("AgentCodeMediator");
            List<string> list = new List<string>();
            list.Add("3");
            list.Add(sCheckDataVar);
            SupportConnect.SendToSupportServer((DataCommand)77, list, Func_unBindCodeCallback);
            Debug.LogWarning("RenvoVio.BaseCom.DataCommand.CZ_InviteCode---------unBindSure");
        }

        /// <summary>
        /// '0' shows msg as the error text. Otherwise msg is comma-separated, and field index 2
        /// decides the text: "x,y,0" gives the fixed text, while "x,y,5" inserts "5" into the
        /// other. The reply needs at least three fields.
        /// </summary>
        void Func_bindCodeCallback(char re_result, string msg)
        {
            string[] strArray;
            string sTemp;
            GAUIMask.InstanceVar.Func_UnLock("AgentCodeMediator");
            GAUILoading.InstanceVar.Func_Hide("AgentCodeMediator");
            if (re_result == '0')// 获取失败
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("260008"),
                    msg   
                    ));
            }
            else
            {
                strArray = msg.Split(',');

                sTemp = string.Empty;
                if (strArray[2].Equals("0"))
                {
                    sTemp = GATextManager.Instance.GetByID("350031");
                }
                else
                {
                    sTemp = GATextManager.Instance.GetByID("350030", strArray[2]);
                }
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("350029"),
                    sTemp,
                    GATextManager.Instance.GetByID("350032")
                    ));
                // After success: hide the invite panel, clear the cache flag and fetch again, so
                // the reply rebuilds and reopens the panel for the current stateVar. The second
                // check panel is hidden last.
                codeVar.gameObject.SetActive(false);
                isAllreadyGetDataVar = false;
                Func_getdata();
                Func_HideUISecondCheck(null);
            }
        }

        /// <summary>
        /// Failure is handled as in the other callbacks. Success shows a result alert whose extra
        /// button calls the empty Func_AlertCancle, and unlike binding it starts no new fetch.
        /// </summary>
        void Func_unBindCodeCallback(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("AgentCodeMediator");
            GAUILoading.InstanceVar.Func_Hide("AgentCodeMediator");
            if (re_result == '0')// 获取失败
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("260008"),
                    msg
                    ));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("350037"),
                    GATextManager.Instance.GetByID("350038"),
                    GATextManager.Instance.GetByID("350039"),
                    Func_AlertCancle));

                // Only the invite panel is closed. The cache flag is cleared here, so the next
                // open fetches fresh data.
                codeVar.gameObject.SetActive(false);
                isAllreadyGetDataVar = false;

            }
        }

        /// <summary>
        /// On success the raw reply goes on to Func_ShowUISecondCheckPanel, whose parsing relies on
        /// the seven-field layout.
        /// </summary>
        void Func_CheckDataCallback(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("AgentCodeMediator");
            GAUILoading.InstanceVar.Func_Hide("AgentCodeMediator");
            if (re_result == '0')// 获取失败
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("260008"),
                    msg
                    ));
            }
            else
            {
                Func_ShowUISecondCheckPanel(msg);
            }
        }

        /// <summary>
        /// Central fetch callback, also called directly on the cached path. Failure hides the four
        /// main panels and shows msg. Success rebuilds the card, invite and agent-code panels,
        /// opens the one stateVar picks, registers its close button with InputMng, and then sets
        /// the cache flag.
        /// </summary>
        void Func_callback(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("AgentCodeMediator");
            GAUILoading.InstanceVar.Func_Hide("AgentCodeMediator");
            if (re_result == '0')// 获取失败
            {
                cardVar.gameObject.SetActive(false);
                agentCardVar.gameObject.SetActive(false);
                codeVar.gameObject.SetActive(false);
                iamagentVar.gameObject.SetActive(false);
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("260008"),
                    msg
                    ));
            }
            else
            {
                Func_InitCard();
                Func_InitCode();
                Func_InitIamAgent();
                if (stateVar == 1)//邀请界面
                {
                    codeVar.gameObject.SetActive(true);
                    InputMng.instance.Add(codeCloseVar, Func_HideUICode);
                }
                else if (stateVar == 2)//名片绑定界面
                {
                    // For stateVar 2, an empty tg_code opens the player card and any tg_code opens
                    // the agent card; both were rebuilt above.
                    if (string.IsNullOrEmpty(FriendYhCode.tg_code))
                    {
                        cardVar.gameObject.SetActive(true);
                        InputMng.instance.Add(cardCloseVar, Func_HideUICard);
                    }
                    else
                    {
                        agentCardVar.gameObject.SetActive(true);
                        InputMng.instance.Add(agentCardCloseVar, Func_HideUIAgentCard);
                    }

                }
                else if (stateVar == 3)//我的代理证
                {
                    iamagentVar.gameObject.SetActive(true);
                    InputMng.instance.Add(iamagentCloseVar, Func_HideUIIamAgent);
                }
                // Set only on success, so a failed fetch is tried again the next time a panel is
                // opened.
                isAllreadyGetDataVar = true;
            }
        }

        /// <summary>
        /// stateVar is set before Func_getdata because the callback reads it. On the cached path
        /// the callback has already run when the next lines clear sCheckDataVar and reset the
        /// input, so the panel opens with an empty input.
        /// </summary>
        public void Func_ShowUICode()
        {
            stateVar = 1;
            Func_getdata();
            sCheckDataVar = string.Empty;
            codeVar.transform.Find("Binding_Code/Input/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350011");
            codeVar.transform.Find("Binding_Code/Input").GetComponent<UIInput>().value = string.Empty;
        }

        public void Func_ShowUICard()
        {
            stateVar = 2;
            Func_getdata();
        }

        public void Func_ShowUIIamAgent()
        {
            stateVar = 3;
            Func_getdata();
        }

        /// <summary>
        /// Only shows the check panel. Its wiring and placeholder were set up once in
        /// Func_InitView.
        /// </summary>
        public void Func_ShowUICheckRealAgent()
        {
            checkRealAgentVar.gameObject.SetActive(true);
        }

        /// <summary>
        /// Closes the invite and check panels, then fills the second panel before showing it, so a
        /// malformed reply throws before the panel appears.
        /// </summary>
        public void Func_ShowUISecondCheckPanel(string msg)
        {
            Func_HideUICode(null);
            Func_HideUICheckRealAgent(null);
            Func_InitSecondCheck(msg);
            secondCheckPanelVar.gameObject.SetActive(true);
        }

        /// <summary>
        /// These hide handlers ignore their argument, so callbacks may pass null, as
        /// Func_bindCodeCallback does.
        /// </summary>
        public void Func_HideUICode(GameObject go)
        {
            codeVar.gameObject.SetActive(false);
        }

        public void Func_HideUICard(GameObject go)
        {
            cardVar.gameObject.SetActive(false);
        }

        public void Func_HideUIAgentCard(GameObject go)
        {
            agentCardVar.gameObject.SetActive(false);
        }

        public void Func_HideUIIamAgent(GameObject go)
        {
            iamagentVar.gameObject.SetActive(false);
        }

        public void Func_HideUICheckRealAgent(GameObject go)
        {
            checkRealAgentVar.gameObject.SetActive(false);
        }

        public void Func_HideUISecondCheck(GameObject go)
        {
            secondCheckPanelVar.gameObject.SetActive(false);
        }

        /// <summary>
        /// Validates the entered id and shows the message if it fails. The activeSelf check also
        /// stops the save when the message is still showing from the earlier focus check. On a
        /// pass, the share copy's label is updated before the request, so the next capture shows
        /// the new id whatever the server replies. It then sends "4" with the value read again.
        /// </summary>
        void Func_OnClickSave(GameObject go)
        {
            string sText;
            List<string> list;
            sText = go.transform.parent.Find("Input_MicroMsgId").GetComponent<UIInput>().value;
            if (!Func_CheckWCTIDFormat(sText) ||
                sText.Length < 6 || sText.Length > 20)
            {
                go.transform.parent.Find("Input_MicroMsgId/Message").gameObject.SetActive(true);
            }

            if (go.transform.parent.Find("Input_MicroMsgId/Message").gameObject.activeSelf) { return; }

            agentCardShareVar.transform.Find("Lab_MicroMsgId").GetComponent<UILabel>().text = sText;
            agentCardShareVar.transform.Find("Lab_MicroMsgId").gameObject.SetActive(true);

            GAUIMask.InstanceVar.Func_Lock("AgentCodeMediator", 40);
            GAUILoading.InstanceVar.Func_Show("AgentCodeMediator");
            list = new List<string>();
            list.Add("4");
            sText = go.transform.parent.Find("Input_MicroMsgId").GetComponent<UIInput>().value;
            list.Add(sText);
            SupportConnect.SendToSupportServer((DataCommand)77, list, Func_saveCallBack);
        }

        /// <summary>
        /// Both outcomes end in an alert: '0' shows the server message, and anything else shows
        /// fixed success texts.
        /// </summary>
        void Func_saveCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("AgentCodeMediator");
            GAUILoading.InstanceVar.Func_Hide("AgentCodeMediator");

            if (re_result == '0')
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("260008"),
                    msg
                    ));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("130252"),
                    GATextManager.Instance.GetByID("130253"),
                    GATextManager.Instance.GetByID("130254")
                    ));
            }
        }

        /// <summary>
        /// function is invoked directly, so at least one handler must be subscribed through
        /// functionVar before any forwarding button is pressed. A null go is ignored.
        /// </summary>
        void Func_OnClick(GameObject go)
        {
            if (go != null)
            {
                function(go.name);
            }
        }

        void Func_OnClickClose(GameObject go)
        {
            iamagentVar.transform.Find("Panel_ShareAgentCode").gameObject.SetActive(false);
        }

        /// <summary>
        /// When Func_isCanShare is false an alert shows instead. Otherwise the inner panel's close
        /// button is registered with InputMng before the panel is shown.
        /// </summary>
        void Func_ShowSecondPanel(GameObject go)
        {
            if (!Func_isCanShare())
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("350082"),
                    GATextManager.Instance.GetByID("350083"),
                    GATextManager.Instance.GetByID("350084")
                    ));
                return;
            }
            InputMng.instance.Add(iamagentVar.transform.Find("Panel_ShareAgentCode/BtnClose").gameObject, Func_OnClickClose);
            iamagentVar.transform.Find("Panel_ShareAgentCode").gameObject.SetActive(true);
        }

        /// <summary>
        /// Assigns t to the object's UITexture when it has one; callers pass the texture the object
        /// already holds. Then, when the stored image url is non-null and contains no "-", it
        /// starts loading that image from the web into the same object.
        /// </summary>
        void Func_SetWxHeadIcon(GameObject go, Texture t)
        {
            string sIconUrl;
            sIconUrl = FriendTable.GetWxUserImage();
            if (go.GetComponent<UITexture>())
            {
                go.GetComponent<UITexture>().mainTexture = t;
            }
            if (sIconUrl != null && !sIconUrl.Contains("-"))
            {
                GALoadWebTexture.InstanceVar.Func_LoadTexture2D(go, sIconUrl, -1, null);
            }
        }

        /// <summary>
        /// Gated by Func_isCanShare like the other shares. It captures the player card's share copy
        /// through that copy's own child Camera, as a coroutine started on Main.instance.
        /// </summary>
        public void Func_ShareCard()
        {
            Camera cameraVar;
            if (!Func_isCanShare())
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("350082"),
                    GATextManager.Instance.GetByID("350083"),
                    GATextManager.Instance.GetByID("350084")
                    ));
                return;
            }
            cameraVar = cardShareVar.transform.Find("Camera").GetComponent<Camera>();
            Main.instance.StartCoroutine(Func_DelayCaptureCamera(cameraVar, cardShareVar));
        }

        /// <summary>
        /// Same as Func_ShareCard, but for the agent card's copy. iMode goes on to the capture: 0
        /// selects the friend-share notification, and any other value selects the other share
        /// notification.
        /// </summary>
        public void Func_ShareAgentCard(int iMode)
        {
            Camera cameraVar;
            if (!Func_isCanShare())
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("350082"),
                    GATextManager.Instance.GetByID("350083"),
                    GATextManager.Instance.GetByID("350084")
                    ));
                return;
            }
            cameraVar = agentCardShareVar.transform.Find("Camera").GetComponent<Camera>();
            Main.instance.StartCoroutine(Func_DelayCaptureCamera(cameraVar, agentCardShareVar, iMode));
        }

        /// <summary>
        /// Holds the loading indicator and the mask under "CaptureCamera" for the whole capture.
        /// The copy is activated and given 0.5 seconds before rendering, then hidden and unlocked.
        /// The PNG bytes go into the notification that iMode picks.
        /// </summary>
        IEnumerator Func_DelayCaptureCamera(Camera cam, GameObject ui, int iMode = 0)
        {
            GAUILoading.InstanceVar.Func_Show("CaptureCamera");
            GAUIMask.InstanceVar.Func_Lock("CaptureCamera", 99);
            ui.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            // The capture size is fixed at 778 by 640 pixels from the origin, so the copy's camera
            // must frame the card within that area.
            byte[] datas = Func_CaptureCamera(cam, new Rect(0, 0, 778, 640));
            ui.SetActive(false);
            GAUILoading.InstanceVar.Func_Hide("CaptureCamera");
            GAUIMask.InstanceVar.Func_UnLock("CaptureCamera");
            if (iMode == 0)
            {
                GameFacade.Instance.SendNotification("open wechat share to friend", datas);
            }
            else
            {
                GameFacade.Instance.SendNotification("open wechat share", datas);
            }
        }

        /// <summary>
        /// Renders the camera into an off-screen render texture of the rect's size and makes it
        /// active so that ReadPixels copies from it. The result is encoded as PNG.
        /// </summary>
        byte[] Func_CaptureCamera(Camera camera, Rect rect)
        {
            RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);
            camera.targetTexture = rt;
            camera.Render();
            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);

            screenShot.ReadPixels(rect, 0, 0);
            screenShot.Apply();
            // The target and active textures are reset before the render texture is destroyed, so
            // neither still points at it.
            camera.targetTexture = null;
            RenderTexture.active = null;
            GameObject.Destroy(rt);
            byte[] bytes = screenShot.EncodeToPNG();
            return bytes;
        }

        /// <summary>
        /// Splits a minute count into days, hours and minutes and leaves out any part that is zero.
        /// Example: 1500 gives 1500/1440 = 1 day, (1500%1440)/60 = 1 hour and 1500%60 = 0 minutes,
        /// so the result is "1天1小时". Zero or a negative count gives an empty string.
        /// </summary>
        string Func_SetDateFormat(int Time)
        {
            string sVar = string.Empty;
            int iTmpVar = Time / (60 * 24);
            if (iTmpVar > 0)
            {
                sVar += iTmpVar + "天";
            }
            iTmpVar = (Time % (60 * 24)) / 60;
            if (iTmpVar > 0)
            {
                sVar += iTmpVar + "小时";
            }
            iTmpVar = Time % 60;
            if (iTmpVar > 0)
            {
                sVar += iTmpVar + "分钟";
            }
            return sVar;
        }

        bool Func_isCanShare()
        {
            bool result = false;
            return result;
        }

        /// <summary>
        /// Gated by Func_isCanShare like the other shares. Builds a link share: a title containing
        /// tg_code, the same url the QR code uses, and the share_10 icon encoded as JPG. Mode 0
        /// goes to the friend notification with a description; any other mode goes to the circle
        /// notification with an empty description.
        /// </summary>
        public void Func_Share(int mode)
        {
            Texture2D bytes;
            GameRoom gameRoom;
            string sTextOne, sTextUrl, sTextDes;
            GAAssetsManager.Asset assetVar;
            if (!Func_isCanShare())
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("350082"),
                    GATextManager.Instance.GetByID("350083"),
                    GATextManager.Instance.GetByID("350084")
                    ));
                return;
            }
            bytes = (Texture2D)GAShareIconResManager.InstanceVar.Func_GetCurTextureByName("share_10");
            gameRoom = GameClient.GetCurGameRoom();
            sTextOne = string.Empty;
            assetVar = GAAssetsManager.Instance.SvrConfig[100100041u];
            // The link is the configured base url followed by the agent's own tg_code and a fixed
            // suffix. It is the same link that the agent card turns into a QR code.
            sTextUrl = assetVar.url + FriendYhCode.tg_code + "#wechat_redirect";
            sTextDes = string.Empty;
            if (mode == 0)
            {
                sTextOne = GATextManager.Instance.GetByID("350058", FriendYhCode.tg_code);
                sTextDes = GATextManager.Instance.GetByID("350059");
                GameFacade.Instance.SendNotification("opensharecodetofriend", new ShareWxData(sTextOne, sTextUrl, sTextDes, bytes.EncodeToJPG()));
            }
            else
            {
                sTextOne = GATextManager.Instance.GetByID("350060", FriendYhCode.tg_code);
                GameFacade.Instance.SendNotification("opensharecodetocircle", new ShareWxData(sTextOne, sTextUrl, sTextDes, bytes.EncodeToJPG()));
            }
        }

        /// <summary>
        /// Deactivates every direct child of the view, including children that have no field here.
        /// Returns if there is no view.
        /// </summary>
        public void Func_HideAllUi()
        {
            int i;
            if (_view == null)
            {
                return;
            }

            for (i = 0; i < _view.transform.childCount; i++)
            {
                _view.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The index comes from the name from position 8 on: "Btn_copy1" gives 1 and "Btn_copy2"
        /// gives 2. A null go defaults to 1. Index 1 copies one text and any other value copies the
        /// other. A name shorter than nine characters, or one with a non-numeric tail, throws in
        /// Substring or Convert.
        /// </summary>
        void Func_CopyText(GameObject go)
        {
            int index;
            string sTemp;
            index = 1;
            if (go != null)
            {
                index = Convert.ToInt32(go.name.Substring(8));
            }

            sTemp = string.Empty;
            if (index == 1)
            {
                sTemp = GATextManager.Instance.GetByID("350102");
            }
            else
            {
                sTemp = GATextManager.Instance.GetByID("350103");
            }
            // Puts the chosen text on the system clipboard through GUIUtility.systemCopyBuffer,
            // then confirms with an alert.
            GUIUtility.systemCopyBuffer = sTemp;
            GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                    GATextManager.Instance.GetByID("130141"),
                    GATextManager.Instance.GetByID("130142"),
                    GATextManager.Instance.GetByID("130143")
                    ));
        }
    }
}
