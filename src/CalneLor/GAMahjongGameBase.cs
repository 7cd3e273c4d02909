/*
 * Runs a mahjong table from loading to settlement and recovery, turning the server's delimited
 * table messages into state on GAMahjongGameProxy and notifications to the table's mediators.
 * Loading counts down: Func_Load fills _loadList, each finished step removes its name, and
 * Func_LoadComplete calls Func_Init once the list is empty. A hand runs through Func_DealCards,
 * the start effect, Func_GiveCards, card events, plays, draws and claim updates, and ends in
 * Func_CardShape and Func_Settlement, whose delayed callbacks open the settlement view. The static
 * last-discard fields tie each discard to the claim and hu checks after it, and InitGame rebuilds
 * a game in progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PelleVex;
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace CalneLor
{
    /// <summary>
    /// Base of the mahjong table games (four people, two people, friends, ZLS, championship). It
    /// loads the table's mediators, keeps the seats and parses the table messages into
    /// GAMahjongGameProxy and notifications to the desk, hand card, menu and settlement views.
    /// Seats in messages are display seats: 0 this client, 1 right, 2 opposite, 3 left.
    /// </summary>
    public class GAMahjongGameBase : GAGameBase
    {
        /// <summary>Last discarded tile, its id and its seat; claims and hu checks compare against them.</summary>
        public static Transform _last;
        public static string _lastID = string.Empty;
        /// <summary>
        /// The three last-discard fields are static, so every table instance sees the same values;
        /// Func_DealCards clears _last and _lastID but leaves _lastSite, which only Func_PlayCard
        /// and InitGame set.
        /// </summary>
        public static GAPlayerSite _lastSite = GAPlayerSite.MySite;

        /// <summary>
        /// Null until Func_Constructor retrieves it after RegisterMediator has registered the
        /// proxy; Func_Load calls the constructor when it is still null.
        /// </summary>
        protected GAMahjongGameProxy _gproxy;
        protected PlayerProxy _pProxy;
        protected GAGameProxy _gameproxy;
        protected Dictionary<GAPlayerSite, GameMember> _players;
        protected GameTable _curTalbe;
        /// <summary>
        /// Pending load steps by name. A finishing step removes its entry, and removing an absent
        /// name does nothing, so one step finishing twice does not count twice.
        /// </summary>
        protected List<string> _loadList = new List<string>();
        protected Dictionary<string, GameObject> _models;
        /// <summary>
        /// The actions offered by the latest card event, cleared or rebuilt on each one, so
        /// DealAutoPlay and the hu check always read the current event's offer.
        /// </summary>
        protected List<GASendPlayActionType> actions;
        /// <summary>
        /// The losing display seat from Func_CardShape, where -1 means self-drawn; Func_DealCards
        /// resets it to -1 for each hand.
        /// </summary>
        protected int losesite = -1;
        protected GAPlayerSite winsite = GAPlayerSite.MySite;
        /// <summary>
        /// Makes the door opening play only on the first Func_Init after a load;
        /// Func_BackLoginUnLoad clears it for the next table.
        /// </summary>
        protected bool _isOpenedDoor;
        /// <summary>
        /// The number of seats still restoring their discard piles during recovery; the unlock
        /// waits until it falls to zero.
        /// </summary>
        protected int _initCardCount;
        protected bool _autoContinue;
        /// <summary>
        /// Set to true by each card event and not cleared in this class, so before the first card
        /// event a claim update of this client's hand is stored but not redrawn.
        /// </summary>
        protected bool _canUpdateCards;
        /// <summary>
        /// The raw last-seat field of the recovery message, kept even when it lies outside 0 to 3.
        /// </summary>
        protected int _lastCardPosition = -1;
        protected bool _isRestitutionTing;
        protected bool isQiangGangHu;
        /// <summary>
        /// All split fields of the latest card shape message.
        /// </summary>
        protected string[] _huHandcards;
        /// <summary>
        /// True until Func_Load, and true again after Func_BackLoginUnLoad; Func_UnLoadFinish
        /// reports it and Func_BackLobby uses it to avoid unloading twice.
        /// </summary>
        private bool _unLoaded = true;

        public override bool SettlementPlaying
        {
            // Reads false and drops writes while the proxy is missing, so the flag only lives on
            // GAMahjongGameProxy.
            get { return _gproxy != null && _gproxy.SettlementPlaying; }
            set { if (_gproxy != null) _gproxy.SettlementPlaying = value; }
        }

        #region load

        public override void Func_Constructor()
        {
            // Registration has to come first: the MahjongGameProxy retrieved next is the one
            // RegisterMediator registers.
            RegisterMediator();
            _gproxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            _pProxy = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
            _gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
        }

        /// <summary>Registers the table's proxy and mediators; each game variant registers its own.</summary>
        public virtual void RegisterMediator()
        {
            Facade.RegisterProxy(new GAMahjongGameProxy());
            Facade.RegisterMediator(new GAGameLoadingMediator());
            Facade.RegisterMediator(new GAGameMenuMediator());
            Facade.RegisterMediator(new GADeskPlayerInfoMediator());
            Facade.RegisterMediator(new GASetBankerMediator());
            Facade.RegisterMediator(new GAHandCardMediator());
            Facade.RegisterMediator(new GASettlementMediator());
        }

        public override void Func_Load()
        {
            _unLoaded = false;
            if (_gproxy == null)
            {
                Func_Constructor();
            }
            // The lock and the loading screen share the key "gamebase loadassets", the same key
            // Func_Init uses to hide and unlock them.
            GAUIMask.InstanceVar.Func_Lock("gamebase loadassets", 99);
            GAUILoading.InstanceVar.Func_Show("gamebase loadassets");
            Func_InitLoadList();
            InitLoadCallBack();
        }

        /// <summary>Names of the load steps; LoadFinish removes each and the game starts when none is left.</summary>
        public override void Func_InitLoadList()
        {
            // Cleared first so a reload does not keep steps left over from the previous table.
            _loadList.Clear();
            _loadList.Add("loadscene");
            _loadList.Add("DeskMediator");
        }

        /// <summary>Loads the scene; the desk and the mediators under it follow when the scene is there.</summary>
        public virtual void InitLoadCallBack()
        {
            GASceneManager.InstanceVar.Func_LoadCurrentScene(LoadSceneFinish);
        }

        /// <summary>
        /// The scene is there: the tile models and the desk load; the desk's mediator loads the
        /// other table mediators under it.
        /// </summary>
        protected virtual void LoadSceneFinish()
        {
            _loadList.Remove("LoadGameScene");
            Func_UpDatePatchReouse();
            // The "loadscene" step ends when the tile model with ID 1 arrives, because
            // LoadModelFinish is the method that removes it.
            GAModelManager.Instance.Func_GetModelByID(1, LoadModelFinish);
            // LoadFinish becomes the desk mediator's finish callback; it removes the mediator's
            // name, "DeskMediator", which is the second load step.
            GAMediatorBase.Func_SetMediatorCallBack("DeskMediator", new GADeskMediator(), LoadFinish);
            // The desk mediator builds its view on this notification and, from its InitFinish,
            // sends the load notifications of the other table mediators.
            SendNotification("DeskMediatorload");
        }

        /// <summary>Takes the loaded scene as the game scene; variants load their own desk here.</summary>
        public virtual void Func_UpDatePatchReouse()
        {
            // The table scene's root is deskMain (UpdateView covers it too).
            GameObject deskMain = GameObject.Find("deskMain");
            // An already set scene is kept; only a missing one is taken from the deskMain object.
            if (Main.instance != null && Main.instance.scene == null && deskMain != null)
            {
                Main.instance.scene = deskMain.transform;
            }
            if (_gproxy != null && Main.instance != null && Main.instance.scene != null)
            {
                _gproxy.GameScene = Main.instance.scene.transform;
            }
        }

        protected void LoadFinish(GAMediatorBase mediator)
        {
            // The callback detaches itself, so a later finish event from the same mediator does
            // not call it again.
            mediator.loadFinishWithMediator -= LoadFinish;
            _loadList.Remove(mediator.MediatorName);
            // Example: with ["loadscene", "DeskMediator"], the model finishing leaves
            // ["DeskMediator"], and the desk finishing empties the list and starts Func_Init. The
            // order of the two does not matter.
            Func_LoadComplete();
        }

        protected void LoadAudioFinish(bool ok)
        {
            // The "loadaudio" step only holds the game back when Func_InitLoadList added it.
            _loadList.Remove("loadaudio");
            Func_LoadComplete();
        }

        protected void LoadModelFinish(GameObject model)
        {
            _loadList.Remove("loadscene");
            Func_LoadComplete();
        }

        public override void Func_LoadComplete()
        {
            // Every finished step calls this, and any call made while the list is empty starts the
            // table.
            if (_loadList.Count == 0)
            {
                // the hall's events (money, a match's state) are handled again once the table is up
                RenvoVio.GameHall.ClientMessageEvent.InitComplete = true;
                // the table's events are handled once the scene is up, as the poker games do
                RenvoVio.GameHall.TableMessageEvent.InitSceneComplete = true;
                Func_Init();
            }
        }

        public override bool Func_UnLoadFinish()
        {
            return _unLoaded;
        }

        #endregion

        #region init

        public override void Func_Init()
        {
            // The seats are refilled from the sit-down messages, so the dictionary starts empty on
            // each init.
            _gproxy.Players.Clear();
            InitUI();
            InitModelAndAnimation();
            _gproxy.CurInfo.Func_Reset();
            GameRoom gameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            if (gameRoom != null)
            {
                SendNotification("DeskMediatorsetroominfo", gameRoom);
            }
            GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
            GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
            // The door opening plays only on the first init of a load and only when no game is in
            // progress; a recovered game or a second init shows the desk at once.
            if (!_isOpenedDoor && !_gproxy.IsGameing)
            {
                _isOpenedDoor = true;
                SendNotification("GameLoadingMediatorshow");
                SendNotification("GameLoadingMediatorplay");
                GAGameCamera.InstanceVar.Func_PlayAnimation();
                Main.instance.StartCoroutine(WaitforOpenDoorEffect());
            }
            else
            {
                // Both paths end with ShowDesk followed by Func_WaitPeople; only the door path
                // puts a one second delay between them.
                ShowDesk();
                Func_WaitPeople();
                GAGameCamera.InstanceVar.Func_RefreshPositionToEffectFinish();
            }
            _gproxy.SettlementPlaying = false;
        }

        /// <summary>Shows the table's fixed views once the game screen is up.</summary>
        public virtual void InitUI()
        {
            SendNotification("GameMenuMediatorshow");
            SendNotification("DeskPlayerInfoMediatorshow");
        }

        protected virtual void InitModels()
        {
            _models = new Dictionary<string, GameObject>();
            // Only the names found under the game scene are added, so a scene lacking one of these
            // models leaves it out of the dictionary.
            foreach (string name in new string[] { "peng", "za", "zagang", "gang", "bian", "anzagang", "angang" })
            {
                Transform t = _gproxy.GameScene != null ? _gproxy.GameScene.Find(name) : null;
                if (t != null)
                {
                    _models.Add(name, t.gameObject);
                }
            }
            GAModelManager.Instance.MahjongsVar = _models;
        }

        /// <summary>Builds the seat models (hands, melds, discards) of the seats at this table.</summary>
        protected virtual void InitModelAndAnimation()
        {
            // Falls back to Main's scene when Func_UpDatePatchReouse has not set the game scene.
            if (_gproxy.GameScene == null && Main.instance != null && Main.instance.scene != null)
            {
                _gproxy.GameScene = Main.instance.scene.transform;
            }
            // The models are collected once per instance and reused on later inits.
            if (_models == null)
            {
                InitModels();
            }
            // The discard animations' timings come from the game's action scripts, read once.
            GAActionScriptProxy scripts = Facade.RetrieveProxy(GAActionScriptProxy.NAME) as GAActionScriptProxy;
            GameObject discard = GAModelManager.Instance.Func_GetMahjong("discard");
            // The scripts are read only while TypeAnis is empty, so later inits reuse the timings
            // from the first.
            if (scripts != null && scripts.TypeAnis.Count == 0 && discard != null && discard.GetComponent<Animation>() != null)
            {
                scripts.Func_InitData(discard.GetComponent<Animation>(), GlobalVar.GAME_ID);
            }
            _gproxy.Func_InitPlayerModels();
        }

        protected IEnumerator WaitforOpenDoorEffect()
        {
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.OpenDoor);
            ShowDesk();
            // The match-player sound and the waiting state follow the open-door sound after one
            // second.
            yield return new WaitForSeconds(1f);
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.MatchPlayer);
            Func_WaitPeople();
        }

        public virtual void ShowDesk()
        {
            SendNotification("DeskMediatorshow");
            SendNotification("DeskPlayerInfoMediatorshow");
        }

        public override void Func_InitPlayerInfo()
        {
            _curTalbe = TableMessageEvent.m_gameTable;
            // _players is the proxy's own dictionary, so clearing it also clears the proxy's
            // seats; a new dictionary made when the proxy has none is not stored back.
            _players = _gproxy.Players;
            if (_players == null)
            {
                _players = new Dictionary<GAPlayerSite, GameMember>();
            }
            else
            {
                _players.Clear();
            }
            // Expects the table and a player at display seat 0; that player's sex sets the sound
            // number.
            _gproxy.Func_InitSoundNumber(_curTalbe.GetTableSiteByDSite(0).m_player.userSex);
        }

        public override void Func_ReInitPlayerInfo()
        {
            Func_InitPlayerInfo();
        }

        public override void Func_WaitPeople()
        {
            // True puts the menu into its waiting state; Func_DealCards sends false when the deal
            // arrives.
            SendNotification("GameMenuMediatorshow waiting", true);
        }

        /// <summary>Plays the seat effects of the players that have just sat down.</summary>
        protected void PlayPlayerEffect()
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");
            SendNotification("DeskPlayerInfoMediatorplay effect");
        }

        public virtual void RefreshPlayerInfo()
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");
        }

        public virtual void SetLuckBox()
        {
            SendNotification("openluckybox", LuckyType.Hide);
        }

        /// <summary>Seat positions: "Px,banker,bankerCount,myWind,...", kept by the proxy.</summary>
        public virtual void InitPosition(string msg)
        {
            // The desk is shown before the proxy reads the positions.
            SendNotification("DeskMediatorshow");
            _gproxy.Func_InitPosition(msg);
        }

        /// <summary>The variants hand the choices to GABankerProxy, which tells the seat views once they are kept.</summary>
        public virtual void InitBanker(string cmd)
        {
        }

        /// <summary>
        /// Hand set-up: "P" and the seats' positions ("Px,banker,bankerCount,wind0..wind3,..."),
        /// read by InitPosition.
        /// </summary>
        public override void Func_DealCommandsH(string cmd)
        {
            // An empty command, or one not starting with 'P', is ignored.
            if (!string.IsNullOrEmpty(cmd) && cmd[0] == 'P')
            {
                InitPosition(cmd);
            }
        }

        /// <summary>The seats' banker choices: "B" and four fields a seat (two people: two seats), read by InitBanker.</summary>
        public override void Func_DealCommandsI(string cmd)
        {
            if (!string.IsNullOrEmpty(cmd) && cmd[0] == 'B')
            {
                InitBanker(cmd);
            }
        }

        public override void Func_OnSiteDown(int usite)
        {
            if (_gproxy == null || TableMessageEvent.m_gameTable == null)
            {
                return;
            }
            TableSite ts = TableMessageEvent.m_gameTable.GetTableSiteByDSite(usite);
            if (ts != null && ts.m_player != null)
            {
                // The display seat number is cast straight to the seat enum, with 0 being this
                // client.
                GAPlayerSite site = (GAPlayerSite)usite;
                // The indexer overwrites, so a repeated sit-down replaces the seat's member.
                _gproxy.Players[site] = ts.m_player;
                // Seat 0's sound number is set by Func_InitPlayerInfo, not here.
                if (usite != 0)
                {
                    _gproxy.Func_SetSoundNumber(site, ts.m_player.userSex);
                }
                SendNotification("DeskPlayerInfoMediatorupdate role info");
            }
        }

        public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
        {
            if (_gproxy == null)
            {
                return;
            }
            GAPlayerSite site = (GAPlayerSite)usite;
            // Removing a seat that is not there does nothing.
            _gproxy.Players.Remove(site);
            _gproxy.Func_RemoveSoundNumber(site);
            SendNotification("DeskPlayerInfoMediatorupdate role info");
        }

        public override void Func_OnUserReady(int usite, int isReady)
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");
        }

        #endregion

        #region deal

        /// <summary>
        /// Deal: "f;d1;d2;hand;n1;n2;n3" — flag character, two dice, this client's tiles (comma
        /// separated) and the tile counts of the other seats (right, opposite, left; one count in a
        /// two people game).
        /// </summary>
        public override void Func_DealCards(string msg)
        {
            // A new hand: the in-game flags are set, the last discard is forgotten and the loser
            // is reset before the tiles are read.
            _gproxy.IsGameing = true;
            _gproxy.IsGameFinish = false;
            _gproxy.SettlementPlaying = false;
            _lastID = string.Empty;
            _last = null;
            losesite = -1;
            SendNotification("GameMenuMediatorshow waiting", false);
            SendNotification("SettlementMediatorhide");
            SendNotification("DeskMediatorshow");
            int index = msg.IndexOf(';');
            // The flag character and its ';' are cut off, so "f;3;5;..." becomes "3;5;...". A
            // message without ';' is used whole.
            InitCardDate(index >= 0 ? msg.Substring(index + 1) : msg, false);
            IsReady();
        }

        /// <summary>
        /// Fills the seats' hands from "d1;d2;hand;n1[;n2;n3]". A recovered game shows them at
        /// once; a new deal waits for Func_GiveCards.
        /// </summary>
        protected virtual void InitCardDate(string msg, bool isRecover)
        {
            string[] parts = msg.Split(';');
            // An empty hand field, a "0", or fewer than three fields gives no tiles. This client's
            // model must exist, since the indexer throws otherwise.
            string[] hand = parts.Length > 2 && parts[2].Length > 0 && parts[2] != "0" ? parts[2].Split(',') : new string[0];
            _gproxy.PlayerModels[GAPlayerSite.MySite].HandCards = hand;
            int[] counts = new int[4];
            // A two people game reads one count, for Opposite; Right and Left keep 0 in
            // DealCounts.
            GAPlayerSite[] others = _gproxy.isTwoPeople
                ? new GAPlayerSite[] { GAPlayerSite.Opposite }
                : new GAPlayerSite[] { GAPlayerSite.Right, GAPlayerSite.Opposite, GAPlayerSite.Left };
            for (int i = 0; i < others.Length; i++)
            {
                int count = 0;
                if (parts.Length > 3 + i)
                {
                    // A missing or non-numeric count stays 0, which gives an empty hand.
                    int.TryParse(parts[3 + i], out count);
                }
                counts[(int)others[i]] = count;
                // The other seats' hands are placeholders: a count of 13 gives thirteen "bg"
                // entries.
                string[] bg = new string[count];
                for (int j = 0; j < count; j++)
                {
                    bg[j] = "bg";
                }
                if (_gproxy.PlayerModels.ContainsKey(others[i]))
                {
                    _gproxy.PlayerModels[others[i]].HandCards = bg;
                }
            }
            // Example: "3;5;a,b,c;13;13;13" gives this client a, b and c, and DealCounts becomes
            // {0, 13, 13, 13}, indexed by display seat.
            _gproxy.DealCounts = counts;
            // A recovered game redraws the other seats now; a new deal leaves that to WaitForPlay.
            if (isRecover)
            {
                foreach (GAPlayerSite site in others)
                {
                    if (_gproxy.PlayerModels.ContainsKey(site))
                    {
                        _gproxy.PlayerModels[site].Func_UpdateCards();
                    }
                }
                SendNotification("HandCardMediatorshow");
                SendNotification("HandCardMediatorupdate card");
            }
        }

        /// <summary>Waits for the start effect; GAStartEffectFinishCmd then calls Func_GiveCards.</summary>
        public virtual void IsReady()
        {
            SendNotification("start give cards");
        }

        public override void Func_GiveCards()
        {
            // A missing DealCounts becomes all zeros, so no seat is dealt.
            int[] counts = _gproxy.DealCounts ?? new int[4];
            Main.instance.StartCoroutine(WaitForPlay(counts[(int)GAPlayerSite.Right], counts[(int)GAPlayerSite.Opposite], counts[(int)GAPlayerSite.Left]));
        }

        /// <summary>Deals the tiles to the seats and then shows this client's hand.</summary>
        protected virtual IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
        {
            SendNotification("DeskMediatorplay effect");
            int[] counts = new int[] { 0, rightCount, oppoCount, leftCount };
            // Seat 0 is skipped: this client's hand comes from the hand card mediator after the
            // half second wait.
            for (int i = 1; i < 4; i++)
            {
                GAPlayerSite site = (GAPlayerSite)i;
                // A count of 0, as Right and Left have in a two people game, deals nothing.
                if (counts[i] > 0 && _gproxy.PlayerModels.ContainsKey(site))
                {
                    _gproxy.PlayerModels[site].Func_InitCard(counts[i]);
                }
            }
            // Half a second after the other seats start their deal, this client's hand, the wall
            // count and the ting markers are shown.
            yield return new WaitForSeconds(0.5f);
            SendNotification("HandCardMediatorshow");
            SendNotification("HandCardMediatorupdate card");
            SendNotification("DeskMediatorupdate num");
            SendNotification("DeskPlayerInfoMediatorshow ting");
        }

        #endregion

        #region play

        /// <summary>
        /// A seat's turn: "site,?,index,canPlay,peng,gang,chiL,chi,chiR,hu,cancel,?,ting[,cards,fan]".
        /// </summary>
        public override void Func_CardEvent(string msg)
        {
            _canUpdateCards = true;
            SendNotification("SetBankerMediatorhide");
            _gproxy.Func_Timer(msg);
            string[] array = msg.Split(',');
            // Field 0 is the display seat whose turn it is.
            GAPlayerSite site = (GAPlayerSite)Convert.ToInt32(array[0]);
            SendNotification("DeskPlayerInfoMediatorshow ting");
            if (site == GAPlayerSite.MySite)
            {
                // Field 3 is the discard flag; only "1" lets this client play a tile.
                _gproxy.IsCanPlayCard = array.Length > 3 && array[3] == "1";
                _gproxy.IsMyTurn = true;
                _gproxy.Func_HideSameCardTip();
                SendNotification("LuckBoxMediatorsetbtnboxenable", false);
                SendNotification("ChallengTaskMediatorsettaskbarenable", false);
            }
            else
            {
                _gproxy.IsCanPlayCard = false;
                _gproxy.IsMyTurn = false;
            }
            // The action index and the raw message stay on the proxy until the next card event
            // replaces them.
            _gproxy.ActionIndex = array[2];
            _gproxy.CardEventMsg = msg;
            if (actions == null)
            {
                actions = new List<GASendPlayActionType>();
            }
            else
            {
                actions.Clear();
            }
            // A three-field message only moves the turn marker; with more fields, the marker moves
            // only when the seat may discard. The length check comes first, so array[3] is not
            // read on a three-field message.
            if (array.Length == 3 || array[3].Equals("1"))
            {
                SendNotification("DeskMediatorupdate index", site);
                SendNotification("DeskPlayerInfoMediatorupdate index", site);
            }
            // Offers need at least thirteen fields; a shorter message leaves the action list
            // empty.
            if (array.Length >= 13)
            {
                if (array.Length > 13)
                {
                    // OtherCurCard is replaced only when field 13 is present; a thirteen-field
                    // message keeps the previous tiles.
                    _gproxy.OtherCurCard.Clear();
                    // Field 13 packs tiles two characters each: "1112" gives "11" and "12", while
                    // two characters or fewer are taken as one tile. An odd trailing character is
                    // dropped, so "111" gives "11".
                    string cards = array[13];
                    if (cards.Length > 2)
                    {
                        for (int i = 0; i < cards.Length / 2; i++)
                        {
                            _gproxy.OtherCurCard.Add(cards.Substring(i * 2, 2));
                        }
                    }
                    else
                    {
                        _gproxy.OtherCurCard.Add(cards);
                    }
                }
                // ActionList reads its flags from fields 4 to 12 and, when hu is offered, the fan
                // from the last field.
                actions = ActionList(array);
                SendNotification("HandCardMediatorupdate my action", actions);
                SendPlayGetCardEffect(array[3], array);
            }
            if (actions.Contains(GASendPlayActionType.Hu))
            {
                // The whole message is kept as JCMD while a hu is offered.
                _gproxy.JCMD = msg;
                // The hu effect shows only on a claim, when the seat may not discard and the first
                // offered tile is the last discard.
                if (!array[3].Equals("1") && _gproxy.OtherCurCard.Count > 0 && _gproxy.OtherCurCard[0].Equals(_lastID))
                {
                    _gproxy.Func_ShowHuEffect();
                }
                SendNotification("GameMenuMediatorshow sihu alert", false);
            }
            // Runs last, after the offer has been stored and sent, so auto play acts on this
            // event.
            DealAutoPlay(array);
        }

        /// <summary>The actions a card event offers this client, from its flag fields 4 to 12.</summary>
        protected virtual List<GASendPlayActionType> ActionList(string[] jcmd)
        {
            List<GASendPlayActionType> list = new List<GASendPlayActionType>();
            // Fewer than 11 fields gives no actions, since fields 4 to 10 are read below without a
            // length check.
            if (jcmd.Length < 11)
            {
                return list;
            }
            if (jcmd[4].Equals("1"))
            {
                list.Add(GASendPlayActionType.Peng);
            }
            if (jcmd[5].Equals("1"))
            {
                list.Add(GASendPlayActionType.Gang);
            }
            // Chi options are added right, middle, left, from fields 8, 7 and 6, the reverse of
            // their order in the message.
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
                int fan;
                // A last field that is not a number leaves the previous HuFan in place.
                if (int.TryParse(jcmd[jcmd.Length - 1], out fan))
                {
                    _gproxy.HuFan = fan;
                }
            }
            if (jcmd[10].Equals("1"))
            {
                list.Add(GASendPlayActionType.Cancel);
            }
            // Ting always comes with cancel, which is added once even when field 10 already
            // offered it.
            if (jcmd.Length > 12 && jcmd[12].Equals("1"))
            {
                if (!list.Contains(GASendPlayActionType.Cancel))
                {
                    list.Add(GASendPlayActionType.Cancel);
                }
                list.Add(GASendPlayActionType.Ting);
            }
            if (list.Count > 0)
            {
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventButtonShow);
            }
            return list;
        }

        /// <summary>True when the offered actions hold a bian or a zuan (which rule out ting).</summary>
        protected bool ActionContainBianZuan(List<GASendPlayActionType> list)
        {
            return list.Contains(GASendPlayActionType.Bian) || list.Contains(GASendPlayActionType.Zuan);
        }

        /// <summary>Redraws this client's hand after its tile was played for it.</summary>
        protected void PlayUpdateCard(string card)
        {
            SendNotification("HandCardMediatorupdate card");
            SendNotification("HandCardMediatorplay last card", card);
        }

        /// <summary>Shows the drawn-tile effect when this client may discard.</summary>
        protected void SendPlayGetCardEffect(string canPlay, string[] jcmd)
        {
            if (canPlay.Equals("1") && Convert.ToInt32(jcmd[0]) == (int)GAPlayerSite.MySite)
            {
                SendNotification("HandCardMediatorshow di effect", true);
            }
        }

        /// <summary>While auto play is on, discards or passes for this client.</summary>
        protected virtual void DealAutoPlay(string[] jcmd)
        {
            // When the server is not playing for this client, or it is not this client's turn, a
            // hu offer still switches the auto play button off.
            if (!_gproxy.AutoPlayState || !_gproxy.IsMyTurn)
            {
                if (actions.Contains(GASendPlayActionType.Hu))
                {
                    SendNotification("GameMenuMediatorautomatic play", false);
                }
                return;
            }
            // A hu is never taken or passed automatically: auto play is switched off and the
            // choice is left to the player.
            if (actions.Contains(GASendPlayActionType.Hu))
            {
                SendNotification("GameMenuMediatorautomatic play", false);
                return;
            }
            SendNotification("HandCardMediatorhide button");
            List<string> args = new List<string>();
            // Arguments for AutoPlay: the action index, the discard flag (0 when absent), and "1"
            // when any action is offered.
            args.Add(jcmd[2]);
            args.Add(jcmd.Length > 3 ? jcmd[3] : "0");
            args.Add(actions.Count > 0 ? "1" : "0");
            AutoPlay(args);
        }

        /// <summary>
        /// A seat's play: "site,act,card". Act 0 is a discard; the others are claims (1 peng,
        /// 2 gang, 3 an gang, 4 chi, 5 chi left, 6 chi right, 9/10/13 hu).
        /// </summary>
        public override void Func_PlayCard(string msg)
        {
            string[] array = msg.Split(',');
            GAPlayerSite site = (GAPlayerSite)Convert.ToInt32(array[0]);
            string act = array[1];
            // Any pending offer buttons and the red effect are cleared on every play, whichever
            // seat made it.
            SendNotification("HandCardMediatorhide button");
            _gproxy.Func_HideRedEffect();
            // This client's own play re-enables the task bar and lucky box that its card event
            // disabled.
            if (site == GAPlayerSite.MySite)
            {
                _gproxy.Func_HideSameCardTip();
                SendNotification("ChallengTaskMediatorsettaskbarenable", true);
                SendNotification("LuckBoxMediatorsetbtnboxenable", true);
            }
            PlayEventSound(site, act);
            if (act.Equals("0"))
            {
                // Act 0 places the tile on the seat's discard pile; the returned transform, id and
                // seat become the last discard that later claims and hu checks compare against.
                _last = _gproxy.PlayerModels[site].Func_PlayACard(array[2]);
                _gproxy.lastCard = _last;
                _lastID = array[2];
                _lastSite = site;
                _gproxy.Discards.Add(array[2]);
                _gproxy.Func_RefreshSameCardTip();
                if (_gproxy.Players.ContainsKey(site))
                {
                    // A userSex of 1 picks the male voice; any other value picks the female one.
                    PersonSex sex = _gproxy.Players[site].userSex == 1 ? PersonSex.Man : PersonSex.Women;
                    MahjongSoundPlay.Instance.PlayCardSound(array[2], sex, _gproxy.Func_GetSoundNumber(site));
                }
                if (_last != null)
                {
                    GALastCardEffectManager.Instance.Func_LastTipEffect(site, _last);
                }
                // After this client's own discard, it may not play again until the next card
                // event.
                if (site == GAPlayerSite.MySite)
                {
                    _gproxy.IsMyTurn = false;
                    _gproxy.IsCanPlayCard = false;
                    SendNotification("HandCardMediatorshow look ting");
                    SendNotification("HandCardMediatorcan not play card", true);
                }
            }
            else
            {
                // A claim on the last discard, made by another seat, takes the tile back off the
                // discarder's pile and out of Discards.
                if (_last != null && array.Length > 2 && _lastID.Equals(array[2]) && _lastSite != site)
                {
                    _gproxy.Discards.Remove(array[2]);
                    // The tile is taken back through a coroutine on the discarding seat's model,
                    // not the claimant's.
                    Main.instance.StartCoroutine(_gproxy.PlayerModels[_lastSite].Func_StopCurPlayCard());
                }
                // Acts 9, 10 and 13 are the hu acts; a hu by another seat hides the hu effect this
                // client was shown.
                if (act.Equals("9") || act.Equals("10") || act.Equals("13"))
                {
                    SendNotification("HandCardMediatorhidecancleting");
                    if (site != GAPlayerSite.MySite)
                    {
                        _gproxy.Func_HideHuEffect();
                    }
                }
                SendNotification("DeskMediatorupdate index", site);
                SendNotification("DeskPlayerInfoMediatorupdate index", site);
            }
        }

        protected virtual void PlayEventSound(GAPlayerSite site, string act)
        {
            // Discards make no sound here, because Func_PlayCard plays their tile sound itself.
            if (!act.Equals("0"))
            {
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
            }
        }

        /// <summary>A draw: "?,site,wallCount,card" (the card only for this client's own draw).</summary>
        public override void Func_GetCard(string msg)
        {
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.DrawAcard);
            string[] array = msg.Split(',');
            GAPlayerSite site = (GAPlayerSite)Convert.ToInt32(array[1]);
            SendNotification("HandCardMediatorhide button");
            _gproxy.Func_HideRedEffect();
            SendNotification("DeskMediatorupdate index", site);
            SendNotification("DeskPlayerInfoMediatorupdate index", site);
            if (site == GAPlayerSite.MySite)
            {
                SendNotification("HandCardMediatorshow di effect", true);
                // Field 3, the drawn tile, is read only for this client's own draw.
                _gproxy.Func_GetCard(array[3]);
            }
            else
            {
                _gproxy.PlayerModels[site].Func_GetCard();
                SendNotification("HandCardMediatorshow di effect", false);
            }
            // Field 2 is the wall count left: "?,1,83" sets Count to 83, and the desk label
            // follows.
            _gproxy.Count = Convert.ToInt32(array[2]);
            SendNotification("DeskMediatorupdate num");
        }

        /// <summary>A seat's tiles after a claim: "site;hand;meld;meld..." (the hand is a count for the other seats).</summary>
        public override void Func_UpdateCards(string msg)
        {
            string[] array = msg.Split(';');
            GAPlayerSite site = (GAPlayerSite)Convert.ToInt32(array[0]);
            // Seats without a model are ignored.
            if (!_gproxy.PlayerModels.ContainsKey(site))
            {
                return;
            }
            GAGamePlayer player = _gproxy.PlayerModels[site];
            if (site == GAPlayerSite.MySite)
            {
                // This client's field 1 lists tiles separated by commas; an empty field clears the
                // hand.
                player.HandCards = array[1].Length == 0 ? new string[0] : array[1].Split(',');
            }
            else
            {
                // For other seats, field 1 is a count: "2;11;m1;m2" gives Opposite eleven backs
                // and the melds m1 and m2.
                int count = Convert.ToInt32(array[1]);
                string[] bg = new string[count];
                for (int i = 0; i < count; i++)
                {
                    bg[i] = "bg";
                }
                player.HandCards = bg;
            }
            // Melds are cleared before they are added again, so each update replaces them rather
            // than adding to them.
            player.Func_ClearDownCards();
            for (int i = 2; i < array.Length; i++)
            {
                // Empty fields, such as one left by a trailing ';', add no meld.
                if (!string.IsNullOrEmpty(array[i]))
                {
                    player.DownCards.Add(GAShowCardInfo.GetShowCardInfo(array[i], site));
                }
            }
            if (site == GAPlayerSite.MySite)
            {
                if (_canUpdateCards)
                {
                    SendNotification("HandCardMediatorupdate card");
                }
            }
            else
            {
                player.Func_UpdateCards();
            }
        }

        /// <summary>State of the auto play button: 1 off, 2 auto play after ting, 3 ting without auto play.</summary>
        protected void SetAutoPlayButtonState(int state)
        {
            // Only state 2 switches both on; states 1 and 3 both switch them off.
            SendNotification("GameMenuMediatorautomatic play", state == 2);
            SendNotification("HandCardMediatorset ting star effect", state == 2);
        }

        /// <summary>
        /// Plays for this client while auto play is on: args are the card event's action index,
        /// its discard flag and its cancel flag. Discards the drawn tile, or passes an offer.
        /// </summary>
        protected void AutoPlay(List<string> args)
        {
            if (!_gproxy.IsMyTurn)
            {
                return;
            }
            // With a discard allowed, it plays a tile; without one, it passes when anything was
            // offered.
            if (args.Count > 1 && args[1].Equals("1"))
            {
                // CurCard is preferred and the last tile of the hand is the fallback; with no hand
                // at all, nothing is sent.
                string card = _gproxy.CurCard;
                if (string.IsNullOrEmpty(card))
                {
                    string[] hand = _gproxy.PlayerModels[GAPlayerSite.MySite].HandCards;
                    card = hand != null && hand.Length > 0 ? hand[hand.Length - 1] : null;
                }
                if (card != null)
                {
                    _gproxy.Func_SendPlayCard(card);
                }
            }
            else if (args.Count > 2 && args[2].Equals("1"))
            {
                // A pass sends Cancel with an empty tile.
                _gproxy.Func_SendPlayAction(GASendPlayActionType.Cancel, string.Empty);
            }
        }

        public override void Func_AutoPlayState(string msg)
        {
            // Only a message starting with '1' turns auto play on; an empty message turns it off.
            bool state = msg.Length > 0 && msg[0] == '1';
            _gproxy.AutoPlayState = state;
            SendNotification("GameMenuMediatorautomatic play", state);
            // the hand's cancel panel (its button sends T0) shows while the server plays for this client
            SendNotification("HandCardMediatorshow auto cancel", state);
        }

        #endregion

        #region end

        /// <summary>The winning hand: "win;lose;winningTile;myHand;otherHand" (lose -1: self-drawn).</summary>
        public override void Func_CardShape(string msg)
        {
            string[] array = msg.Split(';');
            int win = Convert.ToInt32(array[0]);
            losesite = Convert.ToInt32(array[1]);
            // Each card shape gets a new GAGameInfo holding the winner, the loser and the winning
            // tile.
            _gproxy.CurInfo = new GAGameInfo(win, losesite, array[2]);
            // Example: "1;-1;t;a,b,c" is a self-drawn win for the right seat on tile t, and this
            // client's hand is redrawn as a, b, c.
            if (array.Length > 3 && array[3].Length > 0)
            {
                _gproxy.PlayerModels[GAPlayerSite.MySite].HandCards = array[3].Split(',');
                SendNotification("HandCardMediatorupdate card");
            }
            // _huHandcards keeps the split fields, including the other hand in field 4 when
            // present.
            _huHandcards = array;
            SendNotification("DeskPlayerInfoMediatorhide info");
            SendNotification("HandCardMediatorhidecancleting");
        }

        /// <summary>
        /// Settlement: "win;lose;s0;s1;s2;s3;cards;lastCard;g0|g1|g2|g3;MA,MA,MA,MA;fan_value,...;
        /// b0;b1;b2;b3": scores by display seat, the winner's tiles (groups and hand joined by '_'), the tile won on, gang scores
        /// (TuiDaoHu's each "gang,peng,chi"),
        /// each seat's open (M) and concealed (A) gang counts, the fans, and who went bankrupt.
        /// A win of -1 is a drawn game.
        /// </summary>
        public override void Func_Settlement(string msg)
        {
            string[] array = msg.Split(';');
            int win = Convert.ToInt32(array[0]);
            // The card shape's info is kept when its winner matches, so its winning tile survives;
            // otherwise a fresh one starts with tile "0".
            if (_gproxy.CurInfo == null || _gproxy.CurInfo.WinSite != win)
            {
                _gproxy.CurInfo = new GAGameInfo(win, Convert.ToInt32(array[1]), "0");
            }
            _gproxy.Scores.Clear();
            // Fields 2 to 5 are the four seats' scores in display seat order; a short message adds
            // fewer.
            for (int i = 2; i < 6 && i < array.Length; i++)
            {
                _gproxy.Scores.Add(array[i]);
            }
            // Field 6 holds the winner's tiles; field 7, the last tile, is not read here.
            if (array.Length > 6)
            {
                _gproxy.CurInfo.Cards = array[6];
            }
            _gproxy.GangScores.Clear();
            if (array.Length > 8 && array[8].Length > 0)
            {
                // Gang scores are one string per seat, split on '|'.
                _gproxy.GangScores.AddRange(array[8].Split('|'));
            }
            if (array.Length > 9 && array[9].Length > 0)
            {
                string[] g = array[9].Split(',');
                // Gang counts are taken only when all four seats are present.
                if (g.Length == 4)
                {
                    _gproxy.Func_SetGangCount(g[0], g[1], g[2], g[3]);
                }
            }
            _gproxy.Fans.Clear();
            if (array.Length > 10 && array[10].Length > 0)
            {
                foreach (string fan in array[10].Split(','))
                {
                    // Each fan is "name_value". Pairs without exactly one '_' are skipped, and a
                    // repeated name keeps its last value.
                    string[] kv = fan.Split('_');
                    if (kv.Length == 2)
                    {
                        _gproxy.Fans[kv[0]] = kv[1];
                    }
                }
            }
            // Bankruptcy fields 11 to 14 are read only on a win and only when all four are
            // present.
            if (win != -1 && array.Length > 14)
            {
                _gproxy.CurInfo.Func_InitBankruptcyInfo(array[11], array[12], array[13], array[14]);
            }
            // The play views are closed before the result is shown.
            SendNotification("HandCardMediatorhide button");
            SendNotification("GameMenuMediatorhide info");
            SendNotification("DeskPlayerInfoMediatorhide info");
            SendNotification("GameMenuMediatorautomatic play", false);
            if (win == -1)
            {
                SendNotification("SettlementMediatorshow liu ju");
                _gproxy.Func_HideRedEffect();
                _gproxy.Func_HideHuEffect();
                // A drawn game shows the drawn-game banner at once and opens the settlement view
                // two seconds later.
                CoroutineManager.Instance.Play(2f, LiuJu);
            }
            else
            {
                winsite = (GAPlayerSite)win;
                // losesite still comes from Func_CardShape; with no card shape this hand it is -1
                // from Func_DealCards, so the one second self-drawn delay is used.
                CoroutineManager.Instance.Play(losesite == -1 ? 1f : 0f, StartLightning);
            }
            // These flags are set at once, before any of the delayed callbacks run.
            _gproxy.SettlementPlaying = true;
            _gproxy.TingAutoPlay = false;
            _gproxy.IsMyTurn = false;
            _gproxy.IsCanPlayCard = false;
            _gproxy.IsGameing = false;
            _gproxy.IsGameFinish = true;
        }

        protected virtual void StartLightning()
        {
            // The lightning takes a flag for whether this client won, then HuAction reveals the
            // winner's hand.
            _gproxy.Func_ShowLightningEffect(winsite == GAPlayerSite.MySite);
            HuAction((int)winsite);
        }

        /// <summary>Shows the hands after a win and then the settlement.</summary>
        public virtual void HuAction(int winsite)
        {
            SendNotification("HandCardMediatorhide");
            if (winsite != -1 && _gproxy.PlayerModels.ContainsKey((GAPlayerSite)winsite))
            {
                GAGamePlayer player = _gproxy.PlayerModels[(GAPlayerSite)winsite];
                // Any callback left from an earlier action on the winner's model is dropped before
                // HuPai.
                player.actionFinish = null;
                player.HuPai(winsite);
            }
            // Timing: a self-drawn win waits 1 second before the lightning, 1 more for the
            // self-drawn effect and 2 in DoMyself, so the settlement opens about 4 seconds after
            // the message; a win on a discard takes about 2.
            if (losesite == -1)
            {
                SendNotification("HandCardMediatorshow zimo effect");
                CoroutineManager.Instance.Play(1f, DoMyself);
            }
            else
            {
                DoMyself();
            }
        }

        protected virtual void DoMyself()
        {
            CoroutineManager.Instance.Play(2f, WaitForTime);
        }

        /// <summary>A drawn hand's settlement: the hand is over, so the next wait sits the player down again.</summary>
        protected virtual void LiuJu()
        {
            _gproxy.IsGameFinish = true;
            GameEndInitView();
            WaitForTime();
        }

        protected virtual void WaitForTime()
        {
            SendNotification("SettlementMediatorshow", true);
        }

        public virtual void GameEndInitView()
        {
            SendNotification("HandCardMediatorhide");
            SendNotification("SetBankerMediatorhide");
            SendNotification("GameMenuMediatorhide info");
        }

        public virtual void UpdateScore()
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");
        }

        /// <summary>Settlement messages kept for a recovered game that already ended ('V' hu, 'L' score).</summary>
        protected List<string> GetSettlementMsg(ArrayList dataMessages)
        {
            List<string> hu = new List<string>();
            List<string> score = new List<string>();
            if (dataMessages != null)
            {
                foreach (object item in dataMessages)
                {
                    // Items that are not strings are read through ToString; null and empty items
                    // are skipped.
                    string s = item as string ?? (item != null ? item.ToString() : null);
                    if (string.IsNullOrEmpty(s))
                    {
                        continue;
                    }
                    if (s[0] == 'V')
                    {
                        hu.Add(s);
                    }
                    else if (s[0] == 'L')
                    {
                        score.Add(s);
                    }
                }
            }
            List<string> list = new List<string>();
            // Only the last V and the last L count. With both, their prefix letters are cut; with
            // only L, its prefix stays and Func_RecoveryGameAtEnd cuts it; a V without an L gives
            // an empty list.
            if (hu.Count > 0 && score.Count > 0)
            {
                list.Add(hu[hu.Count - 1].Substring(1));
                list.Add(score[score.Count - 1].Substring(1));
            }
            else if (score.Count > 0)
            {
                list.Add(score[score.Count - 1]);
            }
            return list;
        }

        protected virtual void ShowSettlement(string msg)
        {
            Func_CardShape(msg);
        }

        public virtual void InitGameEnd(List<string> list)
        {
            if (list.Count > 0)
            {
                // The first entry is a card shape and the second a settlement, the order in which
                // GetSettlementMsg returns them.
                Func_CardShape(list[0]);
            }
            if (list.Count > 1)
            {
                Func_Settlement(list[1]);
            }
        }

        public override void Func_GameEnd(List<string> list)
        {
            InitGameEnd(list);
            GameEndInitView();
        }

        public override void Func_End()
        {
            _gproxy.Func_ResetCardData();
            SendNotification("SettlementMediatorhide");
            Func_WaitPeople();
        }

        public override void Func_Continue(bool flag)
        {
            _autoContinue = flag;
            _gproxy.Func_ResetCardData();
            SendNotification("SettlementMediatorhide");
            SendNotification("DeskPlayerInfoMediatorshow");
            // Sits this client down again for the next hand.
            XDataMessage.click_site_down();
        }

        #endregion

        #region recovery

        /// <summary>
        /// A recovered game: "?;?;b,w0,w1,w2,w3;d1;d2;count;lastSite;seat0;seat1;seat2;seat3",
        /// each seat "hand_melds_discards" ("0" for none).
        /// </summary>
        public virtual void InitGame(string msg)
        {
            // Reset before the seats are counted, so each recovery starts counting from zero.
            _initCardCount = 0;
            string[] array = msg.Split(';');
            if (array.Length > 2)
            {
                // The position field gets one extra leading character, matching the 'P' that
                // starts the messages InitPosition passes to the same method.
                _gproxy.Func_InitPosition("0" + array[2]);
            }
            // Twelve fields are needed: the seats sit in fields 7 to 10, after the wall count in 5
            // and the last seat in 6.
            if (array.Length > 11)
            {
                // Field 5 is the wall count; Convert.ToInt32 throws on a field that is not a
                // number.
                _gproxy.Count = Convert.ToInt32(array[5]);
                int last = Convert.ToInt32(array[6]);
                _lastCardPosition = last;
                // A last seat outside 0 to 3 leaves _lastSite as it was.
                if (last >= 0 && last <= 3)
                {
                    _lastSite = (GAPlayerSite)last;
                }
                StringBuilder sb = new StringBuilder();
                // The dice and the seats' hand fields are rebuilt into the deal form InitCardDate
                // reads. With dice 3 and 5, seat 0 "a-b-c_0_0" and "13_0_0" for the other three
                // seats, the result is "3;5;a,b,c;13;13;13".
                sb.Append(array[3] + ";" + array[4] + ";");
                for (int i = 0; i < 4 && 7 + i < array.Length; i++)
                {
                    GAPlayerSite site = (GAPlayerSite)i;
                    string[] seat = array[7 + i].Split('_');
                    // Only this client's hand lists tiles, joined by '-'; the other seats give a
                    // count.
                    sb.Append(i == 0 ? seat[0].Replace('-', ',') : seat[0]);
                    if (i < 3)
                    {
                        sb.Append(";");
                    }
                    // The hand field is appended before this check, so a seat without a model
                    // keeps the field positions of the deal string.
                    if (!_gproxy.PlayerModels.ContainsKey(site))
                    {
                        continue;
                    }
                    // Melds are separated by '-', and "0" means none; the existing melds are
                    // replaced.
                    if (seat.Length > 1 && !seat[1].Equals("0"))
                    {
                        _gproxy.PlayerModels[site].DownCards.Clear();
                        foreach (string meld in seat[1].Split('-'))
                        {
                            _gproxy.PlayerModels[site].DownCards.Add(GAShowCardInfo.GetShowCardInfo(meld, site));
                        }
                    }
                    if (seat.Length > 2 && !seat[2].Equals("0"))
                    {
                        _initCardCount++;
                        // The last tile of the last seat's pile becomes the last discard that
                        // claims compare against.
                        if (_lastSite == site)
                        {
                            string[] discards = seat[2].Split(',');
                            _lastID = discards[discards.Length - 1];
                        }
                        // Each seat restoring discards reports back through InitCardComplete,
                        // which counts _initCardCount down.
                        _gproxy.PlayerModels[site].Func_Restitution(seat[2], InitCardComplete);
                    }
                }
                SendNotification("DeskMediatorupdate num");
                // The hands are filled last, after the melds and piles, through the recovered path
                // so they show at once.
                InitCardDate(sb.ToString(), true);
            }
            SendNotification("GameMenuMediatorshow");
            // With no discard piles to restore, the unlock starts at once.
            if (_initCardCount == 0)
            {
                Main.instance.StartCoroutine(UnLockRecoverGame());
            }
        }

        protected void InitCardComplete()
        {
            _initCardCount--;
            // The unlock starts when the last seat finishes, and after 0.1 seconds it hides the
            // "recoverygame" loading screen and mask.
            if (_initCardCount <= 0)
            {
                Main.instance.StartCoroutine(UnLockRecoverGame());
            }
        }

        protected IEnumerator UnLockRecoverGame()
        {
            yield return new WaitForSeconds(0.1f);
            ReconnectUnLock();
        }

        public virtual void ReconnectUnLock()
        {
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
        }

        public override void Func_RecoveryGame()
        {
            _gproxy.IsGameing = true;
        }

        public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
        {
            // A settlement that is already playing is not replayed by the recovery.
            if (_gproxy.SettlementPlaying)
            {
                return;
            }
            List<string> list = GetSettlementMsg(dataMessages);
            if (list.Count == 2)
            {
                // With both messages, the card shape goes through ShowSettlement before the
                // scores, so the winner's info is in place when Func_Settlement checks it.
                ShowSettlement(list[0]);
                Func_Settlement(list[1]);
            }
            else if (list.Count == 1)
            {
                // A lone score message still carries its 'L', which is cut here before parsing.
                Func_Settlement(list[0].Substring(1));
            }
        }

        public override void Func_Restitution(string cmd)
        {
            InitGame(cmd);
        }

        public override void Func_CleatTable()
        {
            if (_gproxy != null)
            {
                _gproxy.Func_ResetCardData();
            }
            SendNotification("HandCardMediatorhide");
            SendNotification("SettlementMediatorhide");
        }

        public override void Func_ShowEmptyDesk()
        {
            ShowDesk();
        }

        #endregion

        #region leave

        public override void Func_BackLobby()
        {
            // the table's scene is unloaded with its views (GADestoryGameResourceCmd calls Func_BackLoginUnLoad)
            SendNotification("destorygamereresource");
            // Skipped when the table is already unloaded.
            if (!_unLoaded)
                Func_BackLoginUnLoad();
        }

        public override void Func_BackLoginUnLoad()
        {
            _isOpenedDoor = false;
            _gameproxy.IsWaiting = false;
            if (_gproxy != null)
            {
                _gproxy.Func_ResetCardData();
                _gproxy.Players.Clear();
            }
            foreach (string name in new string[] { "DeskMediator", "GameLoadingMediator", "GameMenuMediator", "DeskPlayerInfoMediator", "SetBankerMediator", "HandCardMediator", "SettlementMediator" })
            {
                // Each mediator's name plus "destroy" is its DESTROY notification, for example
                // "DeskMediatordestroy".
                SendNotification(name + "destroy");
            }
            _unLoaded = true;
        }

        public override void Func_SetGiveUpTip(bool state)
        {
            SendNotification("GameMenuMediatorset give up tip", state);
        }

        /// <summary>A seat's connection state ("B" messages); friend tables show it on the seat.</summary>
        public override void Func_NetWork(string msg)
        {
        }

        /// <summary>The connection's state; the variants show what the player sees of it.</summary>
        public override void Func_NetWorkDelayNotify(string state)
        {
        }

        /// <summary>The microphone level while recording a voice message.</summary>
        public virtual void Func_RecordValume(int cur)
        {
            SendNotification("GameMenuMediatorupdate sound volume", cur);
        }

        /// <summary>A voice message failed; tables with voice chat (friend tables) tell the player.</summary>
        public virtual void Func_VoiceError(int type)
        {
        }

        public override void Func_PlayVoice(string id, int length)
        {
            SendNotification("DeskPlayerInfoMediatorplay voice", id);
        }

        public virtual void Func_ExitButtonEnable()
        {
            SendNotification("GameMenuMediatorshow back lobby");
        }

        public virtual void Func_MatchWaitPeople()
        {
            Func_WaitPeople();
        }

        #endregion
    }
}
