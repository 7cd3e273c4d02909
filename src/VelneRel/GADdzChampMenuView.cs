/*
 * Holds the NGUI menu view for championship games, built on the shared Ddz menu view. Func_InitUI
 * hides the exit-toggle button, shows the ranking and exit-match buttons, and points their press
 * listeners at handlers. Those handlers raise onPressRankingVar and functionpressVar, which the
 * mediator subscribes to. The override setters, called from the mediator's notifications, show or
 * hide these buttons, or dim them and turn off their colliders. Func_ShowWaiting suppresses the
 * waiting indicator and clears the proxy's waiting flag.
 */
using PelleVex;

using Common;

using RenvoVio.GameHall;

using System;

using UnityEngine;

using RenvoVio;

namespace VelneRel
{
    public class GADdzChampMenuView : GADdzMenuView
    {
        #region 初始化
        public GADdzChampMenuView(UIAsset asset) : base(asset) { }

        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        public override void Func_InitUI()
        {
            base.Func_InitUI();

            // The exit-toggle button is hidden here, and Func_ShowExitToggleButton keeps it
            // hidden.
            _btnExitToogleVar.SetActive(false);
            _btnRankingVar.SetActive(true);
            UIEventListener.Get(_btnRankingVar).onPress += Func_OnPressRankIng;
            _btnExitBisaiVar.SetActive(true);
            UIEventListener.Get(_btnExitBisaiVar).onPress += Func_Onpress;
            // The three-player layout becomes the base parent and is activated.
            baseParentVar = threePeopleVar;
            baseParentVar.gameObject.SetActive(true);
        }
        #endregion

        #region 监听委托

        /// <summary>
        /// 监听上传/下载排行榜
        /// </summary>
        /// <param name="go"></param>
        /// <param name="pressed"></param>
        private void Func_OnPressRankIng(GameObject go, bool pressed)
        {
            // Raises the event with no subscriber check, so it needs the mediator to have
            // subscribed in Func_InitExtend before any press arrives.
            if (go != null)
            {
                onPressRankingVar(pressed);
            }
        }

        /// <summary>
        /// 监听退出比赛
        /// </summary>
        /// <param name="go"></param>
        /// <param name="ispress"></param>
        public new void Func_Onpress(GameObject go, bool ispress)
        {
            if (go != null)
            {
                // Passes the GameObject name, which the mediator compares with "btnExitGame".
                functionpressVar(go.name, ispress);
            }
        }
        #endregion

        #region 委托事件
        public event Action<bool> onPressRankingVar = null;
        public event Action<string, bool> functionpressVar = null;
        #endregion

        #region 状态修改
        /// <summary>
        ///设置退出比赛按钮的显示与隐藏 
        /// </summary>
        /// <param name="flag">状态变量</param>
        public override void Func_SetBtnExitBiSaiActive(bool flag)
        {
            // Showing the exit-match button also hides the exit toggle, while hiding it leaves the
            // toggle alone.
            if (flag)
            {
                _btnExitToogleVar.SetActive(false);
                _btnExitBisaiVar.SetActive(true);
            }
            else
            {
                _btnExitBisaiVar.SetActive(false);
            }
        }

        /// <summary>
        ///设置退出比赛按钮是否可点击 
        /// </summary>
        /// <param name="canPressed">状态变量</param>
        public override void Func_SetBtnExitBiSaiState(bool canPressed)
        {
            // Before the view is built there are no buttons to change, so the call does nothing.
            if (_view == null)
            {
                return;
            }
            float alpha = 1.0f;

            if (!canPressed)
            {
                alpha = 0.4f;
            }
            // An alpha of 0.4 marks the button as disabled, and turning off its collider stops
            // NGUI from delivering presses to it.
            _btnExitBisaiVar.GetComponent<UISprite>().alpha = alpha;

            _btnExitBisaiVar.GetComponent<Collider>().enabled = canPressed;
        }

        /// <summary>
        ///始终隐藏退出切换按钮 
        /// </summary>
        /// <param name="active">状态变量</param>
        public override void Func_ShowExitToggleButton(bool active)
        {
            // The active argument is ignored, so this override never shows the toggle.
            _btnExitToogleVar.SetActive(false);
        }

        /// <summary>
        ///设置排行榜的显示与隐藏 
        /// </summary>
        /// <param name="actived">状态变量</param>
        public override void Func_SetBtnRankIngActive(bool actived)
        {
            _btnRankingVar.SetActive(actived);
        }

        /// <summary>
        ///设置排行榜按钮是否可点击 
        /// </summary>
        /// <param name="canPressed">状态变量</param>
        public override void Func_SetBtnRankIngState(bool canPressed)
        {
            if (_view == null)
            {
                return;
            }
            float alpha = 1.0f;
            if (!canPressed)
            {
                alpha = 0.4f;
            }
            _btnRankingVar.GetComponent<UISprite>().alpha = alpha;
            _btnRankingVar.GetComponent<Collider>().enabled = canPressed;
        }

        public override void Func_ShowWaiting(string msg)
        {
            GAGameProxy proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            // The base shows the waiting indicator, which is hidden again at once and the proxy's
            // waitingState is cleared, so no waiting indicator stays visible on this menu.
            base.Func_ShowWaiting(msg);
            _waittingVar.SetActive(false);
            proxy.waitingState = false;
        }
        #endregion
    }
}
