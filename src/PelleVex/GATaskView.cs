/*
 * Builds and refreshes a scrollable list of task rows in an NGUI panel. It clones a template row
 * for each task and wires the row's buttons to public callbacks that an owner subscribes to.
 * Func_InitView finds the panel's children, hooks the close button and registers a per-frame
 * countdown; Func_CreatTaskList then rebuilds the rows from a TaskItem list. Each row keeps its
 * task's ids in hidden labels, and the button handlers read them back from the clicked button's
 * parent. Once per minute the countdown lowers the minutes stored in every row and rewrites the
 * visible time text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GATaskView : GAViewBase
    {

        /// <summary>
        /// Records a ShowUI call that arrived before the view object existed; Func_InitView reads
        /// it and activates the view once it is built.
        /// </summary>
        private bool _isShowVar = false;
        private Transform _panelVar;
        public System.Action closeVar;
        public event Function function;//功能事件
        public System.Action<GameObject> close111;
        /// <summary>
        /// Each of these callbacks receives a string read from the row: the clicked object's name,
        /// the task id, "shopid_goodsid", an empty string, or gameid, roomid and tickets.
        /// </summary>
        public System.Action<string> flickingVar;
        public System.Action<string> receiveVar;
        public System.Action<string> sendtoflikingVar;
        public System.Action<string> stroeVar;
        public System.Action<string, string, string> gameVar;
        public System.Action<string> mallgoodsVar;//跳转到具体的任务
        private Transform UiSliderVar;  //头部滑动条
        private Transform ItemPrefabVar;  //单条任务物品
        private Transform Nothing_BKVar;  //空任务栏
        private Transform BK3Var;  //无进行中的任务
        private Transform CloseBtnVar; //关闭按钮
        private Transform TableVar; //任务列表
        /// <summary>
        /// Holds the rows made by the last Func_CreatTaskList; the next rebuild destroys them, and
        /// the countdown walks this list.
        /// </summary>
        private List<GameObject> ItemListVar;  //物品列表
        /// <summary>
        /// Seconds gathered since the last minute tick; Func_DataTime resets it to 0 after 60.
        /// </summary>
        private float timerVar;
        /// <summary>
        /// Placeholder set on every row's icon before the web texture load is requested.
        /// </summary>
        private Texture2D loadingVar;

        public delegate void Function(GameObject go);
        public GATaskView(UIAsset asset) : base(asset)
        {
            ItemListVar = new List<GameObject>();
        }

        /// <summary>
        /// Child lookups use paths under TaskPanel, and Transform.Find returns null for a path that
        /// does not exist, so renaming a node in the prefab makes the first use of that field
        /// throw.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            _panelVar = _view.transform;
            Nothing_BKVar = _panelVar.Find("TaskPanel/Nothing_BK");
            BK3Var = _panelVar.Find("TaskPanel/Nothing_BK");
            UiSliderVar = _panelVar.Find("TaskPanel/UiSlider");
            CloseBtnVar = _panelVar.Find("TaskPanel/CloseBtn");
            // The hidden template row is the child named "0"; Func_CreatTaskList clones it once
            // per task.
            ItemPrefabVar = _panelVar.Find("TaskPanel/0");
            // The close button plays its tween first and calls Func_Close only when the tween
            // finishes; the press sound is turned off.
            EffectButtonEvent.Get(CloseBtnVar.gameObject).SetTarget(CloseBtnVar.gameObject);
            EffectButtonEvent.Get(CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_Close);
            EffectButtonEvent.Get(CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            TableVar = _panelVar.Find("TaskPanel/Panel/SelectTaskScroll/Table");
            loadingVar = (Texture2D)Resources.Load("load/loading");
            InputMng.instance.Add(CloseBtnVar.gameObject, Func_Close);
            // Adds the countdown's per-frame callback; the mediator removes it before the view
            // is destroyed.
            Main.updateEvent += Func_DataTime;
            // Applies a show request that came in before the view existed.
            if (_isShowVar)
            {
                _view.SetActive(true);
            }
            GAUIMask.InstanceVar.Func_Lock("TaskMediator", 20);
        }

        /// <summary>
        /// Can be called before the view is built; in that case it only sets the flag, and
        /// Func_InitView applies it later.
        /// </summary>
        public void ShowUI()
        {
            if (_view == null)
            {
                _isShowVar = true;
            }
            else
            {
                _view.SetActive(true);
            }
        }

        public void Func_CreatTaskList(List<TaskItem> task_list)  //创建任务
        {
            // Old rows are destroyed first, so calling this twice never leaves duplicate rows.
            Func_DestroyItemList();
            // An empty list shows the empty background and returns early, so the table reposition
            // and the slider reset below are skipped.
            if (task_list.Count < 1)
            {
                Nothing_BKVar.gameObject.SetActive(true);
                return;
            }
            for (int i = 0; i < task_list.Count; i++)
            {
                GameObject itemvar = GameObject.Instantiate(ItemPrefabVar.gameObject);
                // Sets the parent first, then resets local position and scale, so the clone takes
                // Table's space and UITable can lay it out.
                itemvar.transform.parent = TableVar;
                itemvar.transform.localPosition = Vector3.zero;
                itemvar.transform.localScale = Vector3.one;
                // Pads the index to two digits, for example 7 becomes "07" and 12 stays "12". For
                // indexes under 100 this keeps alphabetical order the same as numeric order.
                if (i.ToString().Length == 1)
                {
                    itemvar.name = "0" + i.ToString();
                }
                else
                {
                    itemvar.name = i.ToString();
                }
                itemvar.transform.Find("Icon").GetComponent<UITexture>().mainTexture = loadingVar;
                //部分任務icon保存在goodid中
                if (task_list[i].task_type == 0)
                {
                    // Type 0 icons are found by goods id under jpImg; every other type uses icon
                    // id and version under taskImg. The version is also passed to the loader.
                    GALoadWebTexture.InstanceVar.Func_LoadTexture2D(itemvar.transform.Find("Icon").gameObject, GAEntry.getIconPath + "/jpImg/" + task_list[i].goods_id + "/taskicon.png", task_list[i].task_icon_vesion);
                }
                else
                {
                    GALoadWebTexture.InstanceVar.Func_LoadTexture2D(itemvar.transform.Find("Icon").gameObject, GAEntry.getIconPath + "/taskImg/" + task_list[i].task_icon_id + "_" + task_list[i].task_icon_vesion + ".png", task_list[i].task_icon_vesion);
                }

                // These hidden labels carry the task's ids. The handlers read them through
                // go.transform.parent, so Submit and Quick must stay direct children of the row.
                itemvar.transform.Find("taskid").GetComponent<UILabel>().text = task_list[i].task_id.ToString();
                itemvar.transform.Find("TaskName").GetComponent<UILabel>().text = task_list[i].task_title;
                itemvar.transform.Find("roomid").GetComponent<UILabel>().text = task_list[i].room_id.ToString();
                itemvar.transform.Find("gameid").GetComponent<UILabel>().text = task_list[i].gameid;
                itemvar.transform.Find("goodsid").GetComponent<UILabel>().text = task_list[i].goods_id.ToString();
                itemvar.transform.Find("shopid").GetComponent<UILabel>().text = task_list[i].shop_id.ToString();
                // The tickets label is "3" when GetMatchTicket returns a positive count and "1"
                // otherwise. Func_JumpToGame passes this string on unchanged.
                if (MyTableInfo.GetMatchTicket(task_list[i].gameid, task_list[i].room_id) > 0)
                {
                    itemvar.transform.Find("tickets").GetComponent<UILabel>().text = "3";
                }
                else
                {
                    itemvar.transform.Find("tickets").GetComponent<UILabel>().text = "1";
                }
                GameObject Submitbtn = itemvar.transform.Find("Submit").gameObject;
                GameObject Quickbtn = itemvar.transform.Find("Quick").gameObject;
                // States 0 to 4 all go through Func_SetBtnState. Any other state, for example 7,
                // hides both buttons.
                switch (task_list[i].task_state)
                {
                    case (0):
                        Func_SetBtnState(task_list[i].task_state, task_list[i].task_type, Submitbtn, Quickbtn);
                        break;
                    case (1):
                        Func_SetBtnState(task_list[i].task_state, task_list[i].task_type, Submitbtn, Quickbtn);
                        break;
                    case (2):
                        Func_SetBtnState(task_list[i].task_state, task_list[i].task_type, Submitbtn, Quickbtn);
                        break;
                    case (3):
                        Func_SetBtnState(task_list[i].task_state, task_list[i].task_type, Submitbtn, Quickbtn);
                        break;
                    case (4):
                        Func_SetBtnState(task_list[i].task_state, task_list[i].task_type, Submitbtn, Quickbtn);
                        break;
                    default:
                        Submitbtn.SetActive(false);
                        Quickbtn.SetActive(false);
                        break;
                }
                // The task type decides which handler each button gets. For type 0, Submit sends
                // shop and goods ids and Quick opens the top-up view. For types 1 to 4, Submit
                // claims the reward and Quick jumps to the mall, the store or a game. Other types
                // get no handler.
                switch (task_list[i].task_type)
                {
                    case (0):
                        Func_SetBtnFunctionality(task_list[i].task_state, Submitbtn, Quickbtn, Func_SendToFlicjing, Func_JumpToFlicking);
                        break;
                    case (1):
                        Func_SetBtnFunctionality(task_list[i].task_state, Submitbtn, Quickbtn, Func_ReceiveBtnEvent, Func_JumpToMall);
                        break;
                    case (2):
                        Func_SetBtnFunctionality(task_list[i].task_state, Submitbtn, Quickbtn, Func_ReceiveBtnEvent, Func_JumpToStore);
                        break;
                    case (3):
                        Func_SetBtnFunctionality(task_list[i].task_state, Submitbtn, Quickbtn, Func_ReceiveBtnEvent, Func_JumpToGame);
                        break;
                    case (4):
                        Func_SetBtnFunctionality(task_list[i].task_state, Submitbtn, Quickbtn, Func_ReceiveBtnEvent, Func_JumpToGame);
                        break;
                    default:
                        break;
                }
                // Shows current over maximum, for example 3 of 10 fills the bar to 0.3.
                Func_SetProgressBar(itemvar.transform.Find("ProgressBar").GetComponent<UIProgressBar>(), task_list[i].cur_value, task_list[i].max_value);
                itemvar.transform.Find("Progress_text").Find("molecular").GetComponent<UILabel>().text = task_list[i].cur_value.ToString();
                itemvar.transform.Find("Progress_text").Find("denominator").GetComponent<UILabel>().text = task_list[i].max_value.ToString();
                // An expired task (zero or negative time left) shows the overdue mark and hides
                // both buttons. This overrides the state set above. The hidden timer label keeps
                // the minutes left for the countdown.
                itemvar.transform.Find("timer/timer").GetComponent<UILabel>().text = task_list[i].ex_time.ToString();
                if (task_list[i].ex_time <= 0)
                {
                    
                    itemvar.transform.Find("timer").gameObject.SetActive(false);
                    itemvar.transform.Find("Overdue").gameObject.SetActive(true);
                    itemvar.transform.Find("Submit").gameObject.SetActive(false);
                    itemvar.transform.Find("Quick").gameObject.SetActive(false);
                }
                else
                {
                    itemvar.transform.Find("timer").gameObject.SetActive(true);
                    // ex_time is a count of minutes; Func_ConversionTime turns it into day, hour
                    // and minute text.
                    itemvar.transform.Find("timer/text").GetComponent<UILabel>().text = Func_ConversionTime(task_list[i].ex_time.ToString());
                    itemvar.transform.Find("Overdue").gameObject.SetActive(false);
                }
                ItemListVar.Add(itemvar);
            }
            // Asks UITable to lay out the new rows on its next update.
            TableVar.GetComponent<UITable>().repositionNow = true;
            // The coroutine runs on Main.instance because this view class is not a MonoBehaviour.
            Main.instance.StartCoroutine(Func_SliderSetVal());
        }

        /// <summary>
        /// Waits 0.03 seconds and then resets the slider to 0. It does nothing if _view is null by
        /// then.
        /// </summary>
        IEnumerator Func_SliderSetVal()  //滑动条进度显示
        {
            yield return new WaitForSeconds(0.03f);
            if (_view != null)
            {
                UiSliderVar.GetComponent<UISlider>().value = 0;
            }
        }

        /// <summary>
        /// Destroys each row and then clears the list, so stale references never reach the
        /// countdown.
        /// </summary>
        private void Func_DestroyItemList()  //刷新面板之前，销毁物体
        {
            for (int i = 0; i < ItemListVar.Count; i++)
            {
                GameObject.Destroy(ItemListVar[i]);
            }
            ItemListVar.Clear();
        }

        private void Func_SetProgressBar(UIProgressBar pbar, float molecular, float denominator)  //进度条
        {
            // Float division, so a max_value of 0 gives Infinity or NaN instead of throwing.
            pbar.value = molecular / denominator;
        }

        private void Func_GetTheRewardsEvent(GameObject go) //领取奖励
        {
            
        }

        /// <summary>
        /// Reads str as whole minutes and splits it into days (1440 minutes each), then minute1 as
        /// hours, then second as the leftover minutes. It shows at most two units, with the larger
        /// units first. For example 1500 gives 1天1小时, 90 gives 1小时30分钟, and 1470 gives 1天30分钟. An
        /// input of 0 returns an empty string, and text that is not an integer makes int.Parse
        /// throw.
        /// </summary>
        private string Func_ConversionTime(string str)
        {
            int time = int.Parse(str);
            int day = time / 1440;
            int minute1 = (time - day * 24 * 60) / 60;
            int second = time - day * 24 * 60 - minute1 * 60;
            str = string.Empty;
            if (day !=0 && minute1 !=0)
            {
                str = day + "天" + minute1 + "小时";
            }
            else if (day != 0 && second != 0)
            {
                str = day + "天" + second + "分钟";
            }
            else if (minute1 !=0 && second != 0)
            {
                str = minute1 + "小时" + second + "分钟";
            }
            else if (day !=0)
            {
                str = day + "天";
            }
            else if (minute1 != 0)
            {
                str = minute1 + "小时";
            }
            else if (second !=0)
            {
                str = second + "分钟";
            }
            return str;
        }

        /// <summary>
        /// Adds the frame's deltaTime and fires a tick at 60 seconds or more. Any time above 60 is
        /// dropped when the timer resets, so ticks can run slightly later than once a minute.
        /// </summary>
        private void Func_DataTime()  //倒计时
        {

            timerVar = timerVar + Time.deltaTime;
            if (timerVar >= 60)
            {
                Func_SendTimerChange();
                timerVar = 0;
            }
        }

        /// <summary>
        /// Lowers each row's hidden minute count by 1 and redraws its text. When a count reaches 0,
        /// the visible text becomes the empty string from Func_ConversionTime.
        /// </summary>
        private void Func_SendTimerChange()  //计时器
        {
            for (int i = 0; i < ItemListVar.Count; i++)
            {
                GameObject item = ItemListVar[i].gameObject;
                int num = int.Parse(item.transform.Find("timer/timer").GetComponent<UILabel>().text);
                num = num - 1;
                item.transform.Find("timer/timer").GetComponent<UILabel>().text = num.ToString();
                item.transform.Find("timer/text").GetComponent<UILabel>().text = Func_ConversionTime(num.ToString());
            }
        }

        /// <summary>
        /// Must be called before the view is thrown away; otherwise Main.updateEvent keeps calling
        /// Func_DataTime on it.
        /// </summary>
        public void Func_RemoveUpdateEvent()  //去掉计时器的事件托管
        {
            Main.updateEvent -= Func_DataTime;
        }

        /// <summary>
        /// Only forwards to closeVar; the owner decides what closing means.
        /// </summary>
        private void Func_Close(GameObject go)  //关闭
        {
            if (closeVar != null)
            {
                closeVar();
            }
        }

        /// <summary>
        /// States above 2 (3 and 4) show only Submit, labelled 兑换 for type 0 and 领奖 for other
        /// types. Lower states show only Quick, labelled 做任务, when the type is above 0. Type 0 in a
        /// lower state hides both buttons.
        /// </summary>
        private void Func_SetBtnState(int state, int tasktype, GameObject Submitbtn, GameObject Quickbtn)  //设置按钮状态
        {
            if (state > 2)
            {
                if (tasktype == 0)
                {
                    Submitbtn.transform.Find("text").GetComponent<UILabel>().text = "兑换";
                }
                else
                {
                    Submitbtn.transform.Find("text").GetComponent<UILabel>().text = "领奖";
                }
                Submitbtn.SetActive(true);
                Quickbtn.SetActive(false);
            }
            else if (tasktype > 0)
            {
                Submitbtn.SetActive(false);
                Quickbtn.SetActive(true);
                Quickbtn.transform.Find("text").GetComponent<UILabel>().text = "做任务";
            }
            else
            {
                Submitbtn.SetActive(false);
                Quickbtn.SetActive(false);
            }
        }

        /// <summary>
        /// Attaches exactly one handler: fun1 to go1 (Submit) for states above 2, otherwise fun2 to
        /// go2 (Quick). This matches the button that Func_SetBtnState made visible.
        /// </summary>
        private void Func_SetBtnFunctionality(int state, GameObject go1, GameObject go2, UIEventListener.VoidDelegate fun1, UIEventListener.VoidDelegate fun2)  //未完成的按钮添加事件
        {
            if (state > 2)
            {
                UIEventListener.Get(go1).onClick += fun1;
            }
            else
            {
                UIEventListener.Get(go2).onClick += fun2;
            }
        }

        private void Func_ReceiveBtnEvent(GameObject go)
        {
            // Reads the task id from the row's hidden taskid label.
            string taskid = go.transform.parent.Find("taskid").GetComponent<UILabel>().text;
            if (receiveVar != null)
            {
                receiveVar(taskid);
            }
        }

        /// <summary>
        /// 发送商品id，打开直冲界面
        /// </summary>
        private void Func_SendToFlicjing(GameObject go)
        {
            // Joins the two ids with an underscore, for example shop 12 and goods 345 become
            // "12_345".
            string shopid = go.transform.parent.Find("shopid").GetComponent<UILabel>().text;
            string goodsid = go.transform.parent.Find("goodsid").GetComponent<UILabel>().text;
            if (sendtoflikingVar != null)
            {
                sendtoflikingVar(shopid + "_" + goodsid);
            }
        }


        public void Func_JumpToXX(GameObject go)
        {

        }

        public void Func_JumpToMall(GameObject go)  //跳转到具体的任务
        {
            // Passes the clicked object's own name.
            string goodsid =go.name;
            if (mallgoodsVar != null)
            {
                mallgoodsVar(goodsid);
            }
        }

        public void Func_JumpToStore(GameObject go)  //打开商城
        {
            // Always passes an empty string.
            string str = string.Empty;
            if (stroeVar != null)
            {
                stroeVar(str);
            }
        }

        public void Func_JumpToFlicking(GameObject go)  //打开直充界面
        {
            string str = string.Empty;
            str = go.name;
            if (flickingVar != null)
            {
                flickingVar(str);
            }
        }

        public void Func_JumpToGame(GameObject go)  //前往游戏
        {
            // Reads the three hidden labels of the clicked row; tickets is the "3" or "1" set when
            // the row was built.
            string gameid = go.transform.parent.Find("gameid").GetComponent<UILabel>().text;
            string roomid = go.transform.parent.Find("roomid").GetComponent<UILabel>().text;
            string tickets = go.transform.parent.Find("tickets").GetComponent<UILabel>().text;
            if (gameVar != null)
            {
                gameVar(gameid, roomid, tickets);
            }
        }
    }
}
