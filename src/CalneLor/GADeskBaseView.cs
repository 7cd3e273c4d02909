/*
 * Drives the mahjong table centre display. Once the view is built, it finds the desk nodes,
 * rotates the seat ring by the local player's seat and marks the banker seat. It then blinks the
 * marker of the seat whose turn it is and shows the remaining tile count. Func_InitView must run
 * first, because it fills _container, _normal, _banker, _label and the proxies that the later
 * calls read. Func_Init then maps seats onto the four direction slots in _spaces and starts a
 * coroutine that reads _spaces, _curSite and _wantStop every half second. Func_UpdateIndex,
 * Func_SetEffect and the label methods change that shared state between ticks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BaseCom = RenvoVio.BaseCom;
using PelleVex;

namespace CalneLor
{

    public class GADeskBaseView : GAViewLocalBase
    {
        /// <summary>
        /// Slot names in index order; index i of _normal and _banker holds the child with this
        /// name, so the seat arithmetic in Func_Init works on these indices.
        /// </summary>
        public string[] MJPOSITON = new string[4] { "north", "east", "sourth", "west" };

        Transform _container = null;
        private UITexture[] backgroundTextures;
        private UITexture deskTexture;
        List<Transform> _normal = null;
        List<Transform> _banker = null;
        TweenRotation _tr = null;
        /// <summary>
        /// Maps each seat to the "space" node of whichever marker, normal or banker, is shown for
        /// it; each Func_Init call rewrites it.
        /// </summary>
        Dictionary<GAPlayerSite, Transform> _spaces = null;
        UILabel _label = null;
        bool _isStart = false;
        bool _going = false;
        /// <summary>
        /// Seat whose marker blinks; Func_Init sets it to the banker and Func_UpdateIndex moves it.
        /// </summary>
        GAPlayerSite _curSite = GAPlayerSite.Left;
        GAMahjongGameProxy _gProxy = null;
        
        /// <summary>
        /// While true, the blink coroutine leaves every sprite as it is.
        /// </summary>
        bool _wantStop = false;
        PlayerProxy _pPrpxy=null;
        Transform _root = null;
        Transform _fenzhang = null;

        /// <summary>
        /// Invoked with the parent of the desk node once that parent has been activated, before the
        /// remaining lookups run.
        /// </summary>
        public System.Action<Transform> InitFinish;

        public GADeskBaseView(UIAsset asset)
            : base(asset)
        {

        }
        protected override void Func_InitView()
        {
            base.Func_InitView();
            // Every top-level child starts hidden; only the one holding the desk is shown again
            // below.
            foreach(Transform item in _view.transform)
            {
                item.gameObject.SetActive(false);
            }
             _root = _view.transform.Find(0 + "/desk");
            _root.parent.gameObject.SetActive(true);

            if(InitFinish!=null)
            {
                InitFinish(_root.parent);
            }

            UIRoot[] roots = _view.GetComponentsInChildren<UIRoot>();
            if(roots!=null)
            {
                for (int i = 0 ; i < roots.Length; i++ )
                {
                    roots[i].scalingStyle = UIRoot.Scaling.Constrained;
                }
            }

            _container = _root.transform.Find("Container");
            _normal = new List<Transform>();
            NGUITools.SetActiveChildren(_container.Find("normal").gameObject, false);
            _banker = new List<Transform>();
            NGUITools.SetActiveChildren(_container.Find("banker").gameObject, false);
           
            // Filling both lists in MJPOSITON order keeps index i of _normal and _banker on the
            // same direction.
            foreach (string item in MJPOSITON)
            {
                _normal.Add(_container.Find("normal/" + item));
                _banker.Add(_container.Find("banker/" + item));
            }
           
            _spaces = new Dictionary<GAPlayerSite, Transform>();

            _label = _root.transform.Find("bg_mid/Label").GetComponent<UILabel>();
            _label.gameObject.SetActive(false);
            _fenzhang = _root.transform.Find("bg_mid/fenzhang");

             
            deskTexture = _root.transform.Find("desk/desk").GetComponent<UITexture>();
            Transform texTureHolder = _root.transform.Find("desk/backgrounds");
            // Children are looked up by the names desk1, desk2 and so on, so index i holds the
            // child named desk(i+1); the array is as long as the holder has children.
            backgroundTextures = new UITexture[texTureHolder.childCount];
            for(int i = 0;i<texTureHolder.childCount;i++)
            {
                backgroundTextures[i] = texTureHolder.Find("desk" + (i + 1)).GetComponent<UITexture>();
            }
           RollNumber  rn=_label.transform.GetComponent<RollNumber>();
           // Func_PlayEffect fetches this component without a null check, so it is added here when
           // the label lacks it.
           if (rn == null)
           {
               rn = _label.gameObject.AddComponent<RollNumber>();
           }
            
            _gProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            _pPrpxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
           
        }
        //show UI ,locating panel,invocation while  join the  room 
        public void Func_ShowUI()
        {
            if (_view == null)
            {
                return;
            }
            _root.gameObject.SetActive(true); 
            NGUITools.SetLayer(_root.gameObject, 8); 
            // Lets the blink coroutine loop and clears any stop left by Func_SetEffect.
            _isStart = true;
            _wantStop = false;
            BaseCom.GameRoom gameRoom = BaseCom.GameClient.GetCurGameRoom();
            if(gameRoom != null)
            {
                // The label starts at the full count for two-seat rooms and at "99" otherwise;
                // Func_UpdateLabel compares against these same strings.
                if (gameRoom.site_count == 2)
                {
                    _label.text = Constant.MAX_TWO_MJ_COUNT.ToString();
                    _label.gameObject.SetActive(true);
                }
                else
                {
                    _label.text = "99";
                    _label.gameObject.SetActive(true);
                }
            }
           
        }

        public void Func_SetRoomInfo(BaseCom.GameRoom gameRoom)
        {
            // A room_Type of 4 takes the material at backgrounds index 5 whatever the grade.
            // Otherwise the grade picks the index, and a grade past the array end leaves the desk
            // material unchanged.
            if(gameRoom.room_Type == 4)
            {
                this.deskTexture.material = backgroundTextures[5].material;
            }
            else
            if(gameRoom.room_grade <backgroundTextures.Length)
            {
                this.deskTexture.material = backgroundTextures[gameRoom.room_grade].material;
            }
            
           
        }
        public void Func_Init(GAPlayerSite  mySite, GAPlayerSite banker) // call while  join the  room
        {
            int  offset = (int)mySite;
            // Each seat step is a quarter turn, so seat 2 gives a target y of 180.
            _tr = _container.GetComponent<TweenRotation>();
            _tr.to = new Vector3(90, offset * 90,0);   //由于container 本身值是 90 ，0 ，0 所以此处的y轴位移值与当前的座位没有顺序关系。

            // Slot i shows seat (i - offset) mod 4, so the banker lands in slot (banker + offset)
            // mod 4. Example: offset 1 and banker 2 give sitePos 3, and slot 3 maps to (4 - 1 + 3)
            // % 4 = 2, the banker.
            int sitePos = ((int)banker + offset) % 4;
            for (int i = 0; i < 4; i++)
            {
                GAPlayerSite site = (GAPlayerSite)((4 - offset + i) % 4);
                _normal[i].gameObject.SetActive(true);
                _banker[i].gameObject.SetActive(false);
                if (sitePos == i)
                {
                    _normal[i].gameObject.SetActive(false);
                    _banker[i].gameObject.SetActive(true);

                    // Keys survive from earlier calls, so entries are overwritten rather than
                    // added twice; Add would throw on a duplicate key.
                    if (_spaces.ContainsKey(site))
                    {
                        _spaces[site] = _banker[i].Find("space");
                    }
                    else
                    {
                        _spaces.Add(site, _banker[i].Find("space"));
                    }
                    // The banker is the first seat to blink.
                    _curSite = site;
                }
                else
                {
                    if (_spaces.ContainsKey(site))
                    {
                        _spaces[site] = _normal[i].Find("space");
                    }
                    else
                    {
                        _spaces.Add(site, _normal[i].Find("space"));
                    }
                }
            }
           
            _tr.Play();
            // Buttons are switched off so the markers only show state, and every sprite restarts
            // from the normal look.
            foreach (GAPlayerSite site in _spaces.Keys)
            {
                UIButton button = _spaces[site].GetComponent<UIButton>();
                button.enabled = false;
                UISprite sprite = _spaces[site].GetComponent<UISprite>();
                sprite.spriteName = button.normalSprite;
            }

            // _going is set by the coroutine and never cleared in this class, so repeated
            // Func_Init calls do not start a second blink loop.
            if (_going == false)
            {
                Main.instance.StartCoroutine(Func_UpdateState());
            }

            var gameRoom = BaseCom.GameClient.GetCurGameRoom();
            // In a two-seat room, the normal markers in slots (offset + 3) % 4 and (offset + 1) %
            // 4 are hidden; for example, offset 0 hides slots 3 and 1. Banker markers are not
            // touched here.
            if (gameRoom.site_count == 2)
            {
                int leftIndex = (offset + 3) % 4;
                int rightIndex = (offset + 1) % 4;
                _normal[leftIndex].gameObject.SetActive(false);
                _normal[rightIndex].gameObject.SetActive(false);
            }
        }

        public void Func_UpdateIndex(GAPlayerSite  pSite)
        {
              // Clears any stop left by Func_SetEffect so the new current seat blinks on the next
              // tick.
              _wantStop = false;
              _curSite = pSite;
        }

        public void Func_SetLabelState(int state)
        {
            if (_label != null)
            {
                // state is used directly as alpha, so 1 shows the label and 0 hides it; the
                // default node is shown whenever state is not 1.
                _label.alpha = state;
                var def = _root.transform.Find("bg_mid/default");
                if (def != null)
                {
                    def.gameObject.SetActive(state == 1 ? false : true);
                }

            }

        }

        public void Func_UpdateLabel()
        {
           var gameRoom = BaseCom.GameClient.GetCurGameRoom();
           if (gameRoom.site_count == 2)
           {
                // Count left after (MAXCOUNT - 1) tiles for each of the 2 seats, plus one more,
                // are taken from the full two-seat count.
                int twoLastCount = Constant.MAX_TWO_MJ_COUNT - (Constant.MAXCOUNT - 1) * 2 - 1;
                // The label is left alone only while it still shows the starting text and the
                // proxy count equals that figure; any other combination writes the live count.
                if (!_label.text.Equals(Constant.MAX_TWO_MJ_COUNT.ToString()) || _gProxy.Count != twoLastCount)
                {
                    _label.gameObject.SetActive(true);
                    _label.text = _gProxy.Count.ToString();
                }

           }
           else
           {
                // The same figure for four seats, taken from MAX_FOUR_MJ_COUNT; the starting text
                // here is "99".
                int lastCount = Constant.MAX_FOUR_MJ_COUNT - (Constant.MAXCOUNT - 1) * 4 - 1;
                if(!_label.text.Equals("99") || _gProxy.Count != lastCount)  //只有当 lable 上的计数和当前剩余牌数有一个不一致时 进入计数
                {
                    _label.gameObject.SetActive(true);
                    _label.text = _gProxy.Count.ToString();
                }
           }

        }

        public void Func_SetCount()
        {
            if (_label != null)
            {
                _label.text = "99";
            }
        }


        /// <summary>
        /// Every 0.5 seconds, the current seat's sprite swaps between the button's disabled and
        /// normal sprites, and the other seats are reset to normal. The loop ends once _view is
        /// null or _isStart is false.
        /// </summary>
        IEnumerator Func_UpdateState()
        {
            _going = true;
            while (_view!=null && _isStart)
            {
                var pSites = _spaces.Keys.GetEnumerator();

                while (pSites.MoveNext())
                {
                    // With _wantStop set, every key is skipped but the loop keeps waiting and
                    // checking, so clearing the flag resumes the blinking.
                    if (_wantStop)
                    {
                        continue;
                    }
                    var pSite = pSites.Current;
                    var button = _spaces[pSite].GetComponent<UIButton>();
                    var sprite = _spaces[pSite].GetComponent<UISprite>();
                    if (pSite == _curSite)
                    {
                        // Swapping once per tick makes one full blink take two ticks, one second.
                        sprite.spriteName= sprite.spriteName.Equals(button.disabledSprite) ? button.normalSprite : button.disabledSprite; 
                    }else
                    {
                        sprite.spriteName = button.normalSprite;
                    }
                }
                yield return new WaitForSeconds(0.5f);
            }

        }

        public void Func_SetEffect(bool flag)
        {
            // Stops the blink and hides every marker; Func_ShowUI or Func_UpdateIndex clears the
            // flag again.
            _wantStop = flag;
            for(int i=0;i<4;i++)
            {
                _normal[i].gameObject.SetActive(false);
                _banker[i].gameObject.SetActive(false);
            }
        }

        public void Func_PlayEffect()   //麻将听牌效果
        {
            if (_label != null) 
            {
                // Shows the label and hides the default node before rolling.
                Func_SetLabelState(1);
                var rn = _label.transform.GetComponent<RollNumber>();
                rn.time = 0.6f;
                
                var gameRoom = BaseCom.GameClient.GetCurGameRoom();
                if(gameRoom.site_count == 2)
                {
                    // Two seats: cur starts at the after-deal count, and offset is its distance
                    // below the full count, -((MAXCOUNT - 1) * 2 + 1).
                    int lastCount=Constant.MAX_TWO_MJ_COUNT - (Constant.MAXCOUNT - 1) * 2 - 1;
                    rn.cur = lastCount;
                    rn.offset = lastCount- Constant.MAX_TWO_MJ_COUNT;
                }
                else
                {
                   // Four seats: the full count is first reduced by the proxy's NoHasFengCount,
                   // and offset is again the negative distance from that reduced total.
                   int lastCount= Constant.MAX_FOUR_MJ_COUNT - _gProxy.NoHasFengCount - (Constant.MAXCOUNT - 1) * 4 - 1;
                    rn.cur = lastCount;
                    rn.offset = lastCount - (Constant.MAX_FOUR_MJ_COUNT - _gProxy.NoHasFengCount);
                }
                rn.Init(true);
                rn.Play();
            }   
        }

        public Transform Root
        {
            get
            {
                // The same node as the parent of _root, looked up again by the name "0".
                return _view.transform.Find(System.Convert.ToString(0));
            }
        }


        public void Func_FenZhang(bool flag)
        {
            if (flag)
            {
                // The fenzhang node and the count label are never shown together.
                _fenzhang.gameObject.SetActive(true);
                _label.gameObject.SetActive(false);
            }
            else
            {
                _fenzhang.gameObject.SetActive(false);
                // The label is refreshed first and then shown unconditionally, because
                // Func_UpdateLabel leaves it untouched while the starting text still matches.
                Func_UpdateLabel();
                _label.gameObject.SetActive(true);
            }
        }
    }

}
