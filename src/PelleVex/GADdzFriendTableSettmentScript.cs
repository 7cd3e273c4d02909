/*
 * Runs the friend-table end of a settlement. CheckIsWin shows the win effect when the player won,
 * then both outcomes start the StartEnd coroutine by name. StartEnd waits 3.25 seconds and then
 * asks the game proxy's current game to end, but only once the friend table reports an end score
 * and a game state of at least 2.
 */
using System.Collections;
using UnityEngine;

namespace PelleVex
{
    public class GADdzFriendTableSettmentScript : GADdzSettmentScript
    {
        private void Start()
        {
        }

        private void Update()
        {
        }

        public override IEnumerator PlayChuntianAnmition(GADdzSettmentInfo info)
        {
            yield return (object)base.PlayChuntianAnmition(info);
        }

        public override void Func_Stop()
        {
            base.Func_Stop();
            // StopCoroutine with a string only stops coroutines started with the string overload,
            // which is why Func_SettleMentEnd starts StartEnd by name.
            this.StopCoroutine("StartEnd");
        }

        public override IEnumerator CheckIsWin(bool iswin)
        {
            if (this._view == null)
                yield break;
            if (iswin)
            {
                try
                {
                    this._view._youwinParVar.SetActive(true);
                    // Deactivating before activating makes the animation object go through enable
                    // again, so its enable-time behaviour reruns even if it was already active.
                    this._view._youWinanmitionVar.SetActive(false);
                    this._view._youWinanmitionVar.SetActive(true);
                    this.Func_SettleMentEnd();
                }
                catch (System.Exception)
                {
                }
            }
            else
                this.Func_SettleMentEnd();
        }

        public void Func_SettleMentEnd()
        {
            this.StartCoroutine("StartEnd");
        }

        public IEnumerator StartEnd()
        {
            yield return (object)new WaitForSeconds(3.25f);
            // The view can be cleared during the delay, so it is checked again after the wait.
            if (this._view == null)
                yield break;
            try
            {
                Common.GAGameProxy ingameProxy = GameFacade.Instance.RetrieveProxy("GameProxy") as Common.GAGameProxy;
                if (ingameProxy.CurGame != null && RenvoVio.BaseCom.FriendTable.GetFriendEndScore() != null && RenvoVio.BaseCom.FriendTable.GetFriendGameState() >= 2)
                    ingameProxy.CurGame.Func_End();
            }
            catch (System.Exception)
            {
            }
        }
    }
}
