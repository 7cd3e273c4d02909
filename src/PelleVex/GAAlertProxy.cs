using System.Collections.Generic;
using PureMVC.Patterns;
using RenvoVio.BaseCom;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// State of the alerts: the queue of lobby message boxes that the server sends (shown one at
    /// a time by the alert mediator), the queue of the small sliding notices, and what the
    /// relief, share and update alerts need to remember between their steps.
    /// </summary>
    public class GAAlertProxy : Proxy
    {
        public new const string NAME = "AlertProxy";

        /// <summary>True once the share-gift panel has been set up in the lobby.</summary>
        public static bool _isShareGiftInitVar;

        /// <summary>Lobby message boxes waiting; the head is the one on screen.</summary>
        public Queue<GAAlertEventInfo> qeventInfo = new Queue<GAAlertEventInfo>();

        /// <summary>Sliding notices waiting; the head is the one on screen.</summary>
        public List<GAAlertTweenInfo> listTweenInfo = new List<GAAlertTweenInfo>();

        /// <summary>Set to end the sliding notice on screen at once.</summary>
        public bool isStopTweenAlertVar;

        /// <summary>Set once the lobby is up (and again after a table or a friend hall).</summary>
        public bool bCanPushToMessageQueneVar;

        /// <summary>Set when the hall connection has been logged out; requests then stop.</summary>
        public bool IsHallLogOut;

        public bool IsShareGiftRefresh;

        /// <summary>Relief money the player can take when out of beans (0: none).</summary>
        public int Almsmoney;

        /// <summary>Seconds to wait before the relief can be taken again.</summary>
        public int Waittime;

        /// <summary>Download address of a new client version, from the update message box.</summary>
        public string NewVersionUrl = string.Empty;

        /// <summary>Kind of the failed connection the reconnect alert is about.</summary>
        public string ConnectFailType = string.Empty;

        /// <summary>The share whose completion is waited for (daily share).</summary>
        public GAEveryDayShareInfo everyDayShareInfo;

        private bool _showing;

        public GAAlertProxy() : base(NAME)
        {
        }

        /// <summary>True when no lobby message box is waiting or on screen.</summary>
        public bool MessageQueueComplete
        {
            get { return qeventInfo.Count == 0 && !_showing; }
        }

        /// <summary>Queues a lobby message box.</summary>
        public void AddEvent(GAAlertEventInfo info)
        {
            if (info != null)
            {
                qeventInfo.Enqueue(info);
            }
        }

        /// <summary>
        /// Shows the head of the message box queue unless one is on screen (a box that arrives
        /// meanwhile waits its turn). The alert mediator reports the end of each box through its
        /// dealFinish callback, which moves on to the next.
        /// </summary>
        public void DealNextEvent()
        {
            if (_showing || qeventInfo.Count == 0)
            {
                return;
            }

            GAAlertMediator mediator = Facade.RetrieveMediator(GAAlertMediator.NAME) as GAAlertMediator;
            if (mediator == null)
            {
                return;
            }

            _showing = true;
            mediator.dealFinish = OnEventFinish;
            SendNotification(GAAlertMediator.DEALLOBBYMESSAGE);
        }

        private void OnEventFinish(bool flag)
        {
            _showing = false;
            if (qeventInfo.Count > 0)
            {
                qeventInfo.Dequeue();
            }
            DealNextEvent();
        }

        /// <summary>Drops every waiting message box (a new login, a table, a restart).</summary>
        public void ClearQuenevent()
        {
            qeventInfo.Clear();
            _showing = false;
        }

        /// <summary>Queues a sliding notice and starts it when none is on screen.</summary>
        public void AddTweenInfo(GAAlertTweenInfo info)
        {
            listTweenInfo.Add(info);
            if (listTweenInfo.Count == 1)
            {
                SendNotification(GAAlertMediator.SHOWAUTOTWEENALERT);
            }
        }

        /// <summary>The notice on screen has ended: the next one, if any, follows.</summary>
        public void DeleltOneMsgFromQueueAlert()
        {
            if (listTweenInfo.Count > 0)
            {
                listTweenInfo.RemoveAt(0);
            }
            if (listTweenInfo.Count > 0)
            {
                SendNotification(GAAlertMediator.SHOWAUTOTWEENALERT);
            }
        }

        /// <summary>Relief is offered in the beginner rooms only, to a player without beans for them.</summary>
        public bool IsCanGetJiuJiJin(GameRoom room)
        {
            if (room == null)
            {
                return false;
            }
            PlayerProxy player = Facade.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
            return room.room_grade == 0 && player.MyInfo.MyBeanVar < GameClient.GetRoomMinInput();
        }

        /// <summary>Shows the relief alert with the current relief state.</summary>
        public void GetJiujiJinAlert()
        {
            SendNotification(GAAlertMediator.SHOWJIUJIJINALERT);
        }

        /// <summary>
        /// Takes the relief offer shown: the offer is used up and the lobby's money is shown
        /// again (the beans themselves are the hall's).
        /// </summary>
        public void GetJiuJiJin()
        {
            if (Almsmoney <= 0 || Waittime > 0)
            {
                return;
            }
            Almsmoney = 0;
            SendNotification("update role info");
        }

        /// <summary>The player agreed to the licence: remembered, and the next box follows.</summary>
        public void AgreeLicence()
        {
            PlayerPrefs.SetInt("AgreeLicence", 1);
            PlayerPrefs.Save();
            SendNotification(GAAlertMediator.DEALFINISHCALLBACK);
        }

        /// <summary>Connects to the hall again with the account that was signed in.</summary>
        public void ReLoginHall()
        {
            IsHallLogOut = false;
            ClearQuenevent();
            SendNotification("login");
        }

        /// <summary>
        /// Takes the new version: an update file (a ".patch" to merge into the installed client,
        /// or a whole ".apk"; a path names a file on the config server) is downloaded, checked and
        /// installed in place ("incrementally update"); any other address is a download page and
        /// is opened.
        /// </summary>
        public void UpDateGame()
        {
            string url = NewVersionUrl ?? string.Empty;
            if (url.StartsWith("/"))
            {
                url = GAEntry.getConfigServer + url;
            }
            if (url.Contains(".patch") || url.Contains(".apk"))
            {
                Common.GAIncrementallyUpdateProxy update = Facade.RetrieveProxy(Common.GAIncrementallyUpdateProxy.NAME) as Common.GAIncrementallyUpdateProxy;
                update.InitUpdateFile(url, url.Contains(".patch") ? -1 : 0);
                SendNotification(Commands.INCREMENTALLY_UPDATE);
                return;
            }
            Main.instance.OpenPageUrl(NewVersionUrl);
        }

        /// <summary>Opens the rating page named by the message box.</summary>
        public void GoToscore(string url)
        {
            Main.instance.OpenPageUrl(url);
            SendNotification(GAAlertMediator.DEALFINISHCALLBACK);
        }

        /// <summary>The last vote answered: the vote id first, then the chosen rows.</summary>
        public List<string> voteAnswer = new List<string>();

        /// <summary>Keeps the answer of a vote (the vote id first, then the chosen rows).</summary>
        public void GoToVote_Invite(List<string> answer)
        {
            voteAnswer = answer;
        }

        /// <summary>The beginner's gift was taken: the lobby money is shown again.</summary>
        public void GetNovicePacks()
        {
            SendNotification("update role info");
        }

        /// <summary>The daily share has been made: its waiter is told.</summary>
        public void EveryDayShareComplete()
        {
            if (everyDayShareInfo != null && everyDayShareInfo.complete != null)
            {
                everyDayShareInfo.complete();
            }
            everyDayShareInfo = null;
        }

        /// <summary>Asks for the share gift (ShareGift); its panel shows with the answer.</summary>
        public void RequestShareGetAward()
        {
            IsShareGiftRefresh = true;
            RenvoVio.GameHall.SupportConnect.SendToSupportServer(DataCommand.CMD_SHARE_GIFT, new List<string> { "0" }, (result, msg) =>
            {
                if (result == '0')
                    SendNotification(NotificationConstant.AlertMediatorShow_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
                else
                    SendNotification(GAAlertMediator.SHOWSHAREGETAWARD);
            });
        }

        /// <summary>Asks for the award of a share of the given kind.</summary>
        public void RequestAward(int kind)
        {
            RequestWXGetAward();
        }

        /// <summary>Asks for the share gift's award: "kind,amount" plays its effect, a refusal is shown.</summary>
        public void RequestWXGetAward()
        {
            IsShareGiftRefresh = true;
            RenvoVio.GameHall.SupportConnect.SendToSupportServer(DataCommand.CMD_SHARE_GIFT, new List<string> { "1" }, (result, msg) =>
            {
                if (result == '0')
                    SendNotification(NotificationConstant.AlertMediatorShow_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
                else
                    SendNotification("AlertMediatorshow share award", msg);
            });
        }
    }
}
