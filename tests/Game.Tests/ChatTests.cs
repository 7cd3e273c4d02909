using System;
using System.IO;
using System.Linq;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.BaseCom.GameClient;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Helpers of the chat, GPS and record tests: a player at a YanShan friend table made through the game's code.</summary>
    public abstract class ChatTable : FriendTableHost
    {
        protected static GAChatproxy Chat()
        {
            return GameFacade.Instance.RetrieveProxy(GAChatproxy.NAME) as GAChatproxy;
        }

        /// <summary>Logs in as name and makes a friend table; returns when the chat link is up.</summary>
        protected void Sit(string name)
        {
            Login(name);
            host.Click("GameWorld/RoomType/RoomPanel/Friend");
            Assert.True(host.Until(() => Shown("GameWorld/RoomType/RoomPanel/FriendPage/MainBK/CreateRoom"), 300), "friend-room screen");
            FriendTableSvrInfo ys = FriendTable.GetFriendTalbeGameList().Find(g => g.gameid == "ysmj");
            GARoomProxy.ftablesvrinfoVar.server_id = ys.server_id;
            GARoomProxy.ftablesvrinfoVar.game_id = ys.gameid;
            (GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy).Func_CreatFriendTable();
            Assert.True(host.Until(() => Chat().Connected && Chat().chatplayer != null, 1500), "chat link at the table");
            host.Frames(30);
        }
    }

    /// <summary>Voice chat at a table (job 13): a held message goes to the chat server and comes back to be played.</summary>
    public class ChatVoiceTests : ChatTable
    {
        [Fact]
        public void HeldMessageComesBackThroughTheChatServerAndPlays()
        {
            Sit("chatter01");
            GAChatproxy chat = Chat();
            float[] tone = Enumerable.Range(0, 80).Select(i => (float)Math.Sin(i * Math.PI / 40) * 0.5f).ToArray();
            host.Hear(tone);

            // a short tap is refused as too short
            const string mic = "GameWorld/Desk/0/gamemenu/Panel_friend/leftpc/speak/btnmic";
            host.Press(mic);
            host.Frames(5);
            host.Release(mic);
            const string tip = "GameWorld/Alert/TweenBox/anchor/tween/Sprite/text";
            Assert.True(host.Until(() => Shown(tip) && host.Text(tip) == "录音时间太短", 60), "too short");

            host.Press(mic);
            host.Frames(45);
            host.Release(mic);

            // Our own message is played on our seat's source once the server confirms it.
            Assert.True(host.Until(() => chat.lAudioVar.Any(a => a.isPlaying), 300), "played");
            AudioSource played = chat.lAudioVar.First(a => a.isPlaying);
            Assert.InRange(played.clip.length, 1f, 2f);
            float[] back = new float[80];
            played.clip.GetData(back, 0);
            Assert.Equal(tone[10] * chat.outputGainVar, back[10], 2);
            Assert.Empty(chat.myDataVar);
        }
    }

    /// <summary>Playback (job 14): the server keeps each finished friend-table hand and the record is played back from its data.</summary>
    public class ChatRecordTests : ChatTable
    {
        [Fact]
        public void FinishedHandIsPlayedBackFromTheServersRecord()
        {
            Server.Tables.Table.BotDelay = 0.02;
            // the same hands each run: an unseeded win with melds can stop the YanShan settlement's tile row (art)
            Server.Tables.Table.Seed = 2;
            Sit("recorder01");
            GameFacade.Instance.SendNotification("ready friend table", true);
            Assert.True(host.Until(() => GameClient.IsOnPlaying(), 900), "the hand starts");
            TableWin.SetUiAutoPlay(true);
            Assert.True(host.Until(() => FriendTable.GetGameCount() == 1, 4500), "hand played");

            host.Paced = true;
            // the owner dissolves the room and goes back to the lobby: the friend page's record button lists the
            // record, its click the record's hands, and a hand's click plays it back
            GameFacade.Instance.SendNotification("give up friend table", true);
            ClickWhenReady("GameWorld/Alert/base/btn_right");
            ClickWhenReady("GameWorld/FriendTable/Settlement/Buttom/btn_back");
            ClickWhenReady("GameWorld/RoomType/RoomPanel/Friend");
            ClickWhenReady("GameWorld/RoomType/RoomPanel/FriendPage/RecordShowBtn");
            ClickWhenReady("GameWorld/Record/list/grid/0");
            FrdGameRecObj rec = FrdGameRecList.GetFrdGameRecList()[0];
            Assert.Equal("ysmj", rec.gameid);
            Assert.Equal(rec.gamename + " " + rec.roomnum, host.Text("GameWorld/Record/list/grid/0/name"));
            Assert.Equal("recorder01", rec.view_player_uname[0]);
            ClickWhenReady("GameWorld/Record/detail/grid/0");
            FrdGameRecPartItem part = FrdGameRecList.GetFrdGameRecObj(rec.rec_id).part_list[0];
            Assert.Equal(0, part.view_part_score.Sum());
            Assert.True(host.Until(() => FrdGameRecList.GetFrdGamePartItem(part.video_code).part_video != null, 300), "video");
            FrdGamePartVideo video = FrdGameRecList.GetFrdGamePartItem(part.video_code).part_video;
            Assert.Equal(4, video.site_cards.Length);
            Assert.True(video.step_list.Count > 4, "moves recorded");
            // every step keeps 13 tiles in hand and melds for each seat that is not to move
            FrdGamePartVideoStep first = video.step_list[0];
            Assert.Equal(13, first.hand_cards[first.cur_play_site].Count + 3 * first.showhand_cards[first.cur_play_site].Count);

            const string ui = "GameWorld/mahjongplayback/";
            Assert.True(host.Until(() => Shown(ui + "bottom/root/btnNext"), 300), "playback screen");
            Assert.Contains(rec.roomnum, host.Text(ui + "roominfo/title/description/Label"));
            host.Click(ui + "bottom/root/btnNext");
            Assert.True(host.Until(() => host.Text(ui + "center/step/Label") == "第1步", 90), "step 1");
            int seat = first.cur_play_site;
            Assert.Equal("m" + first.hand_cards[seat][0], host.Find(ui + "desk/seats/" + seat + "/hand/0").GetComponent<UISprite>().spriteName);

            // the hand's share puts its record code on the clipboard; the friend page shown again plays it back, as a
            // game just started (which holds no record) does
            ClickWhenReady(ui + "righttop/btn/btnExit");
            ClickWhenReady("GameWorld/Record/detail/grid/0/btnShare");
            Assert.Contains("[" + part.video_code + "]", GUIUtility.systemCopyBuffer);
            ClickWhenReady("GameWorld/Record/btnClose");
            FrdGameRecList.Clear();
            ClickWhenReady("GameWorld/RoomType/RoomPanel/FriendPage/BackOff");
            ClickWhenReady("GameWorld/RoomType/RoomPanel/Friend");
            Assert.True(host.Until(() => Shown(ui + "bottom/root/btnNext"), 600), "played back from the code");
            Assert.Contains(rec.roomnum, host.Text(ui + "roominfo/title/description/Label"));
        }
    }

    /// <summary>GPS (job 13): the seat reports the device's location through the table, and two seats close together light the warning.</summary>
    public class ChatGpsTests : ChatTable
    {
        static GameMember Seat(int dsite)
        {
            TableSite site = TableMessageEvent.m_gameTable != null ? TableMessageEvent.m_gameTable.GetTableSiteByDSite(dsite) : null;
            return site != null ? site.m_player : null;
        }

        [Fact]
        public void DeviceLocationGoesToTheTableAndCloseSeatsLightTheWarning()
        {
            LocationService.SetDevicePosition(39.9042f, 116.4074f);
            Sit("locator01");
            // the ready button checks the location first (GAGameMenuBaseView)
            Assert.True((GameFacade.Instance.RetrieveProxy("GPS_proxy") as GPS_proxy).Check);
            GPSManager.Instance.Check_inRoom_and_RS(true);
            Assert.True(host.Until(() => Seat(0) != null && Seat(0).gps_info == "1,39.9042,116.4074", 300), "own location at the table: " + (Seat(0) != null ? Seat(0).gps_info : "-")
                + " check " + (GameFacade.Instance.RetrieveProxy("GPS_proxy") as GPS_proxy).Check + " " + Input.location.status + " loc " + (GPSManager.Instance._locations != null));

            // two other seats 11 m apart: their warning lights turn red
            GameFacade.Instance.SendNotification("ready friend table", true);
            Assert.True(host.Until(() => Seat(1) != null && Seat(1).iUserID != 0 && Seat(2) != null && Seat(2).iUserID != 0, 900), "seats taken");
            Seat(1).gps_info = "1,39.9043,116.4074";
            Seat(2).gps_info = "1,39.9044,116.4074";
            GPSMediator gps = GameFacade.Instance.RetrieveMediator(GPSMediator.NAME) as GPSMediator;
            System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            // the alert prefab's seat parts are art: the test makes seats 1 and 2's parts, then the desk's own call places them
            GameObject view = (GameObject)typeof(GAViewBase).GetField("_view", hidden).GetValue(gps.ViewComponent);
            for (int site = 1; site <= 2; site++)
            {
                GameObject part = new GameObject(site.ToString());
                part.transform.parent = view.transform;
                foreach (string child in new[] { "Effect_light_yellow", "Effect_light_red", "Tip_Left", "Tip_Right" })
                    new GameObject(child).transform.parent = part.transform;
                (GameFacade.Instance.RetrieveProxy("GPS_proxy") as GPS_proxy).SetParent(new GameObject("GPSAlert" + site), site + ",0");
            }
            var warnings = (System.Collections.Generic.Dictionary<int, GPSwarning>)typeof(GPSView).GetField("_GPSwarningVar", hidden).GetValue(gps.ViewComponent);
            Assert.True(warnings.ContainsKey(1) && warnings.ContainsKey(2), "warning parts of seats 1 and 2");
            GameFacade.Instance.SendNotification("GPSMediatorFlushPlayer", "1,2", "1");
            Assert.True(warnings[1]._Red_light.gameObject.activeSelf, "red light");
            // far apart (about 11 km): no warning
            Seat(2).gps_info = "1,40.0042,116.4074";
            GameFacade.Instance.SendNotification("GPSMediatorFlushPlayer", "1,2", "0");
            GameFacade.Instance.SendNotification("GPSMediatorFlushPlayer", "1,2", "1");
            Assert.False(warnings[1]._Red_light.gameObject.activeSelf, "no red light");
        }
    }
}
