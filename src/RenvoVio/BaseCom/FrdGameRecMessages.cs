/*
 * Parses the hall's three record answers into FrdGameRecList and tells the game when each one is
 * ready. OnHallData switches on the first field. The list answer adds records, and the part answer
 * fills one record's hand list. The video answer parses the steps into the hand's part_video, with
 * seats turned to the viewer's order. pendingCode and pendingRecId track a single video code whose
 * record or hand has to be fetched first: the list and part answers continue that chain by
 * requesting the next piece, and Pending ends it by reporting the code, after at most one round of
 * fetching.
 */
using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The hall's answers to the record requests of FrdGameRecList, stored there in the viewer's
    /// seat order (real seat s is shown at (s - view_site) mod site_count).
    /// FRECLIST_RE record... (each "rec_id;gameid;gamename;roomnum;time;site_count;owner_site;
    /// view_site;names;userids;totals") | FRECPART_RE rec_id,part... ("index;video_code;scores") |
    /// FRECVIDEO_RE video_code,rec_id,time,banker/0/0/base score,dealt tiles,winner,loser,winning tile,fans,step...
    /// ("seat;action;tile;hands;melds": '|' between seats, ',' between tiles, '/' between melds).
    /// Poker: more init data (Dou Di Zhu: base score and bid at 5 and 6), the dealt cards '|' between seats, and a
    /// step's tile is the cards played ("-1" a pass), shown until the seat's next move, with the multiple after it.
    /// Each answer is told to the game (On_FrdGameRecList, On_FrdGameRecPartInfo, On_FrdGameRecPartVideo). A video
    /// whose record or hand is not held yet (a code from outside) first fetches the record list and its hands.
    /// </summary>
    public static class FrdGameRecMessages
    {
        /// <summary>
        /// Set while one code's record or hand is being fetched. Null means no chain is running, so
        /// answers are reported as usual.
        /// </summary>
        static string pendingCode;
        /// <summary>
        /// The record id that the pending code belongs to; it is 0 whenever pendingCode is null.
        /// </summary>
        static int pendingRecId;

        /// <summary>Takes the message when it is a record answer; false for any other.</summary>
        internal static bool OnHallData(string[] f)
        {
            // f is the answer already split into fields, and f[0] names which answer it is.
            switch (f[0])
            {
                case "FRECLIST_RE":
                    // Empty fields are skipped, so a trailing separator adds nothing.
                    for (int i = 1; i < f.Length; i++)
                        if (f[i].Length > 0)
                            FrdGameRecList.AddGameRec(ParseRec(f[i]));
                    if (pendingCode == null)
                        GameClient.PostClientEvent("On_FrdGameRecList");
                    else if (FrdGameRecList.GetFrdGameRecObj(pendingRecId) == null || FrdGameRecList.StartGetGameRecPartInfo(pendingRecId) != 0)
                        Pending(pendingCode, 0);
                    return true;
                case "FRECPART_RE":
                    {
                        FrdGameRecObj rec = FrdGameRecList.GetFrdGameRecObj(int.Parse(f[1]));
                        // A hand list for an unknown record is dropped, but still counts as
                        // handled.
                        if (rec == null)
                            return true;
                        List<FrdGameRecPartItem> parts = new List<FrdGameRecPartItem>();
                        for (int i = 2; i < f.Length; i++)
                        {
                            string[] p = f[i].Split(';');
                            // Each hand's scores are put in view order, the same way as the totals
                            // in ParseRec.
                            parts.Add(new FrdGameRecPartItem { rec_id = rec.rec_id, part_index = int.Parse(p[0]), video_code = p[1],
                                view_part_score = ToView(Ints(p[2]), rec) });
                        }
                        // Replaces the earlier part items, so a video already parsed onto an old
                        // item is no longer in this list.
                        rec.part_list = parts;
                        FrdGameRecList.AddGameRec(rec);
                        if (pendingCode == null)
                            GameClient.PostClientEvent("On_FrdGameRecPartInfo", rec.rec_id);
                        else if (FrdGameRecList.GetFrdGamePartItem(pendingCode) == null || FrdGameRecList.StartGetGameRecPartVideo(pendingCode) != 0)
                            Pending(pendingCode, 0);
                        return true;
                    }
                case "FRECVIDEO_RE":
                    {
                        FrdGameRecPartItem part = FrdGameRecList.GetFrdGamePartItem(f[1]);
                        int recId;
                        // A non-numeric record id leaves recId at 0, which skips both fetching
                        // branches.
                        FrdGameRecObj rec = int.TryParse(f[2], out recId) ? FrdGameRecList.GetFrdGameRecObj(recId) : null;
                        // Fetches start only when no chain is running. A video still unresolved
                        // after one round therefore falls through to the report below instead of
                        // fetching again.
                        if (rec == null && recId > 0 && pendingCode == null)
                            Pending(f[1], FrdGameRecList.StartGetGameRecList() == 0 ? recId : 0);
                        else if (part == null && rec != null && pendingCode == null)
                            Pending(f[1], FrdGameRecList.StartGetGameRecPartInfo(recId) == 0 ? recId : 0);
                        else
                        {
                            // With the record or the hand still missing, nothing is parsed, but
                            // the code is still reported below.
                            if (part != null && rec != null)
                            {
                                part.part_video = ParseVideo(f, rec);
                                // each seat's score before the hand: the hands before it
                                part.part_video.init_score = new int[rec.site_count];
                                // For example, if hands 1 and 2 scored {2,-2,0} and {-1,1,0}, hand
                                // 3 starts from {1,-1,0}. For hands at or after this one, the
                                // inner loop's first test fails and they add nothing.
                                foreach (FrdGameRecPartItem p in rec.part_list)
                                    for (int s = 0; p.part_index < part.part_index && s < rec.site_count && s < p.view_part_score.Length; s++)
                                        part.part_video.init_score[s] += p.view_part_score[s];
                                FrdGameRecList.AddPart(part);
                            }
                            // Ends any chain before the report.
                            Pending(null, 0);
                            GameClient.PostClientEvent("On_FrdGameRecPartVideo", f[1]);
                        }
                        return true;
                    }
            }
            return false;
        }

        /// <summary>Keeps the code whose record is being fetched; with no record id it gives up and tells the game.</summary>
        static void Pending(string code, int recId)
        {
            // recId 0 means the chain failed or could not start. The code is reported now and both
            // fields are cleared.
            if (code != null && recId == 0)
                GameClient.PostClientEvent("On_FrdGameRecPartVideo", code);
            pendingCode = recId == 0 ? null : code;
            pendingRecId = recId;
        }

        static FrdGameRecObj ParseRec(string text)
        {
            string[] r = text.Split(';');
            FrdGameRecObj rec = new FrdGameRecObj
            {
                rec_id = int.Parse(r[0]),
                gameid = r[1],
                gamename = r[2],
                roomnum = r[3],
                game_time = r[4],
                site_count = int.Parse(r[5]),
                room_owner_site = int.Parse(r[6]),
                view_site = int.Parse(r[7]),
            };
            // Names, user ids and totals arrive in real seat order and are stored in view order.
            rec.view_player_uname = ToView(r[8].Split(','), rec);
            rec.view_play_userid = ToView(r[9].Split(','), rec);
            rec.view_total_score = ToView(Ints(r[10]), rec);
            // Images are not part of the answer, so each seat gets "-".
            string[] images = new string[rec.site_count];
            for (int i = 0; i < images.Length; i++)
                images[i] = "-";
            rec.view_player_image = images;
            // A record already held keeps its hand list, so refreshing the list does not drop
            // hands fetched earlier.
            FrdGameRecObj old = FrdGameRecList.GetFrdGameRecObj(rec.rec_id);
            if (old != null)
                rec.part_list = old.part_list;
            return rec;
        }

        static FrdGamePartVideo ParseVideo(string[] f, FrdGameRecObj rec)
        {
            int n = rec.site_count;
            int[] head = Ints(f[4]);
            // For example, 3 seats give 4 + 2*4 = 12 slots and 5 seats give 14. Slot 0 takes the
            // banker's view seat and slots 1 and 2 stay 0. Slot 3 is head[3], or 1 when absent,
            // and head[4] onward is copied until init is full.
            int[] init = new int[4 + 2 * Math.Max(n, 4)];
            init[0] = ViewSite(head[0], rec);
            init[3] = head.Length > 3 ? head[3] : 1;
            for (int i = 4; i < head.Length && i < init.Length; i++)
                init[i] = head[i];
            FrdGamePartVideo video = new FrdGamePartVideo
            {
                game_time = f[3],
                game_init_data = init,
                site_cards = ToView(f[5].Split(f[5].Contains("|") ? '|' : ','), rec),
                game_end_data = new[] { ViewSite(int.Parse(f[6]), rec), ViewSite(int.Parse(f[7]), rec) },
                game_end_exdata = new[] { f[8], f[9] },
                kou_cards = new string[n],
            };
            for (int seat = 0; seat < n; seat++)
                video.kou_cards[seat] = string.Empty;
            // Steps start at field 10, after the ten header fields.
            for (int i = 10; i < f.Length; i++)
            {
                string[] s = f[i].Split(';');
                string[] hands = s[3].Split('|');
                string[] melds = s[4].Split('|');
                FrdGamePartVideoStep step = new FrdGamePartVideoStep
                {
                    cur_play_site = ViewSite(int.Parse(s[0]), rec),
                    cur_action = int.Parse(s[1]),
                    cur_card = s[2],
                    hand_cards = new List<string>[n],
                    showhand_cards = new List<MjVideoShowHand>[n],
                    koupai_cards = new string[n],
                };
                for (int seat = 0; seat < n; seat++)
                {
                    // The fields follow real seats, and each seat's data goes to its view index v.
                    int v = ViewSite(seat, rec);
                    step.koupai_cards[v] = string.Empty;
                    // Empty entries are dropped, so an empty hand gives an empty list.
                    step.hand_cards[v] = new List<string>(hands[seat].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    step.showhand_cards[v] = new List<MjVideoShowHand>();
                    foreach (string m in melds[seat].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] t = m.Split(',');
                        string[] cards = new string[t.Length - 1];
                        Array.Copy(t, 1, cards, 0, cards.Length);
                        // For example, the meld "3,x,x,x,x" gives hand_type 3, cards {x,x,x,x} and
                        // is_hidden true; the first number is always the type.
                        step.showhand_cards[v].Add(new MjVideoShowHand { hand_type = int.Parse(t[0]), cards = cards, is_hidden = t[0] == "3" });
                    }
                }
                // A sixth part marks a poker step that carries the multiple.
                if (s.Length > 5)
                {
                    FrdGamePartVideoStep last = video.step_list.Count > 0 ? video.step_list[video.step_list.Count - 1] : null;
                    // Cloned so the earlier step keeps its own array. Every other seat's last play
                    // carries forward, and only the mover's entry changes.
                    step.putout_cards = last != null ? (string[])last.putout_cards.Clone() : new string[n];
                    step.putout_cards[step.cur_play_site] = step.cur_card;
                    step.cur_beishu = int.Parse(s[5]);
                }
                video.step_list.Add(step);
            }
            return video;
        }

        static int ViewSite(int seat, FrdGameRecObj rec)
        {
            // Negative seats, and records with no seat count, are returned as they are.
            if (seat < 0 || rec.site_count <= 0)
                return seat;
            // Adding site_count before the second % keeps the result non-negative. For example,
            // seat 0 with view_site 2 of 4 gives ((0-2)%4+4)%4 = 2, and seat 2 itself gives 0.
            return ((seat - rec.view_site) % rec.site_count + rec.site_count) % rec.site_count;
        }

        static T[] ToView<T>(T[] bySeat, FrdGameRecObj rec)
        {
            T[] view = new T[bySeat.Length];
            // The element at real seat s moves to index ViewSite(s). For example, with view_site 1
            // of 3, {A,B,C} becomes {B,C,A}.
            for (int seat = 0; seat < bySeat.Length; seat++)
                view[ViewSite(seat, rec)] = bySeat[seat];
            return view;
        }

        static int[] Ints(string text)
        {
            // Empty entries are removed, so "" gives an empty array and "5,,-3" gives {5,-3}. Any
            // other non-number makes int.Parse throw FormatException.
            return Array.ConvertAll(text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), int.Parse);
        }
    }
}
