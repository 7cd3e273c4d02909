/*
 * Builds and drives a panel that lists match tickets. Func_InitView finds the panel's child
 * transforms, wires the close, sort and submit buttons, hooks Func_DataTime to Main.updateEvent
 * and locks the UI mask. Func_InitTicketsList clones a hidden template item for each ticket, fills
 * its labels and keeps the clones in ItemListVar. A later submit click reads the ids back from the
 * labels of the clicked item. About once a minute, each item's remaining-minutes label is
 * decremented and reformatted. Callers listen through the three events and call
 * Func_RemoveUpdateEvent to unhook the per-frame tick.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GATicketsView : GAViewBase
    {
        #region 变量
        Transform TicketsPanelVar;//比赛
    
        Transform CloseBtnVar;//关闭
        Transform Btn1Var;//最新
        Transform Btn2Var;//报名
        Transform TopBoderVar;//topboder
        Transform textVar;//没有比赛提示



        Transform BK2Var;//BK2
        Transform BK3Var;//bk3

        Transform UiSliderVar;//进度条
        GameObject ItemVar;//预设
        /// <summary>
        /// Raised by Func_Close with no arguments, whether the close button's tween finishes or
        /// InputMng invokes the callback registered for the close button.
        /// </summary>
        public delegate void ClosePageEvent();//关闭页面
        ClosePageEvent closePageHandler;
        /// <summary>
        /// The custom accessors combine listeners into the private field, so Func_Close can
        /// null-check it and invoke it directly.
        /// </summary>
        public event ClosePageEvent closepageVar {
            add {
                closePageHandler = (ClosePageEvent)Delegate.Combine(closePageHandler, value);
            }
            remove {
                closePageHandler = (ClosePageEvent)Delegate.Remove(closePageHandler, value);
            }
        }
        /// <summary>
        /// Carries the three id strings that Func_SubmitBtnEvent reads from the hidden labels of
        /// the clicked item.
        /// </summary>
        public delegate void SubmitEvent(string gameid, string roomid, string ticketid);
        SubmitEvent submitHandler;
        public event SubmitEvent submiteventVar {
            add {
                submitHandler = (SubmitEvent)Delegate.Combine(submitHandler, value);
            }
            remove {
                submitHandler = (SubmitEvent)Delegate.Remove(submitHandler, value);
            }
        }

        /// <summary>
        /// Carries the text of the "type" label under whichever sort button was clicked.
        /// </summary>
        public delegate void SelectSortEvent(string type);
        SelectSortEvent selectSortHandler;//排序事件
        public event SelectSortEvent selectsortVar {
            add {
                selectSortHandler = (SelectSortEvent)Delegate.Combine(selectSortHandler, value);
            }
            remove {
                selectSortHandler = (SelectSortEvent)Delegate.Remove(selectSortHandler, value);
            }
        }

        /// <summary>
        /// Holds the clones made by Func_InitTicketsList. Func_DestroyItem destroys and clears
        /// them, and Func_SendTimerChange walks them once a minute.
        /// </summary>
        List<GameObject> ItemListVar;
        /// <summary>
        /// Seconds accumulated from Time.deltaTime. It is reset to 0 at 60 and whenever the items
        /// are destroyed.
        /// </summary>
        private float timerVar = 0;
        #endregion
        public GATicketsView(UIAsset asset) : base(asset)
        {
            ItemListVar = new List<GameObject>();
        }


        #region 初始化界面 
        /// <summary>
        /// Every Find path below is relative to _view. The template item and both sort buttons must
        /// exist before the list is filled or the mask is locked.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            TicketsPanelVar = _view.transform;

            UiSliderVar = TicketsPanelVar.Find("TicketsPanel/UiSlider");
            CloseBtnVar = TicketsPanelVar.Find("TicketsPanel/CloseBtn");
            EffectButtonEvent.Get(CloseBtnVar.gameObject).SetTarget(CloseBtnVar.gameObject);
            // The close action runs only after the button's press tween has finished, not on the
            // press itself.
            EffectButtonEvent.Get(CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_Close);
            EffectButtonEvent.Get(CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            ItemVar = TicketsPanelVar.Find("TicketsPanel/Item").gameObject;

            //item 上面的SUBomit
            EffectButtonEvent.Get(ItemVar.transform.Find("Submit").gameObject).SetTarget(ItemVar.transform.Find("Submit").gameObject, ItemVar.transform.Find("Submit").gameObject);
            EffectButtonEvent.Get(ItemVar.transform.Find("Submit").gameObject).SetPlayTweenFinishCallBackWithObj(Func_SubmitBtnEvent);

            TopBoderVar = TicketsPanelVar.Find("TicketsPanel/TopBoder");
            Btn1Var = TicketsPanelVar.Find("TicketsPanel/TopBoder/Btn1");
            // Both sort buttons share one handler, which tells them apart by their own "type"
            // child label.
            UIEventListener.Get(Btn1Var.gameObject).onClick += Func_SelectBtnEvent;
            Btn2Var = TicketsPanelVar.Find("TicketsPanel/TopBoder/Btn2");
            UIEventListener.Get(Btn2Var.gameObject).onClick += Func_SelectBtnEvent;
            textVar = TicketsPanelVar.Find("TicketsPanel/TopBoder/text");
            BK2Var = TicketsPanelVar.Find("TicketsPanel/BK1/BK2");
            BK3Var = TicketsPanelVar.Find("TicketsPanel/BK1/BK3");
            InputMng.instance.Add(CloseBtnVar.gameObject, Func_Close);
            // The tick stays subscribed until Func_RemoveUpdateEvent is called.
            Main.updateEvent += Func_DataTime;
            GAUIMask.InstanceVar.Func_Lock("TicketsMediator", 12);
        }
        #endregion

        public void ShowUI() {
            _view.SetActive(true);
        }
        /// <summary>
        /// 加载item
        /// </summary>
        /// <param name="ticketList"></param>
        public void Func_InitTicketsList(List<MatchTicket> ticketList)
        {
            // An empty list clears the items from the previous list before showing the
            // no-match state.
            if (ticketList.Count == 0)
            {
                Func_DestroyItem();
                Func_SetNoTickets(false);
                return;
            }
            else {
                // Tickets exist, so the sort buttons are shown and the BK2 and BK3 backgrounds are
                // hidden.
                Func_SetNoTickets(true);
            }
            // Old clones are destroyed before building, so ItemListVar and the grid hold only the
            // new list. This also restarts the 60-second countdown.
            Func_DestroyItem();
            for (int i = 0; i < ticketList.Count; i++)
            {
                GameObject go = GameObject.Instantiate(ItemVar);
                UIEventListener.Get(go.transform.Find("Submit").gameObject).onClick += Func_SubmitBtnEvent;
                // Single-digit indexes are zero-padded: i = 3 gives "Item03" and i = 12 gives
                // "Item12", while 100 and above give "Item100" and so on.
                if (i.ToString().Length == 1)
                {
                    go.name = "Item0" + i.ToString();
                }
                else {
                    go.name = "Item" + i.ToString();
                }
                // Setting parent keeps the world transform, so local position and scale are reset
                // to place the clone cleanly in the grid.
                go.transform.parent = TicketsPanelVar.Find("TicketsPanel/SelectRoomScroll/Grid");
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.Find("Gametimetips/text").GetComponent<UILabel>().text = string.Empty;

                ///游戏名称
                go.transform.Find("GameName").GetComponent<UILabel>().text = ticketList[i].ticket_title;
                ///隐藏的文本框
                //游戏ID
                go.transform.Find("gameid").GetComponent<UILabel>().text = ticketList[i].gameid;
                //房间ID
                go.transform.Find("roomid").GetComponent<UILabel>().text = ticketList[i].room_id.ToString();
                //门票ID
                go.transform.Find("tickerid").GetComponent<UILabel>().text = ticketList[i].ticket_id.ToString();
                ///门票图标（奖项图标）
                go.transform.Find("Icon").GetComponent<UISprite>().spriteName = ticketList[i].award_type.ToString();

                // A top award of 0 leaves the label blank. Otherwise 25000 is shown as "2.5万".
                if (ticketList[i].award_top != 0)
                {
                    go.transform.Find("Icon/text").GetComponent<UILabel>().text = Func_TransformTextUnit(double.Parse(ticketList[i].award_top.ToString()));//奖励数量，第一名奖励
                }
                else {
                    go.transform.Find("Icon/text").GetComponent<UILabel>().text = string.Empty; 
                }

                // A non-null match_req shows the entry conditions and hides the time tip. A null
                // match_req shows match_time instead.
                if (ticketList[i].match_req != null)/// type表示比赛排序显示,没有人数限制   ---》比赛场条件 
                {
                    go.transform.Find("RaceConditions").gameObject.SetActive(true);
                    go.transform.Find("RaceConditions/text").GetComponent<UILabel>().text = ticketList[i].match_req;
                    go.transform.Find("Gametimetips").gameObject.SetActive(false);
                    go.transform.Find("Gametimetips/text").GetComponent<UILabel>().text = string.Empty;
                }
                else   ///表示时间排序
                {
                    go.transform.Find("RaceConditions").gameObject.SetActive(false);
                    go.transform.Find("RaceConditions/text").GetComponent<UILabel>().text = string.Empty;
                    go.transform.Find("Gametimetips").gameObject.SetActive(true);
                    go.transform.Find("Gametimetips/text").GetComponent<UILabel>().text = ticketList[i].match_time;
                }

                if (ticketList[i].can_rebuy == 1)///具有复活功能     ---》复活
                {
                    go.transform.Find("Resurrection").gameObject.SetActive(true);
                }
                else {
                    go.transform.Find("Resurrection").gameObject.SetActive(false);
                }
                // Closed matches get the overdue overlay and lose their Submit button, so no
                // sign-up click can come from them.
                if (ticketList[i].match_close == 1)///过期               ---》过期的遮罩
                {
                    go.transform.Find("Overdue").gameObject.SetActive(true);
                    go.transform.Find("Submit").gameObject.SetActive(false);
                }
                else {
                    go.transform.Find("Overdue").gameObject.SetActive(false);
                    go.transform.Find("Submit").gameObject.SetActive(true);
                }
                // The raw minute count is kept as text in this hidden label so
                // Func_SendTimerChange can parse and decrement it, while the sibling label shows
                // the formatted form.
                go.transform.Find("Submit/timer/timer").GetComponent<UILabel>().text = ticketList[i].ex_time.ToString();//取得剩余的报名时间，开赛时间
                go.transform.Find("Submit/timer/text").GetComponent<UILabel>().text = Func_ConversionTime(ticketList[i].ex_time);//取得剩余的报名时间，开赛时间
                ItemListVar.Add(go);
            }
            // Asks the UITable to lay out the newly added children again.
            TicketsPanelVar.Find("TicketsPanel/SelectRoomScroll/Grid").GetComponent<UITable>().repositionNow = true;
            ///没有UiSlider--》return
            if (UiSliderVar == null) { return; }

            Main.instance.StartCoroutine(Func_ItemProgressBar_ProgressBarSetVal());
            
        }
        /// <summary>
        /// 实现进度条
        /// </summary>
        /// <returns></returns>
        IEnumerator Func_ItemProgressBar_ProgressBarSetVal()
        {
            // After a 0.03 s wait, the slider is reset to 0, but only while the view still exists.
            yield return new WaitForSeconds(0.03f);
            if(this._view != null)
            UiSliderVar.GetComponent<UISlider>().value = 0.0f;
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        /// <param name="go"></param>
        void Func_Close(GameObject go)
        {
            if (closePageHandler != null)
            {
                closePageHandler();
            }
        }

        /// <summary>
        /// 报名按钮事件
        /// </summary>
        /// <param name="go"></param>
        void Func_SubmitBtnEvent(GameObject go) {

            ///父物体
            ///游戏ID
            if (submitHandler != null)
            {
                string gameidVar = go.transform.parent.Find("gameid").GetComponent<UILabel>().text;
                //房间ID
                string roomidVar = go.transform.parent.Find("roomid").GetComponent<UILabel>().text;
                //门票ID
                string tickeridVar = go.transform.parent.Find("tickerid").GetComponent<UILabel>().text;
                submitHandler(gameidVar, roomidVar, tickeridVar);
            }
        }

        /// <summary>
        /// 点击两个排序
        /// </summary>
        /// <param name="go"></param>
        void Func_SelectBtnEvent(GameObject go)
        {
            if (selectSortHandler != null)
            {
                string type = go.transform.Find("type").GetComponent<UILabel>().text;
                selectSortHandler(type);
            }
        }

        /// <summary>
        /// 销毁item
        /// </summary>
        void Func_DestroyItem()
        {
            timerVar = 0;
            for (int i = 0; i < ItemListVar.Count; i++)
            {
                GameObject.DestroyObject(ItemListVar[i]);
            }
            ItemListVar.Clear();
        }


        /// <summary>
        /// 无比赛提示
        /// </summary>
        /// <param name="bshow"></param>
        void Func_SetNoTickets(bool bshow)
        {
            BK2Var.gameObject.SetActive(!bshow);
            BK3Var.gameObject.SetActive(!bshow);
            Btn1Var.gameObject.SetActive(bshow);
            Btn2Var.gameObject.SetActive(bshow);
            textVar.gameObject.SetActive(bshow);
        }


        #region 时间处理
        /// <summary>
        /// Formats a count of minutes. 1500 gives days 1 and hours (1500 − 1440) / 60 = 1, so
        /// "1天1小时". 125 gives "2小时5分". Anything under 60, including 0 or negative values, returns
        /// an empty string.
        /// </summary>
        string Func_ConversionTime(int timer)
        {
            string str = string.Empty;
            int hour = 0;
            int days = 0;
            int minute = 0;
            days = timer / 1440;
            hour = timer / 60;
            if (days > 0)
            {
                hour = (timer - (days * 60 * 24)) / 60;
                str = days.ToString() + "天" + hour.ToString() + "小时";
            }
            else if (hour > 0)
            {
                minute = timer - (hour * 60);
                str = hour.ToString() + "小时" + minute.ToString() + "分";
            }
            return str;
        }

        /// <summary>
        /// 开始计时
        /// </summary>
        void Func_DataTime()
        {
            timerVar += Time.deltaTime;
            // Only one decrement happens per 60 accumulated seconds. Any time past 60 is dropped
            // when the timer is reset to 0.
            if (timerVar >= 60)
            {
                Func_SendTimerChange();
                timerVar = 0;
            }
        }
        /// <summary>
        /// 释放updata计时器
        /// </summary>
        public void Func_RemoveUpdateEvent() {
            Main.updateEvent -= Func_DataTime;
        }
        /// <summary>
        /// 改变文本计时
        /// </summary>
        void Func_SendTimerChange()
        {
            for (int i = 0; i < ItemListVar.Count; i++)
            {
                GameObject go = ItemListVar[i];
                // The label always holds an integer written from ex_time. The decrement has no
                // lower bound, and values below 60 format as empty text.
                int timer = int.Parse(go.transform.Find("Submit/timer/timer").GetComponent<UILabel>().text);
                timer--;
                go.transform.Find("Submit/timer/timer").GetComponent<UILabel>().text = timer.ToString();
                go.transform.Find("Submit/timer/text").GetComponent<UILabel>().text = Func_ConversionTime(timer);
            }
        }
        #endregion

        /// <summary>
        /// 单位转换
        /// </summary>
        /// <returns></returns>
        string Func_TransformTextUnit(double var)
        {
            int num = var.ToString().Length;
            if (num < 5)
            {
                return var.ToString();
            }
            else if (num >= 5 && num < 9)
            {
                double b;
                b = (double)var / 10000;
                return b.ToString() + "万";
            }
            else
            {
                double b;
                b = (double)var / 100000000;
                return b.ToString() + "亿";
            }
        }

    }
}
