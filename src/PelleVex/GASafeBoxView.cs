/*
 * Runs a multi-panel safe-box UI with two amount types. Once the view loads, it finds every panel
 * and button transform and keeps the panels in _panelVar, so that at most one panel is visible at
 * a time. Button presses become events that outside listeners handle. Those listeners answer by
 * calling the public Func_Show*, Func_*DataInit and Func_Error* methods, which switch panels, load
 * the carried and stored amounts from a string list, and show error tips. The plus and minus
 * buttons move amounts between the two totals in unit-sized steps, through a press-and-hold
 * coroutine whose multiplier doubles after 1.5 seconds. A per-frame update drives the
 * verification-code countdown until a close unsubscribes it.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    //保险箱面板
    public class GASafeBoxView : GAViewBase
    {
        /// <summary>
        /// Static, so every instance shares it. The two selection handlers set it to 0 or 1, and it
        /// is passed as the first argument of the deposit and take events. The per-instance
        /// safetype chooses the step unit, so the two should agree for the amounts shown to match
        /// the type reported.
        /// </summary>
        public static int safeTypeVar = 0;//0:欢乐豆   1:胖蟹

        #region Private
        /// <summary>
        /// Func_ShowUI sets this when it runs before the view exists. Func_InitView then activates
        /// the view as its last visible step.
        /// </summary>
        private bool _isShowVar;//是否展示视图
        /// <summary>
        /// Backing field for closeVar. Func_CloseEvent invokes it only when it is non-null.
        /// </summary>
        private ClosePanel closeEventVar;//关闭视图事件
        /// <summary>
        /// Amount left in the box on the take page. It is loaded from msg[2] or msg[3], lowered by
        /// the take plus button and raised again by the take minus button.
        /// </summary>
        private int baoxianxVar;//保险箱属性
        /// <summary>
        /// Amount still available to deposit. It is loaded from msg[0] or msg[1], lowered as the
        /// deposit total grows and restored as that total shrinks.
        /// </summary>
        private int suishenVar;//随身携带属性
        /// <summary>
        /// Holds the take-minus step, the unit times speed. Func_TakeReductionbtnEvent recomputes
        /// it on every call, so its value between calls has no meaning.
        /// </summary>
        private int cankaoVar;//参考值
        /// <summary>
        /// Seconds since the countdown started. Func_SetTime adds Time.deltaTime every frame, and
        /// Func_InitRetrievePanel and Func_GetverCodecountdown set it back to 0.
        /// </summary>
        private float timerVar = 0;//验证码按钮计时器
        /// <summary>
        /// Every Func_Error* method and the failed four-character check in Func_RP_NextEvent set
        /// this back to 0.
        /// </summary>
        private float errortimerVar = 0;//错误提示计时器
        /// <summary>
        /// This and the backing fields below are filled only through the matching public event's
        /// add and remove accessors. Each is raised by one private button handler, which checks it
        /// for null first, so a press with no listener does nothing.
        /// </summary>
        private S_PangxieBtnEvent pangxieEventVar;//胖蟹按钮事件
        private S_DouBtnEvent douEventVar;//欢乐豆按钮事件
        private DepositBtnEvent depositEventVar;//存入按钮事件
        private TakeBtnEvent takeEventVar;//提取按钮事件
        private SubmCodeBtnEvent submitSecurityEventVar;//确认按钮事件
        private ForgetBtnEvent forgetCodeEventVar;//忘记密码按钮事件
        private SetSecurityBtnEvent setSecurityEventVar;//设置密码事件
        private GetverCodeBtnEvent getVerificationEventVar;//获取验证码事件
        private BindingBtnEvent bindingEventVar;//绑定手机事件
        private RP_NextBtnEvent rpNextEventVar;//下一步事件
        private SetNewBankPswBtnEvent determineEventVar;//设置新密码事件

        //保险箱面板
        public Dictionary<string, Transform> _panelVar = new Dictionary<string, Transform>();
        /// <summary>
        /// Set to the view's root transform, the same root that every panel path below is searched
        /// from.
        /// </summary>
        private Transform SafeBoxPanelVar;
        //绑定面板
        private Transform BindingPenlVar;
        //选择面板
        private Transform SelectPenlVar;
        //存取面板
        private Transform ExtractStoragePenlVar;
        //找回密码
        private Transform RetrievePanelVar;
        //设置安全密码
        private Transform SetSecurityPanelVar;
        //设置新安全密码
        private Transform SetNewSecurityPanelVar;
        //输入密码
        private Transform InputSecurityPanelVar;
        //输入验证码
        private Transform InputVerCodePanelVar;
        //成功提示
        private Transform SuccessfulPanelVar;

        //绑定面板
        private Transform BD_BindingBtnVar;//绑定按钮
        private Transform BD_BackBtnVar;//返回按钮
        private Transform BD_CloseBtnVar;//关闭按钮

        //选择面板
        private Transform SEL_S_DouBtnVar;//欢乐豆按钮
        private Transform SEL_S_PangxieBtnVar;//胖蟹按钮
        private Transform SEL_CloseBtnVar;//关闭按钮

        //存取面板
        private Transform ES_DepositPageVar;//存入页面
        private Transform ES_TakePageVar;//取出页面
        private Transform ES_CloseBtnVar;//关闭按钮
        private Transform DeposiAddbtnVar;//存入加号按钮
        private Transform DeposiReductionbtnVar;//存入减号按钮
        /// <summary>
        /// The child Label's text holds the deposit total as a decimal integer. The step methods
        /// int.Parse it on every call, so it must always contain a number; Func_InitUI sets it to
        /// "0".
        /// </summary>
        private Transform DeposiInputVar;//存入金额
        private Transform DepositbtnVar;//确认存入按钮
        private Transform DepositRemindVar;//存入提示
        private Transform TakeAddbtnVar;//取出加号按钮
        private Transform TakeReductionbtnVar;//取出减号按钮
        /// <summary>
        /// Same rule as the deposit amount: the child Label text is parsed as an integer by the
        /// take step methods and sent as the take event's value.
        /// </summary>
        private Transform TakeInputVar;//取出金额
        private Transform TakebtnVar;//确认取出按钮
        private Transform TakeRemindVar;//取出提示
        private Transform DepBK_textVar;//存入保险箱描述
        private Transform TakeBK_textVar;//取出保险箱描述
        private Transform DepositTabVar;//存入按钮
        private Transform TakeTabVar;//取出按钮

        //找回密码
        private Transform ES_BackOffBtnVar;//返回按钮
        private Transform RP_CloseBtnVar;//关闭按钮
        private Transform RP_RetrieveInputVar;//输入验证码
        private Transform RP_NetBtnVar;//下一步按钮
        /// <summary>
        /// Active button that requests a code. Func_GetverCodecountdown hides it while the
        /// countdown runs, and Func_InitRetrievePanel shows it again.
        /// </summary>
        private Transform RP_GetverCodebtnTVar;//获取验证码按钮
        /// <summary>
        /// Shown in place of the request button during the countdown. Func_SetTime writes the
        /// remaining seconds into its Label child.
        /// </summary>
        private Transform RP_GetverCodebtnFVar;//获取验证码计时按钮
        private Transform RP_VerPromptVar;//验证码显示提示
        private Transform RP_BackOffBtnVar;//返回按钮
        private Transform RP_ErrorBtnVar;//错误提示

        //设置安全密码
        private Transform SS_DeterminebtnVar;//确定按钮
        private Transform SS_CloseBtnVar;//关闭按钮
        private Transform SS_SetSecurityInputVar;//输入第一次安全密码
        private Transform SS_ErrorBtnVar;//错误提示

        //设置新安全密码
        private Transform SNS_DeterminebtnVar;//确定按钮
        private Transform SNS_CloseBtnVar;//关闭按钮
        private Transform SNS_SetNewSecurityInputVar;//设置新安全密码
        private Transform SNS_ErrorBtnVar;//错误提示

        //输入密码
        private Transform IS_DeterminebtnVar;//确定按钮
        private Transform IS_CloseBtnVar;//关闭按钮
        private Transform IS_ForgetbtnVar;//忘记密码按钮
        private Transform IS_InputSecurityInputVar;//输入密码
        private Transform IS_ErrorBtnVar;//错误提示

        //输入验证码
        private Transform IV_CloseBtnVar;//关闭按钮
        private Transform IV_VerPromptVar;//验证码显示提示
        private Transform IV_BackOffVar;//返回按钮
        private Transform IV_GetverCodebtnTVar;//获取验证码按钮
        private Transform IV_GetverCodebtnFVar;//获取验证码计时按钮
        private Transform IV_InputVerCodeInputVar;//验证码输入
        private Transform IV_CompletebtnVar;//完成按钮

        //成功提示
        private Transform SF_CloseBtnVar;//关闭按钮
        private Transform SF_TipsVar;//提示
        private Transform SF_OkBtnVar;//完成按钮

        //触摸加号按钮
        private bool bReductionEventVar = false;//减号开关
        private bool bAddEventVar = false;//加号开关
        /// <summary>
        /// 0 selects a step unit of 100000 and 1 a unit of 100. Func_DouDataInit and
        /// Func_PangXieDataInit set it, and all four step methods read it.
        /// </summary>
        private int safetype = 0;//保险箱类型标识
        /// <summary>
        /// True while a plus or minus button is held. The press coroutine loops while it stays
        /// true, and the step methods clear it when they grey out a button, which stops the repeat
        /// at a limit.
        /// </summary>
        private bool flagVar;//按下标识
        /// <summary>
        /// 1 is deposit plus, 2 deposit minus, 3 take plus and 4 take minus. Each press handler
        /// sets it, and Func_SetAddCumulative reads it to route each step; 0, its initial value,
        /// routes nowhere.
        /// </summary>
        private int TakeaddVar; // 用于标记存和取
        /// <summary>
        /// Speed multiplier passed to the step methods. It is 1 for the first step and while the
        /// hold is under 1.5 seconds, then doubles on every 0.1 second tick; release sets it to 0.
        /// </summary>
        private int moneyVar;//累积值
        /// <summary>
        /// Time.time sampled on each loop tick of Func_ExecutePress and compared with lasttimerVar
        /// to measure how long the button has been held.
        /// </summary>
        private float currtimerVar;//触摸按住时间
        /// <summary>
        /// Time.time at the moment of the press. Each press handler sets it before starting the
        /// coroutine, so the 1.5 second threshold counts from the latest press.
        /// </summary>
        private float lasttimerVar;//上次触摸时间
        #endregion

        #region Public
        public delegate void ClosePanel();//关闭窗体事件

        /// <summary>
        /// The custom accessors update the backing field without a lock. Each one reads the current
        /// delegate, builds the combined delegate and swaps it in with CompareExchange only if the
        /// field still holds what was read. Otherwise it retries, so concurrent subscribers cannot
        /// overwrite each other's additions.
        /// </summary>
        public event ClosePanel closeVar
        {
            add
            {
                ClosePanel _old;//委托中间变量
                do
                {
                    _old = this.closeEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.closeEventVar, (ClosePanel)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            // Same retry loop with Delegate.Remove. Removing a handler that was never added leaves
            // the invocation list unchanged, and removing the last one leaves the field null, so
            // the raising handlers then skip it.
            remove
            {
                ClosePanel _old;//委托中间变量
                do
                {
                    _old = this.closeEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.closeEventVar, (ClosePanel)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }

        /// <summary>
        /// Raised by Func_S_PangXie_Event after safeTypeVar is set to 1, and only when the player
        /// already has a box password.
        /// </summary>
        public delegate void S_PangxieBtnEvent();//胖蟹按钮事件
        public event S_PangxieBtnEvent s_pangxie
        {
            add
            {
                S_PangxieBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.pangxieEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.pangxieEventVar, (S_PangxieBtnEvent)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            remove
            {
                S_PangxieBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.pangxieEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.pangxieEventVar, (S_PangxieBtnEvent)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }

        /// <summary>
        /// Raised by Func_S_Dou_Event after safeTypeVar is set to 0, under the same password
        /// condition.
        /// </summary>
        public delegate void S_DouBtnEvent();//欢乐豆按钮事件
        public event S_DouBtnEvent s_dou
        {
            add
            {
                S_DouBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.douEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.douEventVar, (S_DouBtnEvent)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            remove
            {
                S_DouBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.douEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.douEventVar, (S_DouBtnEvent)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }

        /// <summary>
        /// Raised by Func_DepositEvent with safeTypeVar and the deposit Label text as it stands,
        /// which is a digit string such as "300000".
        /// </summary>
        public delegate void DepositBtnEvent(int safeType, string vaule);//存入按钮事件
        public event DepositBtnEvent deposit
        {
            add
            {
                DepositBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.depositEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.depositEventVar, (DepositBtnEvent)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            remove
            {
                DepositBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.depositEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.depositEventVar, (DepositBtnEvent)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }

        /// <summary>
        /// Raised by Func_TakeEvent with safeTypeVar and the take Label text. The same text is also
        /// copied into GASafeBoxProxy.extractvalueVar.
        /// </summary>
        public delegate void TakeBtnEvent(int safeType, string vaule);//提取按钮事件
        public event TakeBtnEvent take
        {
            add
            {
                TakeBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.takeEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.takeEventVar, (TakeBtnEvent)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            remove
            {
                TakeBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.takeEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.takeEventVar, (TakeBtnEvent)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }

        /// <summary>
        /// Raised by Func_SubmitInputSecurityCodeEvent only when the entered password has 6 to 12
        /// characters.
        /// </summary>
        public delegate void SubmCodeBtnEvent(string codevaule);//确认按钮事件
        public event SubmCodeBtnEvent submit_security
        {
            add
            {
                SubmCodeBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.submitSecurityEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.submitSecurityEventVar, (SubmCodeBtnEvent)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            remove
            {
                SubmCodeBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.submitSecurityEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.submitSecurityEventVar, (SubmCodeBtnEvent)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }

        /// <summary>
        /// Raised by Func_ForgetCoedEvent after the retrieve panel's back button is registered with
        /// InputMng.
        /// </summary>
        public delegate void ForgetBtnEvent();//忘记密码按钮事件
        public event ForgetBtnEvent forgetcode
        {
            add
            {
                ForgetBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.forgetCodeEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.forgetCodeEventVar, (ForgetBtnEvent)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            remove
            {
                ForgetBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.forgetCodeEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.forgetCodeEventVar, (ForgetBtnEvent)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }

        /// <summary>
        /// Raised by Func_SetSecurityEvent only when the new password has 6 to 12 characters.
        /// </summary>
        public delegate void SetSecurityBtnEvent(string code);//设置密码事件
        public event SetSecurityBtnEvent setsecurity
        {
            add
            {
                SetSecurityBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.setSecurityEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.setSecurityEventVar, (SetSecurityBtnEvent)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            remove
            {
                SetSecurityBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.setSecurityEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.setSecurityEventVar, (SetSecurityBtnEvent)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }

        /// <summary>
        /// Raised by the retrieve panel's request-code button. This view does not start the
        /// countdown itself; Func_GetRetrieveInfo or Func_GetverCodecountdown must be called back.
        /// </summary>
        public delegate void GetverCodeBtnEvent();//获取验证码事件
        public event GetverCodeBtnEvent getverification
        {
            add
            {
                GetverCodeBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.getVerificationEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.getVerificationEventVar, (GetverCodeBtnEvent)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            remove
            {
                GetverCodeBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.getVerificationEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.getVerificationEventVar, (GetverCodeBtnEvent)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }

        /// <summary>
        /// Raised by the binding panel's binding button with no arguments.
        /// </summary>
        public delegate void BindingBtnEvent();//绑定手机事件
        public event BindingBtnEvent binding
        {
            add
            {
                BindingBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.bindingEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.bindingEventVar, (BindingBtnEvent)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            remove
            {
                BindingBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.bindingEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.bindingEventVar, (BindingBtnEvent)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }

        /// <summary>
        /// Raised by Func_RP_NextEvent only when the retrieve input holds exactly four characters.
        /// </summary>
        public delegate void RP_NextBtnEvent(string code);//下一步事件
        public event RP_NextBtnEvent rpnext
        {
            add
            {
                RP_NextBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.rpNextEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.rpNextEventVar, (RP_NextBtnEvent)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            remove
            {
                RP_NextBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.rpNextEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.rpNextEventVar, (RP_NextBtnEvent)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }

        /// <summary>
        /// Raised by Func_SetNewBankPswEvent only when the new password has 6 to 12 characters.
        /// </summary>
        public delegate void SetNewBankPswBtnEvent(string code);//设置新密码事件
        public event SetNewBankPswBtnEvent determinebtn
        {
            add
            {
                SetNewBankPswBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.determineEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.determineEventVar, (SetNewBankPswBtnEvent)System.Delegate.Combine(_old, value), _old)
                    != _old);
            }
            remove
            {
                SetNewBankPswBtnEvent _old;//委托中间变量
                do
                {
                    _old = this.determineEventVar;
                } while (System.Threading.Interlocked.CompareExchange(ref this.determineEventVar, (SetNewBankPswBtnEvent)System.Delegate.Remove(_old, value), _old)
                    != _old);
            }
        }
        #endregion

        /// <summary>
        /// Only hands the asset to the base class. Every transform field stays null until
        /// Func_InitView runs, so no public Func_Show* or data method may be called before the view
        /// has loaded.
        /// </summary>
        public GASafeBoxView(UIAsset asset)
            : base(asset)
        {

        }

        /// <summary>
        /// UI面板加载完成事件
        /// </summary>
        protected override void Func_InitView()
        {
            // Base initialisation runs first. Everything below reads this._view, so it must
            // already be set when this line returns.
            base.Func_InitView();

            // Fields and Find paths below all start from the same root.
            SafeBoxPanelVar = this._view.transform;

            //绑定面板
            BindingPenlVar = this._view.transform.transform.Find("SafeBoxPanel/BindingPenl");
            // Transform.Find returns null for a missing path, so a renamed child in the prefab
            // shows up as a NullReferenceException on the line that uses it.
            BindingPenlVar.transform.Find("BK/text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100009");
            BindingPenlVar.transform.Find("BackBtn/text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100010");
            BindingPenlVar.transform.Find("BindingBtn/text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100011");
            // Keys added to _panelVar are exactly the names Func_SetPanelShow matches against.
            // Dictionary.Add throws on a duplicate key, so this method can succeed only once per
            // instance.
            _panelVar.Add("BindingPenl", BindingPenlVar);

            BD_BindingBtnVar = BindingPenlVar.transform.Find("BindingBtn");
            EffectButtonEvent.Get(BD_BindingBtnVar.gameObject).SetTarget(BD_BindingBtnVar.gameObject, BD_BindingBtnVar.gameObject);
            // Binding only raises the binding event; the back and close buttons below both route
            // to Func_CloseEvent.
            EffectButtonEvent.Get(BD_BindingBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_BindingEvent);

            BD_BackBtnVar = BindingPenlVar.transform.Find("BackBtn");
            EffectButtonEvent.Get(BD_BackBtnVar.gameObject).SetTarget(BD_BackBtnVar.gameObject, BD_BackBtnVar.gameObject);
            EffectButtonEvent.Get(BD_BackBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_CloseEvent);
            EffectButtonEvent.Get(BD_BackBtnVar.gameObject).IsPressTruePlaySound = false;

            BD_CloseBtnVar = BindingPenlVar.transform.Find("CloseBtn");
            EffectButtonEvent.Get(BD_CloseBtnVar.gameObject).SetTarget(BD_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(BD_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_CloseEvent);
            EffectButtonEvent.Get(BD_CloseBtnVar.gameObject).IsPressTruePlaySound = false;

            //选择面板
            SelectPenlVar = this._view.transform.transform.Find("SafeBoxPanel/SelectPenl");
            // The selection panel's icon is loaded by name from the texture manager rather than
            // set in the prefab.
            SelectPenlVar.Find("liner1/icon").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            _panelVar.Add("SelectPenl", SelectPenlVar);

            //欢乐豆
            SEL_S_DouBtnVar = SelectPenlVar.transform.Find("S_DouBtn");
            SEL_S_DouBtnVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100019");
            EffectButtonEvent.Get(SEL_S_DouBtnVar.gameObject).SetTarget(SEL_S_DouBtnVar.gameObject, SEL_S_DouBtnVar.gameObject);
            // The two selection buttons differ only in which handler they call, and so in the
            // safeTypeVar value and event they use.
            EffectButtonEvent.Get(SEL_S_DouBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_S_Dou_Event);

            //胖蟹
            SEL_S_PangxieBtnVar = SelectPenlVar.transform.Find("S_PangxieBtn");
            SEL_S_PangxieBtnVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100020");
            EffectButtonEvent.Get(SEL_S_PangxieBtnVar.gameObject).SetTarget(SEL_S_PangxieBtnVar.gameObject, SEL_S_PangxieBtnVar.gameObject);
            EffectButtonEvent.Get(SEL_S_PangxieBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_S_PangXie_Event);

            SEL_CloseBtnVar = SelectPenlVar.transform.Find("CloseBtn");
            EffectButtonEvent.Get(SEL_CloseBtnVar.gameObject).SetTarget(SEL_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(SEL_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_CloseEvent);
            EffectButtonEvent.Get(SEL_CloseBtnVar.gameObject).IsPressTruePlaySound = false;

            //存取面板
            ExtractStoragePenlVar = this._view.transform.transform.Find("SafeBoxPanel/ExtractStoragePenl");
            _panelVar.Add("ExtractStoragePenl", ExtractStoragePenlVar);

            ES_DepositPageVar = ExtractStoragePenlVar.transform.Find("DepositPage");
            ES_TakePageVar = ExtractStoragePenlVar.transform.Find("TakePage");

            ES_CloseBtnVar = ExtractStoragePenlVar.transform.Find("CloseBtn");
            EffectButtonEvent.Get(ES_CloseBtnVar.gameObject).SetTarget(ES_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(ES_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_CloseEvent);
            EffectButtonEvent.Get(ES_CloseBtnVar.gameObject).IsPressTruePlaySound = false;

            ES_BackOffBtnVar = ExtractStoragePenlVar.transform.Find("BackOff");
            EffectButtonEvent.Get(ES_BackOffBtnVar.gameObject).SetTarget(ES_BackOffBtnVar.gameObject);
            // Backing off from the deposit/withdraw panel returns to the selection panel rather
            // than closing.
            EffectButtonEvent.Get(ES_BackOffBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_BackOff_SelectPenl);
            EffectButtonEvent.Get(ES_BackOffBtnVar.gameObject).IsPressTruePlaySound = false;

            //点击加号改变加的值，改变相应提示，值满时加号按扭消失
            DeposiAddbtnVar = ES_DepositPageVar.transform.Find("Addbtn");
            EffectButtonEvent.Get(DeposiAddbtnVar.gameObject).SetTarget(DeposiAddbtnVar.gameObject);
            // Uses the press callback, whose bool carries press and release, because the
            // hold-to-repeat logic needs both: press starts the coroutine and release stops it.
            EffectButtonEvent.Get(DeposiAddbtnVar.gameObject).SetPressCallBackBool(this.Func_DeposiAdd);

            //点击减号改变加的值，改变相应提示，值为零时减号按扭消失
            DeposiReductionbtnVar = ES_DepositPageVar.transform.Find("Reductionbtn");
            EffectButtonEvent.Get(DeposiReductionbtnVar.gameObject).SetTarget(DeposiReductionbtnVar.gameObject);
            EffectButtonEvent.Get(DeposiReductionbtnVar.gameObject).SetPressCallBackBool(this.Func_DeposiReduction);

            //存入金额：存入之前先将自身携带的欢乐豆保存数据显示出来
            DeposiInputVar = ES_DepositPageVar.transform.Find("DeposiInput");

            //确认存入按钮
            DepositbtnVar = ES_DepositPageVar.transform.Find("Depositbtn");
            EffectButtonEvent.Get(DepositbtnVar.gameObject).SetTarget(DepositbtnVar.gameObject, DepositbtnVar.gameObject);
            // The confirm buttons start disabled through Func_InitUI and are enabled by
            // Func_SetBtnColor once a step has added an amount.
            EffectButtonEvent.Get(DepositbtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_DepositEvent);

            //存入提示
            DepositRemindVar = ES_DepositPageVar.transform.Find("Remind");

            // Tab transform kept so that Func_InitUI can send it OnClick and return the panel to
            // the deposit page.
            DepositTabVar = ExtractStoragePenlVar.transform.Find("Table/Deposit");

            //点击加号改变加的值，改变相应提示，值满时加号按扭消失
            TakeAddbtnVar = ES_TakePageVar.transform.Find("Addbtn");
            EffectButtonEvent.Get(TakeAddbtnVar.gameObject).SetTarget(TakeAddbtnVar.gameObject);
            EffectButtonEvent.Get(TakeAddbtnVar.gameObject).SetPressCallBackBool(this.Func_TakeAdd);

            //点击减号改变加的值，改变相应提示，值为零时减号按扭消失
            TakeReductionbtnVar = ES_TakePageVar.transform.Find("Reductionbtn");
            EffectButtonEvent.Get(TakeReductionbtnVar.gameObject).SetTarget(TakeReductionbtnVar.gameObject);
            EffectButtonEvent.Get(TakeReductionbtnVar.gameObject).SetPressCallBackBool(this.Func_TakeReduction);

            //取出金额
            TakeInputVar = ES_TakePageVar.transform.Find("TakeInput");

            //确认取出按钮
            TakebtnVar = ES_TakePageVar.transform.Find("Takebtn");
            EffectButtonEvent.Get(TakebtnVar.gameObject).SetTarget(TakebtnVar.gameObject, TakebtnVar.gameObject);
            EffectButtonEvent.Get(TakebtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_TakeEvent);

            //取出提示
            TakeRemindVar = ES_TakePageVar.transform.Find("Remind");

            TakeTabVar = ExtractStoragePenlVar.transform.Find("Table/Take");

            //找回密码
            RetrievePanelVar = this._view.transform.transform.Find("SafeBoxPanel/RetrievePanel");
            _panelVar.Add("RetrievePanel", RetrievePanelVar);

            RP_CloseBtnVar = RetrievePanelVar.transform.Find("CloseBtn");
            EffectButtonEvent.Get(RP_CloseBtnVar.gameObject).SetTarget(RP_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(RP_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_CloseEvent);
            EffectButtonEvent.Get(RP_CloseBtnVar.gameObject).IsPressTruePlaySound = false;

            RP_BackOffBtnVar = RetrievePanelVar.transform.Find("BackOff");
            EffectButtonEvent.Get(RP_BackOffBtnVar.gameObject).SetTarget(RP_BackOffBtnVar.gameObject);
            // The retrieve panel's back button goes to the deposit/withdraw panel, not to the
            // selection panel.
            EffectButtonEvent.Get(RP_BackOffBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_BackOff_ExtractStoragePenl);
            EffectButtonEvent.Get(RP_BackOffBtnVar.gameObject).IsPressTruePlaySound = false;

            RP_RetrieveInputVar = RetrievePanelVar.transform.Find("RetrieveInput");
            // NGUI's onSelect passes true on focus and false on blur. The handler hides the tip on
            // focus and checks for empty input on blur.
            UIEventListener.Get(RP_RetrieveInputVar.gameObject).onSelect += Func_RP_SetInput_OnValueChange;

            RP_NetBtnVar = RetrievePanelVar.transform.Find("NetBtn");
            EffectButtonEvent.Get(RP_NetBtnVar.gameObject).SetTarget(RP_NetBtnVar.gameObject, RP_NetBtnVar.gameObject);
            // The next button validates the code length before raising rpnext.
            EffectButtonEvent.Get(RP_NetBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_RP_NextEvent);

            RP_GetverCodebtnTVar = RetrievePanelVar.transform.Find("GetverCodebtnT");
            EffectButtonEvent.Get(RP_GetverCodebtnTVar.gameObject).SetTarget(RP_GetverCodebtnTVar.gameObject, RP_GetverCodebtnTVar.gameObject);
            EffectButtonEvent.Get(RP_GetverCodebtnTVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_GetverCodeEvent);

            RP_ErrorBtnVar = RetrievePanelVar.transform.Find("Error");
            // The request button and its countdown twin share one position. Only one of them is
            // active at a time, switched by Func_InitRetrievePanel and Func_GetverCodecountdown.
            RP_GetverCodebtnFVar = RetrievePanelVar.transform.Find("GetverCodebtnF");
            RP_VerPromptVar = RetrievePanelVar.transform.Find("VerPrompt");

            //设置安全密码
            SetSecurityPanelVar = this._view.transform.transform.Find("SafeBoxPanel/SetSecurityPanel");
            _panelVar.Add("SetSecurityPanel", SetSecurityPanelVar);

            SS_DeterminebtnVar = SetSecurityPanelVar.transform.Find("Determinebtn");
            EffectButtonEvent.Get(SS_DeterminebtnVar.gameObject).SetTarget(SS_DeterminebtnVar.gameObject, SS_DeterminebtnVar.gameObject);
            EffectButtonEvent.Get(SS_DeterminebtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_SetSecurityEvent);

            SS_CloseBtnVar = SetSecurityPanelVar.transform.Find("CloseBtn");
            EffectButtonEvent.Get(SS_CloseBtnVar.gameObject).SetTarget(SS_CloseBtnVar.gameObject);
            // Closing a password-setting panel first shows a confirmation alert through
            // Func_ShwoAlertInfo instead of closing at once.
            EffectButtonEvent.Get(SS_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_ShwoAlertInfo);
            EffectButtonEvent.Get(SS_CloseBtnVar.gameObject).IsPressTruePlaySound = false;

            SS_SetSecurityInputVar = SetSecurityPanelVar.transform.Find("SetSecurityPanelInput");
            UIEventListener.Get(SS_SetSecurityInputVar.gameObject).onSelect += Func_SS_SetSecurityInput_OnValueChange;

            SS_ErrorBtnVar = SetSecurityPanelVar.transform.Find("Error");

            //设置新安全密码
            SetNewSecurityPanelVar = this._view.transform.transform.Find("SafeBoxPanel/SetNewSecurityPanel");
            _panelVar.Add("SetNewSecurityPanel", SetNewSecurityPanelVar);

            SNS_DeterminebtnVar = SetNewSecurityPanelVar.transform.Find("Determinebtn");
            EffectButtonEvent.Get(SNS_DeterminebtnVar.gameObject).SetTarget(SNS_DeterminebtnVar.gameObject, SNS_DeterminebtnVar.gameObject);
            EffectButtonEvent.Get(SNS_DeterminebtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_SetNewBankPswEvent);

            SNS_CloseBtnVar = SetNewSecurityPanelVar.transform.Find("CloseBtn");
            EffectButtonEvent.Get(SNS_CloseBtnVar.gameObject).SetTarget(SNS_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(SNS_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_ShwoAlertInfo);
            EffectButtonEvent.Get(SNS_CloseBtnVar.gameObject).IsPressTruePlaySound = false;

            SNS_SetNewSecurityInputVar = SetNewSecurityPanelVar.transform.Find("SetNewSecurityInput");
            UIEventListener.Get(SNS_SetNewSecurityInputVar.gameObject).onSelect += Func_SNS_SetNewSecurityInput_OnValueChange;

            SNS_ErrorBtnVar = SetNewSecurityPanelVar.transform.Find("Error");

            //输入密码
            InputSecurityPanelVar = this._view.transform.transform.Find("SafeBoxPanel/InputSecurityPanel");
            _panelVar.Add("InputSecurityPanel", InputSecurityPanelVar);

            IS_DeterminebtnVar = InputSecurityPanelVar.transform.Find("Determinebtn");
            EffectButtonEvent.Get(IS_DeterminebtnVar.gameObject).SetTarget(IS_DeterminebtnVar.gameObject, IS_DeterminebtnVar.gameObject);
            EffectButtonEvent.Get(IS_DeterminebtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_SubmitInputSecurityCodeEvent);

            IS_CloseBtnVar = InputSecurityPanelVar.transform.Find("CloseBtn");
            // This close button is registered both through onClick and through the tween-finish
            // callback, so both paths lead to Func_CloseEvent.
            UIEventListener.Get(IS_CloseBtnVar.gameObject).onClick += this.Func_CloseEvent;
            EffectButtonEvent.Get(IS_CloseBtnVar.gameObject).SetTarget(IS_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(IS_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_CloseEvent);
            EffectButtonEvent.Get(IS_CloseBtnVar.gameObject).IsPressTruePlaySound = false;

            IS_ForgetbtnVar = InputSecurityPanelVar.transform.Find("Forgetbtn");
            EffectButtonEvent.Get(IS_ForgetbtnVar.gameObject).SetTarget(IS_ForgetbtnVar.gameObject, IS_ForgetbtnVar.gameObject);
            // Forget is only wired here, and on this panel it leads into the retrieve flow.
            EffectButtonEvent.Get(IS_ForgetbtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_ForgetCoedEvent);
            IS_ErrorBtnVar = InputSecurityPanelVar.transform.Find("Error");
            IS_InputSecurityInputVar = InputSecurityPanelVar.transform.Find("InputSecurityInput");
            // Same focus/blur check as the retrieve input, using this panel's error tip.
            UIEventListener.Get(IS_InputSecurityInputVar.gameObject).onSelect += Func_SecurityInput_OnValueChange;

            //输入验证码
            InputVerCodePanelVar = this._view.transform.transform.Find("SafeBoxPanel/InputVerCodePanel");
            _panelVar.Add("InputVerCodePanel", InputVerCodePanelVar);

            IV_CloseBtnVar = InputVerCodePanelVar.transform.Find("CloseBtn");
            EffectButtonEvent.Get(IV_CloseBtnVar.gameObject).SetTarget(IV_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(IV_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_CloseEvent);
            EffectButtonEvent.Get(IV_CloseBtnVar.gameObject).IsPressTruePlaySound = false;

            IV_VerPromptVar = InputVerCodePanelVar.transform.Find("VerPrompt");
            IV_BackOffVar = InputVerCodePanelVar.transform.Find("BackOff");
            IV_GetverCodebtnTVar = InputVerCodePanelVar.transform.Find("GetverCodebtnT");
            IV_GetverCodebtnFVar = InputVerCodePanelVar.transform.Find("GetverCodebtnF");
            IV_InputVerCodeInputVar = InputVerCodePanelVar.transform.Find("InputVerCodeInput");
            // The verification-code panel's children are only looked up here; none of them get
            // handlers besides the close button.
            IV_CompletebtnVar = InputVerCodePanelVar.transform.Find("Completebtn");

            //成功提示
            SuccessfulPanelVar = this._view.transform.transform.Find("SafeBoxPanel/SuccessfulPanel");
            _panelVar.Add("SuccessfulPanel", SuccessfulPanelVar);

            SF_CloseBtnVar = SuccessfulPanelVar.transform.Find("CloseBtn");
            EffectButtonEvent.Get(SF_CloseBtnVar.gameObject).SetTarget(SF_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(SF_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(this.Func_CloseEvent);
            EffectButtonEvent.Get(SF_CloseBtnVar.gameObject).IsPressTruePlaySound = false;

            SF_TipsVar = SuccessfulPanelVar.transform.Find("Tips");
            SF_OkBtnVar = SuccessfulPanelVar.transform.Find("OK");
            // The OK button on the success panel closes the whole safe box, like its close button.
            UIEventListener.Get(SF_OkBtnVar.gameObject).onClick += this.Func_CloseEvent;

            // Covers a Func_ShowUI call that arrived before the view loaded.
            if (this._isShowVar) this._view.SetActive(true);

            // Func_SetTime now runs every frame for the life of the view. Func_DectroyUpdateEvent,
            // called from Func_CloseEvent, is the only removal in this class.
            Main.updateEvent += Func_SetTime;

            // Locks input through the UI mask under the same "SafeBoxMediator" key that InputMng
            // uses in this class.
            GAUIMask.InstanceVar.Func_Lock("SafeBoxMediator", 20);
        }

        /// <summary>
        /// 销毁面板
        /// </summary>
        public void Func_DectroyUpdateEvent()
        {
            // Removing the handler stops the countdown updates. Removing a handler that is not
            // subscribed leaves the delegate unchanged.
            Main.updateEvent -= Func_SetTime;
        }

        /// <summary>
        /// 显示UI面板
        /// </summary>
        public void Func_ShowUI()
        {
            // Before the view exists there is nothing to activate, so the request is kept in
            // _isShowVar for Func_InitView.
            if (this._view == null)
            {
                this._isShowVar = true;
            }
            else
            {
                this._view.SetActive(true);
            }
        }

        /// <summary>
        /// 切换面板
        /// </summary>
        public void Func_SetPanelShow(string panelname)
        {
            // Hides all four error tips first, so a tip from the previous panel never shows on the
            // next one.
            this.Func_SetErrorClose();
            // Shows only the matching entry and hides all the others. An unknown name hides every
            // panel.
            foreach (var a in _panelVar)
            {
                if (a.Key == panelname)
                {
                    a.Value.gameObject.SetActive(true);
                }
                else
                {
                    a.Value.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 关闭保险箱面板
        /// </summary>
        private void Func_CloseEvent(GameObject go)
        {
            // Nothing happens without a close listener, and in that case the per-frame update also
            // stays subscribed.
            if (this.closeEventVar != null)
            {
                // Unsubscribes the per-frame update before the listener runs, so Func_SetTime
                // stops before the listener acts on the view.
                Func_DectroyUpdateEvent();
                this.closeEventVar();
            }
        }

        /// <summary>
        /// 关闭提示
        /// </summary>
        private void Func_CloseTip()
        {
            // Restarts the input manager stopped by Func_ShwoAlertInfo and registers the close
            // button again before closing.
            InputMng.instance.Start("SafeBoxMediator");
            InputMng.instance.Add(SS_CloseBtnVar.gameObject, this.Func_ShwoAlertInfo);
            // Passes null because Func_CloseEvent does not read its argument.
            this.Func_CloseEvent(null);
        }

        /// <summary>
        /// 显示消息弹窗
        /// </summary>
        /// <param name="go">按钮事件</param>
        private void Func_ShwoAlertInfo(GameObject go)
        {
            // The alert gets Func_CloseAlertInfo as its first callback and Func_CloseTip as its
            // second, so one choice returns to the panel and the other closes the safe box.
            GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("260008"),
                                                    GATextManager.Instance.GetByID("100060"), "再想想", "放弃",
                                                    this.Func_CloseAlertInfo, this.Func_CloseTip, BtnColor.red, BtnColor.green, false));
            // Input for this mediator is stopped while the alert is up, and both alert callbacks
            // start it again.
            InputMng.instance.Stop("SafeBoxMediator");
        }

        /// <summary>
        /// 退出提示框
        /// </summary>
        private void Func_CloseAlertInfo()
        {
            // Returning from the alert restores input and the close-button registration that the
            // alert suspended.
            InputMng.instance.Start("SafeBoxMediator");
            InputMng.instance.Add(SS_CloseBtnVar.gameObject, this.Func_ShwoAlertInfo);
        }

        /// <summary>
        /// 绑定手机事件
        /// </summary>
        private void Func_BindingEvent(GameObject go)
        {
            if (this.bindingEventVar != null)
            {
                // The binding event carries no data; the listener decides what to show next.
                this.bindingEventVar();
            }
        }

        /// <summary>
        /// 提交输入密码
        /// </summary>
        private void Func_SubmitInputSecurityCodeEvent(GameObject go)
        {
            if (this.submitSecurityEventVar != null)
            {
                // The password length must be 6 to 12 characters inclusive. For example, a
                // five-character entry falls to the error tip and the event is not raised.
                if (this.IS_InputSecurityInputVar.gameObject.GetComponent<UIInput>().value.Length >= 6
                    && this.IS_InputSecurityInputVar.gameObject.GetComponent<UIInput>().value.Length <= 12)
                {
                    this.submitSecurityEventVar(this.IS_InputSecurityInputVar.gameObject.GetComponent<UIInput>().value);
                    // The tip is hidden only after a valid submission; the result of the check is
                    // left to the listener.
                    this.IS_ErrorBtnVar.gameObject.SetActive(false);
                }
                else
                {
                    Func_ErrorIS(GATextManager.Instance.GetByID("100038"));
                }
            }
        }

        /// <summary>
        /// 输入密码选中状态事件
        /// </summary>
        private void Func_SecurityInput_OnValueChange(GameObject go, bool state)
        {
            // On focus, the tip is hidden and its text cleared.
            if (state)
            {
                IS_ErrorBtnVar.gameObject.SetActive(false);
                IS_ErrorBtnVar.Find("text").GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                // On blur, an empty field shows the tip with text ID 100038; anything else hides
                // it.
                if (this.IS_InputSecurityInputVar.GetComponent<UIInput>().value == string.Empty)
                {
                    IS_ErrorBtnVar.gameObject.SetActive(true);
                    Func_ErrorIS(GATextManager.Instance.GetByID("100038"));
                }
                else
                {
                    IS_ErrorBtnVar.gameObject.SetActive(false);
                    IS_ErrorBtnVar.Find("text").GetComponent<UILabel>().text = string.Empty;
                }
            }
        }

        /// <summary>
        /// 设置密码选中状态事件
        /// </summary>
        private void Func_SS_SetSecurityInput_OnValueChange(GameObject go, bool state)
        {
            // Same focus/blur rule as the password input, but on focus the tip text is not
            // cleared, only hidden.
            if (state)
            {
                SS_ErrorBtnVar.gameObject.SetActive(false);
            }
            else
            {
                if (this.SS_SetSecurityInputVar.GetComponent<UIInput>().value == string.Empty)
                {
                    SS_ErrorBtnVar.gameObject.SetActive(true);
                    Func_ErrorSS(GATextManager.Instance.GetByID("100054VerPrompt"));
                }
                else
                {
                    SS_ErrorBtnVar.gameObject.SetActive(false);
                    SS_ErrorBtnVar.Find("text").GetComponent<UILabel>().text = string.Empty;
                }
            }
        }

        /// <summary>
        /// 设置新密码选中状态事件
        /// </summary>
        private void Func_SNS_SetNewSecurityInput_OnValueChange(GameObject go, bool state)
        {

            if (state)
            {
                SNS_ErrorBtnVar.gameObject.SetActive(false);
            }
            else
            {
                // On blur, an empty field shows the new-password tip with text ID 100053.
                if (this.SNS_SetNewSecurityInputVar.GetComponent<UIInput>().value == string.Empty)
                {
                    SNS_ErrorBtnVar.gameObject.SetActive(true);
                    Func_ErrorSNS(GATextManager.Instance.GetByID("100053"));
                }
                else
                {
                    SNS_ErrorBtnVar.gameObject.SetActive(false);
                    SNS_ErrorBtnVar.Find("text").GetComponent<UILabel>().text = string.Empty;
                }
            }
        }

        /// <summary>
        /// 找回密码选中状态事件
        /// </summary>
        private void Func_RP_SetInput_OnValueChange(GameObject go, bool state)
        {
            if (state)
            {
                RP_ErrorBtnVar.gameObject.SetActive(false);
            }
            else
            {
                // On blur, an empty code field shows the retrieve tip with text ID 100049.
                if (this.RP_RetrieveInputVar.GetComponent<UIInput>().value == string.Empty)
                {
                    RP_ErrorBtnVar.gameObject.SetActive(true);
                    Func_ErrorRP(GATextManager.Instance.GetByID("100049"));
                }
                else
                {
                    RP_ErrorBtnVar.gameObject.SetActive(false);
                    RP_ErrorBtnVar.Find("text").GetComponent<UILabel>().text = string.Empty;
                }
            }
        }

        /// <summary>
        /// 找回密码返回按钮事件
        /// </summary>
        private void Func_BackOff_ExtractStoragePenl(GameObject go)
        {
            // The retrieve panel's back target, also registered with InputMng by
            // Func_ForgetCoedEvent.
            this.Func_SetPanelShow("ExtractStoragePenl");
        }

        /// <summary>
        /// 点击返回按钮
        /// </summary>
        private void Func_BackOff_SelectPenl(GameObject go)
        {
            // The deposit/withdraw panel's back target, also registered with InputMng by both
            // selection handlers.
            this.Func_SetPanelShow("SelectPenl");
        }

        /// <summary>
        /// 欢乐豆按钮事件
        /// </summary>
        private void Func_S_Dou_Event(GameObject go)
        {
            // The player data comes from the facade's PlayerProxy; `as` gives null if the proxy is
            // missing or of another type, and the next line would then throw.
            PlayerProxy proxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Player player = proxy.MyInfo;
            // Without a box password the selection leads to the set-password panel instead of the
            // deposit/withdraw panel.
            if (player.IsSetBoxPwdVar)
            {
                if (this.douEventVar != null)
                {
                    // The static type is set before the event is raised, so a listener reading
                    // safeTypeVar already sees 0.
                    safeTypeVar = 0;
                    douEventVar();
                    // Func_InitUI runs after the listener returns. It resets both amount Labels to
                    // "0" and greys the confirm buttons, but it does not touch suishenVar or
                    // baoxianxVar.
                    Func_InitUI();
                    InputMng.instance.Add(ES_BackOffBtnVar.gameObject, this.Func_BackOff_SelectPenl);
                }
            }
            else
            {

                // Closing the set-password panel from here goes through the confirmation alert.
                InputMng.instance.Add(SS_CloseBtnVar.gameObject, this.Func_ShwoAlertInfo);
                this.Func_SetPanelShow("SetSecurityPanel");
            }
        }

        /// <summary>
        /// 胖蟹按钮事件
        /// </summary>
        private void Func_S_PangXie_Event(GameObject go)
        {
            PlayerProxy proxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Player player = proxy.MyInfo;
            if (player.IsSetBoxPwdVar)
            {
                if (this.pangxieEventVar != null)
                {
                    // Same as the other selection handler, but with type 1 and the s_pangxie
                    // event.
                    safeTypeVar = 1;
                    pangxieEventVar();
                    Func_InitUI();
                    InputMng.instance.Add(ES_BackOffBtnVar.gameObject, this.Func_BackOff_SelectPenl);
                }
            }
            else
            {
                // Same fallback to the set-password panel as the other selection handler, with the
                // two steps in the opposite order.
                this.Func_SetPanelShow("SetSecurityPanel");
                InputMng.instance.Add(SS_CloseBtnVar.gameObject, this.Func_ShwoAlertInfo);
            }
        }

        /// <summary>
        /// 获取验证码事件
        /// </summary>
        private void Func_GetverCodeEvent(GameObject go)
        {
            if (this.getVerificationEventVar != null)
            {
                // Only raises the event; the countdown starts when a listener calls back into
                // Func_GetRetrieveInfo or Func_GetverCodecountdown.
                this.getVerificationEventVar();
            }
        }

        /// <summary>
        /// 找回密码下一步事件
        /// </summary>
        private void Func_RP_NextEvent(GameObject go)
        {
            if (this.rpNextEventVar != null)
            {
                // The code must be exactly four characters; the check covers length only, not
                // content.
                if (this.RP_RetrieveInputVar.GetComponent<UIInput>().value.Length == 4)
                {
                    this.rpNextEventVar(this.RP_RetrieveInputVar.GetComponent<UIInput>().value);
                }
                else
                {
                    Func_ErrorRP(GATextManager.Instance.GetByID("100049"));
                    // Already set to 0 by Func_ErrorRP just above.
                    errortimerVar = 0;
                }
            }
        }

        /// <summary>
        /// 设置新密码事件
        /// </summary>
        private void Func_SetNewBankPswEvent(GameObject go)
        {
            if (this.determineEventVar != null)
            {
                // Same 6 to 12 character rule as the other password inputs.
                if (this.SNS_SetNewSecurityInputVar.gameObject.GetComponent<UIInput>().value.Length >= 6
                    && this.SNS_SetNewSecurityInputVar.gameObject.GetComponent<UIInput>().value.Length <= 12)
                {
                    this.determineEventVar(this.SNS_SetNewSecurityInputVar.gameObject.GetComponent<UIInput>().value);
                }
                else
                {
                    // Shows text ID 100053, the same text as the blur check on this field.
                    Func_ErrorSNS(GATextManager.Instance.GetByID("100053"));
                }
            }
        }

        /// <summary>
        /// 点击取出按钮
        /// </summary>
        private void Func_TakeEvent(GameObject go)
        {
            // Does nothing without a take listener, so the proxy value below is not written
            // either.
            if (this.takeEventVar != null)
            {
                // Registers the password panel's close button with InputMng before raising the
                // event.
                InputMng.instance.Add(IS_CloseBtnVar.gameObject, this.Func_CloseEvent);
                // The amount is sent as the raw Label text, not parsed, so a listener receives
                // strings such as "250000".
                this.takeEventVar(safeTypeVar, TakeInputVar.Find("Label").GetComponent<UILabel>().text);
                // Stores the take amount in GASafeBoxProxy's static field. Func_InitISPanel resets
                // it to "0" each time the password panel opens.
                GASafeBoxProxy.extractvalueVar = TakeInputVar.Find("Label").GetComponent<UILabel>().text;

            }
        }

        /// <summary>
        /// 点击存入按钮
        /// </summary>
        private void Func_DepositEvent(GameObject go)
        {
            if (this.depositEventVar != null)
            {
                // The deposit amount is sent as Label text along with safeTypeVar, the same way as
                // the take amount.
                this.depositEventVar(safeTypeVar, DeposiInputVar.Find("Label").GetComponent<UILabel>().text);
            }
        }

        /// <summary>
        /// 设置密码事件
        /// </summary>
        private void Func_SetSecurityEvent(GameObject go)
        {
            if (this.setSecurityEventVar != null)
            {
                // Same 6 to 12 rule, but with text ID 100016 as the error.
                if (this.SS_SetSecurityInputVar.GetComponent<UIInput>().value.Length <= 12
                    && this.SS_SetSecurityInputVar.GetComponent<UIInput>().value.Length >= 6)
                {
                    this.setSecurityEventVar(this.SS_SetSecurityInputVar.GetComponent<UIInput>().value);
                }
                else
                {
                    Func_ErrorSS(GATextManager.Instance.GetByID("100016"));
                }
            }
        }

        /// <summary>
        /// 忘记密码事件
        /// </summary>
        private void Func_ForgetCoedEvent(GameObject go)
        {
            if (this.forgetCodeEventVar != null)
            {
                // The retrieve panel's back button is registered before the listener switches
                // panels.
                InputMng.instance.Add(RP_BackOffBtnVar.gameObject, this.Func_BackOff_ExtractStoragePenl);
                this.forgetCodeEventVar();
            }
        }

        /// <summary>
        /// 点击加号存入欢乐豆事件
        /// </summary>
        /// <param name="speed"></param>
        public void Func_DeposiAddbtnEvent(int speed)
        {
            // The deposit plus step moves amount from suishenVar into the deposit total. It moves
            // step = unit × speed when enough is carried; otherwise it moves only the whole units
            // left. For example, with unit 100000, speed 4 and suishenVar 250000, the step is
            // 400000, which is more than suishenVar, so 200000 moves and 50000 stays carried.
            int earningvalue = 0;
            int safeboxvalue = 0;
            string safetypson = string.Empty;
            if (safetype == 1)
            {
                safeboxvalue = 100;
                safetypson = GATextManager.Instance.GetByID("260009");
            }
            else
            {
                safeboxvalue = 100000;
                safetypson = "快乐豆";
            }
            // The step scales with the hold multiplier: 1, then 2, 4, 8 and so on from
            // Func_ExecutePress.
            safeboxvalue = safeboxvalue * speed;

            // Nothing is carried, so there is nothing to add.
            if (suishenVar == 0)
                return;

            // Not enough is carried for a full step, so only whole units are taken below and any
            // remainder stays carried.
            if (suishenVar < safeboxvalue)
            {
                if (suishenVar % (safetype == 1 ? 100 : 100000) >= 0)
                {
                    // Guards against a carried amount below one unit, for example 40000 with unit
                    // 100000, which leaves earningvalue at 0.
                    if (suishenVar / (safetype == 1 ? 100 : 100000) > 0)
                    {
                        // Rounds down to whole units: 250000 - 250000 % 100000 = 200000.
                        earningvalue = suishenVar - (suishenVar % (safetype == 1 ? 100 : 100000));
                        suishenVar -= earningvalue;
                    }
                }
            }
            else
            {
                // With enough carried, a full step moves. For example, 250000 at speed 1 becomes
                // 150000 carried and 100000 added.
                earningvalue = safeboxvalue;
                suishenVar -= safeboxvalue;
            }
            // Adds the step to the parsed Label value and writes it back, so the Label is the
            // running deposit total.
            DeposiInputVar.Find("Label").GetComponent<UILabel>().text = (int.Parse(DeposiInputVar.Find("Label").GetComponent<UILabel>().text) + earningvalue).ToString();
            // NGUI colour tags in square brackets colour the label. Func_FN inserts thousands
            // separators, so 150000 shows as 150,000.
            DepositRemindVar.gameObject.GetComponent<UILabel>().text = "[888888]随身携带的 :[11ff11][108801]" + this.Func_FN(suishenVar.ToString()) + " " + safetypson;
            // Any step enables the confirm button, even one that moved 0.
            Func_SetBtnColor(true, DepositbtnVar);
            // Greys minus only when the new total is below the amount just added; otherwise minus
            // is enabled.
            if (int.Parse(DeposiInputVar.Find("Label").GetComponent<UILabel>().text) < earningvalue)
            {
                DeposiReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
                DeposiReductionbtnVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }
            else
            {
                DeposiReductionbtnVar.GetComponent<UISprite>().spriteName = "减号正常";
                DeposiReductionbtnVar.GetComponent<Collider>().enabled = true;
            }

            // Once less than one unit is carried, the plus button greys out and flagVar is
            // cleared, which ends a running hold loop.
            if (suishenVar >= 0 && suishenVar < (safetype == 1 ? 100 : 100000))
            {
                DeposiAddbtnVar.GetComponent<UISprite>().spriteName = "加号按下灰";
                DeposiAddbtnVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }
            else
            {
                DeposiAddbtnVar.GetComponent<UISprite>().spriteName = "加号正常";
                DeposiAddbtnVar.GetComponent<Collider>().enabled = true;
            }
        }

        /// <summary>
        /// 点击减号存入欢乐豆事件
        /// </summary>
        /// <param name="speed"></param>
        public void Func_DeposiReductionbtnEvent(int speed)
        {
            // The deposit minus step returns amount from the deposit total to suishenVar. It moves
            // step = unit × speed, or the whole remaining total when that is smaller. For example,
            // with unit 100000, speed 4 and total 300000, the step of 400000 exceeds the total, so
            // all 300000 returns and the total becomes 0.
            int earningvalue = 0;
            int safeboxvalue = 0;
            string safetypson = string.Empty;
            if (safetype == 1)
            {
                safeboxvalue = 100;
                safetypson = GATextManager.Instance.GetByID("260009");
            }
            else
            {
                safeboxvalue = 100000;
                safetypson = "快乐豆";
            }
            safeboxvalue = safeboxvalue * speed;
            // A zero total has nothing to take back.
            if (int.Parse(DeposiInputVar.Find("Label").GetComponent<UILabel>().text) == 0)
            {
                return;
            }

            // The total is below one step, so the whole total returns; both safetype branches
            // below do the same thing.
            if (int.Parse(DeposiInputVar.Find("Label").GetComponent<UILabel>().text) < safeboxvalue)
            {
                var intEarningValue = int.Parse(DeposiInputVar.Find("Label").GetComponent<UILabel>().text);
                if (safetype == 1)
                {
                    if (intEarningValue < safeboxvalue)
                    {
                        earningvalue = intEarningValue;
                        suishenVar += intEarningValue;
                    }
                }
                else
                {
                    if (intEarningValue < safeboxvalue)
                    {
                        earningvalue = intEarningValue;
                        suishenVar += intEarningValue;
                    }
                }

            }
            else
            {
                // With a large enough total, a full step returns, for example 100000 at speed 1.
                earningvalue = safeboxvalue;
                suishenVar += safeboxvalue;
            }
            // Subtracts what was returned from the parsed total and writes the result back.
            DeposiInputVar.Find("Label").GetComponent<UILabel>().text = (int.Parse(DeposiInputVar.Find("Label").GetComponent<UILabel>().text) - earningvalue).ToString();
            DepositRemindVar.gameObject.GetComponent<UILabel>().text = "[888888]随身携带的 :[11ff11][108801]" + this.Func_FN(suishenVar.ToString()) + " " + safetypson;
            // An empty total greys out the confirm button so that no zero deposit is sent.
            if (int.Parse(DeposiInputVar.Find("Label").GetComponent<UILabel>().text) <= 0)
            {
                Func_SetBtnColor(false, DepositbtnVar);
            }

            // At zero the minus button greys out and flagVar stops the hold loop.
            if (int.Parse(DeposiInputVar.Find("Label").GetComponent<UILabel>().text) <= 0)
            {
                DeposiReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
                DeposiReductionbtnVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }
            else
            {
                DeposiReductionbtnVar.GetComponent<UISprite>().spriteName = "减号正常";
                DeposiReductionbtnVar.GetComponent<Collider>().enabled = true;
            }
            // Plus is enabled only if the carried amount covers the current step. At speed 4 with
            // unit 100000, 300000 carried still greys plus until the next press resets the speed.
            if (suishenVar >= safeboxvalue)
            {
                DeposiAddbtnVar.GetComponent<UISprite>().spriteName = "加号正常";
                DeposiAddbtnVar.GetComponent<Collider>().enabled = true;
            }
            else
            {
                DeposiAddbtnVar.GetComponent<UISprite>().spriteName = "加号按下灰";
                DeposiAddbtnVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }
        }

        /// <summary>
        /// 点击加号取出欢乐豆事件
        /// </summary>
        /// <param name="speed">加速</param>
        public void Func_TakeAddbtnEvent(int speed)
        {
            // The take plus step moves amount from baoxianxVar into the take total. Unlike the
            // deposit side, when less than a full step remains, all of it moves, including any
            // part below one unit. For example, with unit 100000 and baoxianxVar 250000, speed-1
            // steps move 100000, 100000 and then the last 50000.
            int earningvalue = 0;
            int maxvaluevar = 0;
            string safetypson = string.Empty;
            if (safetype == 1)
            {
                maxvaluevar = 100;
                safetypson = GATextManager.Instance.GetByID("260009");
            }
            else
            {
                maxvaluevar = 100000;
                safetypson = "快乐豆";
            }
            maxvaluevar = maxvaluevar * speed;
            // An empty box has nothing to take.
            if (baoxianxVar == 0)
                return;

            if (baoxianxVar < maxvaluevar)
            {
                // The remainder smaller than a step moves in full, which leaves the box at 0.
                earningvalue = baoxianxVar;
                baoxianxVar -= earningvalue;
            }
            else
            {
                // A full step moves; for example, 250000 in the box at speed 1 leaves 150000.
                baoxianxVar -= maxvaluevar;
                earningvalue = maxvaluevar;
            }
            // Adds the step to the parsed take total and writes it back.
            TakeInputVar.Find("Label").GetComponent<UILabel>().text = (int.Parse(TakeInputVar.Find("Label").GetComponent<UILabel>().text) + earningvalue).ToString();
            TakeRemindVar.gameObject.GetComponent<UILabel>().text = "[888888]保险箱里的 :[11ff11][108801]" + this.Func_FN(baoxianxVar.ToString()) + " " + safetypson;
            // Any step enables the take confirm button.
            Func_SetBtnColor(true, TakebtnVar);
            if (int.Parse(TakeInputVar.Find("Label").GetComponent<UILabel>().text) < earningvalue)
            {
                TakeReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
                TakeReductionbtnVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }
            else
            {
                TakeReductionbtnVar.GetComponent<UISprite>().spriteName = "减号正常";
                TakeReductionbtnVar.GetComponent<Collider>().enabled = true;
            }
            // Plus greys out only when the box is empty, since any remainder can still be taken.
            if (baoxianxVar <= 0)
            {
                TakeAddbtnVar.GetComponent<UISprite>().spriteName = "加号按下灰";
                TakeAddbtnVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }
            else
            {
                TakeAddbtnVar.GetComponent<UISprite>().spriteName = "加号正常";
                TakeAddbtnVar.GetComponent<Collider>().enabled = true;
            }

        }

        /// <summary>
        /// 点击减号取出欢乐豆事件
        /// </summary>
        /// <param name="speed">加速</param>
        public void Func_TakeReductionbtnEvent(int speed)
        {
            // The take minus step returns amount from the take total to the box. A part below one
            // unit returns first, then full steps. For example, with unit 100000 and a total of
            // 250000, the first press returns 50000, leaving 200000, and later presses return
            // 100000 each at speed 1.
            int earningvalue = 0;
            string safetypson = string.Empty;
            if (safetype == 1)
            {
                cankaoVar = 100;
                safetypson = GATextManager.Instance.GetByID("260009");
            }
            else
            {
                cankaoVar = 100000;
                safetypson = "快乐豆";
            }
            // cankaoVar holds the step for this call only.
            cankaoVar = cankaoVar * speed;
            int _value = int.Parse(TakeInputVar.Find("Label").GetComponent<UILabel>().text);
            // A zero total has nothing to return.
            if (_value == 0)
            {
                return;
            }
            // A total that is not a whole number of units gives back the remainder first: 250000 %
            // 100000 = 50000.
            if (_value % (safetype == 1 ? 100 : 100000) != 0)
            {
                earningvalue = _value % (safetype == 1 ? 100 : 100000);
                baoxianxVar += earningvalue;
            }
            else
            {
                // With a whole-unit total below one step, the whole total returns; both safetype
                // branches below are identical.
                if (_value < cankaoVar)
                {
                    if (safetype == 1)
                    {
                        if (_value < cankaoVar)
                        {
                            earningvalue = _value;
                            baoxianxVar += _value;
                        }
                    }
                    else
                    {
                        if (_value < cankaoVar)
                        {
                            earningvalue = _value;
                            baoxianxVar += _value;
                        }
                    }
                }
                else
                {
                    // A whole-unit total of at least one step returns a full step.
                    earningvalue = cankaoVar;
                    baoxianxVar += cankaoVar;
                }
            }

            // Subtracts what was returned and writes the new take total.
            TakeInputVar.Find("Label").GetComponent<UILabel>().text = (int.Parse(TakeInputVar.Find("Label").GetComponent<UILabel>().text) - earningvalue).ToString();
            TakeRemindVar.gameObject.GetComponent<UILabel>().text = "[888888]保险箱里的 :[11ff11][108801]" + this.Func_FN(baoxianxVar.ToString()) + " " + safetypson;
            // An empty take total greys out the take confirm button.
            if (int.Parse(TakeInputVar.Find("Label").GetComponent<UILabel>().text) <= 0)
            {
                Func_SetBtnColor(false, TakebtnVar);
            }

            // At zero, minus greys out and flagVar ends the hold loop.
            if (int.Parse(TakeInputVar.Find("Label").GetComponent<UILabel>().text) <= 0)
            {
                TakeReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
                TakeReductionbtnVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }
            else
            {
                TakeReductionbtnVar.GetComponent<UISprite>().spriteName = "减号正常";
                TakeReductionbtnVar.GetComponent<Collider>().enabled = true;
            }

            // Any amount back in the box re-enables the plus button.
            if (baoxianxVar > 0)
            {
                TakeAddbtnVar.GetComponent<UISprite>().spriteName = "加号正常";
                TakeAddbtnVar.GetComponent<Collider>().enabled = true;
            }
            else
            {
                TakeAddbtnVar.GetComponent<UISprite>().spriteName = "加号按下灰";
                TakeAddbtnVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }


        }

        /// <summary>
        /// 切换到绑定页面
        /// </summary>
        public void Func_ShowBindingPanel()
        {
            // Registers the binding panel's close button with InputMng before showing the panel.
            InputMng.instance.Add(BD_CloseBtnVar.gameObject, this.Func_CloseEvent);
            Func_SetPanelShow("BindingPenl");
        }

        /// <summary>
        /// 切换到选择页面
        /// </summary>
        public void Func_ShowSelectPenl()
        {
            // Registers the selection panel's close button before showing it.
            InputMng.instance.Add(SEL_CloseBtnVar.gameObject, this.Func_CloseEvent);
            Func_SetPanelShow("SelectPenl");
        }

        /// <summary>
        /// 切换到存取页面
        /// </summary>
        public void Func_ShowExtractStoragePanel()
        {
            // Only switches panels; the amounts are loaded by Func_DouDataInit or
            // Func_PangXieDataInit, which call this themselves.
            Func_SetPanelShow("ExtractStoragePenl");
        }

        /// <summary>
        /// 切换到找回密码页面
        /// </summary>
        public void Func_ShowRetrievePanel()
        {
            // The panel is shown first, then its input, buttons, prompt and timer are reset.
            Func_SetPanelShow("RetrievePanel");
            Func_InitRetrievePanel();
        }

        /// <summary>
        /// 切换到设置密码页面
        /// </summary>
        public void Func_ShowSetSecurityPanel()
        {
            // Clears the password input after showing the panel.
            Func_SetPanelShow("SetSecurityPanel");
            Func_InitSetsecurityPanel();
        }

        /// <summary>
        /// 切换到设置新密码页面
        /// </summary>
        public void Func_ShowSetNewSecurityPanel()
        {
            // This close button leads to the confirmation alert rather than closing directly.
            InputMng.instance.Add(SNS_CloseBtnVar.gameObject, this.Func_ShwoAlertInfo);
            Func_SetPanelShow("SetNewSecurityPanel");
        }

        /// <summary>
        /// 切换到输入密码页面
        /// </summary>
        public void Func_ShowInputSecurityPanel()
        {
            // Clears the input and the stored take value before the panel becomes visible.
            Func_InitISPanel();
            Func_SetPanelShow("InputSecurityPanel");
        }

        /// <summary>
        /// 切换到输入验证码页面
        /// </summary>
        public void Func_ShowInputVerCodePanel()
        {
            // Only switches panels; none of this panel's inputs are reset here.
            Func_SetPanelShow("InputVerCodePanel");
        }

        /// <summary>
        /// 切换到成功提示页面
        /// </summary>
        public void Func_ShowSuccessfulPanel()
        {
            // Func_InitSuccessfulPanel calls this and then sets the tip text.
            Func_SetPanelShow("SuccessfulPanel");
        }

        //获取保险箱信息
        public void Func_DouDataInit(List<string> msg)
        {
            // msg must hold integer strings at indices 0 and 2, or int.Parse throws a
            // FormatException and the list index throws when the list is too short.
            Func_ShowExtractStoragePanel();

            // Index 0 is the carried amount and index 2 the stored amount for type 0; the other
            // type uses 1 and 3.
            suishenVar = int.Parse(msg[0]);
            baoxianxVar = int.Parse(msg[2]);

            // Both minus buttons start greyed, because both totals start at "0" after Func_InitUI.
            DeposiReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
            DeposiReductionbtnVar.GetComponent<Collider>().enabled = false;
            TakeReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
            TakeReductionbtnVar.GetComponent<Collider>().enabled = false;
            // Deposit plus is enabled only when at least one 100000 unit is carried.
            if (suishenVar != 0 && suishenVar >= 100000)
            {
                DeposiAddbtnVar.GetComponent<UISprite>().spriteName = "加号正常";
                DeposiAddbtnVar.GetComponent<Collider>().enabled = true;
            }
            else
            {
                DeposiAddbtnVar.GetComponent<UISprite>().spriteName = "加号按下灰";
                DeposiAddbtnVar.GetComponent<Collider>().enabled = false;
            }
            // Take plus needs only a non-zero box, which matches the take plus step moving any
            // remainder.
            if (baoxianxVar != 0)
            {
                TakeAddbtnVar.GetComponent<UISprite>().spriteName = "加号正常";
                TakeAddbtnVar.GetComponent<Collider>().enabled = true;
            }
            else
            {
                TakeAddbtnVar.GetComponent<UISprite>().spriteName = "加号按下灰";
                TakeAddbtnVar.GetComponent<Collider>().enabled = false;
            }

            // Sets the unit to 100000 for all later steps. Nothing between here and the start of
            // this method reads safetype.
            safetype = 0;

            ES_DepositPageVar.Find("BK/text").GetComponent<UILabel>().text = string.Empty;
            ES_TakePageVar.Find("BK/text").GetComponent<UILabel>().text = string.Empty;
            ES_DepositPageVar.Find("BK/text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100027");
            // The carried amount goes into text ID 100023 as a formatting argument, already
            // comma-separated by Func_FN.
            DepositRemindVar.gameObject.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100023", this.Func_FN(suishenVar.ToString()));
            // The stored amount line uses an inline colour-tagged literal instead of a text ID.
            TakeRemindVar.gameObject.GetComponent<UILabel>().text = "[888888]保险箱里的 :[108801]" + this.Func_FN(baoxianxVar.ToString()) + " 快乐豆";
        }

        //获取胖蟹信息
        public void Func_PangXieDataInit(List<string> msg)
        {
            // Sets the unit to 100 before anything else, so all steps after this use 100 per unit.
            safetype = 1;
            Func_ShowExtractStoragePanel();

            // msg needs integer strings at indices 1 and 3, which are the carried and stored
            // amounts for this type.
            suishenVar = int.Parse(msg[1]);
            baoxianxVar = int.Parse(msg[3]);

            DeposiReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
            DeposiReductionbtnVar.GetComponent<Collider>().enabled = false;
            TakeReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
            TakeReductionbtnVar.GetComponent<Collider>().enabled = false;
            // Deposit plus is enabled only when at least one 100 unit is carried.
            if (suishenVar != 0 && suishenVar >= 100)
            {
                DeposiAddbtnVar.GetComponent<UISprite>().spriteName = "加号正常";
                DeposiAddbtnVar.GetComponent<Collider>().enabled = true;
            }
            else
            {
                DeposiAddbtnVar.GetComponent<UISprite>().spriteName = "加号按下灰";
                DeposiAddbtnVar.GetComponent<Collider>().enabled = false;
            }
            if (baoxianxVar != 0)
            {
                TakeAddbtnVar.GetComponent<UISprite>().spriteName = "加号正常";
                TakeAddbtnVar.GetComponent<Collider>().enabled = true;
            }
            else
            {
                TakeAddbtnVar.GetComponent<UISprite>().spriteName = "加号按下灰";
                TakeAddbtnVar.GetComponent<Collider>().enabled = false;
            }

            ES_TakePageVar.Find("BK/text").GetComponent<UILabel>().text = string.Empty;
            ES_DepositPageVar.Find("BK/text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100030");
            // Both reminder lines append text ID 260009 directly after the amount, with no space
            // between them.
            DepositRemindVar.gameObject.GetComponent<UILabel>().text = "[888888]随身携带的 :[108801]" + this.Func_FN(suishenVar.ToString()) + GATextManager.Instance.GetByID("260009");
            TakeRemindVar.gameObject.GetComponent<UILabel>().text = "[888888]保险箱里的 :[108801]" + this.Func_FN(baoxianxVar.ToString()) + GATextManager.Instance.GetByID("260009");
        }

        /// <summary>
        /// 设置按钮是否可用
        /// </summary>
        /// <param name="show">可用状态</param>
        /// <param name="btn">按钮对象</param>
        private void Func_SetBtnColor(bool show, Transform btn)
        {
            // Turns the button's breathing effect, its BoxCollider and its green or grey sprite on
            // or off together, so a greyed button also ignores touches.
            if (show)
            {
                btn.GetComponent<EffectButtonEvent>().ToggleHuXiEffect(true);
                btn.GetComponent<BoxCollider>().enabled = show;
                btn.GetComponent<UISprite>().spriteName = "公用-主要操作按钮-绿色-正常";
            }
            else
            {
                btn.GetComponent<EffectButtonEvent>().ToggleHuXiEffect(false);
                btn.GetComponent<BoxCollider>().enabled = show;
                btn.GetComponent<UISprite>().spriteName = "公用-主要操作按钮-灰色-正常";
            }
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        private void Func_InitUI()
        {
            // Resets both totals to "0" so that the step methods can parse them. suishenVar and
            // baoxianxVar are not touched and are reloaded by the data init methods.
            DeposiInputVar.Find("Label").GetComponent<UILabel>().text = "0";
            Func_SetBtnColor(false, DepositbtnVar);
            Func_SetBtnColor(false, TakebtnVar);//取出按钮
            TakeInputVar.Find("Label").GetComponent<UILabel>().text = "0";
            // Simulates a click on the deposit tab to return to the deposit page.
            // DontRequireReceiver avoids an error if nothing handles OnClick.
            DepositTabVar.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// 初始化输入密码页面
        /// </summary>
        private void Func_InitISPanel()
        {
            IS_InputSecurityInputVar.gameObject.GetComponent<UIInput>().value = string.Empty;
            // Clears the take amount left by Func_TakeEvent, so a new password entry starts from
            // "0".
            GASafeBoxProxy.extractvalueVar = "0";
        }

        /// <summary>
        /// 初始化找回密码页面
        /// </summary>
        public void Func_InitRetrievePanel()
        {
            // Resets the request-code button, hides the countdown and zeroes the timer.
            RP_RetrieveInputVar.GetComponent<UIInput>().value = string.Empty;
            RP_GetverCodebtnTVar.gameObject.SetActive(true);
            RP_GetverCodebtnFVar.gameObject.SetActive(false);
            PlayerProxy proxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Player player = proxy.MyInfo;
            // The prompt changes only for a player with a bound phone; otherwise the previous text
            // stays.
            if (player.IsBindingPhoneVar)
            {
                // Masks the phone as its first three characters, six asterisks and the two
                // characters from index 9. An eleven-digit value such as 12345678901 shows as
                // 123******01, and a value shorter than eleven characters makes Substring throw.
                RP_VerPromptVar.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100045", player.PhoneVar.Substring(0, 3) + "******" + player.PhoneVar.Substring(9, 2));
            }
            timerVar = 0;
        }

        /// <summary>
        /// 初始化设置新密码页面
        /// </summary>
        private void Func_InitSetNewSecurityPanel()
        {
            SNS_SetNewSecurityInputVar.GetComponent<UIInput>().value = string.Empty;
        }

        /// <summary>
        /// 初始化设置密码页面
        /// </summary>
        private void Func_InitSetsecurityPanel()
        {
            SS_SetSecurityInputVar.GetComponent<UIInput>().value = string.Empty;
        }

        /// <summary>
        /// 获取找回密码信息
        /// </summary>
        public void Func_GetRetrieveInfo(string msg)
        {
            string[] _msg = msg.Split(',');
            PlayerProxy proxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Player player = proxy.MyInfo;
            if (player.IsBindingPhoneVar)
            {
                // Uses the same masking as Func_InitRetrievePanel but with text ID 100064.
                RP_VerPromptVar.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100064", player.PhoneVar.Substring(0, 3) + "******" + player.PhoneVar.Substring(9, 2));
            }
            // Starts the countdown after the prompt is set.
            Func_GetverCodecountdown();
        }

        /// <summary>
        /// 获取验证码倒计时
        /// </summary>
        public void Func_GetverCodecountdown()
        {
            // Swaps to the countdown button and zeroes timerVar, so Func_SetTime counts down from
            // 60.
            RP_GetverCodebtnTVar.gameObject.SetActive(false);
            RP_GetverCodebtnFVar.gameObject.SetActive(true);
            // Func_SetTime runs every frame from Func_InitView onwards, so resetting timerVar
            // alone restarts the count.
            timerVar = 0;
        }

        /// <summary>
        /// 获取设置密码成功提示
        /// </summary>
        public void Func_InitSuccessfulPanel(string msg)
        {
            Func_ShowSuccessfulPanel();
            // Prefixes an NGUI colour tag to the listener's message.
            SF_TipsVar.GetComponent<UILabel>().text = "[666666]" + msg;
        }

        /// <summary>
        /// 计时
        /// </summary>
        private void Func_SetTime()
        {
            // Counts up to 60 seconds. For example, timerVar 12.7 writes 60 - 12 = 48 into the
            // label.
            if (timerVar <= 60)
            {
                timerVar += Time.deltaTime;
                // Writes to the countdown label even while another panel is shown, because this
                // runs every frame regardless of the active panel.
                RP_GetverCodebtnFVar.Find("Label").GetComponent<UILabel>().text = (60 - (int)timerVar).ToString() + "秒后重新获取";
            }
            else
            {
                // Past 60 seconds the retrieve panel is reinitialised. That restores the request
                // button, clears the code input and sets timerVar to 0, so the next frame starts
                // counting from 60 again.
                this.Func_InitRetrievePanel();
            }
        }

        /// <summary>
        /// 关闭错误提示
        /// </summary>
        private void Func_SetErrorClose()
        {
            // Hides every panel's error tip; Func_SetPanelShow calls this before each switch.
            RP_ErrorBtnVar.gameObject.SetActive(false);
            SS_ErrorBtnVar.gameObject.SetActive(false);
            SNS_ErrorBtnVar.gameObject.SetActive(false);
            IS_ErrorBtnVar.gameObject.SetActive(false);
        }

        /// <summary>
        /// 找回密码错误提示
        /// </summary>
        /// <param name="msg">错误信息</param>
        public void Func_ErrorRP(string msg)
        {
            // Each of these four methods sets errortimerVar to 0, shows its panel's tip and writes
            // the message into the tip's text child.
            errortimerVar = 0;
            RP_ErrorBtnVar.gameObject.SetActive(true);
            RP_ErrorBtnVar.Find("text").GetComponent<UILabel>().text = msg;
        }

        /// <summary>
        /// 设置密码错误提示
        /// </summary>
        /// <param name="msg">错误提示</param>
        public void Func_ErrorSS(string msg)
        {
            errortimerVar = 0;
            SS_ErrorBtnVar.gameObject.SetActive(true);
            SS_ErrorBtnVar.Find("text").GetComponent<UILabel>().text = msg;
        }

        /// <summary>
        /// 设置新密码错误提示
        /// </summary>
        /// <param name="msg">错误提示</param>
        public void Func_ErrorSNS(string msg)
        {
            errortimerVar = 0;
            SNS_ErrorBtnVar.gameObject.SetActive(true);
            SNS_ErrorBtnVar.Find("text").GetComponent<UILabel>().text = msg;
        }

        /// <summary>
        /// 输入密码错误提示
        /// </summary>
        /// <param name="msg">错误提示</param>
        public void Func_ErrorIS(string msg)
        {
            errortimerVar = 0;
            IS_ErrorBtnVar.gameObject.SetActive(true);
            IS_ErrorBtnVar.Find("text").GetComponent<UILabel>().text = msg;
        }

        /// <summary>
        /// 清理输入密码页面中微密码框文字
        /// </summary>
        public void Func_InputSecurityClear()
        {
            // Unity's Object bool conversion checks that the UIInput component exists before its
            // value is cleared.
            if (IS_InputSecurityInputVar.GetComponent<UIInput>())
            {
                IS_InputSecurityInputVar.GetComponent<UIInput>().value = string.Empty;
            }
        }

        /// <summary>
        /// 点击存入加号
        /// </summary>
        /// <param name="go">触发对象</param>
        /// <param name="isPress">是否按下</param>
        void Func_DeposiAdd(GameObject go, bool isPress)
        {
            // Each press handler first records which button was pressed, so that
            // Func_SetAddCumulative routes the steps to the right method.
            TakeaddVar = 1;
            if (isPress)
            {
                // Sets flagVar and the press time before starting the coroutine, which reads both.
                this.flagVar = true;
                this.lasttimerVar = Time.time;
                // The coroutine runs on Main.instance, so it keeps running after this view is
                // closed, until flagVar is false.
                Main.instance.StartCoroutine(Func_ExecutePress());
            }
            else
            {
                // Release stops the hold loop at its next check and resets the multiplier.
                this.flagVar = false;
                this.moneyVar = 0;
            }
        }

        /// <summary>
        /// 点击存入减号
        /// </summary>
        /// <param name="go">对象</param>
        /// <param name="isPress">按下状态</param>
        void Func_DeposiReduction(GameObject go, bool isPress)
        {
            // Same as deposit plus but routes to the deposit minus step.
            TakeaddVar = 2;
            if (isPress)
            {
                this.flagVar = true;
                this.lasttimerVar = Time.time;
                Main.instance.StartCoroutine(Func_ExecutePress());
            }
            else
            {
                this.flagVar = false;
                this.moneyVar = 0;
            }
        }

        /// <summary>
        /// 点击取出加号
        /// </summary>
        /// <param name="go">触发对象</param>
        /// <param name="isPress">是否按下</param>
        void Func_TakeAdd(GameObject go, bool isPress)
        {
            // Same pattern, routing to the take plus step.
            TakeaddVar = 3;
            if (isPress)
            {
                this.flagVar = true;
                this.lasttimerVar = Time.time;
                Main.instance.StartCoroutine(Func_ExecutePress());
            }
            else
            {
                this.flagVar = false;
                this.moneyVar = 0;
            }
        }

        /// <summary>
        /// 点击取出减号
        /// </summary>
        /// <param name="go">对象</param>
        /// <param name="isPress">按下状态</param>
        void Func_TakeReduction(GameObject go, bool isPress)
        {
            // Same pattern, routing to the take minus step.
            TakeaddVar = 4;
            if (isPress)
            {
                this.flagVar = true;
                this.lasttimerVar = Time.time;
                Main.instance.StartCoroutine(Func_ExecutePress());
            }
            else
            {
                this.flagVar = false;
                this.moneyVar = 0;
            }
        }

        /// <summary>
        /// 点击加号减号执行
        /// </summary>
        IEnumerator Func_ExecutePress()
        {
            float timer = 0f;
            float per = 1f;

            // Does nothing if the view is gone.
            if (this._view != null)
            {
                timer = Time.deltaTime;
                per = 1f;
                // The first step always uses speed 1, right on press, so a short tap moves one
                // step.
                moneyVar = 1;
                Func_SetAddCumulative(moneyVar);

                // A 0.2 second wait before repeats begin, so a quick tap that releases within it
                // moves only once.
                yield return new WaitForSeconds(0.2f);

                // Repeats every 0.1 seconds while the button is held and no step method has
                // cleared flagVar.
                while (flagVar)
                {
                    currtimerVar = Time.time;       //当前时间间隔    
                    // Once the hold passes 1.5 seconds from the press, the multiplier doubles on
                    // each tick: 2, 4, 8 and so on, so each step moves 2, 4 or 8 units.
                    if (currtimerVar - lasttimerVar > 1.5f)
                    {
                        per = 100 * timer;
                        timer = timer + Time.deltaTime;
                        // Adds moneyVar to itself, which doubles it; the rounded value passed on
                        // is the same integer.
                        moneyVar += (int)(moneyVar);
                        Func_SetAddCumulative(Mathf.RoundToInt(moneyVar));
                        yield return new WaitForSeconds(0.1f);
                    }
                    else
                    {
                        // Under 1.5 seconds every repeat moves a single step.
                        moneyVar = 1;
                        Func_SetAddCumulative(moneyVar);
                        yield return new WaitForSeconds(0.1f);
                    }
                }
            }
        }

        /// <summary>
        /// 点击加号减号时触发累加
        /// </summary>
        /// <param name="money">累加值</param>
        void Func_SetAddCumulative(int money)
        {
            // Routes each step by the last pressed button. 0, the initial value, does nothing, and
            // so does any value other than 1 to 4.
            switch (TakeaddVar)
            {
                case 0:
                    break;
                case 1: //点击存入按钮上的加号执行的方法
                    Func_DeposiAddbtnEvent(money);
                    break;
                case 2: //点击存入按钮上的减号执行的方法
                    Func_DeposiReductionbtnEvent(money);
                    break;
                case 3: //点击取出按钮上的加号执行的方法
                    Func_TakeAddbtnEvent(money);
                    break;
                case 4: //点击取出按钮上的减号执行的方法
                    Func_TakeReductionbtnEvent(money);
                    break;
            }
        }

        /// <summary>
        /// 添加数字每三位加逗号
        /// </summary>
        /// <param name="num">需要转化的字符串</param>
        /// <returns></returns>
        string Func_FN(string num)
        {
            string str = string.Empty;
            // Group 1 lazily takes the fewest leading digits that leave a whole number of
            // three-digit groups, group 2 captures each group, and group 3 takes any decimal part.
            // For example, "1234567" gives "1", then "234" and "567", and is joined as
            // "1,234,567"; "123" stays as "123".
            Regex re = new Regex(@"(\d+?)(\d{3})*(\.\d+|$)");
            Match mc = re.Match(num);
            str += mc.Groups[1].Value;
            // Each capture of group 2 is one three-digit block, joined in order with commas.
            for (int i = 0; i < mc.Groups[2].Captures.Count; i++)
            {
                str = str + ',' + mc.Groups[2].Captures[i].Value;
            }
            // Appends a decimal part unchanged, or nothing for an integer string.
            str += mc.Groups[3].Value;
            return str;
        }
    }
}
