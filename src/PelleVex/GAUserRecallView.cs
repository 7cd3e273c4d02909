/*
 * Builds and drives the user recall window: Func_InitView resolves every widget by fixed child
 * paths under the loaded asset, wires the buttons and locks the screen mask. Func_ShowUserRecall
 * fills the window from the static UserReCall data: the recall link as text and as a QR texture,
 * the reward slots with their claim state, and the progress markers. Clicks are reported through
 * the Exit, RequestRecallList and RequestGetAward delegates, and the owner answers by calling
 * Func_ShowRecallList or Func_UpdataAward. Two mask lock keys are kept, one for the window and one
 * for the recall list.
 */
using UnityEngine;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace PelleVex
{
/// <summary>
/// 用户召回列表视图
/// </summary>
public class GAUserRecallView : GAViewBase
{
    /// <summary>
    /// Key of the window lock taken in Func_InitView; Func_CloseUserRecall and Func_Close release
    /// it.
    /// </summary>
    private string LockKeyVar = "UserRecall";
    /// <summary>
    /// Taken in Func_ShowRecallList; released by Func_CloseRecallList and Func_Close.
    /// </summary>
    private string recallListLockKeyVar = "recalllist";//召回名单锁定键
    /// <summary>
    /// Widgets of one reward slot; Func_InitAward toggles the receive button, grey button and
    /// received icon so that exactly one of them is visible.
    /// </summary>
    public class Award
    {
        public Award() { }
        public int countVar;//螃蟹或者金豆数量
        public UILabel carbCountVar;//螃蟹或者金豆数量
        public UISprite iconVar;//奖励领取图标
        public GameObject haveReceiveIconVar;//已领取图标
        public GameObject receiveBtnVar;//领取按钮
        public GameObject receiveGreyBtnVar;//领取灰色按钮
    }

    private GameObject userRecallObjectVar;//用户召回整体窗口
    private Transform btnCloseVar;//关闭召回窗口
    private UITextSelect uitextSelectVar;//文本赋值器

    private UILabel urlLabelVar;
    private UILabel titleVar;//召回可领取的物品
    /// <summary>
    /// Func_InitAward shows index 0 for award type 0 and index 1 for award type 1.
    /// </summary>
    private GameObject[] titleSpritesVar = new GameObject[2];//标题的背景
    private UILabel[] personCountLabelsVar;//达到召回数量
    private UISprite[] processSpritesVar;//召回进度
    private Award[] awardsVar;//奖励窗口

    private UIGrid uiTableVar;//召回玩家列表
    private GameObject elementVar;//召回玩家列表
    private GameObject recallListVar;//召回名单窗口
    private List<GameObject> listDataVar = new List<GameObject>();

    /// <summary>
    /// Set by Func_GetAward when a claim is requested and read back by Func_UpdataAward when the
    /// claim succeeds; each later click overwrites it.
    /// </summary>
    private int selectGetAwardIndexVar;//选择领取的奖励序号
    private float perMoveSpeedVar = 0.1f;//拖动系数

    /// <summary>
    /// Each delegate is null-checked before it is raised, so the view runs without a listener.
    /// </summary>
    public System.Action Exit;//退出
    public System.Action RequestRecallList;//请求召回列表
    public System.Action<string> RequestGetAward;//请求领取奖励
    private UITableData uiTableDataVar;//UITable数据

    public GAUserRecallView(UIAsset asset) : base(asset) {}

    protected override void Func_InitView()
    {
        base.Func_InitView();

        Transform viewAwardWindows = null;
        Transform viewProcess = null;
        userRecallObjectVar = _view.transform.Find("Award_windows").gameObject;
        btnCloseVar = _view.transform.Find("Award_windows/Button");
        viewAwardWindows = _view.transform.Find("Award_windows/process/items");//可领取奖励
        viewProcess = _view.transform.Find("Award_windows/process/slider/items");
        uitextSelectVar = _view.transform.Find("Award_windows/RecallMethod/left/Input").GetComponent<UITextSelect>();
        urlLabelVar = _view.transform.Find("Award_windows/RecallMethod/left/Input/Label").GetComponent<UILabel>();
        Transform btnCopy = _view.transform.Find("Award_windows/RecallMethod/left/Button_copy");
        EffectButtonEvent.SetButtonCallBack(btnCopy.gameObject, true, Func_CopyCallBack, true);

        titleVar = userRecallObjectVar.transform.Find("Label_title").GetComponent<UILabel>();
        titleSpritesVar[0] = userRecallObjectVar.transform.Find("background/bg_top").gameObject;
        titleSpritesVar[1] = userRecallObjectVar.transform.Find("background/bg_top_gold").gameObject;
        EffectButtonEvent.SetButtonCallBack(btnCloseVar.gameObject, false, Func_CloseUserRecall, false);
        UIEventListener.Get(userRecallObjectVar.transform.Find("Label").gameObject).onClick = Func_MyRecall_CallBack;

        //初始化各个奖励窗口
        awardsVar = new Award[viewAwardWindows.childCount];
        // Slot i must be the child named i ("0", "1", ...); Func_GetAward relies on the same
        // naming to turn a clicked button back into an index.
        for (int i = 0; i < viewAwardWindows.childCount; i++)
        {
            Transform trans_0 = viewAwardWindows.Find(i.ToString());
            Award award = new Award();
            award.carbCountVar = trans_0.Find("Label_count").GetComponent<UILabel>();
            award.haveReceiveIconVar = trans_0.Find("Sprite_right").gameObject;
            award.receiveBtnVar = trans_0.Find("Button").gameObject;
            award.receiveGreyBtnVar = trans_0.Find("Button_grey").gameObject;
            award.iconVar = trans_0.Find("Sprite_icon").GetComponent<UISprite>();
            EffectButtonEvent.SetButtonCallBack(award.receiveBtnVar, true, Func_GetAward, true);
            awardsVar[i] = award;
        }
        //初始化召回进度
        processSpritesVar = new UISprite[viewProcess.childCount];
        // Progress markers are looked up by the names "0" upward; Func_InitProcess never recolors
        // marker 0.
        for (int i = 0; i < viewProcess.childCount; i++)
        {
            Transform trans_0 = viewProcess.Find(i.ToString());
            processSpritesVar[i] = trans_0.GetComponent<UISprite>();
        }
        //初始化到达召回数量
        personCountLabelsVar = new UILabel[] 
        {
            userRecallObjectVar.transform.Find("process/slider/Label_0").GetComponent<UILabel>(),
            userRecallObjectVar.transform.Find("process/slider/Label_1").GetComponent<UILabel>(),
            userRecallObjectVar.transform.Find("process/slider/Label_2").GetComponent<UILabel>(),
            userRecallObjectVar.transform.Find("process/slider/Label_3").GetComponent<UILabel>(),
        };


        //召回玩家列表
        recallListVar = _view.transform.Find("RecallResult").gameObject;
        Transform btnClose = recallListVar.transform.Find("Button");
        EffectButtonEvent.SetButtonCallBack(btnClose.gameObject, false, Func_CloseRecallList, false);
        Transform recallList = recallListVar.transform.Find("table/list/ChildPanel/Table");
        uiTableVar = recallList.GetComponent<UIGrid>();
        elementVar = recallList.Find("element 1").gameObject;
        // Func_ShowRecallList binds its rows through this table data, built from the grid and its
        // "element 1" child.
        uiTableDataVar = new UITableData(uiTableVar, elementVar, uiTableVar.transform);

        // The window lock is taken as soon as the view is built, before any content is shown.
        GAUIMask.InstanceVar.Func_Lock(LockKeyVar, 19);//锁定主界面
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void ShowUI()
    {
        _view.SetActive(true);
    }

    /// <summary>
    /// 分享到微信好友回调
    /// </summary>
    /// <param name="g"></param>
    private void Func_ShareWeiXinCallBack(GameObject g)
    {
        string myUserID = XDataMessage.m_GameClient.GetMyUserId();
        string myUserName = XDataMessage.m_GameClient.GetMyUserName();
        // The user name is URL-escaped so spaces and non-ASCII characters survive in the query
        // string; the same link is built in Func_SharePyqCallBack and Func_ShowUserRecall.
        string url =  GAAssetsManager.Instance.SvrConfig[100100016].url + "?c=Recall&a=index&userid=" + myUserID + "&username=" + WWW.EscapeURL(myUserName);;
        string shareTitle = GATextManager.Instance.GetByID("130091"); ;
        string shareContent = GATextManager.Instance.GetByID("130092"); ;

        Texture2D icon = (Texture2D)GAShareIconResManager.InstanceVar.Func_GetCurTextureByName("share_07");

        // The icon texture is encoded to JPG bytes and sent with the title, link and text in the
        // share payload.
        GameFacade.Instance.SendNotification("opensharecodetofriend", new ShareWxData(shareTitle, url, shareContent, icon.EncodeToJPG()));
    }


    /// <summary>
    /// 分享到朋友圈回调
    /// </summary>
    /// <param name="g"></param>
    private void Func_SharePyqCallBack(GameObject g)
    {
        string shareTitle = GATextManager.Instance.GetByID("130093");
        string shareContent = GATextManager.Instance.GetByID("130092");
        string myUserID = XDataMessage.m_GameClient.GetMyUserId();
        string myUserName = XDataMessage.m_GameClient.GetMyUserName();
        string url = GAAssetsManager.Instance.SvrConfig[100100016].url + "?c=Recall&a=index&userid=" + myUserID + "&username=" + WWW.EscapeURL(myUserName); ;

        Texture2D icon = (Texture2D)GAShareIconResManager.InstanceVar.Func_GetCurTextureByName("share_07");

        // Same payload as the friend share, with another title text and the circle notification
        // name.
        GameFacade.Instance.SendNotification("opensharecodetocircle", new ShareWxData(shareTitle, url, shareContent, icon.EncodeToJPG()));
        
    }

    private void Func_CopyCallBack(GameObject g)
    {
        Func_CopyText();
    }

    /// <summary>
    /// 复制
    /// </summary>
    private void Func_CopyText()
    {
        // IMGUI's TextEditor serves as a clipboard helper: its content is set to the link text,
        // OnFocus selects all of it, and Copy puts the selection on the system clipboard.
        TextEditor textEditor = new TextEditor();
        textEditor.content = new GUIContent(uitextSelectVar.value);
        textEditor.OnFocus();
        textEditor.Copy();
    }

    private void Func_GetAward(GameObject g)
    {
        if(g == null)
        {
            return;
        }
        // The button's parent is the slot named by its index, and the request carries the 1-based
        // number: a click in slot "2" stores 2 and requests "3".
        int index=System.Convert.ToInt32(g.transform.parent.name);
        selectGetAwardIndexVar = index;
        if (RequestGetAward != null)
        {
            RequestGetAward((index + 1).ToString());
        }
    }

    /// <summary>
    /// 更新领取后的奖励状态
    /// </summary>
    public void Func_UpdataAward()
    {
        // Only the receive button and the received icon change, on the slot from the last click.
        awardsVar[selectGetAwardIndexVar].receiveBtnVar.SetActive(false);
        awardsVar[selectGetAwardIndexVar].haveReceiveIconVar.SetActive(true);
    }

    /// <summary>
    /// 显示召回界面
    /// </summary>
    public void Func_ShowUserRecall()
    {
        userRecallObjectVar.SetActive(true);

        string myUserID = XDataMessage.m_GameClient.GetMyUserId();
        string myUserName = XDataMessage.m_GameClient.GetMyUserName();
        string url = GAAssetsManager.Instance.SvrConfig[100100016].url + "?c=Recall&a=index&userid=" + myUserID + "&username=" + WWW.EscapeURL(myUserName);
        urlLabelVar.text = url;
        uitextSelectVar.value = url;
        // The QR code is generated from the same link shown in the label.
        userRecallObjectVar.transform.Find("RecallMethod/right/Sprite_sign").GetComponent<UITexture>().mainTexture = Main.instance.Texture2dQrCode(urlLabelVar.text);

        // The label that opens the recalled-player list is hidden while recall_ucount is below 1.
        if(UserReCall.recall_ucount<1)
        {
            userRecallObjectVar.transform.Find("Label").gameObject.SetActive(false);
        }
        else
        {
            userRecallObjectVar.transform.Find("Label").gameObject.SetActive(true);
        }

        InputMng.instance.Add(btnCloseVar.gameObject, Func_CloseUserRecall);

        Func_InitAward();
        Func_InitProcess();
    }
    /// <summary>
    /// Icon names are indexed by slot; slots 0 and 1 share the first icon.
    /// </summary>
    string[] goldSpriteNameVar = { "快乐豆1", "快乐豆1","快乐豆2","快乐豆3" };
    string[] carbSpriteNameVar = { "螃蟹1","螃蟹1","螃蟹2","螃蟹3" };
    /// <summary>
    /// 初始化奖励
    /// </summary>
    private void Func_InitAward()
    {
        int type = UserReCall.award_type;//0螃蟹，1快乐豆
        //判断类型
        if (type == 0)
        {
            titleVar.text = "召回老玩家领螃蟹";
            titleSpritesVar[0].SetActive(true);
            titleSpritesVar[1].SetActive(false);
        }
        else if (type == 1)
        {
            titleVar.text = "召回老玩家领快乐豆";
            titleSpritesVar[0].SetActive(false);
            titleSpritesVar[1].SetActive(true);
        }

        // count starts at 1 and rises once per slot, so count-1 always equals i.
        int count = 1;
        for (int i = 0; i < RenvoVio.BaseCom.UserReCall.aword_value.Length; i++)
        {
            awardsVar[i].countVar = UserReCall.aword_value[i];
            if (type == 0)
            {
                awardsVar[i].carbCountVar.text = UserReCall.aword_value[i] + "只";
                awardsVar[i].iconVar.spriteName = carbSpriteNameVar[count-1];
                awardsVar[i].iconVar.MakePixelPerfect();
            }
            else
            {
                awardsVar[i].carbCountVar.text = UserReCall.aword_value[i] + "豆";
                awardsVar[i].iconVar.spriteName = goldSpriteNameVar[count-1];
                awardsVar[i].iconVar.MakePixelPerfect();
            }
            // Slot 0 has no threshold label, so personCountLabelsVar[0] keeps its text.
            if (i != 0)
            {
                personCountLabelsVar[i].text = UserReCall.aword_ucount[i].ToString();
            }
            Debug.Log("RenvoVio.BaseCom.UserReCall.get_aword_state[i]" + UserReCall.get_aword_state[i]);
            // A claimed slot (state 1) shows only the received icon; otherwise it becomes
            // claimable once recall_ucount reaches the slot's threshold aword_ucount[i]. With 3
            // players recalled and a threshold of 5, the slot shows the grey button.
            if (UserReCall.get_aword_state[i] == 1)
            {
                awardsVar[i].receiveBtnVar.SetActive(false);
                awardsVar[i].receiveGreyBtnVar.SetActive(false);
                awardsVar[i].haveReceiveIconVar.SetActive(true);
            }
            else
            {
                Debug.Log("RenvoVio.BaseCom.UserReCall.recall_ucount" + UserReCall.recall_ucount);
                if (RenvoVio.BaseCom.UserReCall.recall_ucount >= RenvoVio.BaseCom.UserReCall.aword_ucount[i])
                {
                    awardsVar[i].receiveBtnVar.SetActive(true);
                    awardsVar[i].receiveGreyBtnVar.SetActive(false);
                    awardsVar[i].haveReceiveIconVar.SetActive(false);
                }
                else
                {
                    awardsVar[i].receiveGreyBtnVar.SetActive(true);
                    awardsVar[i].receiveBtnVar.SetActive(false);
                    awardsVar[i].haveReceiveIconVar.SetActive(false);
                }
            }
            count++;
        }
    }
    /// <summary>
    /// 初始化进度方法
    /// </summary>
    private void Func_InitProcess()
    {
        int count = RenvoVio.BaseCom.UserReCall.recall_ucount;
        for (int i = 1; i < processSpritesVar.Length; i++)
        {
            Color color = processSpritesVar[i].color;
            // Marker i is opaque while i-1 < count, that is for i up to count: with count 2,
            // markers 1 and 2 get alpha 1 and the rest 0.1.
            if (i - 1 < count)
            {
                color.a = 1f;
            }
            else
            {
                color.a = 0.1f;
            }
            processSpritesVar[i].color = color;
        }
    }

    /// <summary>
    /// 请求召回玩家列表
    /// </summary>
    private void Func_MyRecall_CallBack(GameObject g)
    {
        if (RequestRecallList != null)
        {
            RequestRecallList();
        }
    }

    /// <summary>
    /// 显示召回玩家列表
    /// </summary>
    public void Func_ShowRecallList(string msg)
    {
        // Empty text or "-" means no recalled players; the list is then not opened and no lock is
        // taken.
        if (msg == string.Empty || msg == "-")//说明没有数据
        {
            return;
        }

       GameObject btnCloseGameObject= recallListVar.transform.Find("Button").gameObject;
       InputMng.instance.Add(btnCloseGameObject, Func_CloseRecallList);

        GAUIMask.InstanceVar.Func_Lock(recallListLockKeyVar, 23);
        recallListVar.SetActive(true);
        // Records are separated by ';' and name and time inside a record by the full-width comma
        // '，', so "a，t1;b，t2" binds two rows, (a, t1) and (b, t2).
        string[] names = msg.Split(';');
        List<DefaultResource[]> list = new List<DefaultResource[]>();
        for (int i = 0; i < names.Length; i++)
        {
            string[] userInfo = names[i].Split('，');
            DefaultResource[] list2 = new DefaultResource[userInfo.Length]; 
            list2[0] = new LabelResource() { uiName = "Label_name", val = userInfo[0], active = true };
            list2[1] = new LabelResource() { uiName = "Label_time", val = userInfo[1], active = true };
            list.Add(list2);
        }
        uiTableDataVar.BindData(list);
    }

    /// <summary>
    /// 关闭召回窗口
    /// </summary>
    /// <param name="g"></param>
    public void Func_CloseUserRecall(GameObject g)
    {
        // Only the window lock is released here; raising Exit makes the mediator call Func_Close,
        // which also releases the list lock, before the view is destroyed.
        GAUIMask.InstanceVar.Func_UnLock(LockKeyVar);

        userRecallObjectVar.SetActive(false);
        recallListVar.SetActive(false);
        if (Exit != null)
        {
            Exit();
        }
    }

    /// <summary>
    /// 关闭召回名单
    /// </summary>
    /// <param name="g"></param>
    public void Func_CloseRecallList(GameObject g)
    {
        // Releases only the list lock; the recall window stays open and locked.
        GAUIMask.InstanceVar.Func_UnLock(recallListLockKeyVar);
        recallListVar.SetActive(false);
    }

    /// <summary>
    /// 直接关闭
    /// </summary>
    public void Func_Close()
    {
        // Unlike Func_CloseUserRecall this does not raise Exit, so the mediator's exit path can
        // call it without looping back into itself.
        GAUIMask.InstanceVar.Func_UnLock(LockKeyVar);

        userRecallObjectVar.SetActive(false);
        recallListVar.SetActive(false);

        GAUIMask.InstanceVar.Func_UnLock(recallListLockKeyVar);//关闭召回名单
        recallListVar.SetActive(false);
    }
}
}
