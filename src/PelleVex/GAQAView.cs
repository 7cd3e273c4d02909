/*
 * Runs the player feedback panel of a Unity NGUI interface, with a tab for writing feedback and a
 * tab for the list of past feedback and replies. Func_InitView binds the child objects by path,
 * wires the tab, submit and back buttons, and then picks the starting tab from
 * GAQAProxy.toReplyVar. User actions are reported outward through five events (upload, submit,
 * back, back to center, cancel upload), and each is raised only when a handler is subscribed. The
 * owner sends data back in through Func_CreatList, Func_Texture2D and Func_UploadImageSuccessful.
 * Func_ShowUI can be called before the view exists; it sets a flag that Func_InitView reads later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using XLua;
using UnityEngine;
namespace PelleVex
{
    [Hotfix]
	public class GAQAView : GAViewBase
     {
         public delegate void UpLoadImage();//手机软件有图片必须上传
         public delegate void Submit();//发表意见
         public delegate void BackOff();//返回
         public delegate void BackCenter();
         public delegate void CancelUpLoadEvent();
         public Transform uploadtextureVar;
         /// <summary>
         /// Backing delegates for the custom events below; the add and remove accessors only
         /// combine or remove handlers, so each stays null until something subscribes.
         /// </summary>
         private UpLoadImage _uploadImageEvent;
         private Submit _submitEvent; 
         private BackOff _backOffEvent;
         private BackCenter _backCenterEvent;
         /// <summary>
         /// Set by Func_Texture2D to the full path of the chosen image.
         /// </summary>
         public string _urlVar;
         private CancelUpLoadEvent _cancelUpLoadEvent;

				/// <summary>
				/// 图片格式
				/// </summary>
				public string imagetypeVar;

         private UIInput _contentOfTheFeedbackVar;
         private Transform QA_PanelVar;
         private Transform Feedback_BtnVar;//反馈 tab
         private Transform Record_BtnVar;//记录 tab

         private Transform FeedbackPageVar;//反馈界面
         private Transform RecordPageVar;//记录界面

         private Transform Submit_BtnVar;//提交按钮


         private Transform FeedbackPage_titelVar;//反馈界面标题

         private Transform BackOff_BtnVar;//返回按钮

         private Transform FeedbackInputVar;//输入框

         private Transform Nothing_BKVar;//没有反馈意见时提示文本

         private Transform Tell_textVar;//手机提示文本

         private Transform ErrorboxVar;//输入提示框

         private Transform text_unchoose_feedbackVar;//选择提意见的子物体
         private Transform Tab_BK_feedbackVar;//选择意见返回框子物体
         private Transform text_choose_feedbackVar;//未选择意见选项

         private Transform text_unchoose_RecordVar;//选择记录的子物体
         private Transform Tab_BK_recordVar;//选择记录返回框子物体
         private Transform text_choose_recordVar;//未选择返回记录

         private Transform TelIconVar;//手机图标

         private GameObject ItemPrefabVar;//列表预制体
         private Transform _feedbackPageVar;
         private Transform _recordPageVar;
         private UISlider _recordBarVar;//滚动条
         private UITable itemtableVar;
         /// <summary>
         /// Holds every record row GameObject cloned by Func_CreatList; Func_DestroyObject destroys
         /// them and empties the list before each rebuild.
         /// </summary>
         private ArrayList ItemListVar = new ArrayList();//记录的列表

         /// <summary>
         /// Set by Func_ShowUI when it is called before _view exists; Func_InitView reads it to
         /// activate the view once it is built.
         /// </summary>
         private bool _isShowVar;

         public GAQAView(UIAsset asset)
             : base(asset)
        {
            
        }

         public event UpLoadImage euploadVar
         {
             add
             {
                 _uploadImageEvent += value;
             }
             remove
             {
                 _uploadImageEvent -= value;
             }
         }

         public event Submit esubmitVar
         {
             add
             {
                 _submitEvent += value;
             }
             remove
             {
                 _submitEvent -= value;
             }
         }

         public event BackOff backVar
         {
             add
             {
                 _backOffEvent += value;
             }
             remove
             {
                 _backOffEvent -= value;
             }
         }

         public event BackCenter backcenterVar
         {
             add
             {
                 _backCenterEvent += value;
             }
             remove
             {
                 _backCenterEvent -= value;
             }
         }
         
         public event CancelUpLoadEvent canceleventVar
         {
             add
             {
                 _cancelUpLoadEvent += value;
             }
             remove
             {
                 _cancelUpLoadEvent -= value;
             }
         }

         /// <summary>
         /// Everything after base.Func_InitView relies on _view, because every lookup is a Find
         /// relative to its transform, and a wrong path returns null and fails at the first use.
         /// </summary>
         protected override void Func_InitView()
         {
             base.Func_InitView();
             QA_PanelVar = _view.transform;

             uploadtextureVar = QA_PanelVar.Find("FeedbackPage/SpecialPanel/ImageUpload");


             Feedback_BtnVar = QA_PanelVar.Find("tab_object/feed/Feedback_Btn");

             Record_BtnVar = QA_PanelVar.Find("tab_object/record/Record_Btn");
             // Tab clicks only switch the tab highlight through Func_ShowChoose.
             UIEventListener.Get(Record_BtnVar.gameObject).onClick += Func_Record_BtnEvent;
             UIEventListener.Get(Feedback_BtnVar.gameObject).onClick += Func_feed_back_BtnEvent;


             text_unchoose_feedbackVar = QA_PanelVar.Find("tab_object/feed/text_unchoose_feedback");
             Tab_BK_feedbackVar = QA_PanelVar.Find("tab_object/feed/Tab_BK_feedback");
             text_choose_feedbackVar = QA_PanelVar.Find("tab_object/feed/text_choose_feedback");
           

             text_unchoose_RecordVar = QA_PanelVar.Find("tab_object/record/text_unchoose_Record");
             Tab_BK_recordVar = QA_PanelVar.Find("tab_object/record/Tab_BK_record");
             text_choose_recordVar = QA_PanelVar.Find("tab_object/record/text_choose_record");

             TelIconVar = QA_PanelVar.Find("TelIcon");

             FeedbackPageVar = QA_PanelVar.Find("FeedbackPage");
             RecordPageVar = QA_PanelVar.Find("RecordPage");
             _recordBarVar = QA_PanelVar.Find("RecordPage/UISlider").GetComponent<UISlider>();

             Submit_BtnVar = QA_PanelVar.Find("FeedbackPage/Submit_Btn");
             // The submit and back buttons run their handlers when the button tween finishes, not
             // on the raw click.
             EffectButtonEvent.Get(Submit_BtnVar.gameObject).SetTarget(Submit_BtnVar.gameObject);
             EffectButtonEvent.Get(Submit_BtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_SubmitBtnEvent);

             FeedbackPage_titelVar = QA_PanelVar.Find("FeedbackPage/tips");
             FeedbackPage_titelVar.GetComponent<UILabel>().text =GATextManager.Instance.GetByID("190003");

             BackOff_BtnVar = QA_PanelVar.Find("QA_Back");
             EffectButtonEvent.Get(BackOff_BtnVar.gameObject).SetTarget(BackOff_BtnVar.gameObject);
             EffectButtonEvent.Get(BackOff_BtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_BackOffEvent);
             EffectButtonEvent.Get(BackOff_BtnVar.gameObject).IsPressTruePlaySound = false;

             FeedbackInputVar = QA_PanelVar.Find("FeedbackPage/FeedbackInput");
             // The input's onSelect callback fires on both focus and blur, and
             // Func_FeedbackInput_OnValueChange uses the bool to show or hide the error box.
             UIEventListener.Get(FeedbackInputVar.gameObject).onSelect += this.Func_FeedbackInput_OnValueChange;

             // The child named "0" is the row template; Func_CreatList clones it and activates
             // each clone.
             ItemPrefabVar = QA_PanelVar.Find("RecordPage/0").gameObject;
             itemtableVar = QA_PanelVar.Find("RecordPage/ListPanelOffset/ListPanel/GameObject/Table").GetComponent<UITable>();


             ErrorboxVar = QA_PanelVar.Find("FeedbackPage/Errorbox");
             Nothing_BKVar = QA_PanelVar.Find("RecordPage/Nothing_BK");
             Tell_textVar = QA_PanelVar.Find("TelIcon/text");
             Tell_textVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("190002");
             ErrorboxVar.gameObject.SetActive(false);

             // The back button is also registered with InputMng, which calls Func_BackOffCenter
             // rather than Func_BackOffEvent.
             InputMng.instance.Add(BackOff_BtnVar.gameObject, Func_BackOffCenter);

             // Applies a Func_ShowUI call made before the view existed.
             if (_isShowVar)
             {
                 _view.SetActive(true);
             }
             // True opens the record tab and false the feedback tab, through simulated clicks in
             // Func_SetPageShow.
             Func_SetPageShow(GAQAProxy.toReplyVar);

             GAUIMask.InstanceVar.Func_Lock("QAMediator", 20);

             // Copies the input's placeholder text into the error box label so both show the same
             // prompt.
             ErrorboxVar.transform.Find("InputLabel").GetComponent<UILabel>().text = FeedbackInputVar.transform.Find("InputLabel").GetComponent<UILabel>().text;
         }

         /// <summary>
         /// Before Func_InitView has run, _view is null, so the request is stored instead of
         /// applied.
         /// </summary>
         public void Func_ShowUI()
         {
             if (this._view == null)
             {
                 this._isShowVar = true;
             }
             else
             {
                 this._view.SetActive(true);
             }
         }
         void Func_UpLoadImageBtnEvent(GameObject go)
         {
             if (this._uploadImageEvent != null)
             {
                 this._uploadImageEvent();
             }
         }

         /// <summary>
         /// Keeps the last three characters as the image type; for example, "shots/a.png" gives
         /// "png". An empty path leaves both fields unchanged.
         /// </summary>
         public void Func_Texture2D(string path)
         {
             if (path != string.Empty)
             {

                 imagetypeVar = path.Substring(path.Length - 3, 3);

                 _urlVar=path;
             }
             
         }

         /// <summary>
         /// Does nothing while no submit handler is subscribed. Otherwise the converted text must
         /// have at least 10 characters; shorter text shows the error box and puts string 190009 in
         /// the input label instead of raising the event.
         /// </summary>
         void Func_SubmitBtnEvent(GameObject go)
         {
             if (this._submitEvent != null)
             {
                 // Func_ToSBC keeps the length, so this counts the characters the user typed.
                 if (this.Func_GetFeedbackInput() != string.Empty && this.Func_GetFeedbackInput().Length >= 10)
                 {
                     this._submitEvent();
                 }
                 else
                 {
                     ErrorboxVar.gameObject.SetActive(true);
                     FeedbackInputVar.GetComponent<UIInput>().label.text = GATextManager.Instance.GetByID("190009");
                 }
             }
         }

         public void Func_BackOffEvent(GameObject go)
         {
             if (this._backOffEvent != null)
             {
                 this._backOffEvent();
             }
         }

         public void Func_BackOffCenter(GameObject go)
         {
             if (this._backCenterEvent != null)
             {
                 this._backCenterEvent();
             }
         }
        
         /// <summary>
         /// Resets the panel to a clean feedback tab: it clicks the feedback tab, queues a table
         /// relayout, scrolls the record slider back to 0 and clears the input.
         /// </summary>
         void Func_InitUi()
         {
             //按钮状态的选中
             Feedback_BtnVar.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
             itemtableVar.repositionNow = true;
             _recordBarVar.enabled = true;
             _recordBarVar.value = 0;
             FeedbackInputVar.GetComponent<UIInput>().value = string.Empty;
             Func_ShowChoose(true);
         }

         void Func_Record_BtnEvent(GameObject go)
         {
             Func_ShowChoose(false);
         }

         void Func_feed_back_BtnEvent(GameObject go)
         {
             Func_ShowChoose(true);
         }



         /// <summary>
         /// True highlights the feedback tab and shows the phone icon; false highlights the record
         /// tab. Each flag-controlled object is set to the opposite of its counterpart on the other
         /// tab. The page objects themselves are not toggled here.
         /// </summary>
         void Func_ShowChoose(bool bFeed_back)
         {
             text_unchoose_feedbackVar.gameObject.SetActive(!bFeed_back);
             Tab_BK_feedbackVar.gameObject.SetActive(!bFeed_back);
             text_choose_feedbackVar.gameObject.SetActive(bFeed_back);

             TelIconVar.gameObject.SetActive(bFeed_back);

             text_unchoose_RecordVar.gameObject.SetActive(bFeed_back);
             Tab_BK_recordVar.gameObject.SetActive(bFeed_back);
             text_choose_recordVar.gameObject.SetActive(!bFeed_back);
         }

         /// <summary>
         /// 获取反馈输入框中的文字
         /// </summary>
         public string Func_GetFeedbackInput()
         {
             string str = Func_ToSBC(FeedbackInputVar.GetComponent<UIInput>().value);
             return str;
         }

         /// <summary>
         /// Converts half-width ASCII to full-width forms, character by character. A space (32)
         /// becomes the ideographic space 12288, and any other code below 127 is shifted by 65248;
         /// for example, 'A' (65) becomes 65313. Codes of 127 and above are left as they are, and
         /// the length never changes.
         /// </summary>
         public string Func_ToSBC(string input)
         {
             char[] c = input.ToCharArray();
             for (int i = 0; i < c.Length; i++)
             {
                 if (c[i] == 32)         
                     c[i] = (char)12288;     
                 else if (c[i] < 127)    
                     c[i] = (char)(c[i] + 65248);            
             }
             return new string(c);
         }     

         /// <summary>
         /// Undoes Func_ToSBC for the printable range: 12288 becomes a space, and codes 65281 to
         /// 65374 are shifted down by 65248, so 65313 becomes 'A' again.
         /// </summary>
         public string Func_ToDBC(string input)
         {
             char[] c = input.ToCharArray(); 
             for (int i = 0; i < c.Length; i++) 
             { 
                 if (c[i] == 12288)
                     c[i] = (char)32;     
                 else if (c[i] > 65280 && c[i] < 65375)  
                     c[i] = (char)(c[i] - 65248); 
             }
             return new string(c); 
         } 


        /// <summary>
        /// 初始化领取记录列表预制体
        /// </summary>
        public void Func_InitDataItem()
        {
        }

        /// <summary>
        /// 创造列表
        /// </summary>
        public void Func_CreatList(IList<string> list)
        {
            // Clears old rows first, so repeated calls replace the list instead of adding to it.
            Func_DestroyObject();

            // An empty list shows only the "nothing here" hint and creates no rows.
            if (list.Count == 0)
            {
                Nothing_BKVar.gameObject.SetActive(true);
                return;
            }
            else
            {

                Nothing_BKVar.gameObject.SetActive(false);
            }

            for (int i= 0; i < list.Count; i++)
            {
                // Each entry is comma-separated: feedback text, feedback time, then an optional
                // reply text and reply time, where "-" marks a missing value.
                string[] x = list[i].Split(',');
                // An entry with fewer than two fields ends the whole method, so later entries are
                // not built and the reposition and slider reset at the end are skipped.
                if (x.Length < 2)
                {
                    return;
                }

                GameObject item = GameObject.Instantiate(ItemPrefabVar);
                item.SetActive(true);
                // Parents each clone under the table and resets its local position and scale, so
                // it starts at the table origin at unit size before the table lays it out.
                item.transform.parent = itemtableVar.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                // Names rows by their index, padding single digits: the first row is "00", the
                // tenth "09", the eleventh "10". This keeps name order equal to creation order up
                // to 100 rows.
                if (ItemListVar.Count.ToString().Length == 1)
                {
                    item.name = "0"+ItemListVar.Count;
                }
                else {

                    item.name =ItemListVar.Count.ToString();
                }
                
                item.transform.FindChild("Myfeedback_text").GetComponent<UILabel>().text = x[0];
                item.transform.FindChild("Myfeedback_time").GetComponent<UILabel>().text = x[1];

                // A missing or "-" reply shows placeholder text 190011.
                if (x.Length < 3 || x[2] == "-")
                {
                    item.transform.FindChild("Reply_text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("190011");

                }
                else {


                    item.transform.FindChild("Reply_text").GetComponent<UILabel>().text = x[2];
                }

                // A missing or "-" reply time leaves the label empty.
                if (x.Length < 4 || x[3] == "-")
                {
                    item.transform.FindChild("Reply_time").GetComponent<UILabel>().text = string.Empty;
                }
                else
                {

                    item.transform.FindChild("Reply_time").GetComponent<UILabel>().text = x[3];
                }
                ItemListVar.Add(item);
            }
            // Asks the table to relayout the new rows and moves the scroll slider back to the
            // start.
            itemtableVar.repositionNow = true;
            _recordBarVar.value = 0;
        }

        public void Func_RefreshItemList()
        {
        }

        /// <summary>
        /// Runs on focus changes. On blur (state false), an empty converted input shows the error
        /// box and any text hides it. While the input is still selected, the box is always hidden.
        /// </summary>
        public void Func_FeedbackInput_OnValueChange(GameObject go,bool state)
        {
            if (!state)
            {
                if (this.Func_GetFeedbackInput() != string.Empty)
                {
                    ErrorboxVar.gameObject.SetActive(false);
                }
                else if (this.Func_GetFeedbackInput() == string.Empty)
                {
                    ErrorboxVar.gameObject.SetActive(true);
                  
                }
            }
            if(FeedbackInputVar.GetComponent<UIInput>().isSelected)
            {
                ErrorboxVar.gameObject.SetActive(false);
            }

           
        }

        /// <summary>
        /// Destroys every row in ItemListVar and then clears the list, so no stale references stay
        /// behind.
        /// </summary>
        void Func_DestroyObject()
        {
            for(int i=0;i<ItemListVar.Count;i++)
            {
                GameObject.DestroyObject((GameObject)ItemListVar[i]);
            }

            ItemListVar.Clear();

        }

        //图片上传进度条
        public void Func_ShowProgress(string bar)
        {
        }

        //完成图片上传
        public void Func_UploadImageSuccessful()
        {
            // After a successful upload, clears the input and restores its placeholder prompt.
            FeedbackInputVar.GetComponent<UIInput>().value = string.Empty;
            FeedbackInputVar.FindChild("InputLabel").GetComponent<UILabel>().text = "点击输入内容（最多100字）\n在内容结束后输入您的手机号码，将更有助于我们与您及时沟通！";

            //点击领取记录
            Record_BtnVar.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }


        /// <summary>
        /// An empty body, so callers see no change in the view.
        /// </summary>
        public void Func_CancelUpLoad()
        {
        }



        /// <summary>
        /// Raises the cancel-upload event only when a handler is subscribed.
        /// </summary>
        void Func_CancelUpLoadBtnEvent(GameObject go)
        {
            if (_cancelUpLoadEvent != null)
            {
                _cancelUpLoadEvent();
            }

        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="bshow">true回复页面，false反馈页面</param>
        void Func_SetPageShow(bool bshow )
        {
            // SendMessage calls OnClick on every component of the tab button, including the
            // UIEventListener hooked in Func_InitView. DontRequireReceiver keeps a button with no
            // receiver from logging an error.
            if (bshow)
            {
                Record_BtnVar.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }else
            {
                Feedback_BtnVar.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
