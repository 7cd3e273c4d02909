/*
 * Keeps the hall's championship list and the match the player chose, and sends the player's match
 * actions to the hall by GameClient.SendHallRequest. SetMatches refreshes the list from the
 * network thread while the views read it, so the list is shared under a lock. ClickMatchSignUp and
 * LoginMatch record the chosen match id and its game id, which GetCurChampMatchObj and
 * GetCurGameId then report.
 */
using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The championships of a match room and the one the player signed up for. Sign-up, quit,
    /// give-up and view go to the hall; its answers update the list through GameClient.
    /// </summary>
    public class MatchRoom
    {
        public MatchInfo cur_match_info;
        /// <summary>
        /// Also the lock object: GetChampMatchList hands out a copy, so callers can iterate while
        /// SetMatches rebuilds the list.
        /// </summary>
        private readonly List<ChampMatchObj> matches = new List<ChampMatchObj>();
        /// <summary>
        /// Stays -1 until ClickMatchSignUp or LoginMatch picks a match.
        /// </summary>
        private int curMatchId = -1;
        private string curGameId = string.Empty;

        public List<ChampMatchObj> GetChampMatchList()
        {
            lock (matches)
                return new List<ChampMatchObj>(matches);
        }

        public ChampMatchObj GetMatchObj(int matchid)
        {
            lock (matches)
                return matches.Find(m => m.match_id == matchid);
        }

        public ChampMatchObj GetCurChampMatchObj()
        {
            return GetMatchObj(curMatchId);
        }

        public string GetCurGameId()
        {
            return curGameId;
        }

        /// <summary>
        /// Replaces the list with the hall's (called on the network thread); a match already listed keeps its
        /// object (the views hold it), updated in place.
        /// </summary>
        internal void SetMatches(List<ChampMatchObj> list)
        {
            lock (matches)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // Copying every public field into the listed object and putting that object
                    // back in the slot lets the views keep their reference. New matches are added
                    // as given, and matches absent from the hall's list are dropped.
                    ChampMatchObj old = matches.Find(m => m.match_id == list[i].match_id);
                    if (old == null)
                        continue;
                    foreach (System.Reflection.FieldInfo f in typeof(ChampMatchObj).GetFields())
                        f.SetValue(old, f.GetValue(list[i]));
                    list[i] = old;
                }
                matches.Clear();
                matches.AddRange(list);
            }
        }

        public void UpdateChampMatchList()
        {
            GameClient.SendHallRequest("MATCHLIST");
        }

        public void ViewChampMatch(int matchid)
        {
            GameClient.SendHallRequest("MATCHVIEW", matchid);
        }

        public void ClickMatchSignUp(int matchid, string tickets)
        {
            curMatchId = matchid;
            ChampMatchObj m = GetMatchObj(matchid);
            if (m != null)
                curGameId = m.gameid;
            // For a match not in the list, room id 0 is sent and curGameId keeps its previous
            // value.
            GameClient.SendHallRequest("MATCHSIGNUP", curGameId, m != null ? m.room_id : 0, matchid, tickets);
        }

        public void LoginMatch(int matchid)
        {
            curMatchId = matchid;
            ChampMatchObj m = GetMatchObj(matchid);
            if (m != null)
            {
                curGameId = m.gameid;
                // A new MatchInfo is made only for a listed match; otherwise the previous one
                // stays.
                cur_match_info = new MatchInfo();
                cur_match_info.cur_game_room = GameRoomList.GetRoomById(m.gameid, m.room_id);
            }
            GameClient.SendHallRequest("MATCHLOGIN", matchid);
        }

        public void ClickMatchQuit(int matchid)
        {
            GameClient.SendHallRequest("MATCHQUIT", matchid);
        }

        public void ClickMatchGiveUp(int matchid)
        {
            GameClient.SendHallRequest("MATCHGIVEUP", matchid);
            // Cleared as soon as the request is sent, without waiting for the hall's answer.
            cur_match_info = null;
        }
    }
}
