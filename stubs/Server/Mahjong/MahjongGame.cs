// Stand-in for the game's servers: the mahjong rules at a table (YanShan, MengCun, TuiDaoHu),
// in the message formats the client's CalneLor games parse.
using System;
using System.Collections.Generic;
using System.Text;
using Server.Tables;

namespace Server.Mahjong
{
    /// <summary>
    /// One hand of mahjong: 136 tiles (ids "11".."19" wan, "21".."29" tiao, "31".."39" tong,
    /// "41".."47" honours), shuffled; 13 tiles a seat, 14 for the banker. The seat in turn draws
    /// and discards; other seats may claim a discard (hu before gang and peng before chi, chi only
    /// in TuiDaoHu and only by the next seat). A hand ends with a win (self-drawn or on a discard)
    /// or, when the wall runs out, as a drawn game.
    ///
    /// To the client (display seats, 0 = the receiver): "HP..." positions, "F..." deal, "J..."
    /// turn or claim offer, "K..." a play, "G..." a draw, "Z..." a seat's tiles after a claim,
    /// "V..." the winning hand, "L..." the settlement. A seat's hand in "Z" is without the tile
    /// just drawn, which "G" gives apart. A turn's "J" flags hu (9), pass (10) and ting (12);
    /// with hu it also names the tile and the fan. A human whose time runs out goes on auto play ("T1").
    /// From the client: "K" + tile (discard), "J" + action number + "," + tiles (8 hu, 1 peng,
    /// 2 gang, 9/11 pass, chi 12-14 or in TuiDaoHu 4-6), "G2" its hand is dealt and shown: the
    /// banker's turn starts and the server's players move once every human's hand is up (or the
    /// turn's time ran out).
    /// </summary>
    [TableGameFor("ysmj", "mcmj", "tdhmj")]
    public class MahjongGame : TableGame
    {
        enum Kind { Hu, Gang, Peng, Chi }

        class Claim
        {
            public int Seat;
            public bool Hu, Gang, Peng;
            public List<string[]> Chis = new List<string[]>();   // the two hand tiles of each chi
        }

        class Meld
        {
            public Kind Kind;
            public List<string> Tiles = new List<string>();
            public bool Concealed;
            public int From;    // the seat whose discard it took
        }

        readonly List<string> wall = new List<string>();
        List<string>[] hands;
        List<Meld>[] melds;
        List<string>[] discards;
        int banker = -1;
        int bankerCount;
        bool claimPhase;
        string lastTile;
        int lastSeat = -1;
        readonly List<Claim> claims = new List<Claim>();
        int claimIndex;
        int actionIndex;
        readonly List<int> dealing = new List<int>();   // humans whose hands are still being dealt
        DateTime dealDeadline;

        int N { get { return Table.SiteCount; } }
        bool TuiDaoHu { get { return Table.Room.GameId == "tdhmj"; } }

        // ------------------------------------------------------------------ deal

        public override void Deal()
        {
            wall.Clear();
            for (int suit = 1; suit <= 4; suit++)
                for (int rank = 1; rank <= (suit == 4 ? 7 : 9); rank++)
                    for (int k = 0; k < 4; k++)
                        wall.Add(suit.ToString() + rank);
            Random rnd = Table.Random;
            for (int i = wall.Count - 1; i > 0; i--)
            {
                int j = rnd.Next(i + 1);
                string t = wall[i];
                wall[i] = wall[j];
                wall[j] = t;
            }
            if (N == 2)
            {
                // a two people wall keeps 64 tiles
                wall.RemoveRange(64, wall.Count - 64);
            }
            if (banker < 0)
                banker = 0;
            hands = new List<string>[N];
            melds = new List<Meld>[N];
            discards = new List<string>[N];
            for (int s = 0; s < N; s++)
            {
                hands[s] = new List<string>();
                melds[s] = new List<Meld>();
                discards[s] = new List<string>();
                int count = s == banker ? 14 : 13;
                for (int i = 0; i < count; i++)
                    hands[s].Add(Take());
                hands[s].Sort(string.CompareOrdinal);
            }
            claimPhase = false;
            lastTile = null;
            lastSeat = -1;
            int d1 = rnd.Next(1, 7), d2 = rnd.Next(1, 7);
            for (int v = 0; v < N; v++)
            {
                Table.SendGame(v, "HP" + Position(v));
                // the seats' banker add-ons (zuo, pao, ti, la): none at a room's table
                Table.SendGame(v, "IB" + string.Join(",", Array.ConvertAll(new string[4 * N], x => "0")));
                StringBuilder sb = new StringBuilder();
                sb.Append("0;").Append(d1).Append(';').Append(d2).Append(';').Append(string.Join(",", hands[v].ToArray()));
                for (int d = 1; d < N; d++)
                    sb.Append(';').Append(hands[(v + d) % N].Count);
                Table.SendGame(v, "F" + sb);
            }
            dealing.Clear();
            for (int s = 0; s < N; s++)
                if (Table.Seats[s].IsHuman)
                    dealing.Add(s);
            dealDeadline = DateTime.Now.AddSeconds(TurnSeconds);
            // the banker's turn and what it offers go out once every human's hand is up (a client shows
            // its dealt hand without the buttons of a turn that came before); its time runs from now
            Table.SetTurn(banker);
            if (dealing.Count == 0)
                StartTurn(banker);
        }

        /// <summary>"0,banker,bankerCount,wind0..wind3,8,8,8,8,16 banker fields,0" as the viewer sees it.</summary>
        string Position(int viewer)
        {
            string[] winds = { "北", "东", "南", "西" };
            List<string> f = new List<string>();
            f.Add("0");
            f.Add(Table.DSite(banker, viewer).ToString());
            f.Add(bankerCount.ToString());
            for (int d = 0; d < 4; d++)
            {
                int seat = (viewer + d) % Math.Max(N, 1);
                f.Add(winds[(1 + (seat - banker + N) % N) % 4]);
            }
            for (int i = 0; i < 4; i++)
                f.Add("8");
            for (int i = 0; i < 16; i++)
                f.Add("0");
            f.Add("0");
            return string.Join(",", f.ToArray());
        }

        string Take()
        {
            string t = wall[wall.Count - 1];
            wall.RemoveAt(wall.Count - 1);
            return t;
        }

        // ------------------------------------------------------------------ turn

        /// <summary>seat must discard (it holds 3n+2 tiles); it may also win on its own draw.</summary>
        void StartTurn(int seat)
        {
            claimPhase = false;
            Table.SetTurn(seat);
            actionIndex++;
            bool hu = MahjongRules.IsHu(hands[seat]);
            for (int v = 0; v < N; v++)
            {
                bool mine = v == seat;
                string[] f = Flags(Table.DSite(seat, v), "1");
                if (mine && hu)
                {
                    f[9] = "1";
                    f[10] = "1";
                }
                // a discard leaves a ready hand: the seat is offered ting (its help shows the waits)
                if (mine && MahjongRules.CanTing(hands[seat]))
                    f[12] = "1";
                // a self-drawn hu names its tile (the one drawn last) and its fan, as a claim's offer does
                if (mine && hu)
                    f = new List<string>(f) { hands[seat][hands[seat].Count - 1], MahjongRules.Fan(hands[seat]).ToString() }.ToArray();
                Table.SendGame(v, "J" + string.Join(",", f));
            }
        }

        string[] Flags(int site, string canPlay)
        {
            return new string[] { site.ToString(), "0", actionIndex.ToString(), canPlay, "0", "0", "0", "0", "0", "0", "0", "0", "0" };
        }

        public override void OnAction(int seat, string msg)
        {
            if (hands == null || string.IsNullOrEmpty(msg))
                return;
            if (msg == "G2")
            {
                if (dealing.Remove(seat) && dealing.Count == 0 && lastSeat < 0 && Table.Turn == banker)
                    StartTurn(banker);
                return;
            }
            if (msg[0] == 'K' && !claimPhase && Table.Turn == seat)
            {
                string tile = msg.Substring(1);
                if (hands[seat].Contains(tile))
                    Discard(seat, tile);
                return;
            }
            if (msg[0] != 'J')
                return;
            string[] parts = msg.Substring(1).Split(',');
            int act;
            if (!int.TryParse(parts[0], out act))
                return;
            if (!claimPhase)
            {
                if (Table.Turn == seat && act == 8 && MahjongRules.IsHu(hands[seat]))
                    Win(seat, -1);
                return;
            }
            if (claimIndex >= claims.Count || claims[claimIndex].Seat != seat)
                return;
            Claim c = claims[claimIndex];
            if (act == 8 && c.Hu)
                Win(seat, lastSeat);
            else if (act == 2 && c.Gang)
                TakeClaim(c, Kind.Gang, null);
            else if (act == 1 && c.Peng)
                TakeClaim(c, Kind.Peng, null);
            else if (c.Chis.Count > 0 && IsChiAct(act))
                TakeClaim(c, Kind.Chi, c.Chis[ChiIndex(act, c)]);
            else
                NextClaim();
        }

        bool IsChiAct(int act)
        {
            return TuiDaoHu ? act >= 4 && act <= 6 : act >= 12 && act <= 14;
        }

        /// <summary>Chi left takes the two tiles above the discard, chi right the two below, chi the ones around it.</summary>
        int ChiIndex(int act, Claim c)
        {
            int want = TuiDaoHu ? act - 4 : act == 13 ? 0 : act == 12 ? 1 : 2;
            int r = lastTile[1] - '0';
            for (int i = 0; i < c.Chis.Count; i++)
            {
                int low = Math.Min(c.Chis[i][0][1] - '0', c.Chis[i][1][1] - '0');
                int kind = low > r ? 0 : low < r - 1 ? 2 : 1;
                if (kind == want)
                    return i;
            }
            return 0;
        }

        public override void BotMove(int seat)
        {
            if (hands == null || (dealing.Count > 0 && DateTime.Now < dealDeadline))
                return;
            Seat me = Table.Seats[seat];
            if (me.IsHuman && !me.AutoPlay)
            {
                // a human whose turn time ran out: the server plays for him on auto play from now on and says so
                me.AutoPlay = true;
                Table.SendGame(seat, "T1");
            }
            if (!claimPhase)
            {
                if (MahjongRules.IsHu(hands[seat]))
                    Win(seat, -1);
                else
                    Discard(seat, MahjongRules.ChooseDiscard(hands[seat]));
                return;
            }
            if (claimIndex >= claims.Count)
            {
                NextDraw((lastSeat + 1) % N);
                return;
            }
            Claim c = claims[claimIndex];
            Seat s = Table.Seats[c.Seat];
            bool plays = s.IsBot || s.AutoPlay;
            if (c.Hu && plays)
                Win(c.Seat, lastSeat);
            else if (s.IsBot && c.Gang)
                TakeClaim(c, Kind.Gang, null);
            else if (s.IsBot && c.Peng)
                TakeClaim(c, Kind.Peng, null);
            else if (s.IsBot && c.Chis.Count > 0)
                TakeClaim(c, Kind.Chi, c.Chis[0]);
            else
                NextClaim();
        }

        // ------------------------------------------------------------------ play

        void Discard(int seat, string tile)
        {
            hands[seat].Remove(tile);
            hands[seat].Sort(string.CompareOrdinal);
            discards[seat].Add(tile);
            lastTile = tile;
            lastSeat = seat;
            for (int v = 0; v < N; v++)
            {
                Table.SendGame(v, "K" + Table.DSite(seat, v) + ",0," + tile);
                Table.SendGame(v, "Z" + SeatTiles(seat, v));
            }

            claims.Clear();
            List<Claim> hu = new List<Claim>(), pong = new List<Claim>(), chi = new List<Claim>();
            for (int d = 1; d < N; d++)
            {
                int s = (seat + d) % N;
                Claim c = new Claim { Seat = s };
                List<string> with = new List<string>(hands[s]);
                with.Add(tile);
                c.Hu = MahjongRules.IsHu(with);
                int same = hands[s].FindAll(t => t == tile).Count;
                c.Gang = same >= 3 && wall.Count > 0;
                c.Peng = same >= 2;
                if (TuiDaoHu && d == 1)
                    c.Chis = MahjongRules.Chis(hands[s], tile);
                if (c.Hu)
                    hu.Add(c);
                else if (c.Gang || c.Peng)
                    pong.Add(c);
                else if (c.Chis.Count > 0)
                    chi.Add(c);
            }
            claims.AddRange(hu);
            claims.AddRange(pong);
            claims.AddRange(chi);
            if (claims.Count == 0)
            {
                NextDraw((seat + 1) % N);
                return;
            }
            claimPhase = true;
            claimIndex = 0;
            OfferClaim();
        }

        void OfferClaim()
        {
            if (claimIndex >= claims.Count)
            {
                claimPhase = false;
                NextDraw((lastSeat + 1) % N);
                return;
            }
            Claim c = claims[claimIndex];
            Table.SetTurn(c.Seat);
            actionIndex++;
            string[] f = Flags(0, "0");
            f[4] = c.Peng ? "1" : "0";
            f[5] = c.Gang ? "1" : "0";
            foreach (string[] pair in c.Chis)
            {
                int low = Math.Min(pair[0][1] - '0', pair[1][1] - '0');
                int r = lastTile[1] - '0';
                f[low > r ? 6 : low < r - 1 ? 8 : 7] = "1";
            }
            f[9] = c.Hu ? "1" : "0";
            f[10] = "1";
            List<string> msg = new List<string>(f);
            msg.Add(lastTile);
            List<string> with = new List<string>(hands[c.Seat]);
            with.Add(lastTile);
            msg.Add(c.Hu ? MahjongRules.Fan(with).ToString() : "0");
            Table.SendGame(c.Seat, "J" + string.Join(",", msg.ToArray()));
        }

        void NextClaim()
        {
            claimIndex++;
            OfferClaim();
        }

        void TakeClaim(Claim c, Kind kind, string[] chi)
        {
            int seat = c.Seat;
            Meld m = new Meld { Kind = kind, From = lastSeat };
            if (kind == Kind.Chi)
            {
                hands[seat].Remove(chi[0]);
                hands[seat].Remove(chi[1]);
                m.Tiles.Add(chi[0]);
                m.Tiles.Add(chi[1]);
                m.Tiles.Add(lastTile);
                m.Tiles.Sort(string.CompareOrdinal);
            }
            else
            {
                int n = kind == Kind.Gang ? 3 : 2;
                for (int i = 0; i < n; i++)
                    hands[seat].Remove(lastTile);
                for (int i = 0; i <= n; i++)
                    m.Tiles.Add(lastTile);
            }
            melds[seat].Add(m);
            discards[lastSeat].RemoveAt(discards[lastSeat].Count - 1);
            string act = kind == Kind.Peng ? "1" : kind == Kind.Gang ? "2" : ChiAct(chi);
            for (int v = 0; v < N; v++)
            {
                // TuiDaoHu's claim also names the seat the tile came from (its meld's arrow)
                Table.SendGame(v, "K" + Table.DSite(seat, v) + "," + act + "," + lastTile + (TuiDaoHu ? "," + Table.DSite(lastSeat, v) : string.Empty));
                Table.SendGame(v, "Z" + SeatTiles(seat, v));
            }
            claimPhase = false;
            if (kind == Kind.Gang)
                NextDraw(seat);
            else
                StartTurn(seat);
        }

        string ChiAct(string[] chi)
        {
            int low = Math.Min(chi[0][1] - '0', chi[1][1] - '0');
            int r = lastTile[1] - '0';
            int k = low > r ? 0 : low < r - 1 ? 2 : 1;
            return (4 + k).ToString();
        }

        /// <summary>"site;hand;meld;meld": the hand's tiles for the seat itself, its count for the others.</summary>
        string SeatTiles(int seat, int viewer)
        {
            StringBuilder sb = new StringBuilder();
            int site = Table.DSite(seat, viewer);
            sb.Append(site).Append(';');
            sb.Append(seat == viewer ? string.Join(",", hands[seat].ToArray()) : hands[seat].Count.ToString());
            foreach (Meld m in melds[seat])
                sb.Append(';').Append(MeldText(m, seat, viewer));
            return sb.ToString();
        }

        /// <summary>A meld as each variant's client reads it ("type,tile,...").</summary>
        string MeldText(Meld m, int seat, int viewer)
        {
            string game = Table.Room.GameId;
            int code;
            if (game == "ysmj")
                code = m.Kind == Kind.Peng ? 1 : m.Concealed ? 3 : 2;
            else if (m.Kind == Kind.Chi)
                code = TuiDaoHu ? 5 : 14;
            else
                code = m.Kind == Kind.Peng ? 0 : m.Concealed ? 3 : 2;
            List<string> f = new List<string>();
            f.Add(code.ToString());
            f.AddRange(m.Tiles);
            if (TuiDaoHu && !(m.Kind == Kind.Gang))
                f.Add(Table.DSite(m.From, viewer).ToString());
            return string.Join(",", f.ToArray());
        }

        void NextDraw(int seat)
        {
            if (wall.Count == 0)
            {
                DrawGame();
                return;
            }
            string tile = Take();
            hands[seat].Add(tile);
            for (int v = 0; v < N; v++)
                Table.SendGame(v, "G0," + Table.DSite(seat, v) + "," + wall.Count + "," + (v == seat ? tile : "0"));
            StartTurn(seat);
        }

        // ------------------------------------------------------------------ end

        void Win(int winner, int loser)
        {
            List<string> hand = new List<string>(hands[winner]);
            if (loser >= 0)
                hand.Add(lastTile);
            int fan = MahjongRules.Fan(hand);
            int unit = Math.Max(1, Table.Friend != null ? Table.Friend.Difen : Table.Room.BaseScore) * fan;
            int[] delta = new int[N];
            if (loser < 0)
            {
                for (int s = 0; s < N; s++)
                    if (s != winner)
                    {
                        delta[s] -= unit;
                        delta[winner] += unit;
                    }
            }
            else
            {
                delta[loser] -= unit * (N - 1);
                delta[winner] += unit * (N - 1);
            }
            string winTile = loser >= 0 ? lastTile : hands[winner][hands[winner].Count - 1];
            string fans = MahjongRules.FanNames(hand);
            string cards = WinningCards(winner, hand);
            for (int v = 0; v < N; v++)
            {
                string dw = Table.DSite(winner, v).ToString();
                string dl = loser < 0 ? "-1" : Table.DSite(loser, v).ToString();
                int other = N == 2 ? (v + 1) % 2 : winner;
                SendHands(v, dw, dl, winTile, other == winner ? hand : hands[other]);
                Table.SendGame(v, "L" + Settlement(v, dw, dl, delta, cards, winTile, fans));
            }
            if (winner == banker)
                bankerCount++;
            else
            {
                banker = winner;
                bankerCount = 0;
            }
            hands = null;
            claimPhase = false;
            Table.FinishHand(delta, string.Empty);
        }

        /// <summary>
        /// The winner's tiles for the settlement: each group "type,tiles" and last the concealed
        /// tiles with the winning one, joined by '_' (YanShan writes a group's tiles together).
        /// </summary>
        string WinningCards(int winner, List<string> hand)
        {
            List<string> parts = new List<string>();
            foreach (Meld m in melds[winner])
            {
                string text = MeldText(m, winner, winner);
                if (Table.Room.GameId == "ysmj")
                {
                    string[] f = text.Split(',');
                    text = f[0] + "," + string.Join(string.Empty, f, 1, f.Length - 1);
                }
                else if (TuiDaoHu && m.Kind != Kind.Gang)
                {
                    text = text.Substring(0, text.LastIndexOf(','));
                }
                parts.Add(text);
            }
            parts.Add(string.Join(",", hand.ToArray()));
            return string.Join("_", parts.ToArray());
        }

        /// <summary>
        /// "V": the hands at the end, "win;lose;tile;myHand;otherHand" (win and lose -1 and tile 0:
        /// a drawn game); two people then the seats' set-aside (kou) tiles that YanShan reads, none.
        /// </summary>
        void SendHands(int v, string win, string lose, string tile, List<string> other)
        {
            Table.SendGame(v, "V" + win + ";" + lose + ";" + tile + ";" + string.Join(",", hands[v].ToArray()) + ";" + string.Join(",", other.ToArray())
                + (N == 2 ? ";0;0" : string.Empty));
        }

        /// <summary>The wall ran out: each seat's game learns the result is -1 (its "V") before the settlement.</summary>
        void DrawGame()
        {
            int[] delta = new int[N];
            for (int v = 0; v < N; v++)
            {
                SendHands(v, "-1", "-1", "0", hands[(v + 1) % N]);
                Table.SendGame(v, "L" + Settlement(v, "-1", "-1", delta, string.Empty, string.Empty, string.Empty));
            }
            hands = null;
            claimPhase = false;
            Table.FinishHand(delta, string.Empty);
        }

        /// <summary>
        /// Four people: "win;lose;s0;s1;s2;s3;cards;last;g0|g1|g2|g3;MA,MA,MA,MA;fans;b0;b1;b2;b3";
        /// two people (YanShan's and MengCun's): "win;lose;s0;s1;cards;last;0;0;fans;x0;x1;b0;b1"
        /// (display seats; x: YanShan's four-kou marks, MengCun's bankrupt seats). A drawn game
        /// stops before the fans, which MengCun reads (each "name_value") whenever they are there.
        /// </summary>
        string Settlement(int viewer, string win, string lose, int[] delta, string cards, string last, string fans)
        {
            List<string> f = new List<string>();
            f.Add(win);
            f.Add(lose);
            if (N == 2)
            {
                f.Add(delta[viewer].ToString());
                f.Add(delta[(viewer + 1) % 2].ToString());
                f.Add(cards);
                f.Add(last);
                f.Add("0");
                f.Add("0");
                if (fans.Length > 0)
                {
                    f.Add(fans);
                    for (int i = 0; i < 4; i++)
                        f.Add("0");
                }
                return string.Join(";", f.ToArray());
            }
            for (int d = 0; d < 4; d++)
                f.Add(d < N ? delta[(viewer + d) % N].ToString() : "0");
            f.Add(cards);
            f.Add(last);
            // each seat's gang score; TuiDaoHu's seat has its gang, peng and chi scores, none apart from the hand's
            f.Add(string.Join("|", Array.ConvertAll(new string[4], x => TuiDaoHu ? "0,0,0" : "0")));
            f.Add("00,00,00,00");
            if (fans.Length > 0)
            {
                f.Add(fans);
                for (int d = 0; d < 4; d++)
                    f.Add("0");
            }
            return string.Join(";", f.ToArray());
        }
    }
}
