/*
 * Shows the local player's cards for the five-seat variant and reacts to right clicks. Setup shows
 * only the phone anchor, caches the card template and the hand parent, and hooks a per-frame
 * handler onto Main.updateEvent. When a deal arrives, the board and hand strings are split and the
 * hand is sorted. GAPokerManager.lMyPokerVar is then matched against the board ids, and a
 * coroutine lays the cards out one at a time before refreshing from the hand data. isSendPokerVar
 * stays true and isSendOverVar false until that coroutine ends. A tip raises the cards whose names
 * match the suggested ids.
 */
using VelneRel;
using PelleVex;
using RenvoVio.Client_Ddz;
using RenvoVio.Client_JzdFive;
using System;
using System.Collections;
using UnityEngine;
using XLua;

namespace VeltaVia
{
    public class GAJzdFiveHandPokerView : GAJzdHandPokerBaseView
    {
        public GAJzdFiveHandPokerView(UIAsset asset) : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        protected override void Func_InitUI()
        {
            //手牌
            baseParentVar = fivePeopleVar;
            _parentPhoneVar = baseParentVar.transform.Find("anchorbtm");
            _parentPcVar = baseParentVar.transform.Find("anchorbtmpc");

            _parentPhoneVar.gameObject.SetActive(false);
            _parentPcVar.gameObject.SetActive(false);
            // Removing before adding keeps a single subscription if Func_InitUI runs again, so the
            // handler never fires twice per frame.
            Main.updateEvent -= Func_HandPokerViewUpdate;
            Main.updateEvent += Func_HandPokerViewUpdate;

            // Only the phone anchor is used as the parent; the PC anchor stays hidden.
            _parentObjVar = _parentPhoneVar;
            _parentPhoneVar.gameObject.SetActive(true);
            _pokernomalVar = commonVar.Find("poker/cardnomal").gameObject;
            _pokerparVar = _parentObjVar.Find("mypoker").gameObject;
            _pokerboxVar = _parentObjVar.Find("pokerbg").gameObject;
            // The box starts hidden; Func_SetPokerBox toggles it later.
            _pokerboxVar.SetActive(false);

            baseParentVar.gameObject.SetActive(true);
        }

        public override void Func_HandPokerViewUpdate()
        {
            // Mouse button 1 is the right button; the notification is sent only while
            // NWhichtalkVar is 0.
            if (Input.GetMouseButtonDown(1) && ddzproxyVar.NWhichtalkVar == 0)
            {
                GameFacade.Instance.SendNotification("JzdMenuMediatorSendPokers");
            }
        }

        public override void Func_SendPokerForSelf(string[] poker)
        {
            // poker needs at least six entries: 0 and 1 are comma lists, and the loop below reads
            // 2 to 5.
            string[] board = poker[0].Split(',');    //桌面牌
            string[] handPoker = poker[1].Split(',');//手牌

            handPoker = Func_arrSort(handPoker);
            Func_ClearMyHandPoker();
            Func_StartSendCard(board, handPoker);

            // Each seat count is animated, e.g. i = 1 reads poker[2] for site 0; Convert.ToInt32
            // throws on non-numeric text.
            for (int i = 1; i < 5; i++)
            {
                Main.instance.StartCoroutine(Func_PlayPokerNumBer(i - 1, Convert.ToInt32(poker[i + 1])));
            }
        }

        IEnumerator Func_PlayPokerNumBer(int site, int num)
        {
            // Counts up from 0 to num inclusive at 0.03s per step, so num 5 takes six steps, about
            // 0.18s.
            for (int i = 0; i <= num; i++)
            {
                refreshJzdFivePokerNumVar(site, i);
                yield return new UnityEngine.WaitForSeconds(0.03f);
            }
        }

        private void Func_StartSendCard(string[] data0, string[] data1)
        {
            GAPokerManager ddzpoker = GAPokerManager.instance;
            try
            {
                // Drops cards whose id is not in data0; j steps back after RemoveAt so the element
                // shifted into slot j is still checked.
                for (int j = 0; j < ddzpoker.lMyPokerVar.Count; j++)
                {
                    string n = ddzpoker.lMyPokerVar[j].name;
                    int ini = int.Parse(n);
                    int jp = ddzpoker.Func_GetCardPosi(data0, ini);
                    if (jp < 0)
                    {
                        UnityEngine.Object.Destroy(ddzpoker.lMyPokerVar[j]);
                        ddzpoker.lMyPokerVar.RemoveAt(j);
                        j = j - 1;
                    }
                }
                // pos counts only ids in 1 to 54, giving the index each valid card should have in
                // the list.
                int pos = 0;
                for (int i = 0; i < data0.Length; i++)
                {
                    int a = int.Parse(data0[i]);
                    if (a > 0 && a < 55)
                    {
                        int isp = 0;
                        GameObject card = null;
                        // A card whose name equals the id is reused instead of created again.
                        for (int j = 0; j < ddzpoker.lMyPokerVar.Count; j++)
                        {
                            int c = int.Parse(ddzpoker.lMyPokerVar[j].name);
                            if (c == a)
                            {
                                card = ddzpoker.lMyPokerVar[j];
                                isp = 1;
                                break;
                            }
                        }
                        if (isp == 0)
                        {
                            // New cards are inserted at their position among the valid cards of
                            // data0, so the list keeps the order of the dealt data for the layout below.
                            card = ddzpoker.Func_CreatePokerById(a, _pokerparVar.transform, _pokernomalVar);
                            // Math.Min clamps the index so Insert cannot go past the end of the
                            // list.
                            ddzpoker.lMyPokerVar.Insert(Math.Min(pos, ddzpoker.lMyPokerVar.Count), card);
                        }

                        // Every card is hidden here; Func_PlayPokerSelf shows them one by one.
                        card.gameObject.SetActive(false);
                        pos++;
                    }
                }
            }
            catch { }

            // A parse failure above is swallowed, and the animation still runs on whatever list
            // resulted.
            Main.instance.StartCoroutine(Func_PlayPokerSelf(data0, data1));
        }

        public override IEnumerator Func_PlayPokerSelf(string[] data0, string[] data1)
        {
            GAPokerManager ddzpoker = GAPokerManager.instance;
            ddzpoker.isSendOverVar = false;
            ddzpoker.isSendPokerVar = true;    //锁死说话

            float cellWidth = ddzpoker.Func_UpdateCellwidthByPokercount(data0.Length);

            for (int i = 0; i < ddzpoker.lMyPokerVar.Count; i++)
            {
                try
                {
                    GameObject obj = ddzpoker.lMyPokerVar[i];
                    // Centers the row on x = 0: with cellWidth 40 and five ids, i = 0 gives -80
                    // and i = 4 gives 80. The centre uses data0.Length, not the list count.
                    obj.transform.localPosition = new UnityEngine.Vector3(cellWidth * i - cellWidth * data0.Length / 2 + cellWidth / 2, 0, 0);
                    // Depths run 1, 3, 5 and so on, so later cards draw above earlier ones.
                    ddzpoker.Func_SetPokerDepth(obj, i * 2 + 1);
                    ddzpoker.Func_SetPokerColor(obj, false);

                    //添加鼠标事件
                    UIEventListener.Get(obj).onDragOver = null;
                    // Handlers are cleared before being added, so replaying a deal does not stack
                    // duplicate callbacks.
                    UIEventListener.Get(obj).onPress = null;
                    UIEventListener.Get(obj).onDragOut = null;
                    UIEventListener.Get(obj).onDrag = null;
                    UIEventListener.Get(obj).onPress += Func_Onpress;
                    UIEventListener.Get(obj).onDragOver += Func_OnDragoverPoker;
                    UIEventListener.Get(obj).onDragOut += Func_OnDragOutPoker;
                    UIEventListener.Get(obj).onDrag += Func_OnDragPoker;
                    obj.SetActive(true);
                }
                catch { }
                // The wait sits outside the try because C# allows no yield inside a try that has a
                // catch.
                yield return new UnityEngine.WaitForSeconds(0.03f);
            }

            yield return new UnityEngine.WaitForSeconds(0.03f);

            try
            {
                Func_ReFreshMypoker(data1);
            }
            catch { }
            // The talk lock is released only after the refresh has run or failed.
            ddzpoker.isSendOverVar = true;
            ddzpoker.isSendPokerVar = false;
        }

        public override void Func_SetPokerBox(bool active)
        {
            _pokerboxVar.SetActive(active);
        }

        public override void Func_SetPokerUpByTips(string id)
        {
            //根据提示点选牌
            GAPokerManager ddzpoker = GAPokerManager.instance;
            int sid = int.Parse(id);
            string ts = string.Empty;
            string HandPoker = ddzpoker.Func_GetSeltPokers();
            // The hint comes from the tip id and the currently selected cards, and it is returned
            // as a comma list of ids.
            ts = RenvoVio.Client_JzdFive.TableWin.GetNotifyCards(sid, HandPoker);

            if (!string.IsNullOrEmpty(ts))
            {
                // All cards are reset first, so only the hinted ones end up raised.
                Func_ResetAllPokerPositionForSelf();

                string[] cards = ts.Split(',');

                if (ddzpoker.lMyPokerVar != null && ddzpoker.lMyPokerVar.Count > 0)
                {
                    for (int i = 0; i < cards.Length; i++)
                    {
                        string card = cards[i];
                        for (int x = 0; x < ddzpoker.lMyPokerVar.Count; x++)
                        {
                            string name = ddzpoker.lMyPokerVar[x].name;
                            GameObject obj = ddzpoker.lMyPokerVar[x];

                            if (card == name)
                            {
                                // A match is exact string equality with the object name; y is set
                                // to 25 while x and z are kept.
                                obj.transform.localPosition = new UnityEngine.Vector3(obj.transform.localPosition.x, 25, obj.transform.localPosition.z);
                            }
                        }
                    }
                }
            }
        }

        public override void Func_RefreshMyPoker()
        {
            base.Func_RefreshMyPoker();
        }
    }
}
