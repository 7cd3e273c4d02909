/*
 * Wraps the game client's task-wheel calls: it reads task data and ticket count, sends task
 * clicks, and keeps the index of the selected task. For a refresh click it also sends the
 * ONLPRENWUCLICK result to the mediator itself. It also provides text formatting for countdowns
 * and large amounts, and a check that combines the mediator's view state with the client's showing
 * flag.
 */
using System;
using System.Linq;
using System.Text;
using Common;
using RenvoVio.GameHall;
using PureMVC.Patterns;
using UnityEngine;
using XLua;

namespace PelleVex
{
    [Hotfix]
    public class GAChallengTaskProxy : Proxy
    {

        #region //public

        /// <summary>
        /// 挑战活动管理者名称
        /// </summary>
        public new const string NAME = "ChallengTaskProxy";
        //当前选择项
        public int Selectitem_index;

        /// <summary>
        /// 挑战任务管理者构造函数。
        /// </summary>
        public GAChallengTaskProxy()
            : base(NAME)
        {
            Selectitem_index = -1;
            Selectitem_index = -1;
        }

        /// <summary>
        /// 获取轮盘任务信息
        /// </summary>
        public RenvoVio.BaseCom.LpRenWu LpChallengReWu
        {
            // Every access fetches the task object from GameClient again, with no caching, so
            // callers always see the client's current data.
            get
            {
                return RenvoVio.BaseCom.GameClient.GetLpRenWu();
            }
           
        }

        /// <summary>
        /// 挑战界面点击事件
        /// act:1挑战2刷新3读取
        /// </summary>
        public void ClickRenWu(int act, int select_item)
        {
            RenvoVio.BaseCom.GameClient.ClickLpRenWu(act, select_item);
            // Only a refresh (act 2) produces an immediate local callback with errcode 0 and "ok".
            // For acts 1 and 3 this method sends no callback.
            if (act == 2) //刷新按钮
            {
                SendNotification(GAChallengTaskMediator.ONLPRENWUCLICK, new ChallengCallBackInfo(act, 0, "ok"));
            }
        }

        public void ReSetLpRenWu()
        {
            RenvoVio.BaseCom.GameClient.ReSetLpRenWu();
        }
        //任务劵数量
        public int GetTitckA
        {
            get
            {
                return RenvoVio.BaseCom.GameClient.GetMyLpTicketA();
            }
        }

        #endregion
        #region //逻辑方法
        /// <summary>
        /// 秒转天时分秒
        /// </summary>
        public string DateDiff(int second)
        {
            // The output depends on the size of the input. For 90000 it gives "1:1:"
            // (days:hours:), for 3725 it gives "1:2:" (hours:minutes:), for 125 it gives "02:05",
            // and for 7 it gives "00:07".
            int day = 24 * 60 * 60;
            int hour = 60 * 60;
            int minute = 60;


            int dayNum = second / day;
            int hourNum = 0;
            StringBuilder dateDiff = new StringBuilder();
            //超过一天
            if (dayNum > 0)
            {
                hourNum = (second - dayNum * day) / hour;
                dateDiff.Append(dayNum);
                dateDiff.Append(":");
                dateDiff.Append(hourNum);
                dateDiff.Append(":");

                return dateDiff.ToString();
            }
            //小于一天
            hourNum = second / hour;
            int minuteNum = 0;
            if (hourNum > 0)
            {
                minuteNum = (second - hourNum * hour) / minute;
                dateDiff.Append(hourNum);
                dateDiff.Append(":");
                dateDiff.Append(minuteNum);
                dateDiff.Append(":");

                return dateDiff.ToString();
            }

            minuteNum = second / minute;
            int lastSecond = 0;
            if (minuteNum > 0)
            {
                // In the minutes:seconds form, both parts are padded to two digits. A leading zero
                // is appended before a value below 10.
                if (minuteNum < 10)
                {
                    dateDiff.Append(0);
                }

                lastSecond = second - minuteNum * minute;
                dateDiff.Append(minuteNum);
                dateDiff.Append(":");
                if (lastSecond < 10)
                {
                    dateDiff.Append(0);
                }
                dateDiff.Append(lastSecond);
                return dateDiff.ToString();
            }

            // A negative input skips every branch and returns an empty string.
            if (second >= 0)
            {
                dateDiff.Append(0);
                dateDiff.Append(0);
                dateDiff.Append(":");
                if (second < 10)
                {
                    dateDiff.Append(0);
                }
                dateDiff.Append(second);
                return dateDiff.ToString();
            }

            return dateDiff.ToString();
        }
        /// <summary>
        /// 是否正在挑战
        /// </summary>
        public bool IsGetChallenTaskIng
        {
            get
            {
                var chellagTaskMediator = GameFacade.Instance.RetrieveMediator(GAChallengTaskMediator.NAME) as GAChallengTaskMediator;

                // All four checks must hold: the mediator is non-null, it has a view, the begin
                // panel is active, and the client reports the task wheel as showing.
                if (!chellagTaskMediator.isNull && chellagTaskMediator.ViewComponent != null && chellagTaskMediator.ViewComponent.IsChallTaskBeginActive() && RenvoVio.BaseCom.GameClient.IsLpRenWuShowing())
                {
                    return true;
                }
                return false;

            }
        }

        // 数字转换：
        public string TarnsFormNum(double var)
        {
            // The digit count comes from the value's default string form, so a minus sign or
            // decimal places add to the length.
            var change = var % 10000;
            
            var changechange = (var / 10000);
            var cg = changechange.ToString("0.00");
            var length = var.ToString().Length;
            if (length < 5) return var.ToString();
            
            // Lengths 5 to 8 divide by 10000 with text 260003, and 9 or more divide by 100000000
            // with text 260004. Example: 123456789 gives "1.23" plus 260004.
            if (length >= 5 && length < 9)
            {
                
                if (change == 0)
                    return changechange.ToString() + GATextManager.Instance.GetByID("260003");
                // Only one trailing zero is dropped. For example, 11000 gives "1.10", which
                // becomes "1.1", while 10001 gives "1.00", which becomes "1.0".
                if(cg.EndsWith("0")) cg =  cg.Substring(0,cg.Length - 1);
                return cg + GATextManager.Instance.GetByID("260003");
            }
            change = var % 100000000;
            changechange = var / 100000000;
            cg = changechange.ToString("0.00");
            // An exact multiple uses the plain quotient, so 300000000 gives "3" followed by the
            // 260004 text.
            if (change == 0)
                return changechange.ToString() + GATextManager.Instance.GetByID("260004");
            if (cg.EndsWith("0")) cg = cg.Substring(0, cg.Length - 1);
            return cg + GATextManager.Instance.GetByID("260004");
        }
        #endregion
    }


    /// <summary>
    /// 挑战任务回调信息
    /// </summary>
    [Hotfix]
    public class ChallengCallBackInfo
    {
        #region //public

        public int action; //0:上次挑战  1:开始挑战  2:刷新  3:飞轮返回
        public int errcode;
        public string message;
        /// <summary>
        /// The mediator only branches on errcode 0, 2 and 4 with action 1, and on actions 2 and 3.
        /// Other values only re-enable the buttons.
        /// </summary>
        public ChallengCallBackInfo(int act, int err_code, string msg)
        {
            action = -1;
            errcode = -1;
            message = string.Empty;
            action = act;
            errcode = err_code;
            message = msg;
        }

        #endregion
    }
}
