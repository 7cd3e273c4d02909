/*
 * Builds and drives the change-name panel: the exit, random and OK buttons, the name input, and
 * the head icon. Func_InitView finds child objects by their fixed names and wires their callbacks.
 * It also locks the UI mask under the mediator's NAME, which the mediator releases on teardown.
 * User actions reach the mediator only through the `exit`, `finish` and `clickBtnRandom` events.
 * Input text is length-limited as it changes and checked for emptiness on deselect and on OK.
 */
using UnityEngine;

namespace PelleVex
{
    public class GAChangeNameView : GAViewBase
    {

        public event System.Action<bool> exit;
        public event System.Action<string> finish;

        private Transform _panelVar;
        private Transform _errorVar;
        private UIInput _inputVar;

        public event ClickBtnRandom clickBtnRandom;

        /// <summary>
        /// The random button's callback passes the clicked GameObject, which the mediator's handler
        /// accepts but does not use.
        /// </summary>
        public delegate void ClickBtnRandom(GameObject go);

        public GAChangeNameView(UIAsset asset) : base(asset)
        {

        }

        #region 初始化
        protected override void Func_InitView()
        {
            base.Func_InitView();

            _panelVar = _view.transform;
            // Depth 15 is the panel's draw order among UI panels.
            _panelVar.GetComponent<UIPanel>().depth = 15;
            _errorVar = _panelVar.transform.Find("error");

            // 返回按钮
            EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).SetTarget(_panelVar.Find("btn_exit").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).SetPlayTweenFinishCallBackWithObj(Func_Exit);
            EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).IsPressTruePlaySound = false; 

            // 随机button
            EffectButtonEvent.Get(_panelVar.Find("btnRndom").gameObject).SetTarget(_panelVar.Find("btnRndom").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("btnRndom").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ClickBtnRan);

            InputMng.instance.Add(_panelVar.Find("btn_exit").gameObject, Func_Exit);
            _panelVar.Find("Label_tips").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200106");

            // ok button
            EffectButtonEvent.Get(_panelVar.Find("btn_ok").gameObject).SetTarget(_panelVar.Find("btn_ok").gameObject, _panelVar.Find("btn_ok").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("btn_ok").gameObject).SetPlayTweenFinishCallBackWithObj(Func_OKClick);

            _inputVar = _panelVar.Find("input_name").GetComponent<UIInput>();
            UIEventListener.Get(_inputVar.gameObject).onSelect += Func_SelectName;
            //绑定 当 输入值发生改变 时的回调函数
            EventDelegate.Add(_inputVar.onChange, Func_OnValueChange);

            UILabel des = _panelVar.Find("Label_msg").GetComponent<UILabel>();
            des.text = GATextManager.Instance.GetByID("200024");

            _errorVar.gameObject.SetActive(false);
            _inputVar.value = string.Empty;

            _view.SetActive(true);

            Func_SetHeadIcon();
            GAUIMask.InstanceVar.Func_Lock(GAChangeNameMediator.NAME, 14);
        }

        private void Func_SetHeadIcon()
        {
            UISprite headBox = _panelVar.Find("head/box").GetComponent<UISprite>();
            UITexture headIcon = _panelVar.Find("head/icon").GetComponent<UITexture>();
            var playerProxy = GameFacade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
            string headID = playerProxy.MyInfo.HeadIDVar;
            // The eighth character of the head ID picks the frame: '0' gives the male frame and
            // any other digit the female one. A player with no head picture yet ("0") gets the
            // frame of the player's sex.
            int sex = headID.Length > 7 ? headID[7] - '0' : (playerProxy.MyInfo.SexVar == GAGender.Female ? 1 : 0);
            if (sex == 0)
            {
                headBox.spriteName = "男框";
            }
            else
            {
                headBox.spriteName = "女框";
            }
            // The texture lookup takes the head ID with a "0" prefix added.
            headIcon.mainTexture = GAHeadPortraitView.Func_FindHeadIconToID("0" + headID);
        }

        #endregion

        #region 随机名称按钮

        /// <summary>
        /// 随机名
        /// </summary>
        /// <param name="go"></param>
        private void Func_ClickBtnRan(GameObject go)
        {
            // A null object skips both the event and the hiding of the error label.
            if (go != null)
            {
                clickBtnRandom(go);

                _errorVar.gameObject.SetActive(false);
            }
        }

        #endregion

        /// <summary>
        /// Does nothing until Func_InitView has set _panelVar.
        /// </summary>
        public void Func_UpDateIsShowbtnBack(bool isShow)
        {
            if (_panelVar != null)
            {
                _panelVar.Find("btn_back").gameObject.SetActive(isShow);
            }
        }

        public void ShowUI()
        {
            _errorVar.gameObject.SetActive(false);

            _inputVar.value = string.Empty;

            _view.SetActive(true);
        }

        #region 退出or取消

        private void Func_Exit(GameObject go)
        {
            if (exit != null)
            {
                exit(true);
            }
        }
        #endregion

        #region 确认修改名字
        /// <summary>
        /// `finish` is raised only for a non-empty name. Func_CheckName shows the error label
        /// otherwise.
        /// </summary>
        private void Func_OKClick(GameObject go)
        {
            if (finish != null && Func_CheckName())
            {
                finish(_inputVar.value);
            }
        }

        /// <summary>
        /// Only turns the error label on. A later non-empty value does not hide it; the random
        /// button and ShowUI do.
        /// </summary>
        private bool Func_CheckName()
        {
            bool isSuccess = true;
            UILabel des = _errorVar.Find("Label").GetComponent<UILabel>();
            if (string.IsNullOrEmpty(_inputVar.value))
            {
                _errorVar.gameObject.SetActive(true);
                des.text = GATextManager.Instance.GetByID("200025");
                isSuccess = false;
            }

            return isSuccess;
        }
        /// <summary>
        /// 监听输入框回调
        /// </summary>
        /// <param name="go"></param>
        private void Func_SelectName(GameObject go, bool state)
        {
            if (!state)
            {
                Func_CheckName();
            }


        }

        // 处理 text 中的变化
        private void Func_OnValueChange()
        {
            string mTempValue;
            string value = this._inputVar.value;//获取输入框中的变化的文本
            mTempValue = "";

            // 过滤掉非法字符.
            mTempValue = System.Text.RegularExpressions.Regex.Replace(value, @"[^-x00-xff ~!@#$%&*()_+|\={};:'""/?.,<>]", "aa");

            int lenth = 0;            //统计文本长度

            // The character-by-character count runs only when the gated length exceeds 14 and the
            // raw text has more than 7 characters.
            if (mTempValue.Length > 14 && value.Length > 7)
            {
                lenth = 0;

                for (int i = 0; i < value.Length; i++)//开始一个个提取字符，根据编码判断是什么类型的字符，从而加到字数的统计
                {
                    byte[] uncodeBytes = System.Text.Encoding.UTF8.GetBytes(value.Substring(i, 1));
                    // A character that encodes to one UTF-8 byte counts 1; any longer encoding
                    // counts 2.
                    if (uncodeBytes.Length == 1)
                    {
                        //是英文
                        lenth += 1;
                    }
                    else
                    {
                        //是中文
                        lenth += 2;
                    }

                    // Cuts before the first character that pushes the total past 14. With eight
                    // two-count characters, the total reaches 14 after seven; the eighth makes 16,
                    // so Substring(0, 7) keeps seven characters.
                    if (lenth > 14) //一旦超过7个，则对文字进行一次截取然后退出循环，保留
                    {
                        _inputVar.value = value.Substring(0, i);
                        return;
                    }
                } //end  for

            }

        }
        #endregion

        /// <summary>
        /// Puts a suggested name in the input and clears focus and selection. UpdateLabel then
        /// redraws the label text.
        /// </summary>
        public void Func_ChangeRanName(string name)
        {
            _inputVar.value = name;
            _inputVar.RemoveFocus(); //清除 input 焦点
            _inputVar.isSelected = false;
            UIInput.selection = null; //去掉高亮

            _inputVar.UpdateLabel();
        }
    }
}
