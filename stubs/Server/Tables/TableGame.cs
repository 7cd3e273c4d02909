// Stand-in for the game's servers: the extension point for each game's rules at a table.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Server.Tables
{
    /// <summary>
    /// The rules of one kind of game at a table. The table (framework) seats players, fills
    /// empty seats with server-side players, keeps the turn and its time limit, handles the
    /// common actions (ready "B0x"/"H"/"D0", change table "Y", leave "E", ...) and pays out
    /// at the end; a subclass deals, checks and relays moves, and decides the result.
    ///
    /// One subclass a game kind, in its own file under stubs/Server/Tables/, marked with
    /// [TableGameFor("gameid", ...)] (game ids: ysmj, mcmj, tdhmj, ddz, jzdfour, jzdfive,
    /// wangsan, dwkp); nothing else needs registering. All hooks run with the table locked.
    /// </summary>
    public abstract class TableGame
    {
        /// <summary>The table this game runs at (set before the first hook).</summary>
        public Table Table { get; internal set; }

        /// <summary>A new hand: shuffle, deal (Table.SendGame / SendGameAll) and Table.SetTurn.</summary>
        public abstract void Deal();

        /// <summary>
        /// A play action of a seated human (the text the client's sendPlayAction sent, e.g.
        /// "K12"). Check it against the rules; relay it; move the turn; end the hand with
        /// Table.FinishHand.
        /// </summary>
        public abstract void OnAction(int seat, string msg);

        /// <summary>
        /// The server moves for seat: a server-side player, a player on auto play, or a human
        /// whose time ran out. It must make a legal move (usually by calling OnAction).
        /// </summary>
        public abstract void BotMove(int seat);

        /// <summary>The seat after seat in playing order (default: the next seat number).</summary>
        public virtual int NextTurn(int seat)
        {
            return (seat + 1) % Table.SiteCount;
        }

        /// <summary>Seconds a human has for a move before the server moves for him.</summary>
        public virtual int TurnSeconds
        {
            get { return 15; }
        }

        /// <summary>
        /// Seconds after a hand of a plain room before the server readies the humans who stay for
        /// the next one; 0 (default): the clients ready themselves ("H" after the settlement).
        /// </summary>
        public virtual int NextHandSeconds
        {
            get { return 0; }
        }

        /// <summary>
        /// What a player who comes (back) into a running hand must be sent to see it; default
        /// nothing.
        /// </summary>
        public virtual void SendRestore(int seat)
        {
        }

        /// <summary>
        /// What the player at seat is sent when his friend room ended between two hands, to bring
        /// his game back to the room's end (the final account); default the mahjong restore "@D00".
        /// </summary>
        public virtual void SendRoomEnd(int seat)
        {
            Table.SendGame(seat, "@D00");
        }
    }

    /// <summary>Names the game ids a TableGame subclass plays.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableGameForAttribute : Attribute
    {
        public readonly string[] GameIds;

        public TableGameForAttribute(params string[] gameIds)
        {
            GameIds = gameIds;
        }
    }

    /// <summary>The TableGame subclasses of this program, by game id.</summary>
    public static class TableGames
    {
        static Dictionary<string, Type> types;

        static Dictionary<string, Type> Types
        {
            get
            {
                if (types == null)
                {
                    Dictionary<string, Type> d = new Dictionary<string, Type>();
                    foreach (Type t in Assembly.GetExecutingAssembly().GetTypes())
                    {
                        if (t.IsAbstract || !typeof(TableGame).IsAssignableFrom(t))
                            continue;
                        foreach (TableGameForAttribute a in t.GetCustomAttributes(typeof(TableGameForAttribute), false))
                            foreach (string id in a.GameIds)
                                d[id] = t;
                    }
                    types = d;
                }
                return types;
            }
        }

        /// <summary>A new game of gameid, or null when no subclass plays it (the table then only seats).</summary>
        public static TableGame Create(string gameid)
        {
            Type t;
            return Types.TryGetValue(gameid, out t) ? (TableGame)Activator.CreateInstance(t) : null;
        }
    }
}
