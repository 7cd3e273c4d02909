/*
 * Drives the championship overlay that sits above a match table. Func_InitView looks up the panels
 * under the view root, wires their buttons and hides every panel; after that the mediator's calls
 * switch single panels on or off. The button handlers only raise the public events, so the
 * mediator decides what leaving, going back, sharing or saving does. Panel texts are read fresh
 * from the current match room's champion match on each call, and each piece falls back to an empty
 * string when there is no client, room or match. Every Show method first calls Func_ShowUI so the
 * view itself is visible before a panel is turned on.
 */
using System;
using UnityEngine;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace PelleVex
{
    /// <summary>
    /// The championship layer over a match's table: the waiting panels between rounds (wait, table
    /// wait, stage notice, stage info), the give-up alert and the final settlement with its share
    /// buttons. Buttons are passed to GAChampionshipMediator through the events.
    /// </summary>
    public class GAChampionshipView : GAViewBase
    {
        /// <summary>
        /// These are found by name under the view root in Func_InitView and are null until then, so
        /// the Show and Set methods must not run before it.
        /// </summary>
        private Transform waitVar;
        private Transform tableWaitVar;
        private Transform stageAlertVar;
        private Transform infoVar;
        private Transform alertVar;
        private Transform settlementVar;
        /// <summary>
        /// The share buttons' group is a child of settlementVar, so hiding it alone leaves the
        /// settlement panel up.
        /// </summary>
        private Transform shareVar;
        /// <summary>
        /// This is the first camera under the view root; Func_GetCamera falls back to Camera.main
        /// when there is none.
        /// </summary>
        private Camera cameraVar;

        public event Action exitVar;
        public event Action backVar;
        public event Action shareFriendVar;
        public event Action shareCircleVar;
        public event Action shareQQVar;
        public event Action saveVar;

        public GAChampionshipView(UIAsset asset)
            : base(asset)
        {
        }

        /// <summary>
        /// True while the final settlement is on screen.
        /// </summary>
        public bool IsShowChampionShipSettlement
        {
            // settlementVar is null before Func_InitView, and this then reads false instead of
            // throwing.
            get { return settlementVar != null && settlementVar.gameObject.activeSelf; }
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            Transform root = _view.transform;
            waitVar = root.Find("wait");
            tableWaitVar = root.Find("tableWait");
            stageAlertVar = root.Find("stageAlert");
            infoVar = root.Find("info");
            alertVar = root.Find("alert");
            settlementVar = root.Find("settlement");
            // It is looked up under settlementVar, not the root, so the share buttons must sit
            // inside the settlement panel.
            shareVar = settlementVar.Find("share");
            cameraVar = root.GetComponentInChildren<Camera>();
            Func_Bind(root.Find("btnExit").gameObject, () => Func_Raise(exitVar));
            // Confirm hides the alert before raising exitVar, while cancel below only hides it and
            // raises nothing.
            Func_Bind(alertVar.Find("btnConfirm").gameObject, () => { alertVar.gameObject.SetActive(false); Func_Raise(exitVar); });
            Func_Bind(alertVar.Find("btnCancel").gameObject, () => alertVar.gameObject.SetActive(false));
            Func_Bind(settlementVar.Find("btnBack").gameObject, () => Func_Raise(backVar));
            Func_Bind(shareVar.Find("btnShareFriend").gameObject, () => Func_Raise(shareFriendVar));
            Func_Bind(shareVar.Find("btnShareCircle").gameObject, () => Func_Raise(shareCircleVar));
            Func_Bind(shareVar.Find("btnShareQQ").gameObject, () => Func_Raise(shareQQVar));
            Func_Bind(shareVar.Find("btnSave").gameObject, () => Func_Raise(saveVar));
            // Every panel begins hidden; shareVar is not touched here, so it keeps its prefab
            // state until a settlement shows.
            Func_HideAll();
        }

        private static void Func_Bind(GameObject button, Action action)
        {
            EffectButtonEvent.Get(button).SetTarget(button);
            // The action runs when the button's press tween finishes, not on the press itself.
            EffectButtonEvent.Get(button).SetPlayTweenFinishCallBackWithObj(delegate (GameObject go) { action(); });
        }

        private static void Func_Raise(Action action)
        {
            // An event with no subscriber is null, and a press then does nothing.
            if (action != null)
            {
                action();
            }
        }

        private void Func_HideAll()
        {
            waitVar.gameObject.SetActive(false);
            tableWaitVar.gameObject.SetActive(false);
            stageAlertVar.gameObject.SetActive(false);
            infoVar.gameObject.SetActive(false);
            alertVar.gameObject.SetActive(false);
            settlementVar.gameObject.SetActive(false);
        }

        public void Func_ShowUI()
        {
            if (_view != null)
            {
                Func_Show(true);
            }
        }

        /// <summary>
        /// The "waiting for the other tables" panel of the current match.
        /// </summary>
        public void Func_ShowWait(bool state)
        {
            Func_ShowUI();
            waitVar.gameObject.SetActive(state);
            if (state)
            {
                Func_SetLabel(waitVar, Func_MatchName());
            }
        }

        public void Func_SetTableWait(bool state)
        {
            tableWaitVar.gameObject.SetActive(state);
        }

        /// <summary>
        /// The notice that the next stage starts: the match name and the player's rank so far.
        /// </summary>
        public void Func_ShowStageAlert()
        {
            Func_ShowUI();
            // The stage notice replaces the wait panel, and Func_ShowInfo in turn hides the
            // notice: wait, then notice, then info.
            waitVar.gameObject.SetActive(false);
            stageAlertVar.gameObject.SetActive(true);
            Func_SetLabel(stageAlertVar, Func_MatchName() + " " + Func_RankText());
        }

        public void Func_ShowInfo(bool state)
        {
            Func_ShowUI();
            stageAlertVar.gameObject.SetActive(false);
            infoVar.gameObject.SetActive(state);
            if (state)
            {
                Func_SetLabel(infoVar, Func_MatchName() + " " + Func_RankText());
            }
        }

        /// <summary>
        /// Asks whether the player gives the match up (btnConfirm leaves through exitVar).
        /// </summary>
        public void Func_ShowALert()
        {
            Func_ShowUI();
            alertVar.gameObject.SetActive(true);
        }

        /// <summary>
        /// The final settlement with the player's rank.
        /// </summary>
        public void Func_ShowSettlement()
        {
            // TrimEnd drops trailing spaces from empty parts. For example, name "Cup", rank 3 and
            // no award give "Cup 3 ", which becomes "Cup 3". With no match the text is two spaces,
            // which trim to empty.
            Func_ShowSettlement((Func_MatchName() + " " + Func_RankText() + " " + Func_AwardText()).TrimEnd());
        }

        public void Func_ShowSettlement(string text)
        {
            Func_ShowUI();
            // Every other panel goes, the wait and alert panels included, so the settlement is the
            // only panel left; the share group is then switched back on.
            Func_HideAll();
            settlementVar.gameObject.SetActive(true);
            shareVar.gameObject.SetActive(true);
            Func_SetLabel(settlementVar, text);
        }

        /// <summary>
        /// While a picture of the settlement is taken, the share buttons are hidden.
        /// </summary>
        public void Func_SetShareUI(bool state)
        {
            // state true means a picture is being taken, so the group is hidden; Func_ShareFinish
            // turns it back on.
            shareVar.gameObject.SetActive(!state);
        }

        public void Func_ShareFinish()
        {
            if (shareVar != null)
            {
                shareVar.gameObject.SetActive(true);
            }
        }

        public Camera Func_GetCamera()
        {
            return cameraVar != null ? cameraVar : Camera.main;
        }

        private static void Func_SetLabel(Transform panel, string text)
        {
            UILabel label = panel.Find("Label").GetComponent<UILabel>();
            if (label != null)
            {
                label.text = text;
            }
        }

        private static ChampMatchObj Func_CurMatch()
        {
            MatchRoom room = XDataMessage.m_GameClient != null ? XDataMessage.m_GameClient.curMatchRoom : null;
            return room != null ? room.GetCurChampMatchObj() : null;
        }

        private static string Func_MatchName()
        {
            ChampMatchObj match = Func_CurMatch();
            return match != null ? match.match_name : string.Empty;
        }

        /// <summary>The prize of the player's place (empty for none).</summary>
        private static string Func_AwardText()
        {
            ChampMatchObj match = Func_CurMatch();
            if (match == null)
            {
                return string.Empty;
            }
            int rank = match.champmatch_Ranking.my_ranking;
            // Finds the first award band whose inclusive place range holds the rank. For example,
            // rank 3 matches a band of 2 to 5. With no band found, the text is empty.
            Match_Award_Item item = match.awarditemList.Find(a => a.mc_start <= rank && rank <= a.mc_end);
            return item != null ? item.aw_desc : string.Empty;
        }

        private static string Func_RankText()
        {
            ChampMatchObj match = Func_CurMatch();
            if (match == null || match.champmatch_Ranking == null)
            {
                return string.Empty;
            }
            return match.champmatch_Ranking.my_ranking.ToString();
        }
    }
}
