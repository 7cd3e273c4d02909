/*
 * Drives the challenge task screens in a game room: a start panel where the player picks one of
 * three award options, a sliding task bar that lists stage progress, a success or fail result
 * panel, and a tip panel that sums the awards. All task data is read from the challenge task
 * proxy's LpChallengReWu and the player proxy, and button presses are passed out through the
 * functionVar, noMoneyVar and noTicketVar delegates that the owner must assign. Func_InitView must
 * run before the other methods, because it resolves every Transform they use, and several public
 * methods return early while _view is null. After a stage, Func_ShowChallengOver may play an award
 * notification whose callback, Func_CheckChallengIsEnd, sends control to the fail panel, which
 * closes after 4 seconds, or the total success panel, which closes after a 6 second countdown.
 * Both paths then end the current game in Func_CheckChalleng.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using Common;

namespace PelleVex
{
    /// <summary>
    /// A view object rather than a MonoBehaviour: it relies on Main.instance to run its coroutines
    /// and on Main.updateEvent for its per-frame countdown.
    /// </summary>
    public class GAChallengTaskView : GAViewBase
    {
      
        /// <summary>
        /// Root of the start panel that holds the three award options and the start, skip and close
        /// buttons.
        /// </summary>
        private Transform _tChallengBeginVar;

        /// <summary>
        /// Root of the result panel; its Success and Fail children are switched so that at most one
        /// is shown.
        /// </summary>
        private Transform _tChallengOverVar;

        /// <summary>
        /// Root of the task bar, holding both the collapsed button panel (btnpanel) and the sliding
        /// stage list (anchor/MovingTaskGrid).
        /// </summary>
        private Transform _taskBarVar;
        private Transform _ChallengTipVar;
        private Transform _MyInfoVar;
        
       
        /// <summary>
        /// Source of the nickname and resource counts shown in the resource bar, and of the bean
        /// count used to colour option costs.
        /// </summary>
        private PlayerProxy pProxyVar;
        
      
        /// <summary>
        /// Shared task state: LpChallengReWu holds the current task, and Selectitem_index holds the
        /// option chosen on the start panel.
        /// </summary>
        private GAChallengTaskProxy cproxyVar;

        /// <summary>
        /// Invoked with the pressed GameObject for start (when affordable), skip, option toggles,
        /// close and back, so the receiver must tell the action apart by the object it gets.
        /// </summary>
        public System.Action<GameObject> functionVar;

        private GameObject btnchangetaskVar;
        private GameObject btnSkipVar;
        private GameObject btnStartVar;
        private GameObject btn_backVar;
        private GameObject btnCloseVar;
        private GameObject btnCloseTaskVar;
        private GameObject _btnKnowVar;

        private GameRoom cur_gameroomVar;
        /// <summary>
        /// Award option slots. Both arrays have exactly three entries, so a task may offer at most
        /// three options.
        /// </summary>
        private Transform[] tasknomalVar;
        private Transform[] taskUnNomalVar;
        private Transform buttonsVar;


        /// <summary>
        /// Called by the start button when the player has enough money but fewer tickets than the
        /// selected option requires.
        /// </summary>
        public System.Action noTicketVar;
        /// <summary>
        /// Called by the start button when money left above the room minimum is below the selected
        /// option's cost; this check runs before the ticket check.
        /// </summary>
        public System.Action noMoneyVar;
        /// <summary>
        /// Hidden template row that Func_SetTaskBarActive clones once per stage.
        /// </summary>
        private GameObject _taskItemVar;
        /// <summary>
        /// Countdown label on the success panel, driven by Func_RefreshTime.
        /// </summary>
        private UILabel LefttimeVar;
        /// <summary>
        /// Seconds left on the success countdown. Func_CancleRefreshTime and Func_CheckChalleng
        /// reset it to 6 so that each countdown starts full.
        /// </summary>
        private float totalTime = 6;
        /// <summary>
        /// Whole seconds left, found by truncating totalTime. persecone keeps the last value shown
        /// so that the label is only rewritten when the second changes.
        /// </summary>
        private int currsecond;
        private int persecone;

        /// <summary>
        /// Only fetches the proxies and sizes the slot arrays; no Transform is bound until
        /// Func_InitView runs.
        /// </summary>
        public GAChallengTaskView(UIAsset asset)
            : base(asset)
        {
            pProxyVar = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            cproxyVar = GameFacade.Instance.RetrieveProxy("ChallengTaskProxy") as GAChallengTaskProxy;
            tasknomalVar = new Transform[3];
            taskUnNomalVar = new Transform[3];
        }


        /// <summary>
        /// Resolves all child Transforms by fixed paths, sets the first visibility of buttons and
        /// panels, and wires button callbacks. A missing path would throw here.
        /// </summary>
        protected override void Func_InitView()
		{
            base.Func_InitView();
            _tChallengBeginVar = _view.transform.Find("Challengebegin");
            _tChallengOverVar = _view.transform.Find("ChallengOver");
            _taskBarVar = _view.transform.Find("taskbar");
            tasknomalVar[0] = _tChallengBeginVar.Find("TaskInfo/Task1");
            tasknomalVar[1] = _tChallengBeginVar.Find("TaskInfo/Task2");
            tasknomalVar[2] = _tChallengBeginVar.Find("TaskInfo/Task3");

            taskUnNomalVar[0] = _tChallengBeginVar.Find("TaskInfo/Task1_grey");
            taskUnNomalVar[1] = _tChallengBeginVar.Find("TaskInfo/Task2_grey");
            taskUnNomalVar[2] = _tChallengBeginVar.Find("TaskInfo/Task3_grey");

            buttonsVar = _tChallengBeginVar.Find("buttons");

            btnStartVar = buttonsVar.transform.Find("btnStart").gameObject;

            btnSkipVar = buttonsVar.transform.Find("btnSkip").gameObject;

            btn_backVar = _view.transform.Find("btn_back").gameObject;
            btnCloseVar = buttonsVar.transform.Find("btnClose").gameObject;
            // Stored but not read anywhere else in this class.
            cur_gameroomVar = GameClient.GetCurGameRoom();
            btnStartVar.SetActive(true);
            btn_backVar.SetActive(false);
            btnCloseVar.SetActive(false);
            // The close button inside the sliding stage list; pressing it retracts the list and
            // shows the collapsed button again.
            btnCloseTaskVar = _taskBarVar.Find("anchor/MovingTaskGrid/Btn_close").gameObject;
            btnCloseTaskVar.SetActive(true);
            _taskItemVar = _taskBarVar.Find("anchor/MovingTaskGrid/Task1").gameObject;
            

            // The template row stays inactive; only its clones are turned on.
            _taskItemVar.SetActive(false);
            _ChallengTipVar = _view.transform.Find("ChallengTip");
            _ChallengTipVar.gameObject.SetActive(false);
            _btnKnowVar = _tChallengOverVar.Find("Success/Btn_close").gameObject;
            LefttimeVar = _tChallengOverVar.Find("Success/Label_CD").GetComponent< UILabel >();
            _btnKnowVar.SetActive(true);
            _MyInfoVar = _view.transform.Find("ResBar");
            // Each EffectButtonEvent button sends its callback once its press tween finishes, not
            // on touch down, and the callback receives the button object that was set as target
            // here.
            EffectButtonEvent.Get(btnCloseVar).SetTarget(btnCloseVar,btnCloseVar);
            EffectButtonEvent.Get(btnCloseVar).SetPlayTweenFinishCallBackWithObj(Func_OnpressClose);
            EffectButtonEvent.Get(btnCloseVar).ToggleHuXiEffect(false);            
            EffectButtonEvent.Get(btnCloseVar).IsPressTruePlaySound = false;
            
            EffectButtonEvent.Get(btn_backVar).SetTarget(btn_backVar, btn_backVar);
            EffectButtonEvent.Get(btn_backVar).SetPlayTweenFinishCallBackWithObj(Func_OnpressBackLobby);
            EffectButtonEvent.Get(btn_backVar).ToggleHuXiEffect(false);
            EffectButtonEvent.Get(btnCloseVar).ToggleHuXiEffect(false);
            EffectButtonEvent.Get(btn_backVar).IsPressTruePlaySound = false;
            
            EffectButtonEvent.Get(btnStartVar).SetTarget(btnStartVar,btnStartVar);
            EffectButtonEvent.Get(btnStartVar).SetPlayTweenFinishCallBackWithObj(Func_PressBtnStart);
            EffectButtonEvent.Get(btnStartVar).IsPressTruePlaySound = false;
            
            EffectButtonEvent.Get(btnSkipVar).SetTarget(btnSkipVar,btnSkipVar);
            EffectButtonEvent.Get(btnSkipVar).SetPlayTweenFinishCallBackWithObj(Func_PressBtnSkip);
            EffectButtonEvent.Get(btnSkipVar).IsPressTruePlaySound = false;

            EffectButtonEvent.Get(_btnKnowVar).SetTarget(_btnKnowVar, _btnKnowVar);
            EffectButtonEvent.Get(_btnKnowVar).SetPlayTweenFinishCallBackWithObj(Func_PressBtnKnow);
            EffectButtonEvent.Get(_btnKnowVar).IsPressTruePlaySound = false;

            // Removing each handler before adding it keeps a repeated init from registering the
            // same handler twice and firing it twice per press.
            UIEventListener.Get(_taskBarVar.Find("btnpanel/anchor2/bg/Btn").gameObject).onPress -= Func_OnpressOpenTaskbar;
            UIEventListener.Get(_taskBarVar.Find("btnpanel/anchor2/bg/Btn").gameObject).onPress += Func_OnpressOpenTaskbar;

            UIEventListener.Get(btnCloseTaskVar.gameObject).onPress -= Func_OnPresCloseTask;
            UIEventListener.Get(btnCloseTaskVar.gameObject).onPress += Func_OnPresCloseTask;

            // Sampling every clip at time 0 puts each animated object in that clip's first-frame
            // pose before anything plays, so the first Play starts from a known state.
            Main.instance.AnimationSample(_tChallengBeginVar.GetComponent<Animation>(), "challegeTask_challegeBegin_disappear", 0.0f);
            Main.instance.AnimationSample(_tChallengBeginVar.GetComponent<Animation>(), "challegeTask_challegeBegin", 0.0f);
            Main.instance.AnimationSample(_tChallengOverVar.GetComponent<Animation>(), "challegeTask_challegeOver", 0.0f);
            Main.instance.AnimationSample(_taskBarVar.Find("anchor/MovingTaskGrid").GetComponent<Animation>(), "MovingTaskGrid_appear", 0.0f);
            Main.instance.AnimationSample(_taskBarVar.Find("anchor/MovingTaskGrid").GetComponent<Animation>(), "MovingTaskGrid_disappear", 0.0f);
            Main.instance.AnimationSample(_ChallengTipVar.GetComponent<Animation>(), "challegeTask_challegeOver", 0.0f);
            // Sets the countdown to its full length, matching the value Func_CancleRefreshTime
            // restores.
            totalTime = 6;
        }

        /// <summary>
        /// Fills and plays the start panel for the given task, or hides the panel when the task is
        /// null. The labels are built from lpRenwu, but the cost colour test and the ticket labels
        /// read the proxy's LpChallengReWu, so the caller is expected to pass that same task.
        /// </summary>
        public void Func_ShowChallengTaskBegin(LpRenWu lpRenwu)
        {
            
            if (lpRenwu != null)
            {
                Main.instance.AnimationSample(_tChallengBeginVar.GetComponent<Animation>(),"challegeTask_challegeBegin",0.0f);
                Main.instance.AnimationSample(_tChallengBeginVar.GetComponent<Animation>(), "challegeTask_challegeBegin_disappear", 0.0f);
                
                // Resets the result panel and stops any running success countdown, so a pending
                // auto-close cannot fire over the new start panel.
                Main.instance.AnimationSample(_tChallengOverVar.GetComponent<Animation>(), "challegeTask_challegeOver", 0.0f);
                _tChallengOverVar.Find("Fail").gameObject.SetActive(false);
                _tChallengOverVar.Find("Success").gameObject.SetActive(false);
                this._tChallengOverVar.gameObject.SetActive(false);
                Func_CancleRefreshTime();
                _tChallengBeginVar.Find("Task/Task").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270030") + lpRenwu.rw_name;

                int result = lpRenwu.rw_award[0].Length - 1;
                // One pass per award option. This assumes rw_award_type, rw_cost and rw_award have
                // a matching entry for each of up to three options.
                for (int i = 0; i < lpRenwu.rw_award_type.Length; i++)
                {
                    // The sprite name is a per-type prefix plus the 1-based slot number, so each
                    // slot can have its own art.
                    tasknomalVar[i].Find("Spr_item").GetComponent<UISprite>().spriteName = Func_GetAwardSptrteName(i, lpRenwu.rw_award_type[i]);
                    tasknomalVar[i].Find("Lab_name").GetComponent<UILabel>().text = Func_GetAwardTextname(lpRenwu.rw_award_type[i]);
                    // Multiplier parsed from text entry 270028; it is used below to show a value
                    // figure for award type 0 only.
                    double multnum = Convert.ToInt32(GATextManager.Instance.GetByID("270028"));
                    tasknomalVar[i].Find("Toggle/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270031");
                    tasknomalVar[i].Find("Lab_cost").GetComponent<UILabel>().text =Func_TarnsFormNum(lpRenwu.rw_cost[i]);
                    // Type 0 shows both a scaled value line and the stage sum formatted through
                    // text 100123. Other types show only the plain stage sum and hide the value
                    // label.
                    if (lpRenwu.rw_award_type[i] == 0)
                    {
                        tasknomalVar[i].Find("Lab_value").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270027", Func_TarnsFormNum(multnum * Func_GetMaxAward(i, lpRenwu.rw_award)));
                        tasknomalVar[i].Find("Lab_value").gameObject.SetActive(true);
                        tasknomalVar[i].Find("Lab_number").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100123",Func_TarnsFormNum(Func_GetMaxAward(i, lpRenwu.rw_award)));
                    }
                    else
                    {
                        tasknomalVar[i].Find("Lab_number").GetComponent<UILabel>().text = Func_TarnsFormNum(Func_GetMaxAward(i, lpRenwu.rw_award));
                        tasknomalVar[i].Find("Lab_value").GetComponent<UILabel>().text = string.Empty;
                        tasknomalVar[i].Find("Lab_value").gameObject.SetActive(false);
                    }

                    int mincost = RenvoVio.BaseCom.GameClient.GetRoomMinInput() + lpRenwu.rw_cost[i];
                    // Spare funds are the player's bean count minus the room minimum input. For
                    // example, 5000 beans with a 1000 minimum leaves 4000, so a cost of 3000 shows
                    // white and a cost of 4500 shows red.
                    int yugu = pProxyVar.MyInfo.MyBeanVar - RenvoVio.BaseCom.GameClient.GetRoomMinInput();
                    if (yugu < cproxyVar.LpChallengReWu.rw_cost[i])
                    {
                        tasknomalVar[i].Find("Lab_cost").GetComponent<UILabel>().color = new Color32(255, 30, 30, 255);
                    }
                    else
                    {
                        tasknomalVar[i].Find("Lab_cost").GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
                    }
                    taskUnNomalVar[i].gameObject.SetActive(false);
                    tasknomalVar[i].gameObject.SetActive(true);
                    UIEventListener.Get(tasknomalVar[i].Find("Toggle").gameObject).onClick -= Func_OnClickToggle;
                    UIEventListener.Get(tasknomalVar[i].Find("Toggle").gameObject).onClick += Func_OnClickToggle;
                    // Only the first toggle starts checked, which matches Func_UpdateCost(0) just
                    // below choosing option 0.
                    tasknomalVar[i].Find("Toggle").GetComponent<UIToggle>().value = (i == 0);

                }
                Func_UpdateCost(0);
                btnStartVar.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270034");
                btnSkipVar.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270035");
                // Refreshes the resource bar so the player sees current money next to the option
                // costs.
                Func_UpdateMyInfo();
                _tChallengBeginVar.gameObject.SetActive(true);
                _tChallengBeginVar.GetComponent<Animation>().Play("challegeTask_challegeBegin");
                // Enables the start button and resets the button effects; the back button stays
                // hidden on this panel.
                Func_SetStartBtn(true);
                btn_backVar.SetActive(false);
            }
            else
            {
                Main.instance.AnimationSample(_tChallengBeginVar.GetComponent<Animation>(), "challegeTask_challegeBegin", 0.0f);
                Main.instance.AnimationSample(_tChallengBeginVar.GetComponent<Animation>(), "challegeTask_challegeBegin_disappear", 0.0f);
                _tChallengBeginVar.gameObject.SetActive(false);
                btn_backVar.SetActive(false);
            }
        }

        /// <summary>
        /// Copies the nickname and the money, crab and diamond box counts into the resource bar and
        /// shows it. It does nothing before the view exists.
        /// </summary>
        public void Func_UpdateMyInfo()
        {
            if(_view!=null)
            {
                _MyInfoVar.transform.Find("bg/Lab_name").GetComponent<UILabel>().text = pProxyVar.MyInfo.NickVar;
                // Money comes from GameClient, not from the player proxy's bean count used for the
                // cost colours.
                _MyInfoVar.transform.Find("bg/Res_dou/Lab_dou").GetComponent<UILabel>().text = GameClient.GetMyCurMoney().ToString();
                _MyInfoVar.transform.Find("bg/Res_crab/Lab_crab").GetComponent<UILabel>().text = pProxyVar.MyInfo.PangXieVar.ToString();
               _MyInfoVar.transform.Find("bg/Res_diamondbox/Lab_diamondbox").GetComponent<UILabel>().text =pProxyVar.MyInfo.MyDiamonDBoxVar.ToString();
                _MyInfoVar.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Returns the sum of all stage awards of one option, not the largest one. For example,
        /// array[1] = {100, 200, 300} gives 600. It throws if index is outside the outer array.
        /// </summary>
        private int Func_GetMaxAward(int index,int[][] array)
        {
            int result = 0;
            for (int i = 0; i < array[index].Length; i++)
            {
                result += array[index][i];
            }
            return result;
        }

        /// <summary>
        /// Checks affordability of the selected option before forwarding the press. Money comes
        /// first, then tickets, and only when both pass is functionVar called. It does nothing
        /// without a task or while the selection index is negative.
        /// </summary>
        private void Func_PressBtnStart(GameObject go)
        {
            if (cproxyVar.LpChallengReWu == null||cproxyVar.Selectitem_index<0) return;
            // Retracts the sliding stage list before any of the three outcomes.
            Func_CloseBar();
            
            int ticketa = cproxyVar.GetTitckA;
            int costmoney = GameClient.GetMyCurMoney();
            // Spare funds mean current money minus the room minimum input. With 8000 money, a 2000
            // minimum and a cost of 6000, spare is 6000, which is not below the cost, so the check
            // passes.
            int yugu = costmoney - RenvoVio.BaseCom.GameClient.GetRoomMinInput();
            if (yugu < cproxyVar.LpChallengReWu.rw_cost[cproxyVar.Selectitem_index])
            {
                noMoneyVar();           
            }
            else if (ticketa < cproxyVar.LpChallengReWu.req_lpticket[cproxyVar.Selectitem_index])
            {
                noTicketVar();
            }
            else
            {
                functionVar(go);
            }
        }

        /// <summary>
        /// Skip is not checked for money or tickets; it always goes straight to the owner.
        /// </summary>
        private void Func_PressBtnSkip(GameObject go)
        {
            functionVar(go);
        }

        /// <summary>
        /// Stores the chosen option index in the proxy first, so Func_PressBtnStart reads the same
        /// index, and then shows that option's required tickets next to the tickets the player
        /// owns.
        /// </summary>
        public void Func_UpdateCost(int index)
        {
            // The index is saved even when no task is loaded; only the label update depends on the
            // task.
            cproxyVar.Selectitem_index = index;
            if (cproxyVar.LpChallengReWu != null)
            {
                _tChallengBeginVar.Find("Info/Label1").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270032",cproxyVar.LpChallengReWu.req_lpticket[index].ToString());
                _tChallengBeginVar.Find("Info/Label2").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270033",cproxyVar.GetTitckA.ToString());
            }
        }

        /// <summary>
        /// Toggle clicks do not change the selection here; the owner receives the toggle object and
        /// is expected to decide the index.
        /// </summary>
        private void Func_OnClickToggle(GameObject go)
        {
            functionVar(go);
        }
        private void Func_OnpressBackLobby(GameObject go)
        {
            functionVar(go);
        }

        private void Func_OnpressClose(GameObject go)
        {
            functionVar(go);
        }

        /// <summary>
        /// Maps an award type to a sprite prefix and appends index + 1. For example, index 2 with
        /// type 1 gives the type 1 prefix followed by "3". Unknown types return an empty string.
        /// </summary>
        private string Func_GetAwardSptrteName(int index,int type)
        {
            string result = string.Empty;
            switch (type)
            {
                case 0:
                    result = "宝箱"+(index+1);
                    break;
                case 1:
                    result = "快乐豆" + (index+1);
                    break;
                case 2:
                    result = "螃蟹" + (index+1);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Maps an award type to its display name from the text table; unknown types return an
        /// empty string.
        /// </summary>
        private string Func_GetAwardTextname(int type)
        {
            string result = string.Empty;
            switch (type)
            {
                case 0:
                    result = GATextManager.Instance.GetByID("270029");//"小宝箱";
                    break;
                case 1:
                    result = GATextManager.Instance.GetByID("100121");    //"快乐豆";
                    break;
                case 2:
                    result = GATextManager.Instance.GetByID("100122");    //"螃蟹";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Despite its name, the result is used as a sprite name for the stage rows in the task
        /// bar; unknown types return an empty string.
        /// </summary>
        private string Func_GetChallengTaskBatTextname(int type)
        {
            string result = string.Empty;
            switch (type)
            {
                case 0:
                    result = "小宝箱";
                    break;
                case 1:
                    result = "小快乐豆";
                    break;
                case 2:
                    result = "小螃蟹";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Shortens numbers by their decimal string length. Under 5 characters prints as is. 5 to 8
        /// characters divides by 10000 and adds the 260003 text. For example, 20000 gives "2" and
        /// 12345 gives "1.23" (two decimals with trailing zeros trimmed). 9 or more characters
        /// divides by 100000000 and adds the 260004 text, so 123456789 gives 1.23456789. A minus
        /// sign counts toward the length.
        /// </summary>
        public string Func_TarnsFormNum(double var)
        {
            string result = var.ToString();
            // Length counts every character of the default double text, so any sign or decimal
            // point also moves a value between branches.
            int len = var.ToString().Length;
            if (len < 5)
            {
               return var.ToString();
            }
            else if (len >= 5 && len < 9)
            {
                if (var % 10000 == 0)
                {
                    double value = var / 10000;
                    result = value.ToString();
                }
                else
                {
                    double value = var / 10000;
                    result = value.ToString(".00").TrimEnd('0');
                }
                return result + GATextManager.Instance.GetByID("260003");
            }
            else
            {
                double value = var / 100000000;
                return value.ToString() + GATextManager.Instance.GetByID("260004");
            }
        }

        /// <summary>
        /// Rebuilds and shows the sliding stage list when active is true and a task exists;
        /// otherwise it hides the whole task bar. The list is recreated from the template on each
        /// call, so stale rows never remain.
        /// </summary>
        public void Func_SetTaskBarActive(bool active)
        {
            if (active)
            {
                if (cproxyVar.LpChallengReWu != null)
                {
                    // Games still needed. For example, rw_gamecount 5 and cur_gamecount 4 gives 1,
                    // which picks text 270040; any other count uses 270039.
                    int value = cproxyVar.LpChallengReWu.rw_gamecount - cproxyVar.LpChallengReWu.cur_gamecount;
                    if (value == 1)
                    {
                        _taskBarVar.Find("anchor/MovingTaskGrid/bg/Lab_1").GetComponent<UILabel>().text =GATextManager.Instance.GetByID("270040");//"还差";
                    }
                    else
                    {
                        _taskBarVar.Find("anchor/MovingTaskGrid/bg/Lab_1").GetComponent<UILabel>().text =GATextManager.Instance.GetByID("270039");// "还差";
                    }
                    _taskBarVar.Find("anchor/MovingTaskGrid/bg/cur_need").GetComponent<UILabel>().text = value.ToString();
                    _taskBarVar.Find("anchor/MovingTaskGrid/bg/Lab_2").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270042"); //"局即可完成";


                    // The stage count is taken from option 0's award row, while the amounts below
                    // come from the selected option's row, so all rows are expected to have the
                    // same length.
                    int lengthOfarry = cproxyVar.LpChallengReWu.rw_award[0].Length - 1;
                    GameObject grid = _taskBarVar.Find("anchor/MovingTaskGrid/MovingPanel/Grid").gameObject;
                    NGUITools.DestroyChildren(grid.transform);
                    // Rows are added from the last stage down to the first. With three stages,
                    // rows named "2", "1" and "0" are added in that order, and each is named by
                    // its stage index.
                    for (int i = lengthOfarry; i >= 0; i--)
                    {
                        GameObject item = NGUITools.AddChild(grid, _taskItemVar);
                        item.transform.Find("tasklable").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270045", (i+1).ToString());
                        item.transform.Find("awardcount/Sprite").GetComponent<UISprite>().spriteName = Func_GetChallengTaskBatTextname(cproxyVar.LpChallengReWu.rw_award_type[cproxyVar.LpChallengReWu.cur_item_selected]);
                        item.transform.Find("awardcount/Sprite").GetComponent<UISprite>().MakePixelPerfect();
                        int curaward = cproxyVar.LpChallengReWu.rw_award[cproxyVar.LpChallengReWu.cur_item_selected][i];
                        item.transform.Find("awardcount/Label").GetComponent<UILabel>().text = "x" + Func_TarnsFormNum(curaward);
                        // A stage counts as done when rw_curvalue is greater than its index. With
                        // rw_curvalue 2, stages 0 and 1 get the done mark and a label dimmed to
                        // 0.4 alpha.
                        if (cproxyVar.LpChallengReWu.rw_curvalue>0 && cproxyVar.LpChallengReWu.rw_curvalue > i)
                        {
                            item.transform.Find("Spr_done").gameObject.SetActive(true);
                            item.transform.Find("tasklable").GetComponent<UILabel>().alpha = 0.4f;
                        }
                        else
                        {
                            item.transform.Find("Spr_done").gameObject.SetActive(false);
                            item.transform.Find("tasklable").GetComponent<UILabel>().alpha = 1;
                        }
                        // The current marker goes on stage rw_curvalue, which is the first stage
                        // not yet done, or on stage 0 when nothing is done. Once rw_curvalue
                        // reaches the stage count, no row carries the marker.
                        if (cproxyVar.LpChallengReWu.rw_curvalue == 0)
                            item.transform.Find("Spr_current").gameObject.SetActive(i==0);
                         else
                            item.transform.Find("Spr_current").gameObject.SetActive(cproxyVar.LpChallengReWu.rw_curvalue==i);
                        item.name = i.ToString();
                     
                        item.SetActive(true);
                    }
                    // Reposition lays out the newly added rows in the grid.
                    grid.GetComponent<UIGrid>().Reposition();
                    _taskBarVar.Find("anchor/MovingTaskGrid").gameObject.SetActive(true);
                    _taskBarVar.gameObject.SetActive(true);
                }
                else
                {
                    _taskBarVar.gameObject.SetActive(false);
                    _taskBarVar.Find("anchor/MovingTaskGrid").gameObject.SetActive(false);
                }
            }
            else
            {
                _taskBarVar.gameObject.SetActive(false);
                _taskBarVar.Find("anchor/MovingTaskGrid").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows or hides the collapsed task button. With isNeedUpdate false, the visibility
        /// changes but the remaining-games labels keep their old text. Without a task, or when
        /// active is false, the whole task bar root is hidden as well.
        /// </summary>
        public void Func_SetTaskBarButtonActive(bool active, bool isNeedUpdate = true)
        {
            if (active)
            {
                if (cproxyVar.LpChallengReWu != null)
                {
                    if (isNeedUpdate)
                    {
                        // Same remaining-games count and singular/plural text choice as in
                        // Func_SetTaskBarActive, written to the collapsed button's labels.
                        int value = cproxyVar.LpChallengReWu.rw_gamecount - cproxyVar.LpChallengReWu.cur_gamecount;
                        if (value == 1)
                        {
                            _taskBarVar.Find("btnpanel/anchor2/bg/Lab_1").GetComponent<UILabel>().text =GATextManager.Instance.GetByID("270040");// "还差";
                        }
                        else
                        {
                            _taskBarVar.Find("btnpanel/anchor2/bg/Lab_1").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270039");//"还差";
                        }
                        _taskBarVar.Find("btnpanel/anchor2/bg/cur_need").GetComponent<UILabel>().text = value.ToString();
                        _taskBarVar.Find("btnpanel/anchor2/bg/Lab_2").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270042");// "局即可完成";
                    }
                    _taskBarVar.Find("btnpanel/anchor2/bg/Btn").gameObject.SetActive(true);
                    _taskBarVar.Find("btnpanel/anchor2").gameObject.SetActive(true);
                    _taskBarVar.gameObject.SetActive(true);
                }
                else
                {
                    _taskBarVar.Find("btnpanel/anchor2").gameObject.SetActive(false);
                    _taskBarVar.Find("btnpanel/anchor2/bg/Btn").gameObject.SetActive(false);
                    _taskBarVar.gameObject.SetActive(false);
                }
            }
            else
            {
                _taskBarVar.Find("btnpanel/anchor2").gameObject.SetActive(false);
                _taskBarVar.Find("btnpanel/anchor2/bg/Btn").gameObject.SetActive(false);
                _taskBarVar.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Dims the button panel to 0.4 alpha and turns off its collider so it cannot be pressed,
        /// or restores both. Afterwards it shows the button only when the task's rw_state is 1,
        /// without relabeling.
        /// </summary>
        public void Func_SetTaskBarEnable(bool flag)
        {
            if (!flag)
            {
                _taskBarVar.Find("btnpanel").GetComponent<UIPanel>().alpha = 0.4f;
                _taskBarVar.Find("btnpanel/anchor2/bg/Btn").GetComponent<Collider>().enabled = false;
                
                // Disabling also retracts an open stage list so it does not stay visible while the
                // bar is dimmed.
                Func_CloseBar();
            }
            else
            {
                _taskBarVar.Find("btnpanel").GetComponent<UIPanel>().alpha = 1;
                _taskBarVar.Find("btnpanel/anchor2/bg/Btn").GetComponent<Collider>().enabled=true ;
            }
            if (this.cproxyVar.LpChallengReWu != null)
            {               
                this.Func_SetTaskBarButtonActive(this.cproxyVar.LpChallengReWu.rw_state == 1, false);
            }
        }

        /// <summary>
        /// Sets the task bar panel's starting render queue, which decides its draw order relative
        /// to other panels.
        /// </summary>
        public void Func_SetTaskPanelRenderQ(int depth)
        {
            if (_view == null) {return;}
            _taskBarVar.GetComponent<UIPanel>().startingRenderQueue = depth;
        }

        /// <summary>
        /// Keeps the button and the sliding list in step with the task: both are shown only while
        /// rw_state is 1. The button's labels are refreshed first, then the list is rebuilt.
        /// </summary>
        public void Func_UpdateTaskBar()
        {
            if (cproxyVar.LpChallengReWu != null)
            {
                Func_SetTaskBarButtonActive(cproxyVar.LpChallengReWu.rw_state == 1, true);
                Func_SetTaskBarActive(cproxyVar.LpChallengReWu.rw_state == 1);
            }
        }

        /// <summary>
        /// Moves the sliding list vertically by changing its UIAnchor relative offset; y is a
        /// fraction of the anchor's container, not pixels.
        /// </summary>
        public void Func_SetTaskBarPosition(float y)
        {
            if (_view == null){  return;}
            _taskBarVar.transform.Find("anchor").GetComponent<UIAnchor>().relativeOffset.y = y;
        }

        /// <summary>
        /// Same as Func_SetTaskBarPosition, but for the collapsed button panel.
        /// </summary>
        public void Func_SetTaskBarButtonPosition(float y)
        {
            if (_view == null) { return; }
            _taskBarVar.transform.Find("btnpanel/anchor2").GetComponent<UIAnchor>().relativeOffset.y = y;
        }

        /// <summary>
        /// Reports only the start panel's own active flag, so a start panel under an inactive
        /// parent still returns true. It returns false before the view exists.
        /// </summary>
        public bool IsChallTaskBeginActive()
        {
            if (_view != null)
            {
                return _tChallengBeginVar.gameObject.activeSelf;
            }
            else
            {
                return false ;
            }
            
        }

        /// <summary>
        /// Entry point after a stage ends. It hides and rewinds the result panel, and then either
        /// plays an award notification (when GetPartEndAward is positive) or checks the end state
        /// at once. With no task, it only ends the current game.
        /// </summary>
        public void Func_ShowChallengOver()
        {
            _tChallengOverVar.gameObject.SetActive(false);
            _tChallengOverVar.Find("Fail").gameObject.SetActive(false);
            _tChallengOverVar.Find("Success").gameObject.SetActive(false);
            Main.instance.AnimationSample(_tChallengOverVar.GetComponent<Animation>(), "challegeTask_challegeOver", 0.0f);
            if (cproxyVar.LpChallengReWu != null)
            {
                if (this.cproxyVar.LpChallengReWu.GetPartEndAward() > 0)
                {
                    // dizmondBox is also the fallback when the award type is none of 0, 1 or 2.
                    AwardKinds result = AwardKinds.dizmondBox;
                    int awardtype = cproxyVar.LpChallengReWu.rw_award_type[cproxyVar.LpChallengReWu.cur_item_selected];
                    if (awardtype == 0)
                    {
                        result = AwardKinds.dizmondBox;
                    }
                    else if (awardtype == 1)
                    {
                        result = AwardKinds.coin;
                    }
                    else if (awardtype == 2)
                    {
                        result = AwardKinds.crab;
                    }
                    //不管是阶段奖励，还是最后一关奖励，成功后都有动画
                    GameFacade.Instance.SendNotification("AlertMediatorplaygetcrabeffect", new GAAward(cproxyVar.LpChallengReWu.rw_award[cproxyVar.LpChallengReWu.cur_item_selected][cproxyVar.LpChallengReWu.rw_curvalue - 1], result, Func_CheckChallengIsEnd,false));
                }
                else
                {
                    Func_CheckChallengIsEnd();
                }
            }
            else
            {
                Func_CheckChalleng();
            }
        }
        /// <summary>
        /// Branches on rw_state: 2 shows the fail panel, 3 shows the total success panel, and any
        /// other value ends the current game directly.
        /// </summary>
        private void Func_CheckChallengIsEnd()
        {
            
            if (cproxyVar.LpChallengReWu.rw_state == 2)
            {
                Func_PlayChallengFail();
            }
            else if (cproxyVar.LpChallengReWu.rw_state == 3)
            {
                Func_PlayChallengTotal();
            }
            else
            {
                Func_CheckChalleng();
            }
        }

        /// <summary>
        /// Fills the success panel with the game count, the current stage value and the final
        /// award, shows it, and starts a countdown that closes it on its own.
        /// </summary>
        private void Func_PlayChallengTotal()
        {
            _tChallengOverVar.Find("Success/Task/Task").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270046", cproxyVar.LpChallengReWu.rw_gamecount.ToString(), cproxyVar.LpChallengReWu.rw_curvalue.ToString());
            _tChallengOverVar.Find("Success/awardTable/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270041");
            _tChallengOverVar.Find("Success/awardTable/Label_award").GetComponent<UILabel>().text = "x" + cproxyVar.LpChallengReWu.cur_award;
            // Index 0 is passed, so the sprite is always the slot 1 version of the award type's
            // art.
            _tChallengOverVar.Find("Success/awardTable/Sprite_award").GetComponent<UISprite>().spriteName = Func_GetAwardSptrteName(0,cproxyVar.LpChallengReWu.rw_award_type[cproxyVar.LpChallengReWu.cur_item_selected]);
            _tChallengOverVar.Find("Success/awardTable/Sprite_award").GetComponent<UISprite>().MakePixelPerfect();
            _tChallengOverVar.Find("Fail").gameObject.SetActive(false);
            _tChallengOverVar.Find("Success/awardTable").GetComponent<UITable>().Reposition();
            _tChallengOverVar.Find("Success").gameObject.SetActive(true);
            _tChallengOverVar.gameObject.SetActive(true);
            _tChallengOverVar.Find("Success/effect").gameObject.SetActive(false);
            _tChallengOverVar.Find("Success/Reward_partical").gameObject.SetActive(false);
            _tChallengOverVar.Find("Success/Btn_close").gameObject.SetActive(true);
            _tChallengOverVar.GetComponent<Animation>().Play("challegeTask_challegeOver");
            LefttimeVar.gameObject.SetActive(true);
            currsecond = 0;
            persecone = 0;
            // Shows the starting seconds before the first frame tick runs.
            LefttimeVar.text = totalTime.ToString();
            // Unsubscribing before subscribing keeps the handler registered only once, so the
            // countdown cannot run twice as fast. It also resets totalTime to 6.
            Func_CancleRefreshTime();
            Main.updateEvent += Func_RefreshTime;
        }
        /// <summary>
        /// Per-frame tick on Main.updateEvent. It counts down totalTime by frame time, updates the
        /// label on each whole-second change, and auto-closes at zero. Truncation ends it when
        /// totalTime drops below 1: starting from 6, the label goes 5, 4, 3, 2, 1 and the close
        /// happens about 5 seconds in.
        /// </summary>
        private void Func_RefreshTime()
        {
            try
            {

                totalTime -= Time.deltaTime;
                currsecond = (int)totalTime;
                // persecone starts at 0 and currsecond at 5 on the first tick, so the label
                // switches from 6 to 5 at once.
                if (currsecond != persecone)
                {
                    persecone = currsecond;
                    if (_view != null)
                    {
                        LefttimeVar.text = (currsecond <= 0 ? "0" : currsecond.ToString());
                    }
                }
                LefttimeVar.gameObject.SetActive((currsecond >= 0 ));
                if (currsecond <= 0)
                {
                    // Stops the tick and resets totalTime before closing, so Func_PressBtnKnow's
                    // own cancel finds nothing left to remove.
                    Func_CancleRefreshTime();
                    if (_view != null)
                    {
                        Func_SetChallloverbtnActive(false);
                        // Passes null as the pressed object, because this close comes from the
                        // timer and not from a button.
                        Func_PressBtnKnow( null);
                    }
                  
                }
            }
            catch
            {

            }
           
        }
        /// <summary>
        /// Stops the countdown and restores the full 6 seconds. It is safe to call when the handler
        /// is not subscribed.
        /// </summary>
        private void Func_CancleRefreshTime()
        {

            Main.updateEvent -= Func_RefreshTime;
            totalTime = 6;
        }

        /// <summary>
        /// Shows the fail panel with the task name and schedules its close 4 seconds later. The
        /// proxy's result is reset right away, before the panel closes.
        /// </summary>
        private void Func_PlayChallengFail()
        {
            _tChallengOverVar.Find("Fail/Task/Task").GetComponent<UILabel>().text = cproxyVar.LpChallengReWu.rw_name;
            _tChallengOverVar.Find("Fail").gameObject.SetActive(true);
            _tChallengOverVar.Find("Success").gameObject.SetActive(false);
            _tChallengOverVar.gameObject.SetActive(true);
            _tChallengOverVar.GetComponent<Animation>().Play("challegeTask_challegeOver");
            Main.instance.StartCoroutine(CloseChallengOver());
            cproxyVar.LpChallengReWu.ReSetLpResult();
        }
        /// <summary>
        /// Hides all three reward particle effects and then turns on only the one that matches the
        /// award kind.
        /// </summary>
        private void Func_SetRewardpartical( AwardKinds kinds)
        {

            _tChallengOverVar.Find("Success/Reward_partical/PX").gameObject.SetActive(false);
            _tChallengOverVar.Find("Success/Reward_partical/coin").gameObject.SetActive(false);
            _tChallengOverVar.Find("Success/Reward_partical/zuanshi").gameObject.SetActive(false);
            switch (kinds)
            {
                case AwardKinds.crab:
                    {
                      _tChallengOverVar.Find("Success/Reward_partical/PX").gameObject.SetActive(true);
                    }
                    break;
                case AwardKinds.coin:
                    {
                        _tChallengOverVar.Find("Success/Reward_partical/coin").gameObject.SetActive(true);
                    }
                    break;
                case AwardKinds.dizmondBox:
                    {
                        _tChallengOverVar.Find("Success/Reward_partical/zuanshi").gameObject.SetActive(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Hides the collapsed task button and ends the current game once the fail panel has shown
        /// for 4 seconds.
        /// </summary>
        IEnumerator CloseChallengOver()
        {
            yield return new WaitForSeconds(4.0f);
            Func_SetTaskBarButtonActive(false, true);
            Func_CheckChalleng();
        }

        /// <summary>
        /// 此时判断调用游戏不进入游戏大厅的操作
        /// </summary>
        private void Func_CheckChalleng()
        {
            // Only acts when the view exists and the game proxy has a running game. It hides the
            // result panel, slides the stage list open, ends the game and resets the countdown
            // length.
            if (_view != null)
            {
                GAGameProxy gameproxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
                if (gameproxy.CurGame != null)
                {
					Func_HideChallengTaskSucess();
					Func_OpenBar();
                    gameproxy.CurGame.Func_End();
                    totalTime = 6f;
                    // Delays table messages by 1 second after the game ends.
                    TableMessageEvent.SetMessageDelayTime(1.0f);
                    return;
                }
            }

        }

        /// <summary>
        /// Chooses a sound id by game type and plays it once. Game types without a case get an
        /// empty id and play nothing; the id text is parsed to uint before playing.
        /// </summary>
        private void Func_PlayChangeSound()
        {
            string audio = string.Empty;
            switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
            {
                case GameId_Type.MaJiangFZ:
                case GameId_Type.MaJiangAS:
                case GameId_Type.MaJiangSZ:
                case GameId_Type.MaJiangDT:
                    audio = "021300550";
                    break;
                case GameId_Type.DouDiZhu:
                    audio = "022051500";
                    break;
                case GameId_Type.ZhaRentaVel:
                    audio = "024061500";
                    break;
                case GameId_Type.PaoDeKuai:
                    audio = "023419000";
                    break;
                case GameId_Type.ZhaDan:
                    audio = "025419000";
                    break;
                case GameId_Type.TeXiao:
                    audio = "025419000";                    
                    break;
                default:
                    audio = string.Empty;
                    break;
            }
            
            if (!string.IsNullOrEmpty(audio))
            {
                GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(audio), false);
            }
        }
        /// <summary>
        /// Same pattern as Func_PlayChangeSound with its own id per game type; game types not
        /// listed play nothing.
        /// </summary>
        private void Func_PlaySucessSound()
        {
            string audio = string.Empty;
            switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
            {
                case GameId_Type.MaJiangFZ:
                case GameId_Type.MaJiangAS:
                    audio = "021300560";
                    break;
                case GameId_Type.MaJiangDY:
                case GameId_Type.MaJiangYS:
                    audio = "021300560";
                    break;
                case GameId_Type.DouDiZhu:
                    audio = "022051600";
                    break;
                case GameId_Type.ZhaRentaVel:
                    audio = "024061600";
                    break;
                case GameId_Type.PaoDeKuai:
                    audio = "023420000";
                    break;
                case GameId_Type.ZhaDan:
                    audio = "025420000";
                    break;
            }
            if (!string.IsNullOrEmpty(audio))
            {
                GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(audio), false);
            }
        }


        /// <summary>
        /// Resets the option toggles to the first one, plays the start panel's disappear clip, and
        /// deactivates the panel, the resource bar and the back button once the clip's length has
        /// passed.
        /// </summary>
        public void Func_HideChallengTaskBegin()
        {
            for (int i = 0; i < 3; i++)
            {
                tasknomalVar[i].Find("Toggle").GetComponent<UIToggle>().value = (i == 0);
            }
            // Both clips are sampled at time 0 before playing, so the disappear clip starts from
            // its first frame even if the show clip was mid-play.
            Main.instance.AnimationSample(_tChallengBeginVar.GetComponent<Animation>(), "challegeTask_challegeBegin", 0.0f);
            Main.instance.AnimationSample(_tChallengBeginVar.GetComponent<Animation>(), "challegeTask_challegeBegin_disappear", 0.0f);
            _tChallengBeginVar.GetComponent<Animation>().Play("challegeTask_challegeBegin_disappear");

            _tChallengOverVar.gameObject.SetActive(false);

            btn_backVar.gameObject.SetActive(false);
            
            // Reads the clip length so the objects are deactivated only after the animation has
            // finished.
            float dut=_tChallengBeginVar.GetComponent<Animation>()["challegeTask_challegeBegin_disappear"].clip.length;

            Main.instance.StartCoroutine(WaitHideChallengOver(dut));
            
        }
        /// <summary>
        /// Runs on Main.instance. It deactivates the start panel, resource bar and back button
        /// after the given delay.
        /// </summary>
        IEnumerator WaitHideChallengOver(float dut)
        {
            yield return new WaitForSeconds(dut);
            _tChallengBeginVar.gameObject.SetActive(false);
            _MyInfoVar.gameObject.SetActive(false);
            btn_backVar.gameObject.SetActive(false);
            
        }
        /// <summary>
        /// Same resets as Func_HideChallengTaskBegin, but it deactivates everything at once with no
        /// disappear animation.
        /// </summary>
        public void Func_HideChallengTaskBeginImmediate()
        {
            for (int i = 0; i < 3; i++)
            {
                tasknomalVar[i].Find("Toggle").GetComponent<UIToggle>().value = (i == 0);
            }
            Main.instance.AnimationSample(_tChallengBeginVar.GetComponent<Animation>(), "challegeTask_challegeBegin", 0.0f);
            Main.instance.AnimationSample(_tChallengBeginVar.GetComponent<Animation>(), "challegeTask_challegeBegin_disappear", 0.0f);
            _tChallengBeginVar.gameObject.SetActive(false);
            _MyInfoVar.gameObject.SetActive(false);
            btn_backVar.gameObject.SetActive(false);
            
        }

        /// <summary>
        /// Hides both result variants and the panel, and rewinds its clip to the first frame for
        /// the next show.
        /// </summary>
        public void Func_HideChallengTaskSucess()
        {
            _tChallengOverVar.Find("Fail").gameObject.SetActive(false);
            _tChallengOverVar.Find("Success").gameObject.SetActive(false);
            _tChallengOverVar.gameObject.SetActive(false);
            Main.instance.AnimationSample(_tChallengOverVar.GetComponent<Animation>(), "challegeTask_challegeOver", 0.0f);
        }



        /// <summary>
        /// Enables or disables the start, skip, close and back buttons together. It does nothing
        /// before the view exists.
        /// </summary>
        public void Func_UpDateFlushBtnView(bool flag)
        {
            if(_view == null)
            {
                return;
            }
            // Passes false for the effect reset, because the true branch below performs
            // ResetEffect itself, so it runs only once.
            Func_SetStartBtn(flag, false);
            if (flag)
            {
                btnSkipVar.GetComponent<EffectButtonEvent>().isEnabled = true;
                btnCloseVar.GetComponent<EffectButtonEvent>().isEnabled = true;
                btn_backVar.GetComponent<EffectButtonEvent>().isEnabled = true;
                ButtonEvent.ResetEffect();
                btn_backVar.GetComponent<EffectButtonEvent>().ToggleHuXiEffect(false);
                btnCloseVar.GetComponent<EffectButtonEvent>().ToggleHuXiEffect(false);
            }
            else
            {
                btnSkipVar.GetComponent<EffectButtonEvent>().isEnabled = false;
                btnCloseVar.GetComponent<EffectButtonEvent>().isEnabled = false;
                btn_backVar.GetComponent<EffectButtonEvent>().isEnabled = false;
                // Disabled buttons are tinted white with alpha 102 of 255, which is about 40%
                // opacity.
                btnSkipVar.GetComponent<EffectButtonEvent>().DisableColor = new UnityEngine.Color32(255, 255, 255, 102);
                btnCloseVar.GetComponent<EffectButtonEvent>().DisableColor = new UnityEngine.Color32(255, 255, 255, 102);
                btn_backVar.GetComponent<EffectButtonEvent>().DisableColor = new UnityEngine.Color32(255, 255, 255, 102);
            }
        }
        /// <summary>
        /// Enables or disables only the start button. When enabling with resetbtnEffect true, it
        /// also resets the button effects and keeps the HuXi effect off on the back and close
        /// buttons.
        /// </summary>
        private void Func_SetStartBtn(bool flag,bool resetbtnEffect=true)
        {
            if (_view == null)
            {
                return;
            }
            if (flag)
            {
                btnStartVar.GetComponent<EffectButtonEvent>().isEnabled = true;
                if (resetbtnEffect)
                {
                    ButtonEvent.ResetEffect();
                    btn_backVar.GetComponent<EffectButtonEvent>().ToggleHuXiEffect(false);
                    btnCloseVar.GetComponent<EffectButtonEvent>().ToggleHuXiEffect(false);
                }
            }
            else
            {
                btnStartVar.GetComponent<EffectButtonEvent>().isEnabled = false;
                btnStartVar.GetComponent<EffectButtonEvent>().DisableColor = new UnityEngine.Color32(255, 255, 255, 102);
            }
        }
        /// <summary>
        /// On press down (not on release), rebuilds the stage list and slides it open unless its
        /// appear clip is already playing.
        /// </summary>
        private void Func_OnpressOpenTaskbar(GameObject go, bool pressed)
		{
            if (pressed)
            {
                Func_SetTaskBarActive(true);
                bool isap=_taskBarVar.Find("anchor/MovingTaskGrid").GetComponent<Animation>().IsPlaying("MovingTaskGrid_appear");
                if(!isap)
                {
                    Func_OpenBar();
                }
            }
            
		}

        /// <summary>
        /// On press down, slides the stage list closed and shows the collapsed task button again.
        /// </summary>
        private void Func_OnPresCloseTask(GameObject go, bool pressed)
        {
            if (pressed)
            {
                Func_CloseBar();
                Func_SetTaskBarButtonActive(true);
            }
        }

        /// <summary>
        /// Slides the stage list open. It does nothing without a task, while either slide clip is
        /// playing, or when the list is left of x 196; that x is treated as the retracted position.
        /// </summary>
        public  void Func_OpenBar()
        {
            if (cproxyVar.LpChallengReWu == null)
                return;
            if (_taskBarVar.Find("anchor/MovingTaskGrid").GetComponent<Animation>().IsPlaying("MovingTaskGrid_disappear"))
                return;

            if (_taskBarVar.Find("anchor/MovingTaskGrid").GetComponent<Animation>().IsPlaying("MovingTaskGrid_appear"))
                return;
            Vector3 pos = _taskBarVar.Find("anchor/MovingTaskGrid").transform.localPosition;
            if (pos.x < 196f)
                return;
            // Rewinds the appear clip to its first frame before playing, so it always starts from
            // the beginning.
            Main.instance.AnimationSample(_taskBarVar.Find("anchor/MovingTaskGrid").GetComponent<Animation>(), "MovingTaskGrid_appear", 0.0f);
            _taskBarVar.Find("anchor/MovingTaskGrid").GetComponent<Animation>().Play("MovingTaskGrid_appear");
        }

        /// <summary>
        /// Slides the stage list closed unless a slide clip is already playing or the list is
        /// exactly at x 196, the retracted position that Func_OpenBar tests against.
        /// </summary>
        public void Func_CloseBar()
        {
            if (_taskBarVar.Find("anchor/MovingTaskGrid").GetComponent<Animation>().IsPlaying("MovingTaskGrid_appear"))
                return;

            if (_taskBarVar.Find("anchor/MovingTaskGrid").GetComponent<Animation>().IsPlaying("MovingTaskGrid_disappear"))
                return;

            Vector3 pos = _taskBarVar.Find("anchor/MovingTaskGrid").transform.localPosition;
            if (pos.x == 196f)
                return;
            Main.instance.AnimationSample(_taskBarVar.Find("anchor/MovingTaskGrid").GetComponent<Animation>(), "MovingTaskGrid_disappear", 0.0f);
            _taskBarVar.Find("anchor/MovingTaskGrid").GetComponent<Animation>().Play("MovingTaskGrid_disappear");
        }


        /// <summary>
        /// Shows the selected option's stage awards as a sum, with the total beside it. For
        /// example, awards {1000, 20000, 50000} give "1000+2…+5…=" (… being the text 260003) and a
        /// total of 71000 shown as "7.1" plus that text.
        /// </summary>
        public void Func_ShowChallengTips()
        {
            if (cproxyVar.LpChallengReWu != null)
            {
                Main.instance.AnimationSample(_ChallengTipVar.GetComponent<Animation>(), "challegeTask_challegeOver", 0.0f);
                string strarr = string.Empty;
                int total = 0;
                // Every award is followed by "+" except the last, which is followed by "=".
                int length = cproxyVar.LpChallengReWu.rw_award[cproxyVar.LpChallengReWu.cur_item_selected].Length;
                for (int i = 0; i < length;i++ )
                {
                    total += cproxyVar.LpChallengReWu.rw_award[cproxyVar.LpChallengReWu.cur_item_selected][i];
                    strarr += Func_TarnsFormNum(cproxyVar.LpChallengReWu.rw_award[cproxyVar.LpChallengReWu.cur_item_selected][i]);
                    if (i < length - 1)
                    {
                        strarr += "+";
                    }
                    else
                    {
                        strarr += "=";
                    }
                }
                _ChallengTipVar.transform.Find("awardTable/Label_tip").GetComponent<UILabel>().text = strarr;
                _ChallengTipVar.transform.Find("awardTable/Label_total").GetComponent<UILabel>().text = Func_TarnsFormNum(total);
                // The sprite follows cur_award_type, not the selected option's rw_award_type entry
                // used elsewhere.
                _ChallengTipVar.transform.Find("awardTable/Sprite_award").GetComponent<UISprite>().spriteName = Func_GetTipsSpriteName(cproxyVar.LpChallengReWu.cur_award_type);
                _ChallengTipVar.transform.Find("awardTable/Sprite_award").GetComponent<UISprite>().MakePixelPerfect();
                _ChallengTipVar.GetComponent<Animation>().Play("challegeTask_challegeOver");
                _ChallengTipVar.gameObject.SetActive(true);
                // repositionNow asks the table to lay out again on its next update, after the
                // label widths have changed.
                _ChallengTipVar.Find("awardTable").GetComponent<UITable>().repositionNow = true;
            }
        }

        /// <summary>
        /// Hides the tip panel; it does nothing before the view exists.
        /// </summary>
        public void Func_CloseChallengTips()
        {
            if (_view != null)
            {
                _ChallengTipVar.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Maps an award type to the tip panel sprite name; unknown types return an empty string.
        /// </summary>
        private string Func_GetTipsSpriteName(int type)
        {
            string result = string.Empty;
            switch (type)
            {
                case 0:
                    result = "宝箱";
                    break;
                case 1:
                    result = "快乐豆2";
                    break;
                case 2:
                    result = "螃蟹";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Closes the success panel, either from its button or from the countdown with go null. It
        /// stops the countdown, hides the close button and the task button, ends the current game,
        /// and then resets the proxy's result.
        /// </summary>
        public void Func_PressBtnKnow(GameObject go)
        {
            Func_CancleRefreshTime();
            Func_SetChallloverbtnActive(false); 
            Func_SetTaskBarButtonActive(false, true);
            Func_CheckChalleng();
            cproxyVar.LpChallengReWu.ReSetLpResult();
        }

        /// <summary>
        /// Shows or hides the success panel's close button; it does nothing before the view exists.
        /// </summary>
        private void Func_SetChallloverbtnActive(bool active)
        {
            if (_view != null)
            {
                _tChallengOverVar.Find("Success/Btn_close").gameObject.SetActive(active);
            }
        }
        
    }
}
