/*
 * Drives a prize panel with three mutually exclusive pages (a receive page with a progress bar, an
 * exchange page with a quantity stepper and a verification-code countdown, and an end-of-activity
 * page) plus a player header that stays outside that switching. Func_InitView looks up every
 * widget by path and wires its clicks to handlers that forward to the public callbacks. The
 * Func_Init… methods then fill the pages from the static GAFlickingProxy.supermarket record and
 * the player proxy. Func_SetTime runs from Main.updateEvent to drive a 300-second resend
 * countdown, and Func_DectroyUpdateEvent must be called to remove that subscription.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace PelleVex
{
public class GAFlickingView : GAViewBase
{
    /// <summary>
    /// Set by Func_ShowUI when it is called before _view exists, so that Func_InitView activates
    /// the view once it has been built.
    /// </summary>
    private bool _isShowVar;

    public delegate void ScanningEvent();

    public event ScanningEvent scanningVar;

    /// <summary>
    /// Invoked by the back buttons of all three pages and by the close buttons of all three pages
    /// respectively; each handler does nothing while its callback is null.
    /// </summary>
    public Action backVar;
    public Action closeVar;
    /// <summary>
    /// Receives the supermarket ID, the prize ID and the quantity chosen with the stepper, in that
    /// order.
    /// </summary>
    public Action<string,string,string> subimtVar;
    public Action receiveVar;
    public Action getverificationVar;
    /// <summary>
    /// Seconds elapsed in the resend countdown. Func_GetverCodecountdown and Func_InitRetrievePanel
    /// reset it to zero.
    /// </summary>
    float timer;
    /// <summary>
    /// While true, Func_SetTime advances the countdown; it is cleared once 300 seconds have passed.
    /// </summary>
    bool timerstart;

    /// <summary>
    /// Maps page names to their roots for Func_SetPanelShow. It is cleared at the start of
    /// Func_InitView so the Add calls there do not throw on duplicate keys if the view is
    /// initialised again.
    /// </summary>
    public Dictionary<string,Transform> _panel=new Dictionary<string, Transform>();
    private Transform FlickingReceivePageVar;
    private Transform FlickingPageVar;
    private Transform EndActivityPageVar;
    private Transform MyIonfPageVar;
    //icon领取页面
    private Transform FR_BackOffVar;
    private Transform FR_CloseVar;
    private Transform FR_ProgressBarVar;
    private Transform FR_GoodsVar;
    private Transform FR_ReceiveVar;
    //礼品兑换页面
    private Transform F_BackOffVar;
    private Transform F_CloseVar;
    private Transform F_AddVar;
    private Transform F_ReductionVar;
    private Transform F_SubmitVar;
    private Transform F_GoodsVar;
    private Transform F_numVar;
    private Transform F_GetverCodeTVar;
    private Transform F_GetverCodeFVar;
    //活动结束
    private Transform E_BackOffVar;
    private Transform E_CloseVar;
    /// <summary>
    /// Placeholder shown in the icon slots until the web texture arrives; the cast yields null if
    /// the resource is not a Texture2D.
    /// </summary>
    private Texture2D loadingVar;
    public GAFlickingView(UIAsset asset) : base(asset)
    {

    }

    /// <summary>
    /// Every path must match the prefab hierarchy. Transform.Find returns null for a missing path,
    /// and the following UIEventListener.Get call would then throw.
    /// </summary>
    protected override void Func_InitView()
    {
        base.Func_InitView();
        _panel.Clear();
        //领取icon
        FlickingReceivePageVar = _view.transform.Find("FlickinglPanel/FlickingReceivePage");
        _panel.Add("FlickingReceivePage",FlickingReceivePageVar);
        FR_BackOffVar = _view.transform.Find("FlickinglPanel/FlickingReceivePage/TopBorder/BackOff");
        UIEventListener.Get(FR_BackOffVar.gameObject).onClick += Func_BackOfFlickingCode;
        FR_CloseVar = _view.transform.Find("FlickinglPanel/FlickingReceivePage/TopBorder/Close");
        UIEventListener.Get(FR_CloseVar.gameObject).onClick += Func_CloseFlicking;
        FR_ProgressBarVar = _view.transform.Find("FlickinglPanel/FlickingReceivePage/ProgressBar");
        FR_ReceiveVar = _view.transform.Find("FlickinglPanel/FlickingReceivePage/Goods/Receive");
        UIEventListener.Get(FR_ReceiveVar.gameObject).onClick += Func_ReceiveEventBtn;
        FR_GoodsVar = _view.transform.Find("FlickinglPanel/FlickingReceivePage/Goods");
        //兑换页面
        FlickingPageVar = _view.transform.Find("FlickinglPanel/FlickingPage");
        _panel.Add("FlickingPage", FlickingPageVar);
        F_BackOffVar = _view.transform.Find("FlickinglPanel/FlickingPage/TopBorder/BackOff");
        UIEventListener.Get(F_BackOffVar.gameObject).onClick += Func_BackOfFlickingCode;
        F_CloseVar = _view.transform.Find("FlickinglPanel/FlickingPage/TopBorder/Close");
        UIEventListener.Get(F_CloseVar.gameObject).onClick += Func_CloseFlicking;
        F_AddVar = _view.transform.Find("FlickinglPanel/FlickingPage/Goods/Change/InputNum/Add");
        UIEventListener.Get(F_AddVar.gameObject).onClick += Func_FlickingAddBtnEvent;
        F_ReductionVar= _view.transform.Find("FlickinglPanel/FlickingPage/Goods/Change/InputNum/Reduction");
        UIEventListener.Get(F_ReductionVar.gameObject).onClick += Func_FlickingReductionBtnEvent;
        F_SubmitVar = _view.transform.Find("FlickinglPanel/FlickingPage/Goods/Submit");
        // Func_RefreshSuccess hides the submit button, so it is turned back on each time the view
        // is built.
        F_SubmitVar.gameObject.SetActive(true);
        UIEventListener.Get(F_SubmitVar.gameObject).onClick += Func_SubmitEventBtn;
        F_GoodsVar = _view.transform.Find("FlickinglPanel/FlickingPage/Goods");
        F_numVar= _view.transform.Find("FlickinglPanel/FlickingPage/Goods/Change/InputNum/numbk/num");
        //获取验证码
        F_GetverCodeTVar = _view.transform.Find("FlickinglPanel/FlickingPage/Goods/GetverCodeT");
        UIEventListener.Get(F_GetverCodeTVar.gameObject).onClick += Func_GetverCodeEvent;
        // The "T" object is the clickable send-code button. The "F" object below only shows the
        // countdown text and has no click handler. Both stay hidden until a countdown starts or
        // ends.
        F_GetverCodeTVar.gameObject.SetActive(false);

        F_GetverCodeFVar = _view.transform.Find("FlickinglPanel/FlickingPage/Goods/GetverCodeF");
        F_GetverCodeFVar.gameObject.SetActive(false);
        //活动结束
        EndActivityPageVar = _view.transform.Find("FlickinglPanel/EndActivityPage");
        E_BackOffVar = _view.transform.Find("FlickinglPanel/EndActivityPage/TopBorder/BackOff");
        UIEventListener.Get(E_BackOffVar.gameObject).onClick += Func_BackOfFlickingCode;
        E_CloseVar = _view.transform.Find("FlickinglPanel/EndActivityPage/TopBorder/Close");
        UIEventListener.Get(E_CloseVar.gameObject).onClick += Func_CloseFlicking;
        _panel.Add("EndActivityPage",EndActivityPageVar);
        MyIonfPageVar = _view.transform.Find("FlickinglPanel/MyIonfPage");

        loadingVar = Resources.Load("load/loading") as Texture2D;

        // Completes a Func_ShowUI call that arrived before the view existed.
        if (_isShowVar)
        {
            _view.SetActive(true);
        }
        // Keeps a reference to this view in the static event until Func_DectroyUpdateEvent removes
        // it.
        Main.updateEvent += Func_SetTime;
    }

    public void Func_DectroyUpdateEvent()
    {
        Main.updateEvent -= Func_SetTime;
    }

    public void Func_ShowUI()
    {
        if (_view == null)
        {
            _isShowVar = true;
        }
        else
        {
            _view.SetActive(true);
        }
        // Func_InitMyInfoPanel reads MyIonfPageVar, which is only assigned in Func_InitView.
        Func_InitMyInfoPanel();
    }

    private void Func_ScanningBtnEvent(GameObject go)
    {
        if (scanningVar != null)
        {
            scanningVar();
        }
    }
    //初始化玩家信息
    public void Func_InitMyInfoPanel()
    {
        PlayerProxy _playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
        MyIonfPageVar.Find("TopBorder/ID/text").GetComponent<UILabel>().text = _playerProxy.MyInfo.NickVar;
        // The balance is shown with thousands separators, e.g. 1234567 becomes "1,234,567".
        MyIonfPageVar.Find("TopBorder/haveprice/text").GetComponent<UILabel>().text = FN(_playerProxy.MyInfo.PangXieVar.ToString());
    }

    //初始化兑换界面
    public void Func_InitUIExChange()
    {
        InputMng.instance.Add(F_BackOffVar.gameObject, Func_BackOfFlickingCode);
        Func_SetPanelShow("FlickingPage");
        string extension=string.Empty;
        int _version=0;
        string serverIconVer= GAFlickingProxy.supermarket.PrizeIconVer;
        // The version is everything after the first two characters, e.g. "1_12" gives 12. Strings
        // of two characters or fewer leave it 0. int.Parse throws if that tail is not an integer.
        if (serverIconVer.Length > 2)
        {
            _version = int.Parse(serverIconVer.Remove(0,2));
        }
        if (serverIconVer.Substring(0,1) == "0")
        {
            extension = ".jpg";

        }
        else if (serverIconVer.Substring(0, 1) == "1")
        {
            extension=".png";
        }
        // Shows the placeholder first so the old prize icon is not visible while the new one
        // loads.
        F_GoodsVar.Find("icon").GetComponent<UITexture>().mainTexture = loadingVar;
        GALoadWebTexture.InstanceVar.Func_LoadTexture2D(F_GoodsVar.Find("icon").gameObject,
            GAEntry.getIconPath + "/jpImg/" + GAFlickingProxy.supermarket.PrizeID + "/taskicon.png", _version, null);
        F_GoodsVar.Find("name").GetComponent<UILabel>().text = GAFlickingProxy.supermarket.PrizeName;
        F_GoodsVar.Find("totalprice").Find("text").GetComponent<UILabel>().text = FN(GAFlickingProxy.supermarket.PrizeValue);
        F_GoodsVar.Find("inventory").Find("text").GetComponent<UILabel>().text = GAFlickingProxy.supermarket.PrizeInventory;
        F_GoodsVar.Find("Change").Find("overdue").Find("text").GetComponent<UILabel>().text = Func_ChangeTheMinutesToDay(GAFlickingProxy.supermarket.SalesTimer);
        F_GoodsVar.Find("num").Find("text").GetComponent<UILabel>().text = "1";
        // RemainingTimer is a count of minutes before the prize can be exchanged. A positive value
        // greys out the buttons, disables their colliders and shows the wait time; zero or less
        // enables them.
        int isxxshow = int.Parse(GAFlickingProxy.supermarket.RemainingTimer);
        if (isxxshow <= 0)
        {
            F_GoodsVar.Find("Change").Find("tips").GetComponent<UILabel>().text = string.Empty;
            F_SubmitVar.GetComponent<UISprite>().spriteName = "绿钮";
            F_ReductionVar.GetComponent<UISprite>().spriteName = "-";
            F_AddVar.GetComponent<UISprite>().spriteName = "+";
            Func_Setlimit(true);
        }
        else
        {
            F_GoodsVar.Find("Change").Find("tips").GetComponent<UILabel>().text = "[777777]本商品还有 [ff6611]"
                + Func_ChangeTheMinutesToDay(isxxshow.ToString()) + "[-]可兑换 [ff6611][-]";
            F_SubmitVar.GetComponent<UISprite>().spriteName = "灰钮";
            F_AddVar.GetComponent<UISprite>().spriteName = "+灰";
            F_ReductionVar.GetComponent<UISprite>().spriteName = "-灰";
            Func_Setlimit(false);
        }

        // This runs after Func_Setlimit, so it can override the enabled Add collider. With one or
        // no items in stock, the quantity cannot rise above its starting value of 1.
        if (int.Parse(GAFlickingProxy.supermarket.PrizeInventory) <= 1)
        {
          
            F_AddVar.GetComponent<UISprite>().spriteName = "+灰";
            F_AddVar.GetComponent<BoxCollider>().enabled = false;
        }
        // The quantity starts at 1, which is the minimum, so Reduction always begins disabled
        // whatever Func_Setlimit set.
        F_ReductionVar.GetComponent<UISprite>().spriteName = "-灰";
        F_ReductionVar.GetComponent<BoxCollider>().enabled = false;

    }

    /// <summary>
    /// Toggles only the colliders; the callers choose the matching grey or normal sprites.
    /// </summary>
    private void Func_Setlimit(bool b)
    {
        F_SubmitVar.GetComponent<Collider>().enabled = b;
        F_AddVar.GetComponent<Collider>().enabled = b;
        F_ReductionVar.GetComponent<Collider>().enabled = b;
    }
    //初始化领取界面
    public void Func_InitUIPickTask()
    {
        InputMng.instance.Add(FR_BackOffVar.gameObject, Func_BackOfFlickingCode);
        Func_SetPanelShow("FlickingReceivePage");
        FR_GoodsVar.Find("icon").GetComponent<UITexture>().mainTexture = loadingVar;
        GALoadWebTexture.InstanceVar.Func_LoadTexture2D(FR_GoodsVar.Find("icon").gameObject,
            GAEntry.getIconPath + "/taskImg/" + GAFlickingProxy.supermarket.PrizeIconVer + ".png", 1, null);
        FR_GoodsVar.Find("name").GetComponent<UILabel>().text = GAFlickingProxy.supermarket.PrizeName;
        FR_GoodsVar.Find("totalprice").Find("text").GetComponent<UILabel>().text = FN(GAFlickingProxy.supermarket.PrizeValue);
        FR_GoodsVar.Find("Change").Find("inventory").Find("text").GetComponent<UILabel>().text = GAFlickingProxy.supermarket.PrizeInventory;
        FR_GoodsVar.Find("Change").Find("overdue").Find("text").GetComponent<UILabel>().text = Func_ChangeTheMinutesToDay(GAFlickingProxy.supermarket.SalesTimer);
        // Progress is HaveValue / PrizeValue, e.g. 350 of 1000 gives a bar value of 0.35 and the
        // label "35%". The int cast truncates, so 99.9% is shown as "99%".
        float molecular = float.Parse(GAFlickingProxy.supermarket.HaveValue);
        float denominator = float.Parse(GAFlickingProxy.supermarket.PrizeValue);
        Func_SetProgressBar(FR_ProgressBarVar.GetComponent<UIProgressBar>(),molecular,denominator);
        float _backFloat = (molecular / denominator) * 100;
        FR_ProgressBarVar.Find("text").GetComponent<UILabel>().text = ((int)_backFloat).ToString() + "%";
    }
    //初始化活动结束界面
    public void Func_InitUIEndActivity()
    {
        UIEventListener.Get(E_BackOffVar.gameObject).onClick += Func_BackOfFlickingCode;
        Func_SetPanelShow("EndActivityPage");
        Transform E_GoodsVar = EndActivityPageVar.Find("Goods");
        E_GoodsVar.Find("name").GetComponent<UILabel>().text = GAFlickingProxy.supermarket.PrizeName;
        // Unlike the other pages, the value here is shown without thousands separators.
        E_GoodsVar.Find("totalprice").Find("text").GetComponent<UILabel>().text = GAFlickingProxy.supermarket.PrizeValue;
        E_GoodsVar.Find("Change").Find("inventory").Find("text").GetComponent<UILabel>().text = GAFlickingProxy.supermarket.PrizeInventory;
    }

    private void Func_SetProgressBar(UIProgressBar pbar,float molecular,float denominator)
    {
        pbar.value = molecular / denominator;
    }

    private void Func_BackOfFlickingCode(GameObject go)
    {
        if (backVar != null)
        {
            backVar();
        }
    }

    private void Func_CloseFlicking(GameObject go)
    {
        if (closeVar != null)
        {
            closeVar();
        }
    }

    private void Func_ReceiveEventBtn(GameObject go)
    {
        if (receiveVar!=null)
        {
            receiveVar();
        }
    }

    private void Func_SubmitEventBtn(GameObject go)
    {
        if (subimtVar != null)
        {
            // BuyPrizeNum is kept in step with the stepper label by the Add and Reduction
            // handlers.
            subimtVar(GAFlickingProxy.supermarket.SupermarketID,GAFlickingProxy.supermarket.PrizeID,GAFlickingProxy.supermarket.BuyPrizeNum);
        }
    }

    /// <summary>
    /// Switches the exchange page to its success state by hiding the quantity controls and submit
    /// button, refreshing stock and balance and starting the resend countdown. timer is not reset
    /// here, so the countdown continues from whatever value timer already holds.
    /// </summary>
    public void Func_RefreshSuccess()
    {
        PlayerProxy _playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
        F_GoodsVar.Find("SuccessfulTip").gameObject.SetActive(true);
        F_GoodsVar.Find("Change").gameObject.SetActive(false);
        F_SubmitVar.gameObject.SetActive(false);
        F_GetverCodeTVar.gameObject.SetActive(false);
        F_GetverCodeFVar.gameObject.SetActive(true);
        F_SubmitVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("140014");
        F_GoodsVar.Find("inventory/text").GetComponent<UILabel>().text = GAFlickingProxy.supermarket.PrizeInventory;
        MyIonfPageVar.Find("TopBorder/haveprice/text").GetComponent<UILabel>().text = FN(_playerProxy.MyInfo.PangXieVar.ToString());
        timerstart =true;
    }

    /// <summary>
    /// Activates only the page whose key matches; a name that is not in _panel hides all three
    /// pages.
    /// </summary>
    public void Func_SetPanelShow(string panelname)
    {
        foreach (var item in _panel)
        {
            if (item.Key==panelname)
            {
                item.Value.gameObject.SetActive(true);
            }
            else
            {
                item.Value.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The current quantity is read back from the label text, so that text must stay an integer.
    /// Example: with stock 3, a quantity of 2 becomes 3, which then equals the stock and disables
    /// Add.
    /// </summary>
    private void Func_FlickingAddBtnEvent(GameObject go)
    {
        int num = int.Parse(F_numVar.GetComponent<UILabel>().text);
        if (int.Parse(GAFlickingProxy.supermarket.PrizeInventory)> num)
        {
            num++;
            F_numVar.GetComponent<UILabel>().text = num.ToString();
            // The total is quantity × PrizeValue written without separators; PrizeValue must parse
            // as an int.
            F_GoodsVar.Find("totalprice").Find("text").GetComponent<UILabel>().text =
                num * int.Parse(GAFlickingProxy.supermarket.PrizeValue) + "";
            F_GoodsVar.Find("num").Find("text").GetComponent<UILabel>().text = num.ToString();
            GAFlickingProxy.supermarket.BuyPrizeNum = num.ToString();
            F_ReductionVar.GetComponent<UISprite>().spriteName = "-";
            F_ReductionVar.GetComponent<BoxCollider>().enabled = true;
        }
        if (num== int.Parse(GAFlickingProxy.supermarket.PrizeInventory))
        {
            F_AddVar.GetComponent<UISprite>().spriteName = "+灰";
            F_AddVar.GetComponent<BoxCollider>().enabled = false;
        }
    }
    
    /// <summary>
    /// Mirror of the Add handler with a floor of 1. Example: 2 becomes 1, and reaching 1 greys out
    /// and disables Reduction while Add is re-enabled.
    /// </summary>
    private void Func_FlickingReductionBtnEvent(GameObject go)
    {
        int num =int.Parse(F_numVar.GetComponent<UILabel>().text);
        if (num > 1)
        {
            num--;
            F_numVar.GetComponent<UILabel>().text =num.ToString();
            F_GoodsVar.Find("totalprice").Find("text").GetComponent<UILabel>().text =
                num * int.Parse(GAFlickingProxy.supermarket.PrizeValue) + "";
            F_GoodsVar.Find("num").Find("text").GetComponent<UILabel>().text = num.ToString();
            GAFlickingProxy.supermarket.BuyPrizeNum = num.ToString();
            F_AddVar.GetComponent<UISprite>().spriteName = "+";
            F_AddVar.GetComponent<BoxCollider>().enabled = true;
        }
        if (num == 1)
        {
            F_ReductionVar.GetComponent<UISprite>().spriteName = "-灰";
            F_ReductionVar.GetComponent<BoxCollider>().enabled = false;
        }

    }

    /// <summary>
    /// Runs when the countdown expires: the send-code button comes back and the countdown text is
    /// hidden.
    /// </summary>
    private void Func_InitRetrievePanel()
    {
        F_GetverCodeTVar.gameObject.SetActive(true);
        F_GetverCodeFVar.gameObject.SetActive(false);
        timer = 0;
    }

    /// <summary>
    /// The label shows 300 minus the whole seconds elapsed, e.g. timer 12.7 gives "288秒后重新发送". The
    /// first call after timer exceeds 300 restores the send button and stops the countdown.
    /// </summary>
    private void Func_SetTime()
    {
        if (timerstart)
        {
            if(timer<= 300)
            {
                timer += Time.deltaTime;
                F_GetverCodeFVar.Find("text").GetComponent<UILabel>().text = (300 - (int)timer).ToString() + "秒后重新发送";
                
            }
            else
            {
                Func_InitRetrievePanel();
                timerstart = false;
            }
        }
    }

    private void Func_GetverCodeEvent(GameObject go)
    {
        if (getverificationVar!=null)
        {
            getverificationVar();
        }
    }

    /// <summary>
    /// Starts a fresh 300-second countdown from zero and swaps the send button for the countdown
    /// text.
    /// </summary>
    public void Func_GetverCodecountdown()
    {
        F_GetverCodeTVar.gameObject.SetActive(false);
        F_GetverCodeFVar.gameObject.SetActive(true);
        timer = 0;
        timerstart = true;
    }

    /// <summary>
    /// Converts minutes to at most two units, checking in order day+hour, day+minute, hour+minute,
    /// then a single unit. Example: 1500 gives 1 day, 1 hour and 0 minutes, so "1天1小时". 4445 gives
    /// 3 days, 2 hours and 5 minutes, but only "3天2小时" is returned. 0 returns an empty string.
    /// </summary>
    private string Func_ChangeTheMinutesToDay(string str)
    {
        int _backminutesInt = int.Parse(str);
        int _day = _backminutesInt / 1440;
        int _hou= (_backminutesInt - (_day * 24 * 60)) / 60;
        int _min = _backminutesInt - _day * 24 * 60 - _hou * 60;
        str = string.Empty;
        if (_day!=0&& _hou!=0)
        {
            str = _day + "天" + _hou + "小时";
        }
        else if (_day!=0 && _min!=0)
        {
            str = _day + "天" + _min + "分钟";
        }
        else if (_hou!=0&&_min!=0)
        {
            str = _hou + "小时" + _min + "分钟";
        }else if (_day!=0)
        {
            str = _day + "天";
        }
        else if (_hou!=0)
        {
            str = _hou + "小时";
        }
        else if(_min!=0)
        {
            str = _min + "分钟";
        }
        return str;
    }

    /// <summary>
    /// Inserts a comma before every group of three integer digits. The lazy first group takes only
    /// the leading digits left over after those groups.
    /// </summary>
    private string FN(string num)
    {
        string _backstring = string.Empty;

        // Example: "12345.67" matches with group 1 "12", group 2 capturing "345" and group 3
        // ".67", which gives "12,345.67". The match is not anchored, so characters before the
        // first digit, such as a minus sign, are not copied. Input with no digits yields an empty
        // string.
        Regex reg = new Regex(@"(\d+?)(\d{3})*(\.\d+|$)");

        Match m = reg.Match(num);
        _backstring += m.Groups[1].Value;
        for (int i = 0; i < m.Groups[2].Captures.Count; i++)
        {
            _backstring += "," + m.Groups[2].Captures[i].Value;
        }
        _backstring += m.Groups[3].Value;
        return _backstring;
    }
}
}
