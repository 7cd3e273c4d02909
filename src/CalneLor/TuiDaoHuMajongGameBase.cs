/*
 * Runs one mahjong game on the client as a subclass of the shared mahjong game base, turning
 * comma- or semicolon-separated server messages into state on the shared game proxy and into
 * PureMVC notifications. It registers the proxy and mediators, then waits for both the scene and
 * the update mediator to finish loading before it loads patch resources. Card-event messages set
 * turn flags and build the offered actions. Play-card messages place discards or melds and set the
 * auto-play button, and update and init messages rebuild each seat's hand and melds. The static
 * last-card fields inherited from the base link each play-card message to later ones.
 */
namespace CalneLor
{
using PelleVex;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class TuiDaoHuMajongGameBase : GAMahjongGameBase
{
    /// <summary>
    /// Registers this game's proxy before any of the seven mediators; the update mediator is
    /// registered last.
    /// </summary>
    public override void RegisterMediator()
    {
        Facade.RegisterProxy(new TuiDaoHuMahjongGameProxy());
        Facade.RegisterMediator(new GAGameLoadingMediator());
        Facade.RegisterMediator(new TuiDaoHuGameMenuMediator());
        Facade.RegisterMediator(new TuiDaoHuDeskPlayerInfoMediator());
        Facade.RegisterMediator(new GASetBankerMediator());
        Facade.RegisterMediator(new TuiDaoHuHandCardMediator());
        Facade.RegisterMediator(new TuiDaoHuSettlementMediator());
        Facade.RegisterMediator(new UpdateMediator());
    }

    /// <summary>
    /// Update-mediator side of a two-way join with LoadSceneFinish. This side removes its own
    /// mediator name from the pending list and starts patch loading only if "LoadGameScene" is
    /// already gone. Whichever side finishes second starts Func_UpDatePatchReouse, so it runs once
    /// in either order, provided this mediator's name is the "UpdateMediator" entry that
    /// LoadSceneFinish checks for.
    /// </summary>
    public void LoadUpdateMediatorFinish(GAMediatorBase mediatorbase)
    {
        base._loadList.Remove(mediatorbase.MediatorName);
        if (!base._loadList.Contains("LoadGameScene"))
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~LoadUpdateMediatorFinish");
            this.Func_UpDatePatchReouse();
        }
    }

    /// <summary>
    /// Scene side of the same join: it drops "LoadGameScene" and proceeds only when
    /// "UpdateMediator" is no longer pending.
    /// </summary>
    protected override void LoadSceneFinish()
    {
        base._loadList.Remove("LoadGameScene");
        if (!base._loadList.Contains("UpdateMediator"))
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~LoadSceneFinish");
            this.Func_UpDatePatchReouse();
        }
    }

    /// <summary>
    /// Runs the base patch step, covers the update mediator, and requests model 1 with
    /// LoadModelFinish as its callback. The desk mediator's load callback, LoadFinish, is set
    /// before the notification that loads it is sent.
    /// </summary>
    public override void Func_UpDatePatchReouse()
    {
        base.Func_UpDatePatchReouse();
        base.SendNotification("UpdateMediatorcover", null, null);
        GAModelManager.Instance.Func_GetModelByID(1, new Action<GameObject>(this.LoadModelFinish));
        GAMediatorBase.Func_SetMediatorCallBack("DeskMediator", new GADeskMediator(), new Action<GAMediatorBase>(this.LoadFinish));
        base.SendNotification("DeskMediatorload", null, null);
    }

    /// <summary>
    /// Builds the meld-model lookup from eight named children of the game scene, keyed by the same
    /// names, and hands the dictionary to the model manager. Each name must exist under GameScene,
    /// because gameObject is read straight from the Find result.
    /// </summary>
    protected override void InitModels()
    {
        base._models = new Dictionary<string, GameObject>();
        base._models.Add("peng", base._gproxy.GameScene.Find("peng").gameObject);
        base._models.Add("za", base._gproxy.GameScene.Find("za").gameObject);
        base._models.Add("zagang", base._gproxy.GameScene.Find("zagang").gameObject);
        base._models.Add("gang", base._gproxy.GameScene.Find("gang").gameObject);
        base._models.Add("bian", base._gproxy.GameScene.Find("bian").gameObject);
        base._models.Add("anzagang", base._gproxy.GameScene.Find("anzagang").gameObject);
        base._models.Add("angang", base._gproxy.GameScene.Find("angang").gameObject);
        base._models.Add("chi", base._gproxy.GameScene.Find("chi").gameObject);
        GAModelManager.Instance.MahjongsVar = base._models;
    }

    /// <summary>
    /// Splits a comma list of integers into two groups of four and sends both to the game menu's
    /// event-score notification as a two-element list.
    /// </summary>
    public override void Func_DealCommandAtK(string cmd)
    {
        string[] strArray = cmd.Split(new char[] { ',' });
        int[] numArray = new int[4];
        int[] item = new int[4];
        // Fields 0-3 fill the first array and fields 4-7 the second. Example: "1,2,3,4,5,6,7,8"
        // gives [1,2,3,4] and [5,6,7,8]. With fewer than eight fields, the unset slots stay 0.
        for (int i = 0; i < strArray.Length; i++)
        {
            if (i < 4)
            {
                numArray[i] = Convert.ToInt32(strArray[i]);
            }
            if (i >= 4)
            {
                item[i - 4] = Convert.ToInt32(strArray[i]);
            }
        }
        List<int[]> list = new List<int[]> {
            numArray,
            item
        };
        base.SendNotification("GameMenuMediatorplay event score", list, null);
    }

    /// <summary>
    /// Maps "1" flags in a card-event message to the actions offered to this client: index 4 Peng,
    /// 5 Gang, 6 ChiLeft, 7 Chi, 8 ChiRight, 9 Hu, 10 Cancel and 12 Ting. The list order, which the
    /// hand-card mediator receives, is Peng, Gang, ChiRight, Chi, ChiLeft, Hu, Cancel, Ting.
    /// </summary>
    protected override List<GASendPlayActionType> ActionList(string[] jcmd)
    {
        List<GASendPlayActionType> list = new List<GASendPlayActionType>();
        if (jcmd[4].Equals("1"))
        {
            // The button-show sound for Peng is skipped while local auto-play is on unless
            // IsRealTing is set. The Gang sound has no such check.
            if (!base._gproxy.LocalAutoPlay || base._gproxy.IsRealTing)
            {
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventButtonShow);
            }
            list.Add(GASendPlayActionType.Peng);
        }
        if (jcmd[5].Equals("1"))
        {
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventButtonShow);
            list.Add(GASendPlayActionType.Gang);
        }
        if (jcmd[8].Equals("1"))
        {
            list.Add(GASendPlayActionType.ChiRight);
        }
        if (jcmd[7].Equals("1"))
        {
            list.Add(GASendPlayActionType.Chi);
        }
        if (jcmd[6].Equals("1"))
        {
            list.Add(GASendPlayActionType.ChiLeft);
        }
        if (jcmd[9].Equals("1"))
        {
            list.Add(GASendPlayActionType.Hu);
            // HuFan comes from the last field, so its index depends on message length: 12 for a
            // 13-field message and 14 for a 15-field one.
            base._gproxy.HuFan = Convert.ToInt32(jcmd[jcmd.Length - 1]);
        }
        if (jcmd[10].Equals("1"))
        {
            list.Add(GASendPlayActionType.Cancel);
        }
        // Ting needs field 12 to be "1", ActionContainBianZuan to find nothing and IsSiTing to be
        // false. Ting is always paired with Cancel, which is added here only if flag 10 has not
        // added it, so Cancel appears once.
        if (((jcmd.Length > 12) && jcmd[12].Equals("1")) && (!this.ActionContainBianZuan(list) && !base._gproxy.IsSiTing))
        {
            if (!list.Contains(GASendPlayActionType.Cancel))
            {
                list.Add(GASendPlayActionType.Cancel);
            }
            list.Add(GASendPlayActionType.Ting);
        }
        return list;
    }

    /// <summary>
    /// Handles a card-event message. Field 0 is the acting seat, 2 the action index, 3 a can-play
    /// flag and 9 a timer switch; in longer forms field 13 holds one or more two-character card
    /// ids. It updates turn flags, builds the offered actions through ActionList, plays effects and
    /// ends with DealAutoPlay, which reads the actions set here.
    /// </summary>
    public override void Func_CardEvent(string msg)
    {
        string[] strArray = msg.Split(new char[] { ',' });
        // Setting _canUpdateCards lets Func_UpdateCards send its visible hand refresh from now on.
        base._canUpdateCards = true;
        base.SendNotification("SetBankerMediatorhide", null, null);
        // The timer restarts from the whole message unless field 9 is "1". Messages with nine
        // fields or fewer never restart it.
        if ((strArray.Length > 9) && (strArray[9] != "1"))
        {
            base._gproxy.Func_Timer(msg);
        }
        GAPlayerSite site = (GAPlayerSite) Convert.ToInt32(strArray[0]);
        base.SendNotification("DeskPlayerInfoMediatorshow ting", null, null);
        // On this client's turn, playing is allowed only when field 3 is "1". The task bar and
        // luck-box buttons stay disabled until Func_PlayCard re-enables them after this seat
        // plays.
        if (site == GAPlayerSite.MySite)
        {
            if ((strArray.Length > 3) && (strArray[3] == "1"))
            {
                base._gproxy.IsCanPlayCard = true;
            }
            else
            {
                base._gproxy.IsCanPlayCard = false;
            }
            base._gproxy.Func_HideSameCardTip();
            base._gproxy.IsMyTurn = true;
            base.SendNotification("ChallengTaskMediatorsettaskbarenable", false, null);
            base.SendNotification("LuckBoxMediatorsetbtnboxenable", false, null);
            base.SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", false, null);
            base.SendNotification("HelpMediatorHide", null, null);
        }
        else
        {
            // flag is true whenever the shared hu-prompt list exists; together with IsRealTing it
            // decides the auto-play handling on other seats' turns.
            bool flag = RenvoVio.BaseCom.Mahjong.TingPromptList.GetHuPromptList() != null;
            if (flag && base._gproxy.IsRealTing)
            {
                this.SetAutoPlayButtonState(2);
            }
            base._gproxy.IsCanPlayCard = false;
            base._gproxy.IsMyTurn = false;
            // When another seat acts with action index "0" while IsRealTing is set and a prompt
            // list exists, there are three cases. With TingAutoPlay already on, auto-play is shown
            // and the star effect follows LocalAutoPlay. With neither on, TingAutoPlay is switched
            // on first. With only LocalAutoPlay on, the ting alert effect plays instead.
            if ((strArray[2].Equals("0") && flag) && base._gproxy.IsRealTing)
            {
                if (base._gproxy.TingAutoPlay)
                {
                    base.SendNotification("GameMenuMediatorautomatic play", flag, null);
                    base.SendNotification("HandCardMediatorset ting star effect", base._gproxy.LocalAutoPlay, null);
                }
                else if (!base._gproxy.LocalAutoPlay)
                {
                    base._gproxy.TingAutoPlay = true;
                    base.SendNotification("GameMenuMediatorautomatic play", flag, null);
                    base.SendNotification("HandCardMediatorset ting star effect", base._gproxy.LocalAutoPlay, null);
                }
                else
                {
                    base.SendNotification("HandCardMediatorstart play ting alert effect", null, null);
                }
            }
        }
        base._gproxy.CardEventMsg = msg;
        base._gproxy.ActionIndex = strArray[2];
        // The list is emptied before parsing, so a message too short for ActionList leaves no
        // stale actions for the Hu check and DealAutoPlay below.
        if (base.actions == null)
        {
            base.actions = new List<GASendPlayActionType>();
        }
        else
        {
            base.actions.Clear();
        }
        // The turn indicator moves to field 0's seat when the message has exactly three fields or
        // field 3 is "1". Because || short-circuits, a three-field message never reads the missing
        // field 3.
        if ((strArray.Length == 3) || strArray[3].Equals("1"))
        {
            int num = Convert.ToInt32(strArray[0]);
            GAPlayerSite site2 = (GAPlayerSite) num;
            base.SendNotification("DeskMediatorupdate index", site2, null);
            base.SendNotification("DeskPlayerInfoMediatorupdate index", site2, null);
        }
        // A 13-field message carries no card list, so OtherCurCard keeps whatever the previous
        // message left in it.
        if (strArray.Length == 13)
        {
            string str = base._gproxy.PlayerModels[GAPlayerSite.MySite].CurCardID;
            base.actions = this.ActionList(strArray);
            base.SendNotification("HandCardMediatorupdate my action", base.actions, null);
            base.SendPlayGetCardEffect(strArray[3], strArray);
        }
        else if (strArray.Length > 3)
        {
            // Field 13 longer than two characters is cut into consecutive two-character ids;
            // otherwise it is stored as one id. Example: "112233" gives "11", "22" and "33", and
            // an odd trailing character is dropped by the integer division.
            if (strArray.Length == 15)
            {
                if (strArray[13].Length > 2)
                {
                    base._gproxy.OtherCurCard.Clear();
                    for (int m = 0; m < (strArray[13].Length / 2); m++)
                    {
                        string item = strArray[13].Substring(m * 2, 2);
                        base._gproxy.OtherCurCard.Add(item);
                    }
                    base.actions = this.ActionList(strArray);
                    base.SendNotification("HandCardMediatorupdate my action", base.actions, null);
                    base.SendPlayGetCardEffect(strArray[3], strArray);
                }
                else
                {
                    base._gproxy.OtherCurCard.Clear();
                    base._gproxy.OtherCurCard.Add(strArray[13]);
                    base.actions = this.ActionList(strArray);
                    base.SendNotification("HandCardMediatorupdate my action", base.actions, null);
                    base.SendPlayGetCardEffect(strArray[3], strArray);
                }
            }
            else if (strArray[13].Length > 2)
            {
                base._gproxy.OtherCurCard.Clear();
                for (int n = 0; n < (strArray[13].Length / 2); n++)
                {
                    string item = strArray[13].Substring(n * 2, 2);
                    base._gproxy.OtherCurCard.Add(item);
                }
                base.actions = this.ActionList(strArray);
                base.SendNotification("HandCardMediatorupdate my action", base.actions, null);
                base.SendPlayGetCardEffect(strArray[3], strArray);
            }
            else
            {
                base._gproxy.OtherCurCard.Clear();
                base._gproxy.OtherCurCard.Add(strArray[13]);
                base.actions = this.ActionList(strArray);
                base.SendNotification("HandCardMediatorupdate my action", base.actions, null);
                base.SendPlayGetCardEffect(strArray[3], strArray);
            }
        }
        // With Hu offered, the message is kept in JCMD. The hu effect shows only when field 3 is
        // not "1" and the first id in OtherCurCard equals the static last id set by
        // Func_PlayCard's discard path.
        if (base.actions.Contains(GASendPlayActionType.Hu))
        {
            base._gproxy.JCMD = msg;
            if (!strArray[3].Equals("1") && base._gproxy.OtherCurCard[0].Equals(GAMahjongGameBase._lastID))
            {
                base._gproxy.Func_ShowHuEffect();
            }
            base.SendNotification("GameMenuMediatorshow sihu alert", false, null);
        }
        // DealAutoPlay has to run after the action list is final, because it decides from those
        // actions whether auto-play continues.
        this.DealAutoPlay(strArray);
    }

    /// <summary>
    /// Applies only while auto-play is on, it is this client's turn and the ting button is active.
    /// Any offered Peng, Chi variant, Gang, GangZa or Hu then switches auto-play off and
    /// deactivates the ting button. Otherwise the buttons are hidden and AutoPlay receives the
    /// action index, field 3 and field 10, using empty strings where the fields are absent.
    /// </summary>
    protected override void DealAutoPlay(string[] jcmd)
    {
        if ((base._gproxy.AutoPlayState && base._gproxy.IsMyTurn) && base._gproxy.TingButtonActive)
        {
            if (((base.actions.Contains(GASendPlayActionType.Peng) || base.actions.Contains(GASendPlayActionType.Chi)) || (base.actions.Contains(GASendPlayActionType.ChiLeft) || base.actions.Contains(GASendPlayActionType.ChiRight))) || ((base.actions.Contains(GASendPlayActionType.Gang) || base.actions.Contains(GASendPlayActionType.GangZa)) || base.actions.Contains(GASendPlayActionType.Hu)))
            {
                base.SendNotification("GameMenuMediatorautomatic play", false, null);
                if (base.actions.Contains(GASendPlayActionType.Hu))
                {
                    base.SendNotification("GameMenuMediatorshow sihu alert", false, null);
                }
                base._gproxy.TingButtonActive = false;
            }
            else
            {
                base.SendNotification("HandCardMediatorhide button", null, null);
                List<string> args = new List<string>();
                args.Add(jcmd[2]);
                args.Add((jcmd.Length > 3) ? jcmd[3] : string.Empty);
                args.Add((jcmd.Length > 10) ? jcmd[10] : string.Empty);
                // A hand size with remainder 2 modulo 3, such as 14 = 3*4 + 2, makes
                // CoroutineManager delay AutoPlay by 0.4; any other size runs it at once.
                if ((base._gproxy.PlayerModels[GAPlayerSite.MySite].HandCards.Length % 3) == 2)
                {
                    CoroutineManager.Instance.Play(0.4f, new Action<List<string>>(this.AutoPlay), args);
                }
                else
                {
                    this.AutoPlay(args);
                }
            }
        }
        else if (base.actions.Contains(GASendPlayActionType.Hu))
        {
            base.SendNotification("GameMenuMediatorautomatic play", false, null);
        }
    }

    /// <summary>
    /// Picks the voice from the seat's userSex (1 gives Man, any other value Women) and the seat's
    /// sound number, then plays the clip for the action code. Codes 4, 5 and 6 share one clip.
    /// Codes 9 and 13 share another and, like 10, stop the background sound first. Any other code,
    /// including "0", plays nothing.
    /// </summary>
    protected override void PlayEventSound(GAPlayerSite site, string act)
    {
        int num = base._gproxy.Players[site].userSex;
        PersonSex sex = (num == 1) ? PersonSex.Man : PersonSex.Women;
        string soundNumber = base._gproxy.Func_GetSoundNumber(site);
        switch (act)
        {
            case "1":
                MahjongSoundPlay.Instance.PlayEventSound("00", sex, soundNumber);
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                return;

            case "2":
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                MahjongSoundPlay.Instance.PlayEventSound("02", sex, soundNumber);
                return;

            case "3":
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                MahjongSoundPlay.Instance.PlayEventSound("03", sex, soundNumber);
                return;

            case "4":
            case "5":
            case "6":
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                MahjongSoundPlay.Instance.PlayEventSound("01", sex, soundNumber);
                return;

            case "9":
            case "13":
                MahjongSoundPlay.Instance.StopBackgroundSound();
                MahjongSoundPlay.Instance.PlayEventSound("06", sex, soundNumber);
                return;

            case "10":
                MahjongSoundPlay.Instance.StopBackgroundSound();
                MahjongSoundPlay.Instance.PlayEventSound("08", sex, soundNumber);
                return;

            case "11":
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                MahjongSoundPlay.Instance.PlayEventSound("09", sex, soundNumber);
                return;
        }
    }

    /// <summary>
    /// Handles a play message: field 0 is the seat, 1 the action code, 2 a card id and 3 an extra
    /// value used in meld strings. Code "0" is a discard that updates the static last-card fields.
    /// Every other code goes to the hand-card mediator first; codes 9, 10, 11 and 13 stop there,
    /// and the rest build or upgrade a meld through GAShowCardInfo and shrink the seat's hand.
    /// </summary>
    public override void Func_PlayCard(string msg)
    {
        string[] strArray = msg.Split(new char[] { ',' });
        GAPlayerSite site = (GAPlayerSite) Convert.ToInt32(strArray[0]);
        if (site == GAPlayerSite.MySite)
        {
            base._gproxy.Func_HideSameCardTip();
            base.SendNotification("ChallengTaskMediatorsettaskbarenable", true, null);
            base.SendNotification("LuckBoxMediatorsetbtnboxenable", true, null);
            base.SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", true, null);
            // Codes 1, 2, 4, 5 and 6 play the tile-down sound for this client; the same set is
            // checked again below to take the matching discard off the table.
            if ((((strArray[1].Equals("1") || strArray[1].Equals("2")) || (strArray[1].Equals("4") || strArray[1].Equals("5"))) || strArray[1].Equals("5")) || strArray[1].Equals("6"))
            {
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.PengCardDown);
            }
        }
        // Codes 9 and 10 hide the cancel-ting control for every seat, and they also hide the hu
        // effect when another seat acted.
        if (strArray[1].Equals("9") || strArray[1].Equals("10"))
        {
            base.SendNotification("HandCardMediatorhidecancleting", null, null);
            if (site != GAPlayerSite.MySite)
            {
                base._gproxy.Func_HideHuEffect();
            }
        }
        int num2 = base._gproxy.Players[site].userSex;
        PersonSex sex = (num2 == 1) ? PersonSex.Man : PersonSex.Women;
        this.PlayEventSound(site, strArray[1]);
        List<int> sendBody = new List<int>();
        base.SendNotification("HandCardMediatorhide button", null, null);
        base._gproxy.Func_HideRedEffect();
        if ((((strArray[1].Equals("1") || strArray[1].Equals("2")) || (strArray[1].Equals("4") || strArray[1].Equals("5"))) || strArray[1].Equals("5")) || strArray[1].Equals("6"))
        {
            // Only when the previous discard's id equals field 2 does that tile get the alpha
            // material for its id and the discarding seat's current-play animation stop, run as a
            // coroutine on Main.
            if ((GAMahjongGameBase._last != null) && GAMahjongGameBase._lastID.Equals(strArray[2]))
            {
                GAMahjongGameBase._last.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetAlphaMaterial(GAMahjongGameBase._lastID);
                Main.instance.StartCoroutine(base._gproxy.PlayerModels[GAMahjongGameBase._lastSite].Func_StopCurPlayCard());
            }
        }
        bool flag = RenvoVio.BaseCom.Mahjong.TingPromptList.GetHuPromptList() != null;
        // The discard's returned object, id and seat become the new static last card, which later
        // meld codes and Func_CardEvent's hu check compare against.
        if (strArray[1].Equals("0"))
        {
            GAMahjongGameBase._last = base._gproxy.PlayerModels[site].Func_PlayACard(strArray[2]);
            base._gproxy.Func_RefreshSameCardTip();
            MahjongSoundPlay.Instance.PlayCardSound(strArray[2], sex, base._gproxy.Func_GetSoundNumber(site));
            base._gproxy.lastCard = GAMahjongGameBase._last;
            GAMahjongGameBase._lastID = strArray[2];
            GAMahjongGameBase._lastSite = site;
            GALastCardEffectManager.Instance.Func_LastTipEffect(site, GAMahjongGameBase._last);
            // After this client discards, the button state follows the prompt list and ting flags.
            // No prompt list gives 1, and a prompt list without IsRealTing gives 3. With
            // IsRealTing, TingAutoPlay gives 2, and if LocalAutoPlay is off too TingAutoPlay is
            // switched on first. With only LocalAutoPlay on, PlayUpdateCard gets the card id and
            // the ting alert and UI auto-play start instead.
            if (site == GAPlayerSite.MySite)
            {
                base.SendNotification("HandCardMediatorshow look ting", null, null);
                base.SendNotification("DeskPlayerInfoMediatorshow ting", null, null);
                base.SendNotification("HandCardMediatorcancel ting", null, null);
                base.SendNotification("HandCardMediatorcan not play card", true, null);
                if (flag)
                {
                    if (!base._gproxy.IsRealTing)
                    {
                        this.SetAutoPlayButtonState(3);
                    }
                    else if (base._gproxy.TingAutoPlay)
                    {
                        this.SetAutoPlayButtonState(2);
                    }
                    else if (!base._gproxy.LocalAutoPlay)
                    {
                        base._gproxy.TingAutoPlay = true;
                        this.SetAutoPlayButtonState(2);
                    }
                    else
                    {
                        this.PlayUpdateCard(strArray[2]);
                        base.SendNotification("GameMenuMediatorshow sihu alert", false, null);
                        base.SendNotification("HandCardMediatorstart play ting alert effect", null, null);
                        RenvoVio.BaseCom.TableWin.SetUiAutoPlay(true);
                    }
                }
                else
                {
                    this.SetAutoPlayButtonState(1);
                }
            }
            else if (flag)
            {
                if (base._gproxy.IsRealTing)
                {
                    this.SetAutoPlayButtonState(2);
                }
                else
                {
                    this.SetAutoPlayButtonState(3);
                }
            }
            else
            {
                this.SetAutoPlayButtonState(1);
            }
        }
        else
        {
            // Every non-zero code reaches the hand-card mediator as [seat, code], and the
            // last-card highlight is hidden.
            sendBody.Add((int) site);
            int item = Convert.ToInt32(strArray[1]);
            sendBody.Add(item);
            base.SendNotification("HandCardMediatorcard event", sendBody, null);
            GALastCardEffectManager.Instance.Func_HideEffect();
            if (((strArray[1].Equals("9") || strArray[1].Equals("10")) || strArray[1].Equals("11")) || strArray[1].Equals("13"))
            {
                return;
            }
            // Unlike the discard path, IsRealTing with a prompt list leaves the button state
            // unchanged here.
            if (flag)
            {
                if (!base._gproxy.IsRealTing)
                {
                    this.SetAutoPlayButtonState(3);
                }
            }
            else
            {
                this.SetAutoPlayButtonState(1);
            }
            // Codes 2 and 3 first look for an existing PENG or ZA meld of the same card. If one is
            // found it is destroyed, replaced in place by a four-card string, and the method
            // returns without touching the hand. Example with card "15": code 2 builds
            // "2,15,15,15,15", and code 3 with field 3 "0" builds "3,15,15,15,15,0".
            if (strArray[1].Equals("2") || strArray[1].Equals("3"))
            {
                for (int x = 0; x < base._gproxy.PlayerModels[site].DownCards.Count; x++)
                {
                    GAShowCardInfo info = base._gproxy.PlayerModels[site].DownCards[x];
                    if ((info.Type == ShowCardType.PENG) || (info.Type == ShowCardType.ZA))
                    {
                        if (info.Cards[0].Equals(strArray[2]))
                        {
                            info.Func_Destory();
                            string showcardstr = string.Empty;
                            switch (strArray[1])
                            {
                                case "2":
                                    showcardstr = strArray[1] + "," + strArray[2] + "," + strArray[2] + "," + strArray[2] + "," + strArray[2];
                                    break;

                                case "3":
                                    showcardstr = strArray[1] + "," + strArray[2] + "," + strArray[2] + "," + strArray[2] + "," + strArray[2] + "," + strArray[3];
                                    break;
                            }
                            base._gproxy.PlayerModels[site].DownCards[x] = GAShowCardInfo.GetShowCardInfo(showcardstr, site);
                            // Only other seats are redrawn here; this client's meld list is
                            // replaced without a redraw call.
                            if (site != GAPlayerSite.MySite)
                            {
                                base._gproxy.PlayerModels[site].Func_UpdateCards();
                            }
                            return;
                        }
                    }
                }
            }
            // A new meld needs a known seat with a hand array; otherwise nothing more changes.
            if (!base._gproxy.PlayerModels.ContainsKey(site))
            {
                return;
            }
            if (base._gproxy.PlayerModels[site].HandCards == null)
            {
                return;
            }
            // The seat's hand, this client's included, is replaced by "bg" entries, three fewer
            // than its current length; 13 entries become 10, for example.
            int length = base._gproxy.PlayerModels[site].HandCards.Length - 3;
            string[] strArray2 = new string[length];
            for (int i = 0; i < length; i++)
            {
                strArray2[i] = "bg";
            }
            base._gproxy.PlayerModels[site].HandCards = strArray2;
            string str2 = string.Empty;
            // num5 is the numeric card id used to work out the neighbouring ids of a run, each
            // padded back to two digits.
            int num5 = Convert.ToInt32(strArray[2]);
            // Meld strings hold the type code, then the cards, then field 3. Code 1 becomes a
            // type-0 string with three copies, and codes 2 and 3 get four copies. With card "05"
            // and x as field 3, code 4 gives "4,06,05,07,x", code 5 "5,04,05,06,x" and code 6
            // "6,03,05,04,x".
            switch (strArray[1])
            {
                case "1":
                    str2 = "0" + "," + strArray[2] + "," + strArray[2] + "," + strArray[2] + "," + strArray[3];
                    break;

                case "2":
                    str2 = strArray[1] + "," + strArray[2] + "," + strArray[2] + "," + strArray[2] + "," + strArray[2] + "," + strArray[3];
                    break;

                case "3":
                    str2 = strArray[1] + "," + strArray[2] + "," + strArray[2] + "," + strArray[2] + "," + strArray[2] + "," + strArray[3];
                    break;

                case "4":
                {
                    int num6 = num5 + 1;
                    int num7 = num5 + 2;
                    str2 = strArray[1] + "," + num6.ToString().PadLeft(2, '0') + "," + strArray[2] + "," + num7.ToString().PadLeft(2, '0') + "," + strArray[3];
                    break;
                }
                case "5":
                {
                    int num8 = num5 - 1;
                    int num9 = num5 + 1;
                    str2 = strArray[1] + "," + num8.ToString().PadLeft(2, '0') + "," + strArray[2] + "," + num9.ToString().PadLeft(2, '0') + "," + strArray[3];
                    break;
                }
                case "6":
                {
                    int num10 = num5 - 2;
                    int num11 = num5 - 1;
                    str2 = strArray[1] + "," + num10.ToString().PadLeft(2, '0') + "," + strArray[2] + "," + num11.ToString().PadLeft(2, '0') + "," + strArray[3];
                    break;
                }
            }
            // New melds of other seats are flagged to play the down-card effect; this client's are
            // added without it.
            if (site != GAPlayerSite.MySite)
            {
                GAShowCardInfo info2 = GAShowCardInfo.GetShowCardInfo(str2, site);
                base._gproxy.PlayerModels[site].DownCards.Add(info2);
                base._gproxy.PlayerModels[site].PlayDownCardEffect = true;
            }
            else
            {
                GAShowCardInfo cardInfo = GAShowCardInfo.GetShowCardInfo(str2, site);
                base._gproxy.PlayerModels[site].DownCards.Add(cardInfo);
            }
            // For codes 4, 5 and 6 on this client, the claimed card goes to Func_GetCard and the
            // hand-card mediator is told to restore it. The can-not-play notification is then sent
            // with false, reversing the true sent after this client's own discard.
            if (strArray[1].Equals("4") || strArray[1].Equals("5") || strArray[1].Equals("6"))
            {
                if (site == GAPlayerSite.MySite)
                {
                    base._gproxy.PlayerModels[site].Func_GetCard(strArray[2]);
                    base.SendNotification("HandCardMediatorrestitution have not play card", strArray[2], null);
                    base.SendNotification("HandCardMediatorcan not play card", false, null);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds one seat's hand and melds from a semicolon list, and does nothing while settlement
    /// is playing. With field 0 "0", field 1 is this client's comma-separated hand. Any other field
    /// 0 is a seat number, and field 1 is how many hidden cards to show as "bg". In both forms,
    /// fields 2 onward are meld strings.
    /// </summary>
    public override void Func_UpdateCards(string msg)
    {
        if (!base._gproxy.SettlementPlaying)
        {
            string[] strArray = msg.Split(new char[] { ';' });
            if (strArray[0].Equals("0"))
            {
                string[] strArray2 = strArray[1].Split(new char[] { ',' });
                base._gproxy.PlayerModels[GAPlayerSite.MySite].HandCards = strArray2;
                // When _isRestitutionTing is set and the hand holds 3n+2 cards, the last card also
                // goes to Func_GetCard; with 14 cards that is index 13.
                if (base._isRestitutionTing && ((strArray2.Length % 3) == 2))
                {
                    base._gproxy.PlayerModels[GAPlayerSite.MySite].Func_GetCard(strArray2[strArray2.Length - 1]);
                }
                // Melds are cleared and re-added in full, so every update message must carry all
                // of the seat's melds.
                base._gproxy.PlayerModels[GAPlayerSite.MySite].Func_ClearDownCards();
                for (int i = 2; i < strArray.Length; i++)
                {
                    if (strArray[i] != null)
                    {
                        GAShowCardInfo info = GAShowCardInfo.GetShowCardInfo(strArray[i], GAPlayerSite.MySite);
                        base._gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Add(info);
                    }
                }
                // The visible refresh waits until a card event has set _canUpdateCards; before
                // that, only the model data changes.
                if (base._canUpdateCards)
                {
                    base.SendNotification("HandCardMediatorupdate card", null, null);
                }
            }
            else
            {
                GAPlayerSite site = (GAPlayerSite) Convert.ToInt32(strArray[0]);
                int num2 = Convert.ToInt32(strArray[1]);
                string[] strArray3 = new string[num2];
                for (int j = 0; j < num2; j++)
                {
                    strArray3[j] = "bg";
                }
                base._gproxy.PlayerModels[site].HandCards = strArray3;
                base._gproxy.PlayerModels[site].Func_ClearDownCards();
                for (int k = 2; k < strArray.Length; k++)
                {
                    if (strArray[k] != null)
                    {
                        GAShowCardInfo info2 = GAShowCardInfo.GetShowCardInfo(strArray[k], site);
                        base._gproxy.PlayerModels[site].DownCards.Add(info2);
                    }
                }
                // Other seats are redrawn directly, and the same-card tip is recalculated.
                base._gproxy.PlayerModels[site].Func_UpdateCards();
                base._gproxy.Func_RefreshSameCardTip();
            }
        }
    }

    /// <summary>
    /// Replaces the base wait step with only showing the settlement view.
    /// </summary>
    protected override void WaitForTime()
    {
        base.SendNotification("SettlementMediatorshow", null, null);
    }

    /// <summary>
    /// Restores a table from a semicolon snapshot. Field 1 is stored as friendTablePaoInfo, 2-5 are
    /// seat positions, 6 and 7 start the card data string, 8 is a count and 9 the last card's seat.
    /// Fields 10-13 are one block per seat in the order mine, Right, Opposite, Left, each
    /// "hand_melds_cards" with '-'-joined melds, where "0" marks an empty part.
    /// </summary>
    public override void InitGame(string msg)
    {
        // _initCardCount counts the Func_Restitution calls started below; when none start,
        // UnLockRecoverGame runs at the end instead.
        base._initCardCount = 0;
        string[] strArray = msg.Split(new char[] { ';' });
        base._gproxy.friendTablePaoInfo = Convert.ToInt32(strArray[1]);
        StringBuilder builder = new StringBuilder();
        // The position string is "0" followed by fields 2-5, each with a trailing comma; fields a,
        // b, c, d give "0a,b,c,d,".
        builder.Append("0");
        for (int i = 2; i < 6; i++)
        {
            builder.Append(strArray[i]);
            builder.Append(",");
        }
        base._gproxy.Func_InitPosition(builder.ToString());
        StringBuilder builder2 = new StringBuilder();
        builder2.Append(strArray[6] + ";");
        builder2.Append(strArray[7] + ";");
        int num2 = Convert.ToInt32(strArray[8]);
        int num3 = Convert.ToInt32(strArray[9]);
        base._lastCardPosition = num3;
        // Only 0-3 are taken as seats; any other value leaves the previous static last seat in
        // place.
        if ((num3 >= 0) && (num3 <= 3))
        {
            GAMahjongGameBase._lastSite = (GAPlayerSite) num3;
        }
        GAPlayerSite bankerPositiion = base._gproxy.BankerPositiion;
        // Cards are restored only when field 6 or 7 is not "0". With both "0", the banker stays
        // the proxy's value and only the indicators and menu update.
        if (!strArray[6].Equals("0") || !strArray[7].Equals("0"))
        {
            base._gproxy.Count = num2;
            base.SendNotification("DeskMediatorupdate num", null, null);
            string[] strArray2 = strArray[10].Split(new char[] { '_' });
            builder2.Append(strArray2[0] + ";");
            int length = strArray2[0].Split(',').Length;
            // The seat whose count satisfies count % 3 == 2 becomes the banker. Seats are checked
            // in the order mine, Right, Opposite, Left, so a later match overrides an earlier one.
            // For this client's seat, the number of tiles in the hand text is used; for the
            // others, the parsed number.
            if ((length % 3) == 2)
            {
                bankerPositiion = GAPlayerSite.MySite;
            }
            // A seat's melds are cleared only when its block has melds; a "0" melds part keeps
            // what is already there.
            if (!strArray2[1].Equals("0"))
            {
                string[] strArray3 = strArray2[1].Split(new char[] { '-' });
                base._gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Clear();
                for (int j = 0; j < strArray3.Length; j++)
                {
                    GAShowCardInfo info = GAShowCardInfo.GetShowCardInfo(strArray3[j], GAPlayerSite.MySite);
                    base._gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Add(info);
                }
            }
            // When this block belongs to the last card's seat, the last entry of its card list
            // becomes the static last id, so a later claim in Func_PlayCard can match it.
            if (!strArray2[2].Equals("0"))
            {
                base._initCardCount++;
                if (GAMahjongGameBase._lastSite == GAPlayerSite.MySite)
                {
                    List<string> list = new List<string>(strArray2[2].Split(new char[] { ',' }));
                    GAMahjongGameBase._lastID = list[list.Count - 1];
                }
                // Each counted call gets InitCardComplete as its completion callback.
                base._gproxy.PlayerModels[GAPlayerSite.MySite].Func_Restitution(strArray2[2], new Action(this.InitCardComplete));
            }
            string[] strArray4 = strArray[11].Split(new char[] { '_' });
            // Other seats send a number in place of hand ids; it feeds the banker check and is
            // copied into the card data string.
            length = Convert.ToInt32(strArray4[0]);
            if ((length % 3) == 2)
            {
                bankerPositiion = GAPlayerSite.Right;
            }
            builder2.Append(strArray4[0] + ";");
            if (!strArray4[1].Equals("0"))
            {
                string[] strArray5 = strArray4[1].Split(new char[] { '-' });
                base._gproxy.PlayerModels[GAPlayerSite.Right].DownCards.Clear();
                for (int k = 0; k < strArray5.Length; k++)
                {
                    GAShowCardInfo info2 = GAShowCardInfo.GetShowCardInfo(strArray5[k], GAPlayerSite.Right);
                    base._gproxy.PlayerModels[GAPlayerSite.Right].DownCards.Add(info2);
                }
                // Other seats are redrawn right after their melds are set; this client's are not
                // redrawn in this method.
                base._gproxy.PlayerModels[GAPlayerSite.Right].Func_UpdateCards();
            }
            if (!strArray4[2].Equals("0"))
            {
                base._initCardCount++;
                if (GAMahjongGameBase._lastSite == GAPlayerSite.Right)
                {
                    List<string> list2 = new List<string>(strArray4[2].Split(new char[] { ',' }));
                    GAMahjongGameBase._lastID = list2[list2.Count - 1];
                }
                base._gproxy.PlayerModels[GAPlayerSite.Right].Func_Restitution(strArray4[2], new Action(this.InitCardComplete));
            }
            string[] strArray6 = strArray[12].Split(new char[] { '_' });
            length = Convert.ToInt32(strArray6[0]);
            if ((length % 3) == 2)
            {
                bankerPositiion = GAPlayerSite.Opposite;
            }
            builder2.Append(strArray6[0] + ";");
            if (!strArray6[1].Equals("0"))
            {
                string[] strArray7 = strArray6[1].Split(new char[] { '-' });
                base._gproxy.PlayerModels[GAPlayerSite.Opposite].DownCards.Clear();
                for (int m = 0; m < strArray7.Length; m++)
                {
                    GAShowCardInfo info3 = GAShowCardInfo.GetShowCardInfo(strArray7[m], GAPlayerSite.Opposite);
                    base._gproxy.PlayerModels[GAPlayerSite.Opposite].DownCards.Add(info3);
                }
                base._gproxy.PlayerModels[GAPlayerSite.Opposite].Func_UpdateCards();
            }
            if (!strArray6[2].Equals("0"))
            {
                base._initCardCount++;
                if (GAMahjongGameBase._lastSite == GAPlayerSite.Opposite)
                {
                    List<string> list3 = new List<string>(strArray6[2].Split(new char[] { ',' }));
                    GAMahjongGameBase._lastID = list3[list3.Count - 1];
                }
                base._gproxy.PlayerModels[GAPlayerSite.Opposite].Func_Restitution(strArray6[2], new Action(this.InitCardComplete));
            }
            string[] strArray8 = strArray[13].Split(new char[] { '_' });
            length = Convert.ToInt32(strArray8[0]);
            if ((length % 3) == 2)
            {
                bankerPositiion = GAPlayerSite.Left;
            }
            // The last block is appended without a trailing ';', so the final string reads
            // "f6;f7;myHand;nRight;nOpposite;nLeft".
            builder2.Append(strArray8[0]);
            if (!strArray8[1].Equals("0"))
            {
                string[] strArray9 = strArray8[1].Split(new char[] { '-' });
                base._gproxy.PlayerModels[GAPlayerSite.Left].DownCards.Clear();
                for (int n = 0; n < strArray9.Length; n++)
                {
                    GAShowCardInfo info4 = GAShowCardInfo.GetShowCardInfo(strArray9[n], GAPlayerSite.Left);
                    base._gproxy.PlayerModels[GAPlayerSite.Left].DownCards.Add(info4);
                }
                base._gproxy.PlayerModels[GAPlayerSite.Left].Func_UpdateCards();
            }
            if (!strArray8[2].Equals("0"))
            {
                base._initCardCount++;
                if (GAMahjongGameBase._lastSite == GAPlayerSite.Left)
                {
                    List<string> list4 = new List<string>(strArray8[2].Split(new char[] { ',' }));
                    GAMahjongGameBase._lastID = list4[list4.Count - 1];
                }
                base._gproxy.PlayerModels[GAPlayerSite.Left].Func_Restitution(strArray8[2], new Action(this.InitCardComplete));
            }
            this.InitCardDate(builder2.ToString(), true);
        }
        // The indicators use the last banker match, or the proxy's banker when nothing matched or
        // no cards were restored.
        base.SendNotification("DeskMediatorupdate index", bankerPositiion, null);
        base.SendNotification("DeskPlayerInfoMediatorupdate index", bankerPositiion, null);
        base.SendNotification("GameMenuMediatorshow", null, null);
        // With no restoration started there is no InitCardComplete callback to finish recovery, so
        // unlocking starts here as a coroutine on Main.
        if (base._initCardCount == 0)
        {
            Main.instance.StartCoroutine(this.UnLockRecoverGame());
        }
    }

    /// <summary>
    /// Runs the base unload, then sends the update mediator's destroy notification, which this
    /// class's base cleanup does not cover.
    /// </summary>
    public override void Func_BackLoginUnLoad()
    {
        base.Func_BackLoginUnLoad();
        base.SendNotification("UpdateMediatordestroy", null, null);
    }

    /// <summary>
    /// Each Base-prefixed method calls the base class implementation directly, so none of the steps
    /// in this class's overrides run.
    /// </summary>
    public void BaseRegisterMediator()
    {
        base.RegisterMediator();
    }

    public void BaseLoadSceneFinish()
    {
        base.LoadSceneFinish();
    }

    public void BaseFunc_UpDatePatchReouse()
    {
        base.Func_UpDatePatchReouse();
    }

    public void BaseInitModels()
    {
        base.InitModels();
    }

    public void BaseFunc_DealCommandAtK(string cmd)
    {
        base.Func_DealCommandAtK(cmd);
    }

    public List<GASendPlayActionType> BaseActionList(string[] jcmd)
    {
        return base.ActionList(jcmd);
    }

    /// <summary>
    /// Runs only the base handling of a card event; DealAutoPlay and the parsing above are not
    /// invoked here.
    /// </summary>
    public void BaseFunc_CardEvent(string msg)
    {
        base.Func_CardEvent(msg);
    }

    public void BaseDealAutoPlay(string[] jcmd)
    {
        base.DealAutoPlay(jcmd);
    }

    public void BasePlayEventSound(GAPlayerSite site, string act)
    {
        base.PlayEventSound(site, act);
    }

    public void BaseFunc_PlayCard(string msg)
    {
        base.Func_PlayCard(msg);
    }

    public void BaseFunc_UpdateCards(string msg)
    {
        base.Func_UpdateCards(msg);
    }

    public void BaseWaitForTime()
    {
        base.WaitForTime();
    }

    /// <summary>
    /// Runs the base snapshot restore instead of the per-seat block parsing in InitGame above.
    /// </summary>
    public void BaseInitGame(string msg)
    {
        base.InitGame(msg);
    }

    public void BaseFunc_BackLoginUnLoad()
    {
        base.Func_BackLoginUnLoad();
    }
}
}
