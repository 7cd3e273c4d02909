/*
 * Builds and shows the scrolling recharge and backpack log lists in an NGUI panel. Func_InitView
 * looks up child objects by path, registers the two sub-panels for Func_SetPanelShow and
 * subscribes drag and update handlers, which Func_DectroyUpdateEvent removes again. Each list
 * builder destroys the rows of the previous build, clones a row template once per entry into the
 * matching scroll view's Table, then asks the table to re-layout and resets the scroll bar after a
 * short delay. Closing is delegated to closeVar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
public class GALogView : GAViewBase
{
    private bool _isShowVar = false;
    private Transform RechargePrefabVar = null;
    private Transform BackPackPrefabVar = null;
    private Transform _panelVar = null;
    private Transform RechargePanelVar = null;
    private Transform BackPackPanelVar = null;
    private Transform TitelVar = null;
    private Transform tipsVar = null;
    private Transform RechargeScrollViewVar = null;
    private Transform RechargeScrollBarVar = null;
    private Transform BackPackScrollViewVar = null;
    private Transform BackPackScrollBarVar = null;
    private Transform CloseBtnVar = null;
    /// <summary>
    /// Every row cloned by either builder, kept so the next build can destroy them all whichever
    /// panel they belong to.
    /// </summary>
    private List<GameObject> gameobjectlistVar = null;
    /// <summary>
    /// Maps "RechargePanel" and "BackPackPanel" to their panel transforms; Func_SetPanelShow
    /// switches by these keys.
    /// </summary>
    public Dictionary<string, Transform> _panellistVar = null;
    /// <summary>
    /// Invoked by Func_CloseLogPanel; when null, closing does nothing.
    /// </summary>
    public Action closeVar;
    bool _canSpring = true;
    public int currmainpageindex = 1;

    public GALogView(UIAsset asset) : base(asset)
    {
        _panellistVar = new Dictionary<string, Transform>();
    }

    protected override void Func_InitView()
    {
        base.Func_InitView();
        // Recreated so the two Add calls below start from an empty map; Dictionary.Add throws on a
        // key already present.
        _panellistVar = new Dictionary<string, Transform>();
        gameobjectlistVar = new List<GameObject>();
        _panelVar = _view.transform;
        RechargePanelVar = _panelVar.Find("RechargeLogPanel");
        _panellistVar.Add("RechargePanel", RechargePanelVar);
        BackPackPanelVar = _panelVar.Find("BackPackLogPanel");
        _panellistVar.Add("BackPackPanel", BackPackPanelVar);
        RechargePrefabVar = _panelVar.Find("RechargeLogPanel/RechargeItem");
        BackPackPrefabVar = _panelVar.Find("BackPackLogPanel/BackPackItem");
        RechargeScrollViewVar = _panelVar.Find("RechargeLogPanel/RechargeScrollView");
        BackPackScrollViewVar = _panelVar.Find("BackPackLogPanel/BackPackScrollView");
        RechargeScrollBarVar = _panelVar.Find("RechargeLogPanel/Scroll Bar");
        BackPackScrollBarVar = _panelVar.Find("BackPackLogPanel/Scroll Bar");
        TitelVar = _panelVar.Find("Tlite");
        tipsVar = _panelVar.Find("tips");
        CloseBtnVar = _panelVar.Find("CloseBtn");
        EffectButtonEvent.Get(CloseBtnVar.gameObject).SetTarget(CloseBtnVar.gameObject);
        // Func_CloseLogPanel is registered as the close button's tween-finish callback.
        EffectButtonEvent.Get(CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_CloseLogPanel);
        EffectButtonEvent.Get(CloseBtnVar.gameObject).IsPressTruePlaySound = false;
        RechargeScrollViewVar.GetComponent<UIScrollView>().onDragFinished += Func_RechargeItemDragFinished;
        RechargeScrollViewVar.GetComponent<UIScrollView>().onDragStarted += Func_RechargeItemDragStarted;
        BackPackScrollViewVar.GetComponent<UIScrollView>().onDragFinished += Func_BackPackItemDragFinished;
        BackPackScrollViewVar.GetComponent<UIScrollView>().onDragStarted += Func_BackPackItemDragStarted;
        // Subscribed on each init; Func_DectroyUpdateEvent must run before the view is dropped or
        // Main keeps invoking Func_AddData.
        Main.updateEvent += Func_AddData;
        currmainpageindex = 1;
    }

    /// <summary>
    /// If the view object does not exist yet, only records the request in _isShowVar; otherwise
    /// activates it directly.
    /// </summary>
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
    }

    void Func_RechargeItemDragFinished()
    {
    }
    void Func_RechargeItemDragStarted()
    {
    }
    void Func_BackPackItemDragFinished()
    {
    }
    void Func_BackPackItemDragStarted()
    {
    }
    /// <summary>
    /// Registers the close button with InputMng and clears earlier rows on every call, so an empty
    /// list shows only the tip from text ID 110048. dou and state must be numeric strings, since
    /// double.Parse and int.Parse throw FormatException otherwise.
    /// </summary>
    public void Func_InitRecharegUIList(List<GALogProxy.RechargeData> list)
    {
        InputMng.instance.Add(CloseBtnVar.gameObject, Func_CloseLogPanel);
        Func_DectoryLogList();
        if (list.Count <= 0)
        {
            Func_SetTipsText(GATextManager.Instance.GetByID("110048"));
            return;
        }
        Func_SetTipsText(string.Empty);
        for (var i = 0; i < list.Count; i++)
        {
            var gameobject = GameObject.Instantiate(RechargePrefabVar.gameObject);
            gameobject.transform.Find("Payment/text").GetComponent<UILabel>().text = list[i].channel + " 付费：[ffd700]" + list[i].amount + "[-] 元";
            gameobject.transform.Find("OrderInfo/Order/text").GetComponent<UILabel>().text = list[i].ordernumber;
            gameobject.transform.Find("OrderInfo/OrderTime/text").GetComponent<UILabel>().text = list[i].timer;
            gameobject.transform.Find("Denomination").GetComponent<UILabel>().text = "[ffd700]" + Func_TransformTextUnit(double.Parse(list[i].dou));
            gameobject.transform.Find("PayState").GetComponent<UISprite>().MakePixelPerfect();
            // States 0 and 1 share one label and the state0 sprite; state 2 gets its own label and
            // the state2 sprite; any other value keeps the template's label and sprite.
            switch (int.Parse(list[i].state))
            {
                case 0:
                case 1:
                    gameobject.transform.Find("PayState/text").GetComponent<UILabel>().text = "[aa2200]充值失败";
                    gameobject.transform.Find("PayState").GetComponent<UISprite>().spriteName = "state0";
                    break;
                case 2:
                    gameobject.transform.Find("PayState/text").GetComponent<UILabel>().text = "[22aa00]充值成功";
                    gameobject.transform.Find("PayState").GetComponent<UISprite>().spriteName = "state" + list[i].state;
                    break;
                default: break;
            }
            gameobject.transform.parent = RechargeScrollViewVar.Find("Table").transform;
            // Indices 0 to 9 get a leading zero, so names 00 to 99 compare as strings in row
            // order.
            if (i.ToString().Length == 1)
            {
                gameobject.name = "0" + i.ToString();
            }
            else
            {
                gameobject.name = i.ToString();
            }
            // Setting transform.parent keeps the world position, so local position and scale are
            // reset to place the clone in the table's space.
            gameobject.transform.localPosition = Vector3.zero;
            gameobject.transform.localScale = Vector3.one;
            gameobjectlistVar.Add(gameobject);
        }
        // UITable applies the layout on a later update rather than at once, which is why the
        // scroll bar is reset from a delayed coroutine.
        RechargeScrollViewVar.Find("Table").GetComponent<UITable>().repositionNow = true;
        Main.instance.StartCoroutine(Func_SetScrollBar(RechargeScrollBarVar.gameObject));

    }
    /// <summary>
    /// After a 0.03-second wait, sets the scroll bar on go to 0; if go has no UIScrollBar nothing
    /// changes.
    /// </summary>
    IEnumerator Func_SetScrollBar(GameObject go)
    {
        yield return new WaitForSeconds(0.03f);
        if (go.GetComponent<UIScrollBar>())
        {
            go.GetComponent<UIScrollBar>().value = 0;
        }
    }

    public void Func_InitBackPackLogUIList(List<GALogProxy.BackPackLogData> list)
    {
        InputMng.instance.Add(CloseBtnVar.gameObject, Func_CloseLogPanel);
        Func_DectoryLogList();
        if (list.Count <= 0)
        {
            Func_SetTipsText(GATextManager.Instance.GetByID("100071"));
            return;
        }
        Func_SetTipsText(string.Empty);
        for (var i = 0; i < list.Count; i++)
        {
            var gameobject = GameObject.Instantiate(BackPackPrefabVar.gameObject);
            var background = gameobject.GetComponent<UISprite>();
            // Alternates the row background between sprites 0底 and 1底 by row parity.
            var bool_BackgroundInt = i % 2;
            background.spriteName = bool_BackgroundInt.ToString() + "底";
            gameobject.transform.Find("timer").GetComponent<UILabel>().text = list[i].timer;
            gameobject.transform.Find("changes_reason").GetComponent<UILabel>().text = list[i].changes_reason;
            // A negative change gets one color tag, zero or positive another; changes_num must
            // parse as an int.
            gameobject.transform.Find("changes_num").GetComponent<UILabel>().text = ((int.Parse(list[i].changes_num)) < 0 ? "[aa0000]" : "[338b19]") + list[i].changes_num;
            gameobject.transform.Find("remaining").GetComponent<UILabel>().text = list[i].remaining;

            gameobject.transform.parent = BackPackScrollViewVar.Find("Table").transform;
            if (i.ToString().Length == 1)
            {
                gameobject.name = "0" + i.ToString();
            }
            else
            {
                gameobject.name = i.ToString();
            }
            gameobject.transform.localPosition = Vector3.zero;
            gameobject.transform.localScale = Vector3.one;
            gameobjectlistVar.Add(gameobject);
        }
        BackPackScrollViewVar.Find("Table").GetComponent<UITable>().repositionNow = true;
        Main.instance.StartCoroutine(Func_SetScrollBar(BackPackScrollBarVar.gameObject));
    }

    public void Func_CloseLogPanel(GameObject go)
    {
        if (closeVar != null)
            closeVar();
    }

    /// <summary>
    /// Destroys every tracked row and empties the list; Unity delays the actual destruction until
    /// after the current update loop.
    /// </summary>
    private void Func_DectoryLogList()
    {
        for (var i = 0; i < gameobjectlistVar.Count; i++)
        {
            GameObject.Destroy(gameobjectlistVar[i]);
        }
        gameobjectlistVar.Clear();
    }



    /// <summary>
    /// Picks the unit by the length of the number's text, which counts digits plus any sign or
    /// decimal point. 1234 has 4 characters and is returned as is; 56789 has 5 and becomes 5.6789
    /// plus text 260003; 123456789 has 9 and becomes 1.23456789 plus text 260004.
    /// </summary>
    private string Func_TransformTextUnit(double var)
    {
        var length = var.ToString().Length;
        if (length < 5)
        {
            return var.ToString();
        }
        else if (length >= 5 && length < 9)
        {
            var text1 = var / 10000;
            return text1.ToString() + GATextManager.Instance.GetByID("260003");
        }
        else
        {
            var text1 = var / 100000000f;
            return text1.ToString() + GATextManager.Instance.GetByID("260004");
        }
    }

    /// <summary>
    /// Activates the panel whose key matches and deactivates all others; an unknown name hides
    /// both.
    /// </summary>
    public void Func_SetPanelShow(string panelname)
    {
        foreach (KeyValuePair<string, Transform> item in _panellistVar)
        {
            if (item.Key == panelname)
            {
                item.Value.gameObject.SetActive(true);
            }
            else
            {
                item.Value.gameObject.SetActive(false);
            }
        }
    }

    public void Func_SetTitelText(string text)
    {
        TitelVar.GetComponent<UILabel>().text = text;
    }

    public void Func_SetTipsText(string text)
    {
        tipsVar.GetComponent<UILabel>().text = text;
    }


    /// <summary>
    /// Removes every subscription made in Func_InitView, so the scroll views and Main stop
    /// referencing this view's handlers.
    /// </summary>
    public void Func_DectroyUpdateEvent()
    {
        RechargeScrollViewVar.GetComponent<UIScrollView>().onDragFinished -= Func_RechargeItemDragFinished;
        RechargeScrollViewVar.GetComponent<UIScrollView>().onDragStarted -= Func_RechargeItemDragStarted;
        BackPackScrollViewVar.GetComponent<UIScrollView>().onDragFinished -= Func_BackPackItemDragFinished;
        BackPackScrollViewVar.GetComponent<UIScrollView>().onDragStarted -= Func_BackPackItemDragStarted;
        Main.updateEvent -= Func_AddData;
    }

    /// <summary>
    /// Runs whenever Main.updateEvent fires; returns at once while the view object does not exist.
    /// </summary>
    void Func_AddData()
    {
        if (_view == null)
        {
            return;
        }
        var recharge = RechargeScrollViewVar.GetComponent<SpringPanel>();
        var backpack = BackPackScrollViewVar.GetComponent<SpringPanel>();
        if (backpack != null)
        {

        }
        if (recharge != null)
        {
        }
    }
}
}
