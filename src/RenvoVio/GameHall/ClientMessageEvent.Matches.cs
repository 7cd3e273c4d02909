using System;
using RenvoVio.BaseCom;
using PelleVex;

namespace RenvoVio.GameHall
{
    /// <summary>
    /// The hall's championship events (the top price matches). The hall sends the match list
    /// (GameClient keeps it in curMatchRoom) before each of these, so the screens read the new
    /// state.
    /// </summary>
    public partial class ClientMessageEvent
    {
        /// <summary>The matches of a championship room (or the refreshed list): the sign-up list shows.</summary>
        public void On_ChampMatchList(string gameid)
        {
            GAUILoading.InstanceVar.Func_Hide("toppricematch");
            GAUIMask.InstanceVar.Func_UnLock("toppricematch");
            GameFacade.Instance.SendNotification(GATopPriceMatchMediator.SHOW);
        }

        /// <summary>The hall's details of one match: its sign-up page shows.</summary>
        public void On_ChampMatchView(int matchid)
        {
            GAUILoading.InstanceVar.Func_Hide(GATopPriceMatchMediator.SHOWSIGNUP);
            GAUIMask.InstanceVar.Func_UnLock(GATopPriceMatchMediator.SHOWSIGNUP);
            if (matchid >= 0)
                GameFacade.Instance.SendNotification(GATopPriceMatchMediator.SHOWSIGNUP, matchid);
        }

        /// <summary>The answer to a sign-up (PelleVex.SignUpResultType).</summary>
        public void On_ChampMatchSignUp(int matchid, int result)
        {
            GameFacade.Instance.SendNotification(GATopPriceMatchMediator.RECEIVESIGNMESSAGE, new int[] { matchid, result });
        }

        /// <summary>The answer to a withdrawal: 0 done, else why not.</summary>
        public void On_ChampMatchQuit(int matchid, int code)
        {
            GameFacade.Instance.SendNotification(GATopPriceMatchMediator.RECEIVERETIREMESSAGE, new int[] { matchid, code });
        }

        /// <summary>
        /// A championship the player signed up for starts. While the player is withdrawing from
        /// it the start waits for the withdrawal's answer (GATopPriceMatchMediator replays it);
        /// otherwise the player is asked to join (or joins at once from the match's own page).
        /// </summary>
        public void On_ChampMatchStart(int matchid, int start)
        {
            if (start != 1)
                return;
            GATopPriceMatchMediator top = GameFacade.Instance.RetrieveMediator(GATopPriceMatchMediator.NAME) as GATopPriceMatchMediator;
            if (top != null && top.curRetireMatchIdVar == matchid)
            {
                top.isWaitingStartVar = true;
                return;
            }
            GameFacade.Instance.SendNotification(GATopPriceMatchMediator.RECEIVEMATCHSTART, matchid);
        }

        /// <summary>The hall took the player out of a match: back to the lobby from its table.</summary>
        public void On_ChampMatchGiveUp(int matchid)
        {
            GameFacade.Instance.SendNotification("top price match giveup mask", false);
            Common.GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            if (game != null && game.CurGame != null)
                GameFacade.Instance.SendNotification("back lobby");
            else
                GameFacade.Instance.SendNotification(GATopPriceMatchMediator.GIVEUPMATCHMESSAGE, matchid);
        }

        /// <summary>The hall lets the player into a started match: its table game is made before the room login's answer.</summary>
        public void On_ChampMatchLogin(int matchid, string gameid)
        {
            Common.GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            game.MatchID = matchid;
            GARoomProxy rooms = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            MatchRoom room = g_client.curMatchRoom;
            ChampMatchObj match = room != null ? room.GetMatchObj(matchid) : null;
            if (rooms != null && match != null)
            {
                rooms.gameidVar = gameid;
                rooms.roomidVar = match.room_id.ToString();
            }
            XDataMessage.InitGameID(gameid);
            game.Func_InitGame(gameid, (int)RoomType.RT_ChampMatch);
        }
    }
}
