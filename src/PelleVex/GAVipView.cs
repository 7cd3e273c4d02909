/*
 * Shows the VIP panel: the player's current grade with progress toward the next grade, and a
 * scrolling list of seven grade entries cloned from a template. Func_InitView looks up child
 * objects by path and registers button callbacks, and these forward the clicked object's name
 * through buttonEvent. ShowUI reads the grade, icons and remaining cost from the room proxy and
 * the texts from GATextManager. It then fills the list and starts a coroutine that sets the scroll
 * bar at the end of the frame.
 */
using UnityEngine;
using System.Collections;
using PelleVex;

namespace PelleVex
{
    public class GAVipView : GAViewBase
    {
        /// <summary>
        /// Carries the clicked button's GameObject name, such as "btn_close", to whoever
        /// subscribes.
        /// </summary>
        public System.Action<string> buttonEvent;

        private GARoomProxy roomProxyVar;
        //全vip信息
        private GameObject gridObjVar;
        private GameObject elementObjVar;
        private UIGrid uigrideVar;
        private UIScrollView uiscrollViewVar;
        private UIScrollBar uiscrollbarVar;
        //当前vip信息
        private GameObject vipInfoObjVar;
        private GameObject btnChongzhi;
        private UITexture uitextureCurrVar;
        private UITexture uitextureNextVar;
        private UILabel uilabelInfoVar;
        private UISlider uisliderVar;

        public GAVipView(UIAsset asset) : base(asset)
        {

        }

        /// <summary>
        /// Every path lookup here must match the UI asset's hierarchy; a missing child makes Find
        /// return null, and the call that follows then throws.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            roomProxyVar = GameFacade.Instance.RetrieveProxy ("RoomProxy") as GARoomProxy;
            gridObjVar = _view.transform.Find("ScrollView/Grid").gameObject;
            elementObjVar = _view.transform.Find("Object").gameObject;
            uigrideVar = gridObjVar.GetComponent<UIGrid>();
            uiscrollViewVar = _view.transform.Find("ScrollView").GetComponent<UIScrollView>();
            uiscrollbarVar = _view.transform.Find("Scroll Bar").GetComponent<UIScrollBar>();

            EffectButtonEvent.SetButtonCallBack(_view.transform.Find("btn_close").gameObject, false, Func_ButtonClick, false);
            // The close button is also registered with InputMng, in addition to the click callback
            // above.
            InputMng.instance.Add(_view.transform.Find("btn_close").gameObject, Func_ButtonClick);

            vipInfoObjVar = _view.transform.Find("VIPinfo").gameObject;
            uitextureCurrVar = _view.transform.Find("VIPinfo/VIP_current").GetComponent<UITexture>();
            uitextureNextVar = _view.transform.Find("VIPinfo/VIP_next").GetComponent<UITexture>();
            uisliderVar = _view.transform.Find("VIPinfo/Progress Bar").GetComponent<UISlider>();
            uilabelInfoVar = _view.transform.Find("VIPinfo/Lab_TipTable").GetComponent<UILabel>();
            btnChongzhi = _view.transform.Find ("btn_chongzhi").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnChongzhi,true, Func_ButtonClick, false);
        }

        public void ShowUI()
        {
            _view.SetActive(true);

            //等级为7就没有下一级vip信息
            if (roomProxyVar.Func_GetMyVipGrade != 7)
            {
                // Below grade 7 there is a next grade, so the label, both icons and the progress
                // bar describe the step from the current grade to grade + 1.
                uilabelInfoVar.text = GATextManager.Instance.GetByID("180013", roomProxyVar.Func_GetMyVipGrade.ToString(), (roomProxyVar.Func_GetMyVipGrade + 1).ToString(), roomProxyVar.Func_GetNextVipNeedMoney.ToString());
                uitextureCurrVar.mainTexture = roomProxyVar.Func_GetVipIcon();
                uitextureNextVar.mainTexture = roomProxyVar.Func_GetVipIcon(roomProxyVar.Func_GetMyVipGrade + 1);
                vipInfoObjVar.SetActive(true);
                // Text 180015 is split into ';' entries indexed by grade, and the second comma
                // field of the current entry is used as the total cost of that step.
                var n = GATextManager.Instance.GetByID("180015").Split(';');
                var allCost = System.Convert.ToInt32(n[roomProxyVar.Func_GetMyVipGrade].Split(',')[1]);
                var isShrink = allCost - roomProxyVar.Func_GetNextVipNeedMoney;
                // Progress is the share already paid: with a total of 1000 and 250 still needed,
                // the bar shows (1000 - 250) / 1000 = 0.75.
                uisliderVar.value = isShrink * 1.0f / allCost;

            }
            else
            {
                // At grade 7 the label is cleared, the icons use grade 6 and the parameterless
                // icon call, and the bar is full.
                uilabelInfoVar.text = string.Empty;
                vipInfoObjVar.SetActive(true);
                uitextureCurrVar.mainTexture = roomProxyVar.Func_GetVipIcon(roomProxyVar.Func_GetMyVipGrade - 1);
                uitextureNextVar.mainTexture = roomProxyVar.Func_GetVipIcon();
                uisliderVar.value = 1.0f;
            }
            //7个vip信息列表，0到6个vip level

            GameObject[] element = new GameObject[8];
            // i is the 1-based grade used for sprite names and the highlight, and index is the
            // 0-based slot and text offset; e.g. i = 3 gives sprite vip3_L and text ID 180004.
            for (int i = 1, index = 0; i <= 7; ++i, ++index)
            {
                element[index] = Func_CreateElement(index);
                // Only the entry whose grade equals the player's grade gets the current-grade
                // background.
                if (i == roomProxyVar.Func_GetMyVipGrade)
                {
                    element[index].transform.Find("bg_currentVIP").gameObject.SetActive(true);
                    element[index].transform.Find("bg_VIP").gameObject.SetActive(false);
                }
                else
                {
                    element[index].transform.Find("bg_currentVIP").gameObject.SetActive(false);
                    element[index].transform.Find("bg_VIP").gameObject.SetActive(true);
                }
                //设置icon
                element[index].transform.Find("Spr_VIPlevel").GetComponent<UISprite>().spriteName = ("vip" + i + "_L");
                //设置lable
                element[index].transform.Find("Label")
                    .GetComponent<UILabel>()
                    .text = GATextManager.Instance.GetByID((180002 + index).ToString());
                //不要第七个竖线了
                if (i == 7)
                {
                    // The last entry hides its "Sprite" child, which the other six entries show.
                    element[index].transform.Find("Sprite").gameObject.SetActive(false);
                }
                else
                {
                    element[index].transform.Find("Sprite").gameObject.SetActive(true);
                }
            }
            uigrideVar.Reposition();

            // The coroutine runs on Main.instance and starts after Reposition has arranged the new
            // entries.
            Main.instance.StartCoroutine(Func_SetSlider(roomProxyVar.Func_GetMyVipGrade));
        }

        IEnumerator Func_SetSlider(int index)
        {
            yield return new WaitForEndOfFrame();
            // The scroll position depends on the grade: below 4 it is at the start, 5 or more puts
            // it at the end, and grade 4 gives 4 / 8 = 0.5.
            if (index < 4)
            {
                uiscrollbarVar.value = 0;
            }
            else if (index >= 5)
            {
                uiscrollbarVar.value = 1;
            }
            else
            {
                uiscrollbarVar.value = index / 8f;
            }
        }

        GameObject Func_CreateElement(int index)
        {
            //then the transform.position will be the world position
            //when do not set the prefab position
            GameObject circlePrefab = GameObject.Instantiate<GameObject>(elementObjVar);
            // Local position and scale are reset after parenting so each clone starts at the
            // grid's origin, and Reposition later arranges the clones.
            circlePrefab.transform.parent = gridObjVar.transform;
            circlePrefab.transform.localPosition = Vector3.zero;
            circlePrefab.transform.localScale = Vector3.one;
            circlePrefab.name = "vip" + index;
            circlePrefab.SetActive(true);
            return circlePrefab;
        }

        void Func_ButtonClick(GameObject g)
        {
            if (buttonEvent != null)
            {
                buttonEvent(g.name);
            }
        }
    }
}
