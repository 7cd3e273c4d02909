using System;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using PureMVC.Patterns;
using RenvoVio.BaseCom;

namespace CalneLor
{
    /// <summary>
    /// State of the mahjong table the player sits at, registered as "MahjongGameProxy": the seats
    /// (display seats: 0 this client, 1 right, 2 opposite, 3 left), their tile models, the turn,
    /// the last settlement and what this client sends to the table.
    /// </summary>
    public class GAMahjongGameProxy : Proxy
    {
        public new const string NAME = "MahjongGameProxy";

        protected bool _isWaiting;
        protected int _count;
        protected GAPlayerSite _banker = GAPlayerSite.MySite;
        protected int _bankerCount;
        protected GAPlayerSite _mySite = GAPlayerSite.MySite;
        protected PlayerProxy pproxy;

        private readonly Dictionary<GAPlayerSite, GameMember> _players = new Dictionary<GAPlayerSite, GameMember>();
        private readonly Dictionary<GAPlayerSite, GAGamePlayer> _playerModels = new Dictionary<GAPlayerSite, GAGamePlayer>();
        private readonly Dictionary<GAPlayerSite, string> _soundNumbers = new Dictionary<GAPlayerSite, string>();
        private readonly Dictionary<GAPlayerSite, int> _soundSex = new Dictionary<GAPlayerSite, int>();

        public int friendTablePaoInfo;
        public Transform lastCard;
        public int settlementFontCarb;

        public GAMahjongGameProxy() : base(NAME)
        {
            CurInfo = new GAGameInfo(-1, -1, string.Empty);
            Scores = new List<string>();
            GangScores = new List<string>();
            Fans = new Dictionary<string, string>();
            MingGang = new List<int>();
            AnGang = new List<int>();
            OtherCurCard = new List<string>();
            MoFuDatas = new List<string>();
            MahjongShareLimit = 8;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            pproxy = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
            RenvoVio.BaseCom.Mahjong.TingPromptList.HandSource = MyConcealedTiles;
            RenvoVio.BaseCom.Mahjong.TingPromptList.SeenSource = SeenCards;
        }

        /// <summary>Tiles discarded at this table in the current hand.</summary>
        public List<string> Discards { get { return _discards; } }
        private readonly List<string> _discards = new List<string>();

        /// <summary>Tiles every seat can see: the discards and all shown groups.</summary>
        public IEnumerable<string> SeenCards()
        {
            List<string> seen = new List<string>(_discards);
            foreach (GAGamePlayer p in _playerModels.Values)
            {
                foreach (GAShowCardInfo info in p.DownCards)
                {
                    seen.AddRange(info.Cards);
                }
            }
            return seen;
        }

        #region seats

        public Dictionary<GAPlayerSite, GameMember> Players { get { return _players; } }
        public Dictionary<GAPlayerSite, GAGamePlayer> PlayerModels { get { return _playerModels; } }
        public Transform GameScene { get; set; }

        /// <summary>Two people tables use seats 0 and 2 only.</summary>
        public bool isTwoPeople
        {
            get
            {
                GameRoom room = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
                return room != null && room.site_count == 2;
            }
        }

        /// <summary>Table seat of a display seat; display seats are already relative to this client.</summary>
        public int Func_GetSeat(GAPlayerSite site)
        {
            return (int)site;
        }

        public GAPlayerSite Func_GetPlayerSite(int seat)
        {
            if (isTwoPeople && seat == 1)
            {
                return GAPlayerSite.Opposite;
            }
            return (GAPlayerSite)seat;
        }

        /// <summary>Fills Players from the table's seats.</summary>
        public void Func_InitPlayersInfo()
        {
            GameTable table = RenvoVio.GameHall.TableMessageEvent.m_gameTable;
            if (table == null)
            {
                return;
            }
            _players.Clear();
            for (int i = 0; i < 4; i++)
            {
                TableSite ts = table.GetTableSiteByDSite(i);
                if (ts != null && ts.m_player != null)
                {
                    _players[Func_GetPlayerSite(i)] = ts.m_player;
                }
            }
        }

        /// <summary>
        /// Builds the tile model of each seat under the game scene (children "0" to "3"). Every
        /// discard row plays the first discard animation of the action scripts.
        /// </summary>
        public void Func_InitPlayerModels()
        {
            _playerModels.Clear();
            if (GameScene == null)
            {
                return;
            }
            // The hand model's tile slots, one a tile up to Constant.MAXCOUNT (the last one is the
            // drawn tile), looked up by name so that the model holds them before it is copied.
            GameObject hand = GAModelManager.Instance.Func_GetMahjong("mahjong");
            for (int n = 1; hand != null && n <= Constant.MAXCOUNT; n++)
            {
                hand.transform.Find(n.ToString());
            }
            for (int i = 0; i < 4; i++)
            {
                Transform root = GameScene.Find(i.ToString());
                if (root == null)
                {
                    continue;
                }
                _playerModels[(GAPlayerSite)i] = GAGamePlayer.Func_GetPlayerInfo(root,
                    GAModelManager.Instance.Func_GetMahjong("hand_l"),
                    GAModelManager.Instance.Func_GetMahjong("hand_r"),
                    GAModelManager.Instance.Func_GetMahjong("mahjong"),
                    GAModelManager.Instance.Func_GetMahjong("discard"),
                    new int[] { 0, 0, 0, 0, 0, 0 });
            }
        }

        public bool IsAllPersonJoin
        {
            get { return _players.Count >= (isTwoPeople ? 2 : 4); }
        }

        /// <summary>All seats are taken and every player is ready.</summary>
        public bool IsAllPersonReadyOk(int readyCount)
        {
            return IsAllPersonJoin && readyCount >= _players.Count;
        }

        #endregion

        #region voices

        /// <summary>
        /// Each seat gets a voice number; players of the same sex get different voices, this
        /// client's seat first.
        /// </summary>
        public void Func_InitSoundNumber(int sex)
        {
            _soundNumbers.Clear();
            _soundSex.Clear();
            Func_SetSoundNumber(GAPlayerSite.MySite, sex);
        }

        public void Func_SetSoundNumber(GAPlayerSite site, int sex)
        {
            Func_RemoveSoundNumber(site);
            int number = 1;
            while (true)
            {
                bool used = false;
                foreach (KeyValuePair<GAPlayerSite, string> kv in _soundNumbers)
                {
                    if (_soundSex[kv.Key] == sex && kv.Value == number.ToString())
                    {
                        used = true;
                        break;
                    }
                }
                if (!used)
                {
                    break;
                }
                number++;
            }
            _soundNumbers[site] = number.ToString();
            _soundSex[site] = sex;
        }

        public void Func_SetFriendSoundNumber(GAPlayerSite site, int sex)
        {
            Func_SetSoundNumber(site, sex);
        }

        public void Func_RemoveSoundNumber(GAPlayerSite site)
        {
            _soundNumbers.Remove(site);
            _soundSex.Remove(site);
        }

        public string Func_GetSoundNumber(GAPlayerSite site)
        {
            string number;
            return _soundNumbers.TryGetValue(site, out number) ? number : "1";
        }

        #endregion

        #region table state

        public bool IsWaiting { get { return _isWaiting; } set { _isWaiting = value; } }
        public bool IsGameing { get; set; }
        public bool IsGameFinish { get; set; }
        public bool IsStandUp { get; set; }
        public bool EmptyTableMessage { get; set; }
        public bool SettlementPlaying { get; set; }
        public bool WaitForOut { get; set; }
        public bool Taifei { get; set; }

        /// <summary>Tiles left in the wall.</summary>
        public int Count { get { return _count; } set { _count = value; } }

        /// <summary>Tiles taken out of the wall when the variant plays without winds.</summary>
        public virtual int NoHasFengCount { get { return 0; } }

        public GAPlayerSite BankerPositiion { get { return _banker; } }
        public int BankerCount { get { return _bankerCount; } }
        public GAPlayerSite MySite { get { return _mySite; } }

        /// <summary>Tiles dealt to each seat by the last deal, by display seat.</summary>
        public int[] DealCounts { get; set; }

        /// <summary>
        /// Position message "#x,banker,bankerCount,myWind,...": the banker, its streak and this
        /// client's wind.
        /// </summary>
        public virtual void Func_InitPosition(string msg)
        {
            _isWaiting = false;
            SendNotification("GameMenuMediatorshow waiting", false);
            _count = Constant.MAX_FOUR_MJ_COUNT - NoHasFengCount - (Constant.MAXCOUNT - 1) * 4 - 1;
            string[] msgs = msg.Substring(1).Split(',');
            if (msgs.Length > 2)
            {
                _banker = (GAPlayerSite)Convert.ToInt32(msgs[1]);
                _bankerCount = Convert.ToInt32(msgs[2]);
            }
            if (msgs.Length > 3)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Constant.MJPOSITON[i].Equals(msgs[3]))
                    {
                        _mySite = (GAPlayerSite)i;
                    }
                }
            }
            SendNotification("DeskMediatorupdate position");
        }

        /// <summary>Two people position message: the other seat is the opposite one.</summary>
        public void Func_InitPositionTwo(string msg)
        {
            Func_InitPosition(msg);
            _count = Constant.MAX_TWO_MJ_COUNT - (Constant.MAXCOUNT - 1) * 2 - 1;
            if (_banker != GAPlayerSite.MySite)
            {
                _banker = GAPlayerSite.Opposite;
            }
        }

        #endregion

        #region turn

        public bool IsMyTurn { get; set; }
        public bool IsCanPlayCard { get; set; }
        public string ActionIndex { get; set; }
        public string CardEventMsg { get; set; }
        public string JCMD { get; set; }
        public List<string> OtherCurCard { get; private set; }
        public List<string> MoFuDatas { get; private set; }
        public int HuFan { get; set; }
        public bool IsRealTing { get; set; }
        public bool IsSiTing { get; set; }
        public bool TingAutoPlay { get; set; }
        public bool TingButtonActive { get; set; }
        public bool AutoPlayState { get; set; }
        public bool IsRestitutionRefresh { get; set; }
        public bool IsZiMoNotBei { get; set; }

        /// <summary>Auto play chosen on this device, kept per user.</summary>
        public virtual bool LocalAutoPlay
        {
            get
            {
                string key = WWW.EscapeURL("mahjong autoplay" + (pproxy != null ? pproxy.MyInfo.UserIDVar : string.Empty));
                return PlayerPrefs.GetInt(key, 0) == 1;
            }
            set
            {
                string key = WWW.EscapeURL("mahjong autoplay" + (pproxy != null ? pproxy.MyInfo.UserIDVar : string.Empty));
                PlayerPrefs.SetInt(key, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        /// <summary>This client's concealed tiles: the hand (after a draw with the drawn tile).</summary>
        public List<string> MyConcealedTiles()
        {
            List<string> tiles = new List<string>();
            GAGamePlayer me;
            if (_playerModels.TryGetValue(GAPlayerSite.MySite, out me) && me.HandCards != null)
            {
                tiles.AddRange(me.HandCards);
            }
            return tiles;
        }

        /// <summary>Tiles this client holds; 3n+2 means a discard is due.</summary>
        public int GetHandCardCount
        {
            get { return MyConcealedTiles().Count; }
        }

        /// <summary>This client's drawn tile, the one it may discard.</summary>
        public string CurCard
        {
            get
            {
                GAGamePlayer me;
                return _playerModels.TryGetValue(GAPlayerSite.MySite, out me) ? me.CurCardID : string.Empty;
            }
        }

        /// <summary>Starts the turn clock of the seat whose turn the card event gives.</summary>
        public void Func_Timer(string msg)
        {
            string[] array = msg.Split(',');
            int site;
            if (int.TryParse(array[0], out site))
            {
                SendNotification("DeskPlayerInfoMediatorupdate index", (GAPlayerSite)site);
            }
        }

        /// <summary>This client's draw: the hand holds the drawn tile too (3n+2 tiles: a discard is due).</summary>
        public void Func_GetCard(string card)
        {
            GAGamePlayer me = _playerModels[GAPlayerSite.MySite];
            me.Func_GetCard(card);
            me.HandCards = new List<string>(me.HandCards ?? new string[0]) { card }.ToArray();
            SendNotification("HandCardMediatorget card", card);
        }

        /// <summary>Discards a tile: "K" and the tile.</summary>
        public void Func_SendPlayCard(string card)
        {
            if (!IsMyTurn || !IsCanPlayCard)
            {
                return;
            }
            IsCanPlayCard = false;
            RenvoVio.GameHall.GameClient.sendPlayAction("K" + card);
        }

        /// <summary>Sends an action: "J", the server's action number, ',' and its tiles.</summary>
        public void Func_SendPlayAction(GASendPlayActionType type, string msg)
        {
            RenvoVio.GameHall.GameClient.sendPlayAction("J" + SendPlayActionTypeConvert.ToInt(type) + "," + (msg ?? string.Empty));
            if (type != GASendPlayActionType.Cancel && type != GASendPlayActionType.HuCancel)
            {
                IsMyTurn = false;
            }
        }

        public void Func_CancelAutoPlay()
        {
            AutoPlayState = false;
            TingAutoPlay = false;
            RenvoVio.GameHall.GameClient.sendPlayAction("T0");
        }

        /// <summary>After the hu offer was passed, the rest of the card event (without hu) applies again.</summary>
        public void Func_DealHuJCmd(float useTime)
        {
            if (string.IsNullOrEmpty(JCMD))
            {
                return;
            }
            string[] array = JCMD.Split(',');
            JCMD = null;
            if (array.Length > 9)
            {
                array[9] = "0";
            }
            SendNotification("card event", string.Join(",", array));
        }

        /// <summary>A passed gang leaves the discard to this client.</summary>
        public void DealSendCard()
        {
            IsCanPlayCard = IsMyTurn;
        }

        public void Func_DealSendTingCard()
        {
            IsCanPlayCard = IsMyTurn;
            SendNotification("HandCardMediatorshow look ting");
        }

        #endregion

        #region effects

        /// <summary>Turns a scene effect (a child of the game scene) on or off.</summary>
        private void SetSceneEffect(string name, bool active)
        {
            if (GameScene == null)
            {
                return;
            }
            Transform t = GameScene.Find(name);
            if (t != null)
            {
                t.gameObject.SetActive(active);
            }
        }

        /// <summary>The glow that a discard this client may win on shows.</summary>
        public void Func_ShowHuEffect() { SetSceneEffect("effect/hu", true); }
        public void Func_HideHuEffect() { SetSceneEffect("effect/hu", false); }

        /// <summary>The mark on the last discard.</summary>
        public void Func_HideRedEffect() { GALastCardEffectManager.Instance.Func_HideEffect(); }

        public void Func_ClearEventEffet()
        {
            Func_HideHuEffect();
            Func_HideRedEffect();
            SetSceneEffect("effect/lightning_win", false);
            SetSceneEffect("effect/lightning_lose", false);
        }

        /// <summary>The lightning of a win: this client's own or another seat's.</summary>
        public void Func_ShowLightningEffect(bool mine)
        {
            SetSceneEffect(mine ? "effect/lightning_win" : "effect/lightning_lose", true);
        }

        public void Func_ShowSameCardTip(string card)
        {
            foreach (GAGamePlayer p in _playerModels.Values)
            {
                p.Func_ShowSameCardTip(card);
            }
        }

        public void Func_HideSameCardTip()
        {
            foreach (GAGamePlayer p in _playerModels.Values)
            {
                p.Func_HideSameCardTip();
            }
        }

        public void Func_RefreshSameCardTip()
        {
            foreach (GAGamePlayer p in _playerModels.Values)
            {
                p.Func_RefreshSameCardTip();
            }
        }

        #endregion

        #region melds (YanShan kou)

        /// <summary>Meld kind of a message code.</summary>
        public ShowCardType Func_ConvertType(string code)
        {
            return GAShowCardInfo.ConvertType(code);
        }

        public void Func_ShowDownCardInfo(GAPlayerSite site, ShowCardType type, string cards, string from)
        {
            if (!_playerModels.ContainsKey(site))
            {
                return;
            }
            _playerModels[site].DownCards.Add(GAShowCardInfo.GetShowCardInfo(type, cards, from, site));
            _playerModels[site].Func_UpdateCards();
        }

        /// <summary>The set-aside (kou) tiles of a seat: two characters a tile.</summary>
        public void Func_GetKouCards(GAPlayerSite site, string cards)
        {
            if (!_playerModels.ContainsKey(site) || string.IsNullOrEmpty(cards) || cards == "0")
            {
                return;
            }
            for (int i = 0; i + 1 < cards.Length; i += 2)
            {
                _playerModels[site].KouCards.Add(GAShowCardInfo.GetShowCardInfo(ShowCardType.DANZHANG, cards.Substring(i, 2), "0", site));
            }
        }

        public int Func_GetHandCardKouCount(GAPlayerSite site)
        {
            if (!_playerModels.ContainsKey(site))
            {
                return 0;
            }
            int count = 0;
            foreach (GAShowCardInfo info in _playerModels[site].KouCards)
            {
                count += info.Cards.Count;
            }
            return count;
        }

        #endregion

        #region settlement

        public GAGameInfo CurInfo { get; set; }
        public List<string> Scores { get; private set; }
        public List<string> GangScores { get; private set; }
        public Dictionary<string, string> Fans { get; private set; }
        public List<int> MingGang { get; private set; }
        public List<int> AnGang { get; private set; }

        /// <summary>Fan count from which a win may be shared.</summary>
        public int MahjongShareLimit { get; set; }

        /// <summary>Each seat's "MA": M open gangs, A concealed gangs.</summary>
        public void Func_SetGangCount(string site0, string site1, string site2, string site3)
        {
            MingGang.Clear();
            AnGang.Clear();
            foreach (string s in new string[] { site0, site1, site2, site3 })
            {
                MingGang.Add(s.Length > 0 ? s[0] - '0' : 0);
                AnGang.Add(s.Length > 1 ? s[1] - '0' : 0);
            }
        }

        /// <summary>Clears the last hand: seats' tiles, turn, settlement.</summary>
        public void Func_ResetCardData()
        {
            foreach (GAGamePlayer p in _playerModels.Values)
            {
                p.Func_ResetCard();
            }
            Scores.Clear();
            GangScores.Clear();
            Fans.Clear();
            MingGang.Clear();
            AnGang.Clear();
            OtherCurCard.Clear();
            MoFuDatas.Clear();
            _discards.Clear();
            CurInfo.Func_Reset();
            IsMyTurn = false;
            IsCanPlayCard = false;
            IsRealTing = false;
            TingAutoPlay = false;
            JCMD = null;
            HuFan = 0;
        }

        #endregion
    }
}
