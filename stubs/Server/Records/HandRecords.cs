// Stand-in for the game's servers: the record store of friend tables. Each friend room is one record (its players and
// totals); each finished mahjong or Dou Di Zhu hand is one part with its video (the dealt tiles or cards, every seat's
// hand after each move, who won from whom), made from the game data the table sends each seat. The hall answers
// FRECLIST, FRECPART and FRECVIDEO from it.
using System;
using System.Collections.Generic;
using System.Text;
using RenvoVio.Client_Ddz;
using Server.Hall;
using Server.Mahjong;
using Server.Poker;
using Server.Tables;

namespace Server.Records
{
    /// <summary>A friend room's record as the hall sends it.</summary>
    public class GameRecord
    {
        public int RecId;
        public string GameId;
        public string RoomNum;
        public string Time;
        public int OwnerSeat;
        public string[] Names;
        public int[] UserIds;
        public int[] Totals;
        public readonly List<HandPart> Parts = new List<HandPart>();
        public readonly object Sync = new object();
    }

    /// <summary>One finished hand: its scores and its video.</summary>
    public class HandPart
    {
        public int Index;
        public string VideoCode;
        public int[] Scores;
        public HandVideo Video;
    }

    /// <summary>A seat's meld in a step: the client's meld code and its tiles.</summary>
    public class VideoMeld
    {
        public int Type;
        public string[] Tiles;
    }

    /// <summary>A seat's move and every seat's tiles after it.</summary>
    public class VideoStep
    {
        public int Seat;
        public int Action;
        public string Tile = string.Empty;
        public List<string>[] Hands;
        public List<VideoMeld>[] Melds;
        /// <summary>Poker: the hand's multiple after the move (-1 for mahjong).</summary>
        public int Multiple = -1;
    }

    public class HandVideo
    {
        public string Time;
        public int Banker;
        public int BaseScore;
        public string[] Dealt;
        public readonly List<VideoStep> Steps = new List<VideoStep>();
        public int Winner = -1, Loser = -1;
        /// <summary>The winning tile and the fans ("name,count,...") of the settlement.</summary>
        public string WinTile = string.Empty, Fans = string.Empty;
        /// <summary>Poker: the landlord's bid and the bombs played so far.</summary>
        public int Bid, Bombs;
    }

    public static class HandRecords
    {
        /// <summary>Move kinds of a step: the table's action codes, 7 a discard (a poker play), 8 a draw; 0 a poker pass.</summary>
        public const int Discard = 7, Draw = 8, Pass = 0;

        static readonly object sync = new object();
        static readonly List<GameRecord> records = new List<GameRecord>();
        static readonly Dictionary<Table, GameRecord> byTable = new Dictionary<Table, GameRecord>();
        static readonly Dictionary<Table, HandVideo> playing = new Dictionary<Table, HandVideo>();
        static readonly Dictionary<Table, int> lastAction = new Dictionary<Table, int>();
        static readonly Random rnd = new Random();
        static int nextRecId = 1;

        /// <summary>
        /// Called with each game message the table sends a seat (seat is the viewer). Mahjong messages of friend
        /// tables make the video: "F" deals (the viewer's tiles), "G" draws, "K" names a move, "Z" gives a seat's
        /// tiles after it (complete when the viewer is that seat), "L" the settlement (winner, loser).
        /// </summary>
        public static void OnGame(Table table, int seat, string data)
        {
            if (table.Friend == null || string.IsNullOrEmpty(data))
                return;
            if (table.Game is DdzGame)
            {
                lock (sync)
                    OnPokerGame(table, seat, data);
                return;
            }
            if (!(table.Game is MahjongGame))
                return;
            lock (sync)
            {
                HandVideo v;
                playing.TryGetValue(table, out v);
                switch (data[0])
                {
                    case 'F':
                        {
                            if (v == null || v.Steps.Count > 0)
                            {
                                v = new HandVideo { Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), BaseScore = Math.Max(1, table.Friend.Difen), Dealt = new string[table.SiteCount] };
                                playing[table] = v;
                            }
                            string[] f = data.Substring(1).Split(';');
                            v.Dealt[seat] = f.Length > 3 ? f[3].Replace(",", string.Empty) : string.Empty;
                            break;
                        }
                    case 'H':
                        if (v != null && data.StartsWith("HP"))
                        {
                            string[] f = data.Substring(2).Split(',');
                            int b;
                            if (seat == 0 && f.Length > 1 && int.TryParse(f[1], out b))
                                v.Banker = b;
                        }
                        break;
                    case 'G':
                        {
                            string[] f = data.Substring(1).Split(',');
                            if (v == null || f.Length < 4 || f[1] != "0")
                                break;
                            VideoStep last = Last(v, Tiles);
                            last.Hands[seat].Add(f[3]);
                            last.Seat = seat;
                            last.Action = Draw;
                            last.Tile = f[3];
                            v.Steps.Add(last);
                            break;
                        }
                    case 'K':
                        {
                            string[] f = data.Substring(1).Split(',');
                            int act;
                            if (v != null && f.Length > 1 && f[0] == "0" && int.TryParse(f[1], out act))
                                lastAction[table] = act == 0 ? Discard : act;
                            break;
                        }
                    case 'Z':
                        {
                            string[] f = data.Substring(1).Split(';');
                            if (v == null || f.Length < 2 || f[0] != "0")
                                break;
                            VideoStep step = Last(v, Tiles);
                            step.Seat = seat;
                            int act;
                            step.Action = lastAction.TryGetValue(table, out act) ? act : Discard;
                            step.Hands[seat] = new List<string>(f[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                            step.Melds[seat] = new List<VideoMeld>();
                            for (int i = 2; i < f.Length; i++)
                            {
                                string[] m = f[i].Split(',');
                                int type;
                                int.TryParse(m[0], out type);
                                List<string> tiles = new List<string>();
                                for (int k = 1; k < m.Length; k++)
                                    if (m[k].Length == 2 && m[k][0] >= '1' && m[k][0] <= '4')
                                        tiles.Add(m[k]);
                                step.Melds[seat].Add(new VideoMeld { Type = type, Tiles = tiles.ToArray() });
                            }
                            v.Steps.Add(step);
                            break;
                        }
                    case 'L':
                        if (v != null && seat == 0)
                        {
                            string[] f = data.Substring(1).Split(';');
                            if (f.Length > 1)
                            {
                                int.TryParse(f[0], out v.Winner);
                                int.TryParse(f[1], out v.Loser);
                            }
                            // four people: win;lose;s0..s3;cards;last;g;MA;fans; two people: win;lose;s0;s1;g0;g1;cards;last;0;fans
                            int last = 7, fans = table.SiteCount == 2 ? 9 : 10;
                            if (f.Length > fans)
                            {
                                v.WinTile = f[last];
                                v.Fans = f[fans];
                            }
                            // TuiDaoHu's playback shows each seat's gang, peng and chi scores (';' between seats) for the fans
                            if (table.Room.GameId == "tdhmj" && f.Length > 8)
                                v.Fans = f[8].Replace('|', ';');
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Dou Di Zhu's messages (see PokerTableGame, DdzGame): "F" deals (the viewer's hand), and from seat 0's
        /// view, where display seats are the seats, "G" the landlord takes the bottom cards, "Y" his bid, "K" a play
        /// or a pass. The landlord's dealt hand holds the bottom cards: his hand as the play starts.
        /// </summary>
        static void OnPokerGame(Table table, int seat, string data)
        {
            HandVideo v;
            playing.TryGetValue(table, out v);
            if (data[0] == 'F')
            {
                if (v == null || v.Steps.Count > 0)
                {
                    v = new HandVideo { Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), BaseScore = Math.Max(1, table.Friend.Difen), Dealt = new string[table.SiteCount], Banker = -1 };
                    playing[table] = v;
                }
                string[] f = data.Substring(1).Split(';');
                v.Dealt[seat] = f.Length > 1 ? f[1] : string.Empty;
                return;
            }
            if (v == null || seat != 0 || data.Length < 2)
                return;
            switch (data[0])
            {
                case 'G':
                    {
                        string[] g = data.Substring(1).Split(new[] { ',' }, 3);
                        v.Banker = int.Parse(g[0]);
                        if (g.Length > 2)
                            v.Dealt[v.Banker] += "," + g[2];
                        break;
                    }
                case 'Y':
                    int.TryParse(data.Substring(1).Split(',')[0], out v.Bid);
                    break;
                case 'K':
                    {
                        int who = data[1] - '0';
                        VideoStep step = Last(v, PokerCards);
                        step.Seat = who;
                        step.Action = Pass;
                        step.Tile = "-1";
                        if (data.Length > 2)
                        {
                            string cards = data.Substring(2).Split(';')[0];
                            int[] ids = PokerRules.ToIds(cards);
                            foreach (int c in ids)
                                step.Hands[who].Remove(c.ToString());
                            DdzGame game = (DdzGame)table.Game;
                            if (game.IsBomb(game.Rules.Analyze(ids)))
                                v.Bombs++;
                            step.Action = Discard;
                            step.Tile = cards;
                        }
                        step.Multiple = v.Bid * (1 << v.Bombs);
                        v.Steps.Add(step);
                        break;
                    }
            }
        }

        static List<string> PokerCards(string s)
        {
            return new List<string>((s ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>A copy of the last step's tiles (the dealt ones, read by dealt, before any move), for the next step.</summary>
        static VideoStep Last(HandVideo v, Func<string, List<string>> dealt)
        {
            int n = v.Dealt.Length;
            VideoStep s = new VideoStep { Hands = new List<string>[n], Melds = new List<VideoMeld>[n] };
            VideoStep last = v.Steps.Count > 0 ? v.Steps[v.Steps.Count - 1] : null;
            for (int i = 0; i < n; i++)
            {
                if (last != null)
                {
                    s.Hands[i] = new List<string>(last.Hands[i]);
                    s.Melds[i] = new List<VideoMeld>(last.Melds[i]);
                }
                else
                {
                    s.Hands[i] = dealt(v.Dealt[i]);
                    s.Melds[i] = new List<VideoMeld>();
                }
            }
            return s;
        }

        static List<string> Tiles(string s)
        {
            List<string> l = new List<string>();
            for (int i = 0; s != null && i + 1 < s.Length; i += 2)
                l.Add(s.Substring(i, 2));
            return l;
        }

        /// <summary>Called when a hand of a table ends (delta: each seat's score): the hand becomes a part of the room's record.</summary>
        public static void OnHandEnd(Table table, int[] delta)
        {
            if (table.Friend == null)
                return;
            lock (sync)
            {
                HandVideo v;
                playing.TryGetValue(table, out v);
                playing.Remove(table);
                lastAction.Remove(table);
                GameRecord rec;
                if (!byTable.TryGetValue(table, out rec))
                {
                    rec = new GameRecord { RecId = nextRecId++, GameId = table.Room.GameId, RoomNum = table.Friend.Number,
                        Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), OwnerSeat = Math.Max(0, table.Friend.OwnerSeat) };
                    byTable[table] = rec;
                    records.Add(rec);
                }
                int n = table.SiteCount;
                rec.Names = new string[n];
                rec.UserIds = new int[n];
                rec.Totals = new int[n];
                for (int i = 0; i < n; i++)
                {
                    rec.Names[i] = table.Seats[i].Name ?? string.Empty;
                    rec.UserIds[i] = table.Seats[i].UserId;
                    rec.Totals[i] = table.Seats[i].TotalScore;
                }
                HandPart part = new HandPart { Index = rec.Parts.Count, Scores = (int[])delta.Clone(), Video = v };
                do
                    part.VideoCode = rnd.Next(100000, 1000000).ToString();
                while (FindPart(part.VideoCode) != null);
                rec.Parts.Add(part);
            }
        }

        static HandPart FindPart(string code)
        {
            foreach (GameRecord r in records)
                foreach (HandPart p in r.Parts)
                    if (p.VideoCode == code)
                        return p;
            return null;
        }

        // ------------------------------------------------------------------ hall requests

        static int SeatOf(GameRecord r, Account a)
        {
            return r.UserIds == null ? -1 : Array.IndexOf(r.UserIds, a.Id);
        }

        /// <summary>
        /// FRECLIST: FRECLIST_RE and one field a record of the player, newest first:
        /// "rec_id;gameid;gamename;roomnum;time;site_count;owner_site;view_site;names;userids;totals" (lists by ',').
        /// </summary>
        [HallCommand("FRECLIST")]
        static void RecList(HallRequest r)
        {
            List<object> fields = new List<object>();
            lock (sync)
            {
                for (int i = records.Count - 1; i >= 0; i--)
                {
                    GameRecord g = records[i];
                    int view = SeatOf(g, r.Account);
                    if (view < 0)
                        continue;
                    GameInfo info = r.Hall.Rooms.GetGame(g.GameId);
                    fields.Add(string.Join(";", new[] { g.RecId.ToString(), g.GameId, info != null ? info.Name : g.GameId, g.RoomNum, g.Time,
                        g.Names.Length.ToString(), g.OwnerSeat.ToString(), view.ToString(), string.Join(",", g.Names),
                        Join(g.UserIds), Join(g.Totals) }));
                }
            }
            r.Conn.Send("FRECLIST_RE", fields.ToArray());
        }

        /// <summary>FRECPART rec_id: FRECPART_RE rec_id and one field a hand: "index;video_code;scores".</summary>
        [HallCommand("FRECPART")]
        static void RecPart(HallRequest r)
        {
            int id;
            int.TryParse(r.Field(1), out id);
            List<object> fields = new List<object> { id };
            lock (sync)
            {
                GameRecord g = records.Find(x => x.RecId == id);
                if (g != null && SeatOf(g, r.Account) >= 0)
                    foreach (HandPart p in g.Parts)
                        fields.Add(p.Index + ";" + p.VideoCode + ";" + Join(p.Scores));
            }
            r.Conn.Send("FRECPART_RE", fields.ToArray());
        }

        /// <summary>
        /// FRECVIDEO video_code: FRECVIDEO_RE video_code,rec_id,time,init data (banker,0,0,base score),dealt tiles
        /// (',' between seats),winner,loser,winning tile,fans, then one field a step: "seat;action;tile;hands;melds" where hands
        /// are the seats' tiles ('|' between seats, ',' between tiles) and melds each seat's melds ('|' between
        /// seats, '/' between melds, "type,tiles"). Poker: init data landlord,0,0,0,0,base score,bid,0; the dealt cards
        /// '|' between seats; a step's tile is the cards played ("-1" a pass) and a sixth field the multiple after it.
        /// An unknown code gives an empty rec_id.
        /// </summary>
        [HallCommand("FRECVIDEO")]
        static void RecVideo(HallRequest r)
        {
            string code = r.Field(1);
            List<object> fields = new List<object> { code };
            lock (sync)
            {
                GameRecord g = null;
                HandPart part = null;
                foreach (GameRecord x in records)
                    foreach (HandPart p in x.Parts)
                        if (p.VideoCode == code)
                        {
                            g = x;
                            part = p;
                        }
                if (g == null || part.Video == null || SeatOf(g, r.Account) < 0)
                {
                    fields.Add(string.Empty);
                    r.Conn.Send("FRECVIDEO_RE", fields.ToArray());
                    return;
                }
                HandVideo v = part.Video;
                fields.Add(g.RecId);
                fields.Add(v.Time);
                bool poker = v.Steps.Count > 0 && v.Steps[0].Multiple >= 0;
                fields.Add(poker ? v.Banker + ",0,0,0,0," + v.BaseScore + "," + v.Bid + ",0" : v.Banker + ",0,0," + v.BaseScore);
                fields.Add(string.Join(poker ? "|" : ",", v.Dealt));
                fields.Add(v.Winner);
                fields.Add(v.Loser);
                fields.Add(v.WinTile);
                fields.Add(v.Fans);
                foreach (VideoStep s in v.Steps)
                {
                    List<string> hands = new List<string>(), melds = new List<string>();
                    for (int i = 0; i < s.Hands.Length; i++)
                    {
                        hands.Add(string.Join(",", s.Hands[i].ToArray()));
                        melds.Add(string.Join("/", s.Melds[i].ConvertAll(m => m.Type + (m.Tiles.Length > 0 ? "," + string.Join(",", m.Tiles) : string.Empty)).ToArray()));
                    }
                    fields.Add(s.Seat + ";" + s.Action + ";" + s.Tile + ";" + string.Join("|", hands.ToArray()) + ";" + string.Join("|", melds.ToArray())
                        + (poker ? ";" + s.Multiple : string.Empty));
                }
            }
            r.Conn.Send("FRECVIDEO_RE", fields.ToArray());
        }

        static string Join(int[] a)
        {
            return string.Join(",", Array.ConvertAll(a, x => x.ToString()));
        }
    }
}
