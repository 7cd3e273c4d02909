/*
 * Defines the no-op base that every table game derives from, with one virtual hook per table
 * event. The hooks cover loading, seating, cards, settlement, leaving, reconnection and various
 * extras. Callers can invoke any hook on whichever game is current without checking its type,
 * because a hook left alone does nothing and Func_UnLoadFinish reports true. Deriving from
 * PureMVC's Notifier lets a game send notifications itself.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// Base of every table game (mahjong, poker, Animal Run). GAGameProxy.CurGame holds one; the
    /// commands and TableMessageEvent forward the table's messages to these methods. Each game
    /// overrides what it handles; the rest do nothing.
    /// </summary>
    public class GAGameBase : Notifier
    {
        /// <summary>True while a settlement animation runs; games with a proxy answer from it.</summary>
        public virtual bool SettlementPlaying { get; set; }

        /// <summary>
        /// These are the setup, loading and start hooks. The base keeps no state, so calling them
        /// in any order or more than once does nothing here.
        /// </summary>
        public virtual void Func_Constructor() { }
        public virtual void Func_Init() { }
        public virtual void Func_InitLoadList() { }
        public virtual void Func_Load() { }
        public virtual void Func_LoadComplete() { }
        /// <summary>
        /// Returns true, so a game with nothing to release counts as unloaded at once.
        /// </summary>
        public virtual bool Func_UnLoadFinish() { return true; }
        public virtual void Func_InitPlayerInfo() { }
        public virtual void Func_ReInitPlayerInfo() { }
        public virtual void Func_WaitPeople() { }
        public virtual void Func_Start() { }
        public virtual void Func_SignUpInRoom() { }
        public virtual void Func_ZLSMatchSignUp() { }
        public virtual void Func_MatchStateChange() { }
        public virtual void Func_PlayersJoinGame(int count) { }

        /// <summary>
        /// Card hooks take the table's raw command text, and each game parses its own format.
        /// </summary>
        public virtual void Func_DealCards(string cmd) { }
        public virtual void Func_GiveCards() { }
        public virtual void Func_UpdateCards(string cmd) { }
        public virtual void Func_CardEvent(string cmd) { }
        public virtual void Func_PlayCard(string cmd) { }
        public virtual void Func_GetCard(string cmd) { }
        public virtual void Func_CardShape(string cmd) { }
        public virtual void Func_Settlement(string str) { }
        public virtual void Func_GameEnd(List<string> list) { }
        public virtual void Func_ShowFirst(string msg) { }
        public virtual void Func_ShowZhaMaEffect(string cmd) { }
        public virtual void Func_ZhangMao() { }
        public virtual void Func_DaGuoDi(string cmd) { }
        public virtual void Func_Task(string cmd) { }

        /// <summary>
        /// These catch-all hooks also take raw command text; a game overrides only those its table
        /// sends.
        /// </summary>
        public virtual void Func_DealCommandsH(string cmd) { }
        public virtual void Func_DealCommandsI(string cmd) { }
        public virtual void Func_DealCommandsP(string cmd) { }
        public virtual void Func_DealCommandsU(string cmd) { }
        public virtual void Func_DealCommandsY(string cmd) { }
        public virtual void Func_DealCommandAtK(string cmd) { }
        public virtual void Func_DealCommandsAtH(string cmd) { }
        public virtual void Func_DealCommandsAtY(string cmd) { }

        /// <summary>
        /// Round-end and table-state hooks; the flag and message arguments are passed through
        /// untouched by the base.
        /// </summary>
        public virtual void Func_Win() { }
        public virtual void Func_End() { }
        public virtual void Func_Continue(bool flag) { }
        public virtual void Func_CleatTable() { }
        public virtual void Func_CanInitToBankTable() { }
        public virtual void Func_CanStartPlay() { }
        public virtual void Func_ShowEmptyDesk() { }
        public virtual void Func_SetEmptyTableButtons(bool flag) { }
        public virtual void Func_AutoPlayState(string msg) { }
        public virtual void Func_Restitution(string cmd) { }
        public virtual void Func_SetGiveUpTip(bool state) { }

        /// <summary>
        /// Seat hooks take a seat index; isKicked defaults to false, so a plain stand-up need not
        /// pass it.
        /// </summary>
        public virtual void Func_OnSiteDown(int usite) { }
        public virtual void Func_OnSiteStandUp(int usite, bool isKicked = false) { }
        public virtual void Func_OnUserReady(int usite, int isReady) { }
        public virtual void Func_TakeInCallBack(int tableid, int err_code, string err_msg) { }
        public virtual void Func_UsedProps(int siteFrom, int siteTo, int type, int count) { }

        /// <summary>
        /// Leaving, disconnect and recovery hooks are empty here, so a game with no table resources
        /// need override none of them.
        /// </summary>
        public virtual void Func_BackLobby() { }
        public virtual void Func_BackLoginUnLoad() { }
        public virtual void Func_BackGameException() { }
        public virtual void Func_SendExitGame() { }
        public virtual void Func_ExitGameTable() { }
        public virtual void Func_DestoryExclusiveResource() { }
        public virtual void Func_DisConnect() { }
        public virtual void Func_NetWork(string msg) { }
        public virtual void Func_NetWorkDelayNotify(string state) { }
        public virtual void Func_ReConnectCallBack(int state) { }
        public virtual void Func_RecoveryGame() { }
        /// <summary>
        /// The ArrayList is untyped, and the overriding game decides what its items are.
        /// </summary>
        public virtual void Func_RecoveryGameAtEnd(ArrayList arrayList) { }

        /// <summary>
        /// Result, lucky box, share, voice and status hooks; the base ignores every argument.
        /// </summary>
        public virtual void Func_PreGameResult() { }
        public virtual void Func_PreGameResultOk() { }
        public virtual void Func_PreMatchResultOk() { }
        public virtual void Func_LuckBoxCallBack() { }
        public virtual void Func_LuckBoxCrabCallBack(int count) { }
        public virtual void Func_LuckBoxAwardCallBack() { }
        public virtual void Func_ShareFinish() { }
        public virtual void Func_InterestingPlay(string msg) { }
        public virtual void Func_InterestingTranslate(string id) { }
        public virtual void Func_PlayVoice(string id, int length) { }
        public virtual void Func_UpdateAndroidBattery(string values) { }
        public virtual void Func_UpdateMyInfo() { }
        public virtual void Func_UpdatePlayTime(float time) { }
    }
}
