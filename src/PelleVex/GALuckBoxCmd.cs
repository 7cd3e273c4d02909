/*
 * Turns a luck box request, carried as a LuckyType in the notification body, into notifications
 * for the luck box mediator, based on the luck wheel, the current room and values saved in
 * PlayerPrefs. Execute refreshes the luckwheel field before it dispatches, so Update and
 * ToPlayEffect read the wheel as it stands at that call. The friend-table path shows the box once
 * on this device, then hooks UpdateWait onto Main.updateEvent to hide it after 5 seconds.
 * ShowFtableBoxTips then shows a tips popup at most once per configured number of minutes, and
 * DelayHideFtableBoxTips hides it 5 seconds later. currentTime and showTime are set just before
 * each hook is added, and the hooked methods measure against them.
 */
using System;
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
    public class GALuckBoxCmd : SimpleCommand
    {
        /// <summary>
        /// Wheel read at the start of every Execute; it may be null, and every reader checks for
        /// that.
        /// </summary>
        private LuckWheel luckwheel;

        /// <summary>
        /// Time.time when the friend-table box was shown; UpdateWait measures its 5 second delay
        /// from here.
        /// </summary>
        private float currentTime;

        /// <summary>
        /// Time.time when the tips popup was shown; DelayHideFtableBoxTips measures its 5 second
        /// delay from here.
        /// </summary>
        private float showTime;

        public override void Execute(INotification notification)
        {
            this.luckwheel = GameClient.GetLuckWheel();
            // The body must be a boxed LuckyType: a null body or another type throws at this cast,
            // and values with no case fall to the default and do nothing.
            switch ((LuckyType)notification.Body)
            {
                case LuckyType.Open:
                    this.Open();
                    break;
                case LuckyType.Update:
                    this.Update();
                    break;
                case LuckyType.ToPlayEffect:
                    this.ToPlayEffect();
                    break;
                case LuckyType.Destory:
                    this.SendNotification("LuckBoxMediatordestroy", null, null);
                    break;
                case LuckyType.Hide:
                    // Turns the box button back on before the mediator hides the box.
                    this.SendNotification("LuckBoxMediatorsetbtnboxenable", true, null);
                    this.SendNotification("LuckBoxMediatorhide", null, null);
                    break;
                case LuckyType.AnmitionFinishCallBack:
                    this.AnmitionFinishCallBack();
                    break;
                case LuckyType.OpenFtableLuckBox:
                    this.OpenFtaleLuckBox();
                    break;
                default:
                    return;
            }
        }

        private void Open()
        {
            this.luckwheel = GameClient.GetLuckWheel();
            if (this.luckwheel != null)
            {
                this.SendNotification("LuckBoxMediatorshow", null, null);
            }
            else
            {
                // With no wheel the mediator only gets a button update with false, and the box is
                // not shown.
                this.SendNotification("LuckBoxMediatorupdate button", false, null);
            }
        }

        private void OpenFtaleLuckBox()
        {
            GameRoom curGameRoom = GameClient.GetCurGameRoom();
            // The box pops only when FriendTable reports zero games and no game is being played;
            // in every other case the else branch removes UpdateWait, so a pending auto-hide and
            // the tips it would trigger never run.
            bool flag = FriendTable.GetGameCount() == 0 && !GameClient.IsOnPlaying();
            if (flag)
            {
                if (curGameRoom != null && curGameRoom.room_Type == 5)
                {
                    LuckWheel luckWheel = GameClient.GetLuckWheel();
                    if (luckWheel != null)
                    {
                        // The key has no user ID, so this first-time popup fires once per device;
                        // after it is set to "1", later calls go straight to the tips.
                        bool flag2 = PlayerPrefs.GetString("PopFtableLuckBox", "0") == "0";
                        if (flag2)
                        {
                            this.currentTime = Time.time;
                            // Removing before adding keeps exactly one subscription, because
                            // removing a handler that is not subscribed does nothing, even if this
                            // path runs again before the 5 seconds pass.
                            Main.updateEvent -= new Action(this.UpdateWait);
                            Main.updateEvent += new Action(this.UpdateWait);
                            this.SendNotification("LuckBoxMediatorshowfriendtableluckbox", true, null);
                            PlayerPrefs.SetString("PopFtableLuckBox", "1");
                        }
                        else
                        {
                            this.ShowFtableBoxTips();
                        }
                    }
                }
            }
            else
            {
                Main.updateEvent -= new Action(this.UpdateWait);
            }
        }

        private void UpdateWait()
        {
            // Strictly more than 5 seconds: a box shown at Time.time 12.0 is hidden on the first
            // frame after 17.0.
            bool flag = Time.time - this.currentTime > 5f;
            if (flag)
            {
                // Unsubscribes first, so the hide and the tips run once per popup.
                Main.updateEvent -= new Action(this.UpdateWait);
                this.SendNotification("LuckBoxMediatorhideftableluckbox", null, null);
                this.ShowFtableBoxTips();
            }
        }

        private void Update()
        {
            // Progress is updated only when a wheel exists and its can_show is set; both other
            // cases send the button update with false.
            bool flag = this.luckwheel != null;
            if (flag)
            {
                bool can_show = this.luckwheel.can_show;
                if (can_show)
                {
                    this.SendNotification("LuckBoxMediatorupdateprogress", null, null);
                }
                else
                {
                    this.SendNotification("LuckBoxMediatorupdate button", false, null);
                }
            }
            else
            {
                this.SendNotification("LuckBoxMediatorupdate button", false, null);
            }
        }

        private void ShowFtableBoxTips()
        {
            PlayerProxy playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            // The user ID is added to the key, so each account has its own tips timer on the same
            // device.
            string key = "PopFtableLuckBoxTips" + playerProxy.MyInfo.UserIDVar;
            string @string = PlayerPrefs.GetString(key);
            // Minimum number of minutes between two tips popups: 360 by default, or the number in
            // text entry "260050" when that entry is not empty. Convert.ToInt32 throws if that
            // text is not a number.
            int num = 360;
            string byID = GATextManager.Instance.GetByID("260050");
            bool flag = !string.IsNullOrEmpty(byID);
            if (flag)
            {
                num = Convert.ToInt32(byID);
            }
            // No saved time means the tips were never shown for this user: show them, start the 5
            // second hide and save the current time.
            bool flag2 = string.IsNullOrEmpty(@string);
            if (flag2)
            {
                this.SendNotification("LuckBoxMediatorsetftablepoptips", true, null);
                Main.updateEvent -= new Action(this.DelayHideFtableBoxTips);
                Main.updateEvent += new Action(this.DelayHideFtableBoxTips);
                this.showTime = Time.time;
                // The time is saved with DateTime.ToString and read back with Convert.ToDateTime,
                // so both sides use the current culture's date format.
                PlayerPrefs.SetString(key, DateTime.Now.ToString());
                PlayerPrefs.Save();
            }
            else
            {
                int num2 = DateConvert.DateDiffReturnMinute(Convert.ToDateTime(@string), DateTime.Now);
                // Strictly greater: with the limit at 360, a result of 361 shows the tips again
                // and saves a new time, while 360 or less sends false.
                bool flag3 = num2 > num;
                if (flag3)
                {
                    this.showTime = Time.time;
                    Main.updateEvent -= new Action(this.DelayHideFtableBoxTips);
                    Main.updateEvent += new Action(this.DelayHideFtableBoxTips);
                    this.SendNotification("LuckBoxMediatorsetftablepoptips", true, null);
                    PlayerPrefs.SetString(key, DateTime.Now.ToString());
                    PlayerPrefs.Save();
                }
                else
                {
                    this.SendNotification("LuckBoxMediatorsetftablepoptips", false, null);
                }
            }
        }

        private void DelayHideFtableBoxTips()
        {
            // Same 5 second rule as UpdateWait, measured from showTime.
            bool flag = Time.time - this.showTime > 5f;
            if (flag)
            {
                Main.updateEvent -= new Action(this.DelayHideFtableBoxTips);
                this.SendNotification("LuckBoxMediatorsetftablepoptips", false, null);
            }
        }

        private void ToPlayEffect()
        {
            GameRoom curGameRoom = GameClient.GetCurGameRoom();
            GameId_Type gameId_Type = GameId_Type.GAMEID_NONE;
            bool flag = curGameRoom != null;
            if (flag)
            {
                gameId_Type = GlobalVar.GetGameIdType(curGameRoom.gameid);
            }
            // The proxy keeps the award and its type from the wheel, for the notifications sent
            // below.
            GALuckBoxProxy galuckBoxProxy = GameFacade.Instance.RetrieveProxy("LuckBoxProxy") as GALuckBoxProxy;
            bool flag2 = this.luckwheel != null;
            if (flag2)
            {
                galuckBoxProxy.FinalAward = this.luckwheel.GetFinalAward();
                galuckBoxProxy.AwardType = this.luckwheel.award_type;
                // A positive award plays the box effect, refreshes the role info and sends the
                // crab callback; an award of zero or less, or no wheel at all, sends only the
                // plain luckboxcallback.
                bool flag3 = galuckBoxProxy.FinalAward > 0;
                if (flag3)
                {
                    this.SendNotification("LuckBoxMediatorplayboxeffect", null, null);
                    this.SendNotification("update role info", null, null);
                    this.SendNotification("luckboxcrabcallback", null, null);
                }
                else
                {
                    this.SendNotification("luckboxcallback", null, null);
                }
            }
            else
            {
                this.SendNotification("luckboxcallback", null, null);
            }
        }

        private void AnmitionFinishCallBack()
        {
            // Asks for a progress refresh by sending "openluckybox" with LuckyType.Update as its
            // body.
            this.SendNotification("openluckybox", LuckyType.Update, null);
            GameRoom curGameRoom = GameClient.GetCurGameRoom();
            bool flag = curGameRoom != null;
            if (flag)
            {
                // Outside room type 5 the callback and the huafei progress update follow; in room
                // type 5, or with no room, only the refresh above is sent.
                bool flag2 = curGameRoom.room_Type != 5;
                if (flag2)
                {
                    this.SendNotification("luckboxcallback", null, null);
                    this.SendNotification("LuckBoxMediatorupdatehuafeiprogress", null, null);
                }
            }
        }
    }
}
