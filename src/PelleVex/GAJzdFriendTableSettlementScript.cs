/*
 * Shows the end-of-round settlement effects for a friend-table game and then, after a delay, ends
 * the current game. Start looks up child effect objects under the view's settlement container, and
 * which ones it finds depends on the game id type. Each Func_Play... method and CheckIsWin chooses
 * which of those objects to show from a string score array or desk-proxy state. Each of them then
 * calls Func_SettleMentEnd, which starts the StartEnd coroutine by name. Func_Stop stops that
 * coroutine by the same name, so a stopped settlement does not go on to end the game.
 */
using RenvoVio.BaseCom;
using UnityEngine;
using System.Collections;
using System;

namespace PelleVex {
    /// <summary>
    /// Settlement script that extends GAJzdSettmentScript and uses the inherited _view to reach the
    /// settlement UI objects.
    /// </summary>
    public class GAJzdFriendTableSettlementScript : GAJzdSettmentScript {

        /// <summary>
        /// The first sixteen fields, from getTwoVar to nianliuloseVar, are filled only for
        /// MCGAME_ID and NDEBANGAME_ID. Func_InitSettment and both Jzd effect methods dereference
        /// them, so those methods need that branch of Start to have run.
        /// </summary>
        private GameObject getTwoVar;
        private GameObject wasgetTwoVar;
        private GameObject getOneVar;
        private GameObject wasgetOneVar;
        private GameObject quanjianVar;
        private GameObject wasquanjianVar;
        private GameObject getBigVar;
        private GameObject wasgetBigVar;
        private GameObject getSmallVar;
        private GameObject wasgetSmallVar;
        private GameObject callSucessVar;
        private GameObject callloseVar;
        private GameObject mingliaoloseVar;
        private GameObject mingliaoSucessVar;
        private GameObject nianliuSucessVar;
        private GameObject nianliuloseVar;
        /// <summary>
        /// The last four fields, from youwinVar to dizhugiveupVar, are filled only for TYPHZ, and
        /// Func_PlayWangSanSettleMentEffect is the only method that reads them.
        /// </summary>
        private GameObject youwinVar;
        private GameObject tiaoyaowinVar;
        private GameObject tianyaoloseVar;
        private GameObject dizhugiveupVar;

        void Start() {
            // Each Find call looks for a direct child of settlmentEffectVar by exact name. Any
            // game id type not listed leaves every effect field null.
            switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID)) {
                case GameId_Type.MCGAME_ID:
                case GameId_Type.NDEBANGAME_ID: {
                        getTwoVar = _view.settlmentEffectVar.transform.Find("getTwo").gameObject;
                        wasgetTwoVar = _view.settlmentEffectVar.transform.Find("wasgetTwo").gameObject;
                        getOneVar = _view.settlmentEffectVar.transform.Find("getOne").gameObject;
                        wasgetOneVar = _view.settlmentEffectVar.transform.Find("wasgetOne").gameObject;
                        quanjianVar = _view.settlmentEffectVar.transform.Find("quanjian").gameObject;
                        wasquanjianVar = _view.settlmentEffectVar.transform.Find("wasquanjian").gameObject;
                        getBigVar = _view.settlmentEffectVar.transform.Find("getBig").gameObject;
                        wasgetBigVar = _view.settlmentEffectVar.transform.Find("wasgetBig").gameObject;
                        getSmallVar = _view.settlmentEffectVar.transform.Find("getSmall").gameObject;
                        wasgetSmallVar = _view.settlmentEffectVar.transform.Find("wasgetSmall").gameObject;
                        callSucessVar = _view.settlmentEffectVar.transform.Find("callSucess").gameObject;
                        callloseVar = _view.settlmentEffectVar.transform.Find("calllose").gameObject;
                        mingliaoloseVar = _view.settlmentEffectVar.transform.Find("mingliaolose").gameObject;
                        mingliaoSucessVar = _view.settlmentEffectVar.transform.Find("mingliaoSucess").gameObject;
                        nianliuSucessVar = _view.settlmentEffectVar.transform.Find("nianliuSucess").gameObject;
                        nianliuloseVar = _view.settlmentEffectVar.transform.Find("nianliulose").gameObject;
                    }
                    break;
                case GameId_Type.TYPHZ: {
                        youwinVar = _view.settlmentEffectVar.transform.Find("youwin").gameObject;
                        // The field tiaoyaowinVar is bound to the child named "tianyaowin"; the
                        // names differ only in the field.
                        tiaoyaowinVar = _view.settlmentEffectVar.transform.Find("tianyaowin").gameObject;
                        tianyaoloseVar = _view.settlmentEffectVar.transform.Find("tianyaolose").gameObject;
                        dizhugiveupVar = _view.settlmentEffectVar.transform.Find("dizhugiveup").gameObject;
                    }
                    break;
            }
        }

        // Update is called once per frame
        void Update() {

        }


        public override IEnumerator PlayPingjuAnmition() {
            if (_view != null) {
                // Plays effect sound "18" before the draw animation.
                VeltaVia.GAJzdSoundHelper.instance.Func_PlayEffectSound("18");
                try {
                    // Turning the object off and then on restarts its animation, even if it was
                    // already active from an earlier round.
                    _view._pingjuAnmitationVar.SetActive(false);
                    _view._pingjuAnmitationVar.SetActive(true);
                    // Schedules the delayed game end. Any exception thrown by the toggling or the
                    // scheduling is caught and ignored, so the coroutine still finishes.
                    Func_SettleMentEnd();
                }
                catch (System.Exception e) {
                }
            }
            yield break;
        }


        /// <summary>
        /// On a win, it shows the win particle object and restarts the win animation; on a loss, it
        /// shows nothing. Both paths schedule the delayed end. When _view is null, it does nothing
        /// and does not schedule an end.
        /// </summary>
        public override IEnumerator CheckIsWin(bool iswin) {
            if (_view != null) {
                if (iswin) {
                    try {
                        _view._youwinParVar.SetActive(true);
                        _view._youWinanmitionVar.SetActive(false);
                        _view._youWinanmitionVar.SetActive(true);
                        Func_SettleMentEnd();
                    }
                    catch (System.Exception e) {
                    }
                }
                else
                    Func_SettleMentEnd();
            } else
                yield break;
        }

        public void Func_SettleMentEnd() {
            // It starts the coroutine with the string overload because Unity's
            // StopCoroutine(string), used in Func_Stop, can only stop coroutines that were started
            // by name. Each call starts a separate StartEnd instance.
            StartCoroutine("StartEnd");
        }

        public IEnumerator StartEnd() {
            // Waits 3.25 seconds so the settlement effects can play before the game is ended.
            yield return new WaitForSeconds(3.25f);
            // Checks the view again after the wait, because the view may have been cleared in the
            // meantime.
            if (_view == null)
                yield break;
            // Fetches the game proxy from the facade by the registered name "GameProxy".
            Common.GAGameProxy gameProxy = GameFacade.Instance.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            try {
                // It ends the game only when a current game exists, the friend table has an end
                // score, and the friend game state is 2 or higher. For example, state 1 leaves the
                // game running even after the wait. Any exception here is swallowed.
                if (gameProxy.CurGame != null && RenvoVio.BaseCom.FriendTable.GetFriendEndScore() != null &&
                    RenvoVio.BaseCom.FriendTable.GetFriendGameState() >= 2)
                    gameProxy.CurGame.Func_End();
            }
            catch (Exception ex) {

            }
        }

        /// <summary>
        /// Runs the base stop first, then cancels every pending StartEnd started by name, so no
        /// delayed Func_End fires after stopping.
        /// </summary>
        public override void Func_Stop() {
            base.Func_Stop();
            StopCoroutine("StartEnd");
        }

        /// <summary>
        /// Resets the Jzd effects by hiding each of the sixteen effect objects and their
        /// "gold"/"blue" children; the nianliulose child is named "glod". The effect methods then
        /// switch on only what the current result needs.
        /// </summary>
        private void Func_InitSettment() {
            getTwoVar.SetActive(false);
            wasgetTwoVar.SetActive(false);
            getOneVar.SetActive(false);
            wasgetOneVar.SetActive(false);
            quanjianVar.SetActive(false);
            wasquanjianVar.SetActive(false);
            getBigVar.SetActive(false);
            wasgetBigVar.SetActive(false);
            getSmallVar.SetActive(false);
            wasgetSmallVar.SetActive(false);
            callSucessVar.SetActive(false);
            callloseVar.SetActive(false);
            mingliaoloseVar.SetActive(false);
            mingliaoSucessVar.SetActive(false);
            mingliaoSucessVar.SetActive(false);
            nianliuSucessVar.SetActive(false);
            nianliuloseVar.SetActive(false);
            nianliuSucessVar.transform.Find("gold").gameObject.SetActive(false);
            nianliuSucessVar.transform.Find("blue").gameObject.SetActive(false);
            nianliuloseVar.transform.Find("glod").gameObject.SetActive(false);
            nianliuloseVar.transform.Find("blue").gameObject.SetActive(false);
            callSucessVar.transform.Find("gold").gameObject.SetActive(false);
            callSucessVar.transform.Find("blue").gameObject.SetActive(false);
            callloseVar.transform.Find("gold").gameObject.SetActive(false);
            callloseVar.transform.Find("blue").gameObject.SetActive(false);
            mingliaoSucessVar.transform.Find("gold").gameObject.SetActive(false);
            mingliaoSucessVar.transform.Find("blue").gameObject.SetActive(false);
            mingliaoloseVar.transform.Find("gold").gameObject.SetActive(false);
            mingliaoloseVar.transform.Find("blue").gameObject.SetActive(false);
        }

        /// <summary>
        /// Handles the five-entry score layout: [0] result, [5] type, [6] site, [7] fen, [8]
        /// multiple. Types 1 to 3 also index score by the site value. Any entry that does not parse
        /// as an integer makes Convert.ToInt32 throw.
        /// </summary>
        public override void Func_PlayJzdFiveSettleMentEffect(string[] score) {
            // Activates the settlement container before Func_InitSettment hides the individual
            // effects.
            _view.settlmentEffectVar.SetActive(true);
            Func_InitSettment();
            int _type = Convert.ToInt32(score[5]);
            int _site = Convert.ToInt32(score[6]);
            int _fen = Convert.ToInt32(score[7]);//2:2分，1：1分
            int _multiple = Convert.ToInt32(score[8]);
            int _result = Convert.ToInt32(score[0]);//0:失败 1：成功
            // A type value outside 0 to 3 shows no effect beyond the reset, but still reaches the
            // end scheduling below.
            switch (_type) {
                case 0: {
                        // For type 0, the effect depends on result, multiple and fen. For example,
                        // result 1, multiple 1 and fen 2 shows getBigVar, while result 0, multiple
                        // 2 and fen 1 shows wasgetSmallVar. A fen above 2 shows the quanjian
                        // variant whenever multiple is 1 or 2. A multiple other than 1 or 2, or a
                        // fen below 1, shows nothing.
                        if (_result > 0) {
                            if (_multiple == 2)
                            {
                                if (_fen == 1)
                                {
                                    getOneVar.SetActive(true);
                                }
                                else if (_fen == 2)
                                {
                                    getTwoVar.SetActive(true);
                                }
                                else if (_fen > 2)
                                {
                                    quanjianVar.SetActive(true);
                                }
                            }

                            else if (_multiple == 1)
                            {
                                if (_fen == 1)
                                {
                                    getSmallVar.SetActive(true);
                                }
                                else if (_fen == 2)
                                {
                                    getBigVar.SetActive(true);
                                }
                                else if (_fen > 2)
                                {
                                    quanjianVar.SetActive(true);
                                }
                            }
                           
                        }
                       
                        else
                        {
                            if (_multiple == 2)
                            {
                                if (_fen == 1)
                                {
                                    wasgetSmallVar.SetActive(true);
                                }
                                else if (_fen == 2)
                                {
                                    wasgetBigVar.SetActive(true);
                                }
                                else if (_fen > 2)
                                {
                                    wasquanjianVar.SetActive(true);
                                }
                            }
                            else if (_multiple == 1)
                            {
                                if (_fen == 1)
                                {
                                    wasgetOneVar.SetActive(true);
                                }
                                else if (_fen == 2)
                                {
                                    wasgetTwoVar.SetActive(true);
                                }
                                else if (_fen > 2)
                                {
                                    wasquanjianVar.SetActive(true);
                                }
                            }
                           
                        }
                       
                    }
                    break;
                case 1: {
                        // The site value is used as an index into score itself. For example, site
                        // 2 reads score[2]. A site at or beyond the array length throws
                        // IndexOutOfRangeException.
                        int result = Convert.ToInt32(score[_site]);
                        // Site 0 uses a gold child on success and a blue child on loss; other
                        // sites swap the colours. A result of exactly 0 hides both the success and
                        // the loss object.
                        if (_site == 0) {
                            nianliuSucessVar.SetActive(result > 0);
                            nianliuSucessVar.transform.Find("gold").gameObject.SetActive(result > 0);
                            nianliuloseVar.SetActive(result < 0);
                            nianliuloseVar.transform.Find("blue").gameObject.SetActive(result < 0);
                        } else {
                            nianliuSucessVar.SetActive(result > 0);
                            nianliuSucessVar.transform.Find("blue").gameObject.SetActive(result > 0);
                            nianliuloseVar.SetActive(result < 0);
                            // On this path, the loss colour child is looked up as "glod", which
                            // matches the child name used in Func_InitSettment.
                            nianliuloseVar.transform.Find("glod").gameObject.SetActive(result < 0);
                        }
                    }
                    break;
                case 2: {
                        // Same pattern as type 1, using the call success/lose pair. For example,
                        // site 1 with score[1] = "-2" shows callloseVar with its "gold" child.
                        int result = Convert.ToInt32(score[_site]);
                        if (_site == 0) {
                            callSucessVar.SetActive(result > 0);
                            callSucessVar.transform.Find("gold").gameObject.SetActive(result > 0);
                            callloseVar.SetActive(result < 0);
                            callloseVar.transform.Find("blue").gameObject.SetActive(result < 0);
                        } else {
                            callSucessVar.SetActive(result > 0);
                            callSucessVar.transform.Find("blue").gameObject.SetActive(result > 0);
                            callloseVar.SetActive(result < 0);
                            callloseVar.transform.Find("gold").gameObject.SetActive(result < 0);
                        }
                    }
                    break;
                case 3: {
                        // Same pattern again for the mingliao pair. A positive score at site 0
                        // shows mingliaoSucessVar with its "gold" child.
                        int result = Convert.ToInt32(score[_site]);
                        if (_site == 0) {
                            mingliaoSucessVar.SetActive(result > 0);
                            mingliaoSucessVar.transform.Find("gold").gameObject.SetActive(result > 0);
                            mingliaoloseVar.SetActive(result < 0);
                            mingliaoloseVar.transform.Find("blue").gameObject.SetActive(result < 0);
                        } else {
                            mingliaoSucessVar.SetActive(result > 0);
                            mingliaoSucessVar.transform.Find("blue").gameObject.SetActive(result > 0);
                            mingliaoloseVar.SetActive(result < 0);
                            mingliaoloseVar.transform.Find("gold").gameObject.SetActive(result < 0);
                        }
                    }
                    break;
            }
            // Shows the container again, then schedules the delayed game end.
            if (_view != null)
                _view.settlmentEffectVar.SetActive(true);
            Func_SettleMentEnd();
        }
        /// <summary>
        /// The four-entry variant shifts the layout down by one: [0] result, [4] type, [5] site,
        /// [6] fen, [7] multiple. Unlike the five-entry method, it does not activate the container
        /// before the reset; it activates it only at the end.
        /// </summary>
        public override void Func_PlayJzdFourSettleMentEffect(string[] score)
        {
            Func_InitSettment();
            int _type = Convert.ToInt32(score[4]);
            int _site = Convert.ToInt32(score[5]);
            int _fen = Convert.ToInt32(score[6]);//2:2分，1：1分
            int _multiple = Convert.ToInt32(score[7]);
            int _result = Convert.ToInt32(score[0]);//0:失败 1：成功
            switch (_type)
            {
                case 0:
                    {
                        
                        // In this layout, multiple 1 and multiple 2 give the same result. Fen 1
                        // shows the one-point effect and fen 2 or more shows the quanjian variant,
                        // as getOneVar/quanjianVar on success or wasgetOneVar/wasquanjianVar
                        // otherwise. The big, small and two-point objects are never shown here.
                        if (_result > 0)
                        {

                           
                            if (_multiple == 2)
                            {
                                if (_fen == 1)
                                {
                                    getOneVar.SetActive(true);
                                }
                               else if (_fen >= 2)
                                {
                                    quanjianVar.SetActive(true);
                                }
                            }
                            else if (_multiple == 1)
                            {
                                if (_fen == 1)
                                {
                                    getOneVar.SetActive(true);
                                }
                                else if (_fen >= 2)
                                {
                                    quanjianVar.SetActive(true);
                                }
                            }
                           
                        }
                        else
                        {
                            if (_multiple == 2)
                            {
                                if (_fen == 1)
                                {
                                    wasgetOneVar.SetActive(true);
                                }
                                else if (_fen >= 2)
                                {
                                    wasquanjianVar.SetActive(true);
                                }
                            }
                            else if (_multiple == 1)
                            {
                                if (_fen == 1)
                                {
                                    wasgetOneVar.SetActive(true);
                                }
                                else if (_fen >= 2)
                                {
                                    wasquanjianVar.SetActive(true);
                                }
                            }
                           
                        }
                       
                    }
                    break;
                case 1:
                    {
                        // Reads the score at the index given by site, as in the five-entry
                        // version. A positive value shows the success object and a negative value
                        // shows the loss object.
                        int result = Convert.ToInt32(score[_site]);
                        if (_site == 0)
                        {
                            nianliuSucessVar.SetActive(result > 0);
                            nianliuSucessVar.transform.Find("gold").gameObject.SetActive((result > 0));
                            nianliuloseVar.SetActive(result < 0);
                            nianliuloseVar.transform.Find("blue").gameObject.SetActive(result < 0);
                        }
                        else
                        {
                            nianliuSucessVar.SetActive(result > 0);
                            nianliuSucessVar.transform.Find("blue").gameObject.SetActive(result > 0);
                            nianliuloseVar.SetActive(result < 0);
                            nianliuloseVar.transform.Find("glod").gameObject.SetActive(result < 0);
                        }
                    }
                    break;
                case 2:
                    {
                        // Site 0 pairs a gold child with success and a blue child with loss; other
                        // sites reverse the pairing.
                        int result = Convert.ToInt32(score[_site]);
                        if (_site == 0)
                        {
                            callSucessVar.SetActive(result > 0);
                            callSucessVar.transform.Find("gold").gameObject.SetActive(result > 0);
                            callloseVar.SetActive(result < 0);
                            callloseVar.transform.Find("blue").gameObject.SetActive(result < 0);
                        }
                        else
                        {
                            callSucessVar.SetActive(result > 0);
                            callSucessVar.transform.Find("blue").gameObject.SetActive(result > 0);
                            callloseVar.SetActive(result < 0);
                            callloseVar.transform.Find("gold").gameObject.SetActive(result < 0);
                        }
                    }
                    break;
                case 3:
                    {
                        // Mirrors the type 1 and type 2 branches for the mingliao objects,
                        // coloured by site in the same way.
                        int result = Convert.ToInt32(score[_site]);
                        if (_site == 0)
                        {
                            mingliaoSucessVar.SetActive(result > 0);
                            mingliaoSucessVar.transform.Find("gold").gameObject.SetActive(result > 0);
                            mingliaoloseVar.SetActive(result < 0);
                            mingliaoloseVar.transform.Find("blue").gameObject.SetActive(result < 0);
                        }
                        else
                        {
                            mingliaoSucessVar.SetActive(result > 0);
                            mingliaoSucessVar.transform.Find("blue").gameObject.SetActive(result > 0);
                            mingliaoloseVar.SetActive(result < 0);
                            mingliaoloseVar.transform.Find("gold").gameObject.SetActive(result < 0);
                        }
                    }
                    break;
            }
            // Re-enables the settlement container when the view exists, then schedules the delayed
            // end.
            if (_view != null)
                _view.settlmentEffectVar.SetActive(true);
            Func_SettleMentEnd();
         }

     



        /// <summary>
        /// Uses the TYPHZ effect set, so it depends on the TYPHZ branch of Start and does not call
        /// Func_InitSettment. It first hides the four top-level effects and their named children,
        /// then decides what to show from score[0] and the desk proxy.
        /// </summary>
        public override void Func_PlayWangSanSettleMentEffect(string[] score) {
            youwinVar.gameObject.SetActive(false);
            tiaoyaowinVar.gameObject.SetActive(false);
            tianyaoloseVar.gameObject.SetActive(false);
            dizhugiveupVar.gameObject.SetActive(false);
            GameObject youwin_nyl = youwinVar.transform.Find("niyingle").gameObject;
            GameObject tywin_gl = tiaoyaowinVar.transform.Find("gold").gameObject;
            GameObject tywin_ll = tiaoyaowinVar.transform.Find("blue").gameObject;
            GameObject tylose_gl = tianyaoloseVar.transform.Find("gold").gameObject;
            GameObject tylose_ll = tianyaoloseVar.transform.Find("blue").gameObject;
            GameObject dizhugiveup_gl = dizhugiveupVar.transform.Find("gold").gameObject;
            GameObject dizhugiveup_ll = dizhugiveupVar.transform.Find("blue").gameObject;
            youwin_nyl.gameObject.SetActive(false);
            tywin_gl.gameObject.SetActive(false);
            tywin_ll.gameObject.SetActive(false);
            tylose_gl.gameObject.SetActive(false);
            tylose_ll.gameObject.SetActive(false);
            dizhugiveup_gl.gameObject.SetActive(false);
            dizhugiveup_ll.gameObject.SetActive(false);
            // The desk proxy supplies NDizhuSiteVar and TianYaoVar, which pick both the effect and
            // its colour.
            var deskProxy = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as VeltaVia.GAJzdDeskProxy;
            // Subtracting 48, the code of the character '0', turns the first character of score[0]
            // into its digit value. For example, "2" gives 2. An empty score[0] throws, and a
            // non-digit first character gives a type matching no branch.
            int type = score[0][0] - 48;
            if (type == 1) {//干死一个人
                // With type 1, site 0 shows the tiaoyao win effect with gold when TianYaoVar is
                // positive, and the plain win otherwise. A non-zero site shows the tiaoyao win
                // with blue only when TianYaoVar is positive; otherwise nothing is shown.
                if (deskProxy.NDizhuSiteVar == 0) { //自己是地主
                    if (deskProxy.TianYaoVar > 0) {
                        tywin_gl.gameObject.SetActive(true);
                        tiaoyaowinVar.SetActive(true);
                    } else {
                        youwin_nyl.SetActive(true);
                        youwinVar.SetActive(true);
                    }
                } else {
                    if (deskProxy.TianYaoVar > 0) {
                        tywin_ll.gameObject.SetActive(true);
                        tiaoyaowinVar.SetActive(true);
                    }
                }

            } else if (type == 2) {//跳腰
                // With type 2 and a positive TianYaoVar, the tianyao loss effect uses blue when
                // NDizhuSiteVar is 0 and gold otherwise.
                if (deskProxy.TianYaoVar > 0) {
                    if (deskProxy.NDizhuSiteVar == 0) {
                        tylose_ll.SetActive(true);
                    } else {
                        tylose_gl.SetActive(true);
                    }
                    tianyaoloseVar.gameObject.SetActive(true);
                } else {
                    // The rest of score[0] after the type digit is parsed as a number. For
                    // example, "25" gives 5, which is above 0, so the win effect appears. The
                    // string "2" alone leaves an empty remainder, which Convert.ToInt32 rejects by
                    // throwing.
                    int num = Convert.ToInt32(score[0].Substring(1));
                    if (num > 0) {
                        youwin_nyl.gameObject.SetActive(true);
                        youwinVar.SetActive(true);
                    }
                }

            } else if (type == 0) { // 认输
                // With type 0, the give-up effect always appears, using blue when NDizhuSiteVar is
                // 0 and gold for any other site.
                if (deskProxy.NDizhuSiteVar == 0) {
                    dizhugiveup_ll.gameObject.SetActive(true);
                } else {
                    dizhugiveup_gl.gameObject.SetActive(true);
                }
                dizhugiveupVar.SetActive(true);
            }
            // Shows the settlement container and schedules the delayed end, whatever the type.
            if (_view != null)
                _view.settlmentEffectVar.SetActive(true);
            Func_SettleMentEnd();
        }
    }
}
