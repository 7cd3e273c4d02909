/*
 * Plays the Dou Di Zhu settlement sequences as coroutines on one component, which the Instance
 * property finds or adds on the "DdzSettlement" child of Main's object. It picks the friend-table
 * type when the current room's type is 5. A caller sets the view with Func_SetPrarm, then starts
 * the spring, win or lucky-box sequence through its Func_Start method. Each sequence waits for an
 * animator clip or a fixed delay and then changes the view. Func_Stop ends all three sequences,
 * resets the seats through notifications, stops two effect sounds and hides the panels.
 */
using System.Collections;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Plays the Dou Di Zhu settlement sequences (spring animation, win animation, lucky box) on
    /// the settlement view, and stops them. Coroutines are started by name so Func_Stop can stop
    /// them. It sits on the "DdzSettlement" view, which the views' root (Main's object) holds;
    /// friend rooms get the friend-table subclass.
    /// </summary>
    public class GADdzSettmentScript : MonoBehaviour
    {
        /// <summary>
        /// Cached after the first lookup. Unity's null check also treats a destroyed component as
        /// null, so a destroyed one is looked up again.
        /// </summary>
        private static GADdzSettmentScript _instanceVar;
        public VelneRel.GADdzSettlementView _view;

        public static GADdzSettmentScript Instance
        {
            get
            {
                if (_instanceVar != null)
                {
                    return _instanceVar;
                }
                // With no Main instance or no "DdzSettlement" child, null is returned and nothing
                // is cached, so the next access tries again.
                Transform ts = Main.instance != null ? Main.instance.transform.Find("DdzSettlement") : null;
                if (ts == null)
                {
                    return null;
                }
                RenvoVio.BaseCom.GameRoom myRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
                // Room type 5 picks the friend-table component. An existing component is reused,
                // and one is added only when none is found.
                if (myRoom != null && myRoom.room_Type == 5)
                {
                    _instanceVar = ts.GetComponent<GADdzFriendTableSettmentScript>();
                    if (_instanceVar == null)
                    {
                        _instanceVar = ts.gameObject.AddComponent<GADdzFriendTableSettmentScript>();
                    }
                }
                else
                {
                    _instanceVar = ts.GetComponent<GADdzSettmentScript>();
                    if (_instanceVar == null)
                    {
                        _instanceVar = ts.gameObject.AddComponent<GADdzSettmentScript>();
                    }
                }
                return _instanceVar;
            }
        }

        /// <summary>The view must be set before the sequences run, or they stop at once.</summary>
        public void Func_SetPrarm(VelneRel.GADdzSettlementView view)
        {
            this._view = view;
        }

        public void Func_StartPlayChuntianAnmition(GADdzSettmentInfo info)
        {
            // The string form passes one argument and can be ended by StopCoroutine with the same
            // name in Func_Stop.
            this.StartCoroutine("PlayChuntianAnmition", info);
        }

        /// <summary>
        /// Shows the spring (or counter-spring) animation for the length of its clip, then the
        /// scores.
        /// </summary>
        public virtual IEnumerator PlayChuntianAnmition(GADdzSettmentInfo info)
        {
            if (_view == null)
            {
                yield break;
            }
            float time = 0f;
            // Each use of the view sits in a try whose catch swallows any exception, so a missing
            // part only skips that step.
            try
            {
                _view._chuntianAnmitionVar.SetActive(true);
                // A multiple of 2 shows the counter-spring; any other value, for example 1, shows
                // the plain spring.
                _view._chuntianVar.SetActive(info.multiple != 2);
                _view._fanchuntianVar.SetActive(info.multiple == 2);
                VelneRel.GADdzSoundHelper.instance.Func_PlayEffectSound("05");
            }
            catch (System.Exception)
            {
            }
            // Waits one frame after activation before the animator's current state length is read.
            yield return 0;
            try
            {
                time = _view._chuntianAnmitionVar.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
            }
            catch (System.Exception)
            {
                // If the length can't be read, the wait is zero and the scores follow without
                // delay.
                time = 0f;
            }
            yield return new WaitForSeconds(time);
            // Checked again because the view may have been set to null by Func_SetPrarm during the
            // wait.
            if (_view == null)
            {
                yield break;
            }
            try
            {
                _view._chuntianAnmitionVar.SetActive(false);
                _view.Func_ShowScore(info.score);
            }
            catch (System.Exception)
            {
            }
        }

        public void Func_StartCheckIsWin(bool iswin)
        {
            this.StartCoroutine("CheckIsWin", iswin);
        }

        /// <summary>A win plays the win animation for the length of its clip; a loss plays nothing.</summary>
        public virtual IEnumerator CheckIsWin(bool iswin)
        {
            if (_view == null || !iswin)
            {
                yield break;
            }
            float time = 0f;
            try
            {
                _view._youwinParVar.SetActive(true);
                // Turning it off and then on restarts the win animation even if it was already
                // active.
                _view._youWinanmitionVar.SetActive(false);
                _view._youWinanmitionVar.SetActive(true);
            }
            catch (System.Exception)
            {
            }
            yield return 0;
            try
            {
                time = _view._youWinanmitionVar.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
            }
            catch (System.Exception)
            {
                time = 0f;
            }
            // There is no view check after this wait, so a view nulled meanwhile throws into the
            // swallowing catch.
            yield return new WaitForSeconds(time);
            try
            {
                _view._youWinanmitionVar.SetActive(false);
            }
            catch (System.Exception)
            {
            }
        }

        public virtual void Func_StartCheckLuckyBox()
        {
            // Null is passed as the argument because CheckLuckyBox takes none.
            this.StartCoroutine("CheckLuckyBox", null);
        }

        /// <summary>After 3.25 s the settlement closes and the lucky box opens.</summary>
        public IEnumerator CheckLuckyBox()
        {
            // The fixed 3.25 s delay doesn't depend on the win clip's length.
            yield return new WaitForSeconds(3.25f);
            if (_view == null)
            {
                yield break;
            }
            try
            {
                _view._settlementVar.SetActive(false);
                _view._youwinParVar.SetActive(false);
                GameFacade.Instance.SendNotification("openluckybox", LuckyType.ToPlayEffect);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>Stops every sequence and clears the played cards, heads and sounds.</summary>
        public virtual void Func_Stop()
        {
            this.StopCoroutine("PlayChuntianAnmition");
            this.StopCoroutine("CheckIsWin");
            this.StopCoroutine("CheckLuckyBox");
            // Seats 0, 1 and 2 are cleared by notification even when no view is set.
            for (int i = 0; i < 3; i++)
            {
                GameFacade.Instance.SendNotification("DdzPokerMediatorclearsendpokerbysite", i);
                GameFacade.Instance.SendNotification("DdzDeskMediatorsetnomalhead", i);
            }
            VelneRel.GADdzSoundHelper.instance.Func_StopEffectSound("05");
            VelneRel.GADdzSoundHelper.instance.Func_StopEffectSound("04");
            // The coroutines, notifications and sounds are already handled above, so the cleanup
            // still runs without a view.
            if (_view == null)
            {
                return;
            }
            try
            {
                _view._settlementVar.SetActive(false);
                _view._youwinParVar.SetActive(false);
                _view._youWinanmitionVar.SetActive(false);
                _view._chuntianAnmitionVar.SetActive(false);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
