using System.Collections.Generic;
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// What the player is sharing: the invite text parts of a friend room (title, room number,
    /// game name, rules, club id; copyTypeVar 2 is the text share) and the share that earns an
    /// award (kind and its parameters), claimed by GetShareAward once the share succeeded.
    /// </summary>
    public class GAShareProxy : Proxy
    {
        public const string NAME = "ShareProxy";

        /// <summary>
        /// Support server command that claims a share award (a value clear of DataCommand's own).
        /// </summary>
        public const int SHARE_AWARD_COMMAND = 94;

        public int copyTypeVar;

        public string titleVar = string.Empty;

        public string roomNumVar = string.Empty;

        public string gameNameVar = string.Empty;

        public string contentVar = string.Empty;

        public string ClubIDVar = string.Empty;

        /// <summary>
        /// The share waiting for its award, with its parameters; null when there is none.
        /// </summary>
        private Shareobjective shareObjectiveVar;

        private List<string> shareParamVar;

        public GAShareProxy()
            : base(NAME)
        {
        }

        /// <summary>
        /// A game share: the count, game id, room id, the share place and the extra text.
        /// </summary>
        public void SetShareParam(Shareobjective objective, int count, string gameid, string roomid, string place, string extra)
        {
            shareObjectiveVar = objective;
            shareParamVar = new List<string> { ((int)objective).ToString(), count.ToString(), gameid, roomid, place, extra };
        }

        /// <summary>
        /// A goods share (mall item or won prize): the goods id and the count.
        /// </summary>
        public void SetShareParam(Shareobjective objective, string goodsid, int count)
        {
            shareObjectiveVar = objective;
            shareParamVar = new List<string> { ((int)objective).ToString(), count.ToString(), goodsid };
        }

        /// <summary>
        /// Forgets the share waiting for its award.
        /// </summary>
        public void InitData()
        {
            shareParamVar = null;
        }

        /// <summary>
        /// Claims the award of the share that just succeeded; nothing is sent when no share is
        /// waiting, so one share gives one award.
        /// </summary>
        public void GetShareAward()
        {
            if (shareParamVar == null)
            {
                return;
            }
            List<string> param = shareParamVar;
            shareParamVar = null;
            SupportConnect.SendToSupportServer((DataCommand)SHARE_AWARD_COMMAND, param, OnGetShareAward);
        }

        private void OnGetShareAward(char result, string msg)
        {
            if (result == '1')
            {
                SendNotification("update role info");
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }
    }
}
