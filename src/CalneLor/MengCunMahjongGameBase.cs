/*
 * Drives one mahjong game variant's client session. It registers its proxy and mediators, then
 * waits for two parallel loads: the update mediator and the game scene. Whichever load finishes
 * second starts the patch and resource step, which loads the desk model and desk mediator. It then
 * turns server messages into sounds, settlement data and mediator notifications. Every override
 * first checks its static XLua DelegateBridge and, when one is set, runs that instead of the C#
 * body. The public Base* methods call the parent class's version directly.
 */
using PelleVex;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
namespace CalneLor
{
    public class MengCunMahjongGameBase : GAMahjongGameBase
    {
        /// <summary>
        /// One bridge per overridden member. A null field means the C# body below runs; a non-null
        /// field replaces that body entirely.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_RegisterMediator;
        private static DelegateBridge __Hotfix0_Func_InitLoadList;
        private static DelegateBridge __Hotfix0_InitLoadCallBack;
        private static DelegateBridge __Hotfix0_LoadUpdateMediatorFinish;
        private static DelegateBridge __Hotfix0_LoadSceneFinish;
        private static DelegateBridge __Hotfix0_Func_UpDatePatchReouse;
        private static DelegateBridge __Hotfix0_InitModels;
        private static DelegateBridge __Hotfix0_Func_DealCards;
        private static DelegateBridge __Hotfix0_Func_PlayCard;
        private static DelegateBridge __Hotfix0_PlayEventSound;
        private static DelegateBridge __Hotfix0_Func_Settlement;
        private static DelegateBridge __Hotfix0_InitGameEnd;
        private static DelegateBridge __Hotfix0_Func_BackLoginUnLoad;
        public MengCunMahjongGameBase()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
        }

        /// <summary>
        /// Registers the game proxy before the mediators. Later steps reach that proxy through
        /// _gproxy and mediators, which they address by notification name prefixes.
        /// </summary>
        public override void RegisterMediator()
        {
            DelegateBridge bridge = __Hotfix0_RegisterMediator;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                Facade.RegisterProxy(new MengCunMahjongGameProxy());
                Facade.RegisterMediator(new GAGameLoadingMediator());
                Facade.RegisterMediator(new MengCunGameMenuMediator());
                Facade.RegisterMediator(new MengCunDeskPlayerInfoMediator());
                Facade.RegisterMediator(new GASetBankerMediator());
                Facade.RegisterMediator(new MengCunHandCardMediator());
                Facade.RegisterMediator(new MengCunSettlementMediator());
                Facade.RegisterMediator(new UpdateMediator());
            }
        }

        /// <summary>
        /// Adds two keys after the parent's entries. LoadUpdateMediatorFinish and LoadSceneFinish
        /// each remove one key and test for the other, so both must be present before either load
        /// can complete.
        /// </summary>
        public override void Func_InitLoadList()
        {
            DelegateBridge bridge = __Hotfix0_Func_InitLoadList;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.Func_InitLoadList();
                base._loadList.Add("UpdateMediator");
                base._loadList.Add("LoadGameScene");
            }
        }

        /// <summary>
        /// Sets the UpdateMediator callback before sending the load notification, so a load that
        /// finishes at once still reaches LoadUpdateMediatorFinish.
        /// </summary>
        public override void InitLoadCallBack()
        {
            DelegateBridge bridge = __Hotfix0_InitLoadCallBack;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.InitLoadCallBack();
                GAMediatorBase.Func_SetMediatorCallBack("UpdateMediator", new Action<GAMediatorBase>(this.LoadUpdateMediatorFinish));
                base.SendNotification("UpdateMediatorload");
            }
        }

        /// <summary>
        /// Removes the finished mediator by its own MediatorName, which must equal "UpdateMediator"
        /// for the pairing with LoadSceneFinish to work. Patch loading starts only if the scene key
        /// is already gone. So if the scene loads first, this call starts it; otherwise
        /// LoadSceneFinish does.
        /// </summary>
        public void LoadUpdateMediatorFinish(GAMediatorBase mediatorbase)
        {
            DelegateBridge bridge = __Hotfix0_LoadUpdateMediatorFinish;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, mediatorbase);
            }
            else
            {
                base._loadList.Remove(mediatorbase.MediatorName);
                if (!base._loadList.Contains("LoadGameScene"))
                {
                    UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~LoadUpdateMediatorFinish");
                    this.Func_UpDatePatchReouse();
                }
            }
        }

        /// <summary>
        /// Mirror of LoadUpdateMediatorFinish: removes the scene key and continues only once
        /// "UpdateMediator" has also been removed. This way exactly one of the two callbacks
        /// reaches Func_UpDatePatchReouse.
        /// </summary>
        protected override void LoadSceneFinish()
        {
            DelegateBridge bridge = __Hotfix0_LoadSceneFinish;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base._loadList.Remove("LoadGameScene");
                if (!base._loadList.Contains("UpdateMediator"))
                {
                    UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~LoadSceneFinish");
                    this.Func_UpDatePatchReouse();
                }
            }
        }

        /// <summary>
        /// After the parent step, covers the update mediator and requests model 1 with
        /// LoadModelFinish as its callback. It then registers a new MengCunDeskMediator with
        /// LoadFinish before sending "DeskMediatorload", so the callback is in place before the
        /// load is triggered.
        /// </summary>
        public override void Func_UpDatePatchReouse()
        {
            DelegateBridge bridge = __Hotfix0_Func_UpDatePatchReouse;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.Func_UpDatePatchReouse();
                base.SendNotification("UpdateMediatorcover");
                GAModelManager.Instance.Func_GetModelByID(1, new Action<GameObject>(this.LoadModelFinish));
                GAMediatorBase.Func_SetMediatorCallBack("DeskMediator", new MengCunDeskMediator(), new Action<GAMediatorBase>(this.LoadFinish));
                base.SendNotification("DeskMediatorload");
            }
        }

        /// <summary>
        /// Builds a fresh dictionary of seven named scene objects found under the proxy's
        /// GameScene. The manager gets the same dictionary instance, so both see one shared map.
        /// Each name must exist in the scene.
        /// </summary>
        protected override void InitModels()
        {
            DelegateBridge bridge = __Hotfix0_InitModels;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                this._models = new Dictionary<string, UnityEngine.GameObject>();
                this._models.Add("peng", base._gproxy.GameScene.Find("peng").gameObject);
                this._models.Add("za", base._gproxy.GameScene.Find("za").gameObject);
                this._models.Add("zagang", base._gproxy.GameScene.Find("zagang").gameObject);
                this._models.Add("gang-1", base._gproxy.GameScene.Find("gang-1").gameObject);
                this._models.Add("bian", base._gproxy.GameScene.Find("bian").gameObject);
                this._models.Add("anzagang", base._gproxy.GameScene.Find("anzagang").gameObject);
                this._models.Add("angang-1", base._gproxy.GameScene.Find("angang-1").gameObject);
                GAModelManager.Instance.MahjongsVar = this._models;
            }
        }

        /// <summary>
        /// Adds nothing to the parent's dealing logic; it exists so a bridge can replace it.
        /// </summary>
        public override void Func_DealCards(string msg)
        {
            DelegateBridge bridge = __Hotfix0_Func_DealCards;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, msg);
            }
            else
            {
                base.Func_DealCards(msg);
            }
        }

        /// <summary>
        /// The message is comma separated: field 0 is the seat number and field 1 an action code.
        /// The three enable notifications go out only when the seat is MySite. The extra effect
        /// sound plays only when the seat is MySite and the code is "3". For example, "0,3" plays
        /// it only if seat 0 is MySite.
        /// </summary>
        public override void Func_PlayCard(string msg)
        {
            DelegateBridge bridge = __Hotfix0_Func_PlayCard;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, msg);
            }
            else
            {
                base.Func_PlayCard(msg);
                string[] strArray = msg.Split(new char[] { ',' });
                GAPlayerSite site = (GAPlayerSite) Convert.ToInt32(strArray[0]);
                if (site == GAPlayerSite.MySite)
                {
                    base.SendNotification("ChallengTaskMediatorsettaskbarenable", true);
                    base.SendNotification("LuckBoxMediatorsetbtnboxenable", true);
                    base.SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", true);
                    if (strArray[1].Equals("3"))
                    {
                        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.PengCardDown);
                    }
                }
            }
        }

        /// <summary>
        /// userSex 1 selects Man; any other value, including 0, selects Women. The act code picks a
        /// voice clip. "2" and "3" share clip "02", while "6", "7", "8" and "11" share "09". Codes
        /// "9" and "10" stop the background sound instead of playing the animation effect. An
        /// unlisted code plays nothing.
        /// </summary>
        protected override void PlayEventSound(GAPlayerSite site, string act)
        {
            DelegateBridge bridge = __Hotfix0_PlayEventSound;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp82(this, site, act);
            }
            else
            {
                int userSex = base._gproxy.Players[site].userSex;
                PersonSex sex = (userSex == 1) ? PersonSex.Man : PersonSex.Women;
                string soundNumber = base._gproxy.Func_GetSoundNumber(site);
                switch (act)
                {
                    case "1":
                        MahjongSoundPlay.Instance.PlayEventSound("00", sex, soundNumber);
                        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                        break;
                    case "6":
                    case "8":
                    case "7":
                        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                        MahjongSoundPlay.Instance.PlayEventSound("09", sex, soundNumber);
                        break;
                    case "2":
                        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                        MahjongSoundPlay.Instance.PlayEventSound("02", sex, soundNumber);
                        break;
                    case "3":
                        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                        MahjongSoundPlay.Instance.PlayEventSound("02", sex, soundNumber);
                        break;
                    case "4":
                        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                        MahjongSoundPlay.Instance.PlayEventSound("04", sex, soundNumber);
                        break;
                    case "5":
                        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                        MahjongSoundPlay.Instance.PlayEventSound("05", sex, soundNumber);
                        break;
                    case "9":
                        MahjongSoundPlay.Instance.StopBackgroundSound();
                        MahjongSoundPlay.Instance.PlayEventSound("06", sex, soundNumber);
                        break;
                    case "10":
                        MahjongSoundPlay.Instance.StopBackgroundSound();
                        MahjongSoundPlay.Instance.PlayEventSound("08", sex, soundNumber);
                        break;
                    case "11":
                        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                        MahjongSoundPlay.Instance.PlayEventSound("09", sex, soundNumber);
                        break;
                }
            }
        }

        /// <summary>
        /// Parses a semicolon-separated settlement message. Fields 2 to 5 become the four scores,
        /// field 6 the cards, and field 7 is compared with _lastID. Field 10, when present, holds
        /// the fan list. Fields 11 to 14 are read only when CurInfo already has a winner. Field 0
        /// picks between the "-1" path and a win path.
        /// </summary>
        public override void Func_Settlement(string msg)
        {
            DelegateBridge bridge = __Hotfix0_Func_Settlement;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, msg);
            }
            else
            {
                string[] strArray = msg.Split(new char[] { ';' });
                // Scores are cleared and refilled in seat order, so entries from an earlier round
                // never remain.
                base._gproxy.Scores.Clear();
                base._gproxy.Scores.Add(strArray[2]);
                base._gproxy.Scores.Add(strArray[3]);
                base._gproxy.Scores.Add(strArray[4]);
                base._gproxy.Scores.Add(strArray[5]);
                base._gproxy.CurInfo.Cards = strArray[6];
                // Field 10 exists only when the message has at least 11 fields. Each
                // comma-separated item is "key_value". For example, "3_2,7_1" adds 3→2 and 7→1.
                // The Fans collection is cleared only inside this branch, so a message without
                // field 10 leaves the previous entries.
                if (strArray.Length > 10)
                {
                    string[] strArray2 = strArray[10].Split(new char[] { ',' });
                    base._gproxy.Fans.Clear();
                    for (int i = 0; i < strArray2.Length; i++)
                    {
                        string[] strArray3 = strArray2[i].Split(new char[] { '_' });
                        base._gproxy.Fans.Add(strArray3[0], strArray3[1]);
                    }
                }
                base._gproxy.MingGang.Clear();
                base._gproxy.AnGang.Clear();
                // Uses the WinSite already held in CurInfo; this method does not set it from the
                // message. Fields 11 to 14 must be present whenever WinSite is not -1.
                if (base._gproxy.CurInfo.WinSite != -1)
                {
                    base._gproxy.CurInfo.Func_InitBankruptcyInfo(strArray[11], strArray[12], strArray[13], strArray[14]);
                }
                // Hides or disables the in-play UI (help, hand-card buttons and timers, auto play,
                // player info clicks) before any settlement display runs.
                base.SendNotification("InterestingMediatorBouncePage");
                base.SendNotification("HelpMediatorHide");
                base.SendNotification("HandCardMediatorhide button");
                base.SendNotification("HandCardMediatorshow auto cancel", false);
                base.SendNotification("HandCardMediatorstop timer");
                base.SendNotification("HandCardMediatorstop store timer");
                base.SendNotification("GameMenuMediatorhide left button");
                base.SendNotification("DeskPlayerInfoMediatorhide info");
                base.SendNotification("DeskPlayerInfoMediatorcan click", false);
                base.SendNotification("GameMenuMediatorautomatic play", false);
                base.SendNotification("GameMenuMediatorshow sihu alert", false);
                base.SendNotification("HandCardMediatorset ting star effect", false);
                base.SendNotification("PlayerCareMediatorhide card");
                // Field 0 of "-1" shows the liu ju page, hides the red and hu effects, and calls
                // LiuJu after a 2 second delay.
                if (strArray[0].Equals("-1"))
                {
                    base.SendNotification("SettlementMediatorshow liu ju");
                    base._gproxy.Func_HideRedEffect();
                    base._gproxy.Func_HideHuEffect();
                    CoroutineManager.Instance.Play(2.0f, new Action(this.LiuJu));
                }
                else
                {
                    // Three cases start the lightning. First, a known losing seat plus field 7
                    // matching _lastID: it shows the effect (flagged by whether MySite won), stops
                    // that seat's current card animation, and starts at once. Second, no losing
                    // seat (-1): it waits 1 second. Third, any other case: it starts at once
                    // without the effect.
                    base.winsite = (GAPlayerSite) Convert.ToInt32(strArray[0]);
                    bool flag = GAMahjongGameBase._lastID.Equals(strArray[7]);
                    if ((base.losesite != -1) && flag)
                    {
                        base._gproxy.Func_ShowLightningEffect(base.winsite == GAPlayerSite.MySite);
                        Main.instance.StartCoroutine(base._gproxy.PlayerModels[(GAPlayerSite) base.losesite].Func_StopCurPlayCard());
                        CoroutineManager.Instance.Play(0f, new Action(this.StartLightning));
                    }
                    else if (base.losesite == -1)
                    {
                        CoroutineManager.Instance.Play(1f, new Action(this.StartLightning));
                    }
                    else
                    {
                        CoroutineManager.Instance.Play(0f, new Action(this.StartLightning));
                    }
                }
                // These flags are set synchronously, so they already hold before any delayed LiuJu
                // or StartLightning callback runs.
                base._gproxy.SettlementPlaying = true;
                base._gproxy.TingAutoPlay = false;
                base._gproxy.IsMyTurn = false;
            }
        }

        /// <summary>
        /// Rebuilds an ended game from two entries. list[0] is "dealer;winSite;text" and becomes a
        /// new CurInfo. list[1] uses the same field layout as the Func_Settlement message. Because
        /// CurInfo is replaced first, the later WinSite check uses list[0]'s winner.
        /// </summary>
        public override void InitGameEnd(List<string> list)
        {
            DelegateBridge bridge = __Hotfix0_InitGameEnd;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, list);
            }
            else
            {
                string[] strArray = list[0].Split(new char[] { ';' });
                int currentDealer = Convert.ToInt32(strArray[0]);
                int winSite = Convert.ToInt32(strArray[1]);
                GAGameInfo info = new GAGameInfo(currentDealer, winSite, strArray[2]);
                base._gproxy.CurInfo = info;
                string[] strArray2 = list[1].Split(new char[] { ';' });
                base._gproxy.Scores.Clear();
                base._gproxy.Scores.Add(strArray2[2]);
                base._gproxy.Scores.Add(strArray2[3]);
                base._gproxy.Scores.Add(strArray2[4]);
                base._gproxy.Scores.Add(strArray2[5]);
                base._gproxy.CurInfo.Cards = strArray2[6];
                // Same key_value parsing as in Func_Settlement. Here too, Fans is cleared only
                // when field 10 is present.
                if (strArray2.Length > 10)
                {
                    string[] strArray3 = strArray2[10].Split(new char[] { ',' });
                    base._gproxy.Fans.Clear();
                    for (int i = 0; i < strArray3.Length; i++)
                    {
                        string[] strArray4 = strArray3[i].Split(new char[] { '_' });
                        base._gproxy.Fans.Add(strArray4[0], strArray4[1]);
                    }
                }
                base._gproxy.MingGang.Clear();
                base._gproxy.AnGang.Clear();
                if (base._gproxy.CurInfo.WinSite != -1)
                {
                    base._gproxy.CurInfo.Func_InitBankruptcyInfo(strArray2[11], strArray2[12], strArray2[13], strArray2[14]);
                }
                // Unlike Func_Settlement, this hides the settlement view and clears hand-card
                // data. It plays no sounds and schedules no delayed actions.
                base.SendNotification("SettlementMediatorshow", false);
                base.SendNotification("HandCardMediatorhide");
                base.SendNotification("InterestingMediatorBouncePage");
                base.SendNotification("HelpMediatorHide");
                base.SendNotification("GameMenuMediatorautomatic play", false);
                base.SendNotification("GameMenuMediatorshow sihu alert", false);
                base.SendNotification("DeskPlayerInfoMediatorhide info");
                base.SendNotification("DeskPlayerInfoMediatorcan click", false);
                base.SendNotification("HandCardMediatorhide button");
                base.SendNotification("HandCardMediatorshow auto cancel", false);
                base.SendNotification("HandCardMediatorstop timer");
                base.SendNotification("HandCardMediatorset ting star effect", false);
                base.SendNotification("HandCardMediatorclear data");
            }
        }

        /// <summary>
        /// Runs the parent's teardown first, then destroys the UpdateMediator registered by this
        /// class.
        /// </summary>
        public override void Func_BackLoginUnLoad()
        {
            DelegateBridge bridge = __Hotfix0_Func_BackLoginUnLoad;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.Func_BackLoginUnLoad();
                base.SendNotification("UpdateMediatordestroy");
            }
        }

        /// <summary>
        /// The Base* methods run the parent implementation and skip both this class's override and
        /// its bridge. The parameter names P0 and P1 are passed through unchanged.
        /// </summary>
        public void BaseRegisterMediator()
        {
            base.RegisterMediator();
        }

        public void BaseFunc_InitLoadList()
        {
            base.Func_InitLoadList();
        }

        public void BaseInitLoadCallBack()
        {
            base.InitLoadCallBack();
        }

        public void BaseLoadSceneFinish()
        {
            base.LoadSceneFinish();
        }

        public void BaseFunc_UpDatePatchReouse()
        {
            base.Func_UpDatePatchReouse();
        }

        /// <summary>
        /// Calls the parent InitModels, which does not build the seven-entry dictionary that the
        /// override above creates.
        /// </summary>
        public void BaseInitModels()
        {
            base.InitModels();
        }

        public void BaseFunc_DealCards(string P0)
        {
            base.Func_DealCards(P0);
        }

        public void BaseFunc_PlayCard(string P0)
        {
            base.Func_PlayCard(P0);
        }

        public void BasePlayEventSound(GAPlayerSite P0, string P1)
        {
            base.PlayEventSound(P0, P1);
        }

        /// <summary>
        /// Calls the parent settlement handling, which skips this class's parsing, notifications
        /// and lightning scheduling.
        /// </summary>
        public void BaseFunc_Settlement(string P0)
        {
            base.Func_Settlement(P0);
        }

        public void BaseInitGameEnd(List<string> P0)
        {
            base.InitGameEnd(P0);
        }

        /// <summary>
        /// Calls the parent teardown without destroying the UpdateMediator.
        /// </summary>
        public void BaseFunc_BackLoginUnLoad()
        {
            base.Func_BackLoginUnLoad();
        }
    }
}
