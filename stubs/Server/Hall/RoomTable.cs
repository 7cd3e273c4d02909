// Stand-in for the game's servers: the hall's own table of games and rooms.
using System;
using System.Collections.Generic;
using System.Text;

namespace Server.Hall
{
    public class Room
    {
        public string GameId;
        public int Id;
        public string Name;
        public int Type;        // 0 or 1 plain room, 2 wheel match, 4 championship, 5 friend table
        public int Grade;
        public int Sites;
        public int BaseScore;
        public int MinInput;
        public int MaxLoseWin;
        public int UserCount;   // players in the room now (kept by the table server)

        /// <summary>The room as the client's GameRoom.Parse reads it.</summary>
        public string ToWire(string host, int port)
        {
            return string.Join(",", new string[] { Id.ToString(), Name, Type.ToString(), Grade.ToString(), Sites.ToString(),
                BaseScore.ToString(), MinInput.ToString(), MaxLoseWin.ToString(), UserCount.ToString(), host, port.ToString() });
        }
    }

    public class GameInfo
    {
        public string Id;
        public string Name;
        public int Sites;
        public List<Room> Rooms = new List<Room>();
    }

    /// <summary>The games the hall offers with their rooms. Friend rooms are added as they are made.</summary>
    public class RoomTable
    {
        public readonly List<GameInfo> Games = new List<GameInfo>();
        int nextFriendRoom = 900001;

        public RoomTable()
        {
            Game("ysmj", "盐山麻将", 4, 1000);
            Game("mcmj", "孟村麻将", 4, 2000);
            // TuiDaoHu is played at friend tables only (the client's one TuiDaoHu table is its friends game)
            Games.Add(new GameInfo { Id = "tdhmj", Name = "推倒胡麻将", Sites = 4 });
            Game("ddz", "斗地主", 3, 4000);
            Game("jzdfour", "四人尖子顶", 4, 5000);
            Game("jzdfive", "五人尖子顶", 5, 6000);
            Game("wangsan", "盐山王三", 4, 7000);
            GameInfo animal = new GameInfo { Id = "dwkp", Name = "动物快跑", Sites = 8 };
            // the lobby enters Animal Run's one room by id 0 (GARoomView.Func_UpdateFinish)
            animal.Rooms.Add(new Room { GameId = "dwkp", Id = 0, Name = "动物快跑", Type = 1, Sites = 8, BaseScore = 10, MinInput = 100 });
            Games.Add(animal);
        }

        void Game(string id, string name, int sites, int firstRoom)
        {
            GameInfo g = new GameInfo { Id = id, Name = name, Sites = sites };
            string[] names = { "新手场", "初级场", "中级场", "高级场" };
            int[] bases = { 10, 50, 200, 1000 };
            int[] inputs = { 0, 2000, 10000, 50000 };
            // the lobby knows a five-seat game's plain rooms by type 0 (its room kinds are seats and type: "50")
            int plain = sites == 5 ? 0 : 1;
            for (int i = 0; i < names.Length; i++)
                g.Rooms.Add(new Room { GameId = id, Id = firstRoom + 1 + i, Name = names[i], Type = plain, Grade = i, Sites = sites,
                    BaseScore = bases[i], MinInput = inputs[i], MaxLoseWin = bases[i] * 100 });
            if (sites == 4 && id.EndsWith("mj"))
            {
                // the two-people room: the lobby lists it by type 0 ("20"; its four-people list takes every type-1 room),
                // and the table's title puts "二人" before the room's name
                g.Rooms.Add(new Room { GameId = id, Id = firstRoom + 11, Name = "新手场", Type = 0, Grade = 0, Sites = 2,
                    BaseScore = 10, MinInput = 0, MaxLoseWin = 1000 });
                // a wheel match: Table.MatchParts hands, ranked by their sum
                g.Rooms.Add(new Room { GameId = id, Id = firstRoom + 21, Name = "转轮赛", Type = 2, Grade = 0, Sites = 4,
                    BaseScore = 10, MinInput = 0, MaxLoseWin = 1000 });
                // the championship room: its matches are the hall's (stubs/Server/Matches)
                g.Rooms.Add(new Room { GameId = id, Id = firstRoom + 31, Name = "锦标赛", Type = 4, Grade = 0, Sites = 4,
                    BaseScore = 10, MinInput = 0, MaxLoseWin = 1000 });
            }
            if (id == "ddz")
                // the Dou Di Zhu championship room (stubs/Server/Matches)
                g.Rooms.Add(new Room { GameId = id, Id = firstRoom + 31, Name = "锦标赛", Type = 4, Grade = 0, Sites = 3,
                    BaseScore = 10, MinInput = 0, MaxLoseWin = 1000 });
            Games.Add(g);
        }

        public GameInfo GetGame(string gameid)
        {
            lock (Games)
                return Games.Find(g => g.Id == gameid);
        }

        public Room GetRoom(string gameid, int roomid)
        {
            GameInfo g = GetGame(gameid);
            if (g == null)
                return null;
            lock (Games)
                return g.Rooms.Find(r => r.Id == roomid);
        }

        /// <summary>Makes a friend room (type 5) of gameid and returns it.</summary>
        public Room AddFriendRoom(string gameid)
        {
            GameInfo g = GetGame(gameid);
            if (g == null)
                return null;
            lock (Games)
            {
                Room r = new Room { GameId = gameid, Id = nextFriendRoom++, Name = "好友房", Type = 5, Sites = g.Sites, BaseScore = 1 };
                g.Rooms.Add(r);
                return r;
            }
        }

        /// <summary>The rooms of g as the hall's ROOMS message carries them (';' between rooms).</summary>
        public string RoomsWire(GameInfo g, string host, int port)
        {
            StringBuilder sb = new StringBuilder();
            lock (Games)
            {
                foreach (Room r in g.Rooms)
                {
                    if (r.Type == 5)
                        continue;
                    if (sb.Length > 0)
                        sb.Append(';');
                    sb.Append(r.ToWire(host, port));
                }
            }
            return sb.ToString();
        }
    }
}
