/*
 * Drives the end-of-round settlement animations on the "DdzSettlement" object under "GameWorld",
 * through a cached component that the Instance property finds or adds on first use. SetPrarm must
 * hand it a view first, because each coroutine ends early while _view is null. A draw plays its
 * animation, clears every seat and then chains into the lucky-box check. A win plays the win
 * animation. Coroutines are started by string name so that Func_Stop can stop them by the same
 * names and reset the view. Exceptions from view and animator access are caught and ignored, so a
 * missing object only skips the rest of that step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace PelleVex
{
    public class GAJzdSettmentScript:MonoBehaviour
    {
        /// <summary>
        /// Cached component. A friend room caches the GAJzdFriendTableSettlementScript subtype
        /// here, so the room type is only checked on the first successful lookup.
        /// </summary>
        private static GAJzdSettmentScript _instanceVar;
        public VeltaVia.GAJzdSettlementBaseView _view;

        /// <summary>
        /// Reuses a matching component already on "DdzSettlement", or adds one. When that child is
        /// missing it returns null and leaves the cache empty, so the next call searches again.
        /// </summary>
        public static GAJzdSettmentScript Instance {
            get
            {
                {
                    if (_instanceVar != null)
                    {
                        return _instanceVar;
                    }
                    else
                    {
                        Transform ts = GameObject.Find("GameWorld").transform.Find("DdzSettlement");
                        if (ts != null)
                        {
                            var myRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
                            if (myRoom.room_Type != 5)//好友房
                            {
                                _instanceVar = ts.GetComponent<GAJzdSettmentScript>();
                                if (_instanceVar == null)
                                {
                                    _instanceVar = ts.gameObject.AddComponent<GAJzdSettmentScript>();
                                }
                            }
                            else
                            {
                                _instanceVar = ts.GetComponent<GAJzdFriendTableSettlementScript>();
                                if (_instanceVar == null)
                                {
                                    _instanceVar = ts.gameObject.AddComponent<GAJzdFriendTableSettlementScript>();

                                }
                            }


                            return _instanceVar;
                        }
                        else
                            return null;
                    }

                }
            }
        }
         

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }


        /// <summary>
        /// Every coroutine checks this view for null before touching it.
        /// </summary>
        public void SetPrarm(VeltaVia.GAJzdSettlementBaseView view)
        {
            this._view = view;
        }
         

        public void Func_StartPlayPingjuAnmition()
        {
            // Started by name so that StopCoroutine("PlayPingjuAnmition") in Func_Stop can stop
            // it.
            this.StartCoroutine("PlayPingjuAnmition", null);
        }

        public virtual IEnumerator PlayPingjuAnmition()
        {
            if (_view == null)
            {
                yield break;
            }
            else
            {

                float AnmitionTime = 0;
                VeltaVia.GAJzdSoundHelper.instance.Func_PlayEffectSound("18");
                try
                {
                    // Turning the object off and then on makes the animation start from the
                    // beginning even if it was already active.
                    _view._pingjuAnmitationVar.SetActive(false);
                    _view._pingjuAnmitationVar.SetActive(true);
                }
                catch (System.Exception e)
                {

                }


                // Waits one frame so the Animator has entered its state before that state's length
                // is read.
                yield return 0;

                try
                {
                    // If this read throws, AnmitionTime stays 0 and the wait below ends on the
                    // next frame.
                    AnmitionTime = _view._pingjuAnmitationVar.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
                }
                catch (System.Exception e)
                {


                }
                yield return new WaitForSeconds(AnmitionTime);

                try
                {
                    _view._pingjuAnmitationVar.SetActive(false);
                    _view._pingjuBgVar.SetActive(false);
                    _view.pingjuParVar.SetActive(false);

                    GameFacade.Instance.SendNotification("JzdDeskMediatorupdatemybean");

                    // Seats 0, 1 and 2 are each cleared, matching the loop in Func_Stop.
                    for (int i = 0; i < 3; i++)
                    {
                        GameFacade.Instance.SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
                    }

                    Func_StartCheckLuckyBox();



                }
                catch (System.Exception e)
                {

                }



            }
        }

        
        public void Func_StartCheckIswin(bool iswin)
        {
            this.StartCoroutine("CheckIsWin", iswin);
        }

        /// <summary>
        /// Stops the three named coroutines, clears every seat's cards and head, stops the three
        /// effect sounds and hides all settlement objects. Unlike the coroutines, the view calls
        /// here have no null check or try block.
        /// </summary>
        public virtual void Func_Stop()
        {
            this.StopCoroutine("CheckIsWin");
            this.StopCoroutine("CheckLuckyBox");

            this.StopCoroutine("PlayPingjuAnmition");
            for (int i = 0; i < 3; i++)
            {
                GameFacade.Instance.SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
                GameFacade.Instance.SendNotification("JzdDeskMediatorsetnomalhead", i);
            }
            //退出时停掉所有音效
            VeltaVia.GAJzdSoundHelper.instance.Func_StopEffectSound("05");
            VeltaVia.GAJzdSoundHelper.instance.Func_StopEffectSound("04");
            VeltaVia.GAJzdSoundHelper.instance.Func_StopEffectSound("18");


            _view._settlementVar.SetActive(false);
            _view._youwinParVar.SetActive(false);
            _view._youWinanmitionVar.SetActive(false);
            _view._pingjuAnmitationVar.SetActive(false);
            _view._pingjuBgVar.SetActive(false);
            _view.pingjuParVar.SetActive(false);


        }


        /// <summary>
        /// Only a win plays anything. When iswin is false the coroutine ends at once without
        /// changing the view.
        /// </summary>
        public virtual IEnumerator CheckIsWin(bool iswin)
        {

            if (_view == null)
            {
                yield break;
            }
            else
            {


                float AnmitionTime = 0;
                if (iswin)
                {
                    try
                    {
                        _view._youwinParVar.SetActive(true);
                        _view._youWinanmitionVar.SetActive(false);
                        _view._youWinanmitionVar.SetActive(true);
                    }
                    catch (System.Exception e)
                    {


                    }

                    yield return 0;

                    try
                    {
                        AnmitionTime = _view._youWinanmitionVar.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
                    }
                    catch (System.Exception e)
                    {
                        AnmitionTime = 0f;

                    }
                    yield return new WaitForSeconds(AnmitionTime);

                    try
                    {
                        _view._youWinanmitionVar.SetActive(false);

                    }
                    catch (System.Exception e)
                    {

                    }



                }


            }
        }

       

        public virtual void Func_StartCheckLuckyBox()
        {
            this.StartCoroutine("CheckLuckyBox", null);
        }
        public IEnumerator CheckLuckyBox()
        {
            // The 3.25-second delay comes before the null check, so a view set during the wait is
            // still used.
            yield return new WaitForSeconds(3.25f);
            if (_view == null)
            {
                yield break;
            }
            else
            {
                try
                {
                    _view._settlementVar.SetActive(false);
                    _view._youwinParVar.SetActive(false);
                    GameFacade.Instance.SendNotification("openluckybox", LuckyType.ToPlayEffect);
                }
                catch (System.Exception e)
                {


                }

            }
        }


        /// <summary>
        /// Hook for subclasses. The base class does nothing with the scores.
        /// </summary>
        public virtual void Func_PlayJzdFiveSettleMentEffect(string[] score)
        {

        }

        public virtual void Func_PlayJzdFourSettleMentEffect(string[] score)
        {

        }

        public virtual void Func_PlayWangSanSettleMentEffect(string[] score)
        {

        }




    }



}
