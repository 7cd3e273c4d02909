/*
 * Drives a head-portrait picker. Func_InitView finds the main page, its close and next buttons,
 * the slider and the item template. Func_ShowUI then reads the player's head id from PlayerProxy
 * and pads it to nine characters. Func_CreatMainList clones one item per id into the scroll table,
 * ticks the current id and scrolls the slider to it. Clicking an item stores its label text in
 * _currroalidVar, which the next button hands to submitVar, while the close button raises
 * closeVar; either one, when a listener is attached, releases the "open change head" screen lock
 * that Func_ShowUI takes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace PelleVex
{
    //更换头像
    public class GAHeadPortraitView : GAViewBase
    {
        /// <summary>
        /// Set only when Func_ShowUI is called while _view is still null; otherwise the view object
        /// is activated directly.
        /// </summary>
        bool _isShow = false;
        public delegate void CloseEvent();
        public delegate void SubmitEvent(string headid);
        public delegate void NextEvent(string type);
        /// <summary>
        /// Raised by Func_ClosePage after the close button's tween finishes; the screen lock is
        /// released only if a handler is attached.
        /// </summary>
        public event CloseEvent closeVar;
        /// <summary>
        /// Receives _currroalidVar, the id copied from the selected item's label, when the next
        /// button's tween finishes.
        /// </summary>
        public event SubmitEvent submitVar;
        public event NextEvent nextVar;
        //选择界面
        public Dictionary<string, Transform> _panel = new Dictionary<string, Transform>();

        Transform Main_CloseBtnVar;
        Transform Main_NextBtnVar;
        //三等级
        Transform Main_SliderVar;
        List<Transform> role_type_listVar = new List<Transform>();
        //头像列表
        List<Transform> head_portrai_tlistVar = new List<Transform>();

        Transform HeadPortraitPanelVar;
        Transform MainPanelVar;
        /// <summary>
        /// Template item, the MainPage child named "0", cloned once per head id by
        /// Func_CreatMainList.
        /// </summary>
        Transform ItemPrefabVar;
        //自己信息
        PlayerProxy playerproxyVar;
        //头像id
        string _currroalidVar = string.Empty;
        public GAHeadPortraitView(UIAsset asset)
            : base(asset)
        {

        }
        /// <summary>
        /// Must run before Func_ShowUI, Func_CreatMainList and the selection methods, which all
        /// rely on the transforms found here. The lists are cleared first, but _panel.Add throws on
        /// a duplicate key, so a second call on the same instance stops at the MainPanel
        /// registration.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            role_type_listVar.Clear();
            head_portrai_tlistVar.Clear();
            HeadPortraitPanelVar = _view.transform;
            MainPanelVar = HeadPortraitPanelVar.Find("HeadPortraitPanel/MainPage");
            _panel.Add("MainPanel", MainPanelVar);
            Main_CloseBtnVar = MainPanelVar.Find("CloseBtn");
            // The close button is hidden at start; its handler is still wired below.
            Main_CloseBtnVar.gameObject.SetActive(false);
            // EffectButtonEvent plays the button tween and calls Func_ClosePage only once it
            // finishes, so closeVar fires after the animation rather than on the press.
            EffectButtonEvent.Get(Main_CloseBtnVar.gameObject).SetTarget(Main_CloseBtnVar.gameObject, Main_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(Main_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_ClosePage);

            Main_NextBtnVar = MainPanelVar.Find("NextBtn");

            Main_SliderVar = MainPanelVar.Find("Slider");
           
            EffectButtonEvent.Get(Main_NextBtnVar.gameObject).SetTarget(Main_NextBtnVar.gameObject, Main_NextBtnVar.gameObject);
            // Same pattern for the next button: Func_NextBtnEvent runs after the tween ends.
            EffectButtonEvent.Get(Main_NextBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_NextBtnEvent);

            ItemPrefabVar = MainPanelVar.Find("0");



            //mask锁屏 22-30
            GAUIMask.InstanceVar.Func_Lock("HeadPortraitMediator", 20);
        }
        /// <summary>
        /// Meant to run after Func_InitView and before Func_CreatMainList, because the list build
        /// reads _currroalidVar to decide which item to tick.
        /// </summary>
        public void Func_ShowUI()
        {
            if (_view == null)
            {
                _isShow = true;
            }
            else
            {
                _view.SetActive(true);
            }
            Func_SetPanelShow("MainPanel");
            // The proxy is fetched on every show, so the id comes from the player info current at
            // that moment.
            playerproxyVar = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Player playerVar = playerproxyVar.MyInfo;
            _currroalidVar = playerVar.HeadIDVar;
            // A stored id of "0" is swapped for a fixed nine-character default before the padding
            // check.
            if (_currroalidVar == "0")
            {
                _currroalidVar = "011000111";
            }
            // Eight-character ids get a leading zero so they compare equal to the item labels,
            // which Func_CreatMainList pads the same way; for example "12345678" becomes
            // "012345678".
            if (_currroalidVar.Length == 8)
            {
                _currroalidVar = "0" + _currroalidVar;
            }

            //mask锁屏 31-11
            GAUIMask.InstanceVar.Func_Lock("open change head", 10);
            base.Func_Show();
        }
        //显示首页
        public void Func_ShowMainPanel()
        {
            Func_SetPanelShow("MainPanel");
        }
        /// <summary>
        /// 显示二级页
        /// </summary>
        public void Func_ShowSecondPanel()
        {
            // SecondPanel is never added to _panel in Func_InitView, so with only MainPanel
            // registered this call hides MainPanel and shows nothing.
            Func_SetPanelShow("SecondPanel");
        }
        //设置界面显示
        public void Func_SetPanelShow(string panelname)
        {
            // Every registered panel is toggled, leaving only the matching one active; a name that
            // is not a key hides them all.
            foreach (KeyValuePair<string, Transform> item in _panel)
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
        /// <summary>
        ///创建主页列表
        /// </summary>
        /// <param name="list"></param>
        public void Func_CreatMainList(List<string> list)
        {
            // Old items and their textures are destroyed first, so calling this again replaces the
            // list instead of appending to it.
            Func_DestroyHeadItem();
            for (int i = 0; i < list.Count; i++)
            {
                // Each clone gets Func_SelectID as its click handler, which is how a click updates
                // _currroalidVar.
                GameObject go = GameObject.Instantiate(ItemPrefabVar.gameObject);
                UIEventListener.Get(go).onClick += Func_SelectID;
                go.transform.parent = MainPanelVar.Find("SelectRoomScroll/UiTable/").transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // The name is the item's index before it is added, padded to two digits: the first
                // item is "00", the tenth "09", the eleventh "10".
                if (head_portrai_tlistVar.Count.ToString().Length == 1)
                {
                    go.name = "0" + head_portrai_tlistVar.Count.ToString();
                }
                else
                {
                    go.name = head_portrai_tlistVar.Count.ToString();
                }

                // Only the label is padded; the icon lookup below uses the trimmed id as given.
                // For input "12345678" the texture is "headIcon_12345678" and the label reads
                // "012345678", matching the padded form of _currroalidVar.
                if (list[i].Trim().Length == 8)
                {
                    go.transform.Find("HeadIcon").GetComponent<UITexture>().mainTexture = Func_FindHeadIconToID(list[i].Trim());
                    go.transform.Find("headid").GetComponent<UILabel>().text = "0" + list[i].Trim();
                }
                else
                {
                    go.transform.Find("HeadIcon").GetComponent<UITexture>().mainTexture = Func_FindHeadIconToID(list[i].Trim()); 
                    go.transform.Find("headid").GetComponent<UILabel>().text = list[i].Trim();
                }
                string str = list[i].Trim();
                
                // The sprite name is the single character at the trimmed length minus one, so
                // "012345678" gives sprite "8".
                go.GetComponent<UISprite>().spriteName = list[i].Substring(str.Length - 1, 1);

                head_portrai_tlistVar.Add(go.transform);
            }
            // Asks the UITable to lay the new children out again, since every clone was placed at
            // the local origin.
            MainPanelVar.Find("SelectRoomScroll/UiTable/").GetComponent<UITable>().repositionNow = true;
            //初始化滑动条
            Main_SliderVar.GetComponent<UISlider>().value = 0;
            // Ticks the current id, then Func_SetID does the same and also scrolls the slider to
            // that item; both fall back to the first item when the id is not in the list.
            Func_SetMainSelect(_currroalidVar);
            Func_SetID(_currroalidVar);
        }
        /// <summary>
        /// 删除头像
        /// </summary>
        void Func_DestroyHeadItem()
        {
            // The item's texture is destroyed before the item itself, so each rebuild disposes of
            // the textures assigned in Func_CreatMainList.
            for (int i = 0; i < head_portrai_tlistVar.Count; i++)
            {
                GameObject.Destroy(head_portrai_tlistVar[i].Find("HeadIcon").GetComponent<UITexture>().mainTexture);
                GameObject.Destroy(head_portrai_tlistVar[i].gameObject);
            }
            head_portrai_tlistVar.Clear();
        }
        /// <summary>
        /// 返回首页
        /// </summary>
        /// <param name="go"></param>
        void Func_BackOffMainPage(GameObject go)
        {
            Func_ShowMainPanel();
        }
        /// <summary>
        ///选择分类
        /// </summary>
        /// <param name="go"></param>
        void Func_SelectType(GameObject go)
        {
        }
        /// <summary>
        ///进入二级页
        /// </summary>
        /// <param name="go"></param>
        void Func_NextBtnEvent(GameObject go)
        {
            // Without a submitVar listener nothing happens and the screen lock from Func_ShowUI
            // stays on.
            if (submitVar != null)
            {
                submitVar(_currroalidVar);
                //mask锁屏 31-31
                GAUIMask.InstanceVar.Func_UnLock("open change head");
            }
        }
        /// <summary>
        /// 选择头像
        /// </summary>
        /// <param name="go"></param>
        void Func_SelectID(GameObject go)
        {
            // The label text holds the padded nine-character id, so the value stored here matches
            // what Func_SetMainSelect and IsFind compare against.
            _currroalidVar = go.transform.Find("headid").GetComponent<UILabel>().text;
            Func_SetMainSelect(_currroalidVar);
        }
        /// <summary>
        /// 提交头像信息
        /// </summary>
        /// <param name="go"></param>
        void Func_SumbitBtnEvnet(GameObject go)
        {
        }
        void Func_ClosePage(GameObject go)
        {
            if (closeVar != null)
            {
                closeVar();
                //mask锁屏 31-34
                GAUIMask.InstanceVar.Func_UnLock("open change head");
            }
        }
        /// <summary>
        /// 设置对号
        /// </summary>
        /// <param name="id"></param>
        void Func_SetMainCheck(string id)
        {
            // Only the check marks change here; the toggle values and sprite colours are left as
            // they are.
            for (int i = 0; i < head_portrai_tlistVar.Count; i++)
            {
                if (head_portrai_tlistVar[i].Find("headid").GetComponent<UILabel>().text == id)
                {
                    head_portrai_tlistVar[i].Find("check").gameObject.SetActive(true);
                }
                else
                {
                    head_portrai_tlistVar[i].Find("check").gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 设置对号
        /// </summary>
        /// <param name="id"></param>
        void Func_SetSecondCheck(string id)
        {
        }
        /// <summary>
        /// 刷新时设置为默认的头像
        /// </summary>
        void Func_SetID(string headid)
        {
            // Index passed to SetSlider; it stays 0 unless a matching item is found in the last
            // branch.
            int setValue = 0;
            // An id of "0" and an id not present among the labels both select the first item and
            // do not move the slider; with an empty list neither loop runs.
            if (headid == "0")
            {
                for (int i = 0; i < head_portrai_tlistVar.Count; i++)
                {
                    if (i == 0)
                    {
                        head_portrai_tlistVar[0].GetComponent<UIToggle>().value = true;
                        head_portrai_tlistVar[0].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                        head_portrai_tlistVar[0].Find("check").gameObject.SetActive(true);
                    }
                    else
                    {
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = false;
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(false);
                    }
                }
            }
            else if (!IsFind(headid))
            {
                for (int i = 0; i < head_portrai_tlistVar.Count; i++)
                {
                    if (i == 0)
                    {
                        head_portrai_tlistVar[0].GetComponent<UIToggle>().value = true;
                        head_portrai_tlistVar[0].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                        head_portrai_tlistVar[0].Find("check").gameObject.SetActive(true);
                    }
                    else
                    {
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = false;
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < head_portrai_tlistVar.Count; i++)
                {
                    if (headid == head_portrai_tlistVar[i].Find("headid").GetComponent<UILabel>().text)
                    {
                        // Items in the first half keep their index; later ones are shifted back by
                        // 15. With 40 items a match at index 25 gives 10, and one at index 5 gives
                        // 5.
                        if (i < head_portrai_tlistVar.Count / 2)
                        {
                            setValue = i;
                        }
                        else
                        {
                            setValue = i - 15;
                        }
                        // Only the matched item's sprite colour is set to opaque white; the others
                        // keep their current colour.
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = true;
                        head_portrai_tlistVar[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(true);
                    }
                    else
                    {
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = false;
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(false);
                    }
                }
                // Started on Main.instance because this view class has no coroutine runner of its
                // own.
                Main.instance.StartCoroutine(SetSlider(setValue));
            }

        }

        /// <summary>
        /// Same selection rules as Func_SetID, without the slider move; this is what a click on an
        /// item triggers.
        /// </summary>
        void Func_SetMainSelect(string headid)
        {
            if (headid == "0")
            {
                for (int i = 0; i < head_portrai_tlistVar.Count; i++)
                {
                    if (i == 0)
                    {
                        head_portrai_tlistVar[0].GetComponent<UIToggle>().value = true;
                        head_portrai_tlistVar[0].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                        head_portrai_tlistVar[0].Find("check").gameObject.SetActive(true);
                    }
                    else
                    {
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = false;
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(false);
                    }
                }
            }
            else if (!IsFind(headid))
            {
                for (int i = 0; i < head_portrai_tlistVar.Count; i++)
                {
                    if (i == 0)
                    {
                        head_portrai_tlistVar[0].GetComponent<UIToggle>().value = true;
                        head_portrai_tlistVar[0].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                        head_portrai_tlistVar[0].Find("check").gameObject.SetActive(true);
                    }
                    else
                    {
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = false;
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < head_portrai_tlistVar.Count; i++)
                {
                    if (headid == head_portrai_tlistVar[i].Find("headid").GetComponent<UILabel>().text)
                    {
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = true;
                        head_portrai_tlistVar[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(true);
                    }
                    else
                    {
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = false;
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(false);
                    }
                }
            }
        }

        IEnumerator SetSlider(int index)
        {
            // Waits for the end of the frame, so the slider is set after the rest of this frame's
            // work, including the table reposition requested in Func_CreatMainList.
            yield return new WaitForEndOfFrame();
            // The divisor uses integer division: with 40 items it is 20, so index 10 gives 0.5,
            // and index 15 gives 0.75.
            float value = float.Parse(index.ToString()) / (head_portrai_tlistVar.Count / 2);
            // Values above 0.7 pin the slider to the end; in the 40-item example index 15 (0.75)
            // lands at 1.
            if (value > 0.7f)
            {
                Main_SliderVar.GetComponent<UISlider>().value = 1f;
            }
            else
            {
                // Here the divisor is (Count - 1) / 2 in integer maths: with 40 items it is 19, so
                // index 10 gives 10 / 19, about 0.526.
                Main_SliderVar.GetComponent<UISlider>().value = float.Parse(index.ToString()) / ((head_portrai_tlistVar.Count - 1) / 2);
            }
        }

        /// <summary>
        /// Same three cases as Func_SetMainSelect: "0" or an unknown id ticks the first item,
        /// otherwise the item whose label equals headid.
        /// </summary>
        void Func_SetSecondSelect(string headid)
        {
            if (headid == "0")
            {
                for (int i = 0; i < head_portrai_tlistVar.Count; i++)
                {
                    if (i == 0)
                    {
                        head_portrai_tlistVar[0].GetComponent<UIToggle>().value = true;
                        head_portrai_tlistVar[0].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                        head_portrai_tlistVar[0].Find("check").gameObject.SetActive(true);
                    }
                    else
                    {
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = false;
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(false);
                    }
                }
            }
            else if (!IsFind(headid))
            {
                for (int i = 0; i < head_portrai_tlistVar.Count; i++)
                {
                    if (i == 0)
                    {
                        head_portrai_tlistVar[0].GetComponent<UIToggle>().value = true;
                        head_portrai_tlistVar[0].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                        head_portrai_tlistVar[0].Find("check").gameObject.SetActive(true);
                    }
                    else
                    {
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = false;
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < head_portrai_tlistVar.Count; i++)
                {
                    if (headid == head_portrai_tlistVar[i].Find("headid").GetComponent<UILabel>().text)
                    {
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = true;
                        head_portrai_tlistVar[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(true);
                    }
                    else
                    {
                        head_portrai_tlistVar[i].GetComponent<UIToggle>().value = false;
                        head_portrai_tlistVar[i].Find("check").gameObject.SetActive(false);
                    }
                }
            }

        }

        /// <summary>
        /// Linear search comparing each item's label text with id exactly, so "12345678" does not
        /// match a label of "012345678".
        /// </summary>
        bool IsFind(string id)
        {
            foreach (Transform item in head_portrai_tlistVar)
            {
                if (item.Find("headid").GetComponent<UILabel>().text == id)
                {
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// 通过服务器头像ID取到头像资源
        /// ps：与资源组约定好,服务器提供的头像ID与资源组提供的头像ID一一对应，头像资源名就叫”headIcon_头像ID“
        /// </summary>
        /// <param name="id">头像ID</param>
        /// <returns></returns>
        public static Texture2D Func_FindHeadIconToID(string id)
        {
            Texture2D headTexture;
            try
            {
                // The resource name is "headIcon_" plus the id as passed, so callers must already
                // use the form the resources are named by.
                headTexture = (Texture2D)GAHeadIconResManager.InstanceVar.Func_GetCurTextureByName("headIcon_" + id);
            }
            catch (Exception e)
            {
                //默认头像ID为-1，对应资源组的headIcon_-1
                headTexture = (Texture2D)GAHeadIconResManager.InstanceVar.Func_GetCurTextureByName("headIcon_" + -1);
            }
            // Any exception from the lookup or the cast is replaced by the "headIcon_-1" texture;
            // a null result is not an exception and is returned as is.
            return headTexture;
        }

        /// <summary>
        /// 得到一个随机头像
        /// ps:通过父节点HeadIcon下的子物体取到UITexture,返回其mainTexture
        /// 随机生成一个下标,从子物体的个数中决定
        /// 返回头像资源的引用
        /// </summary>
        /// <returns></returns>
        public static Texture2D Func_GetRandomIcon()
        {

            Texture2D texture2d = null;
            // Reads the child count of the alert mediator's _panelVar, while the child itself is
            // taken from that panel's HeadIcon node.
            GAAlertMediator ghhallVar = GameFacade.Instance.RetrieveMediator("AlertMediator") as GAAlertMediator;
            //取到头像的数量
            int childCount = ghhallVar.ViewComponent._panelVar.childCount;
            //生成一个随机下标，从1号开始算起
            int randomIndex = UnityEngine.Random.Range(1, childCount);
            //取到头像资源的Texture2d实例
            try
            {
                // Random.Range with int arguments excludes the upper bound, so randomIndex runs
                // from 1 to childCount - 1; an index past the end of HeadIcon's children throws
                // and leads to the fallback below.
                GameObject go = ghhallVar.ViewComponent._panelVar.FindChild("HeadIcon/").GetChild(randomIndex).gameObject;
                texture2d = (Texture2D)go.GetComponent<UITexture>().mainTexture;
            }
            catch (Exception e)
            {
                //默认头像为-1
                GameObject go = ghhallVar.ViewComponent._panelVar.FindChild("HeadIcon/-1").gameObject;
                // Fallback texture comes from the HeadIcon child named "-1".
                texture2d = (Texture2D)go.GetComponent<UITexture>().mainTexture;
            }
            return texture2d;

        }
        //外部调用方法
        public void fal()
        {
            // Runs only the base initialisation, not the lookups and button wiring in this class's
            // Func_InitView override.
            base.Func_InitView();
        }
    }

}
