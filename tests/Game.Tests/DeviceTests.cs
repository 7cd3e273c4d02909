using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using PelleVex;
using PureMVC.Patterns;
using UnityEngine;
using VelneRel;
using Xunit;

namespace Game.Tests
{
    /// <summary>A Dou Di Zhu table on a device with 42% battery, shared by the device tests at a table.</summary>
    public class DdzDeviceTable : PokerTableJob
    {
        public DdzDeviceTable()
        {
            SystemInfo.batteryLevel = 0.42f;
            EnterTable("ddz", "4001");
            Assert.True(host.Until(() => Menu != null && Shown(Menu._chargeVar.transform.parent.gameObject), 1800), "table menu");
        }

        public Player.Host Host { get { return host; } }

        public GADdzMenuView Menu
        {
            get { return (GameFacade.Instance.RetrieveMediator(GADdzMenuMediator.NAME) as GADdzMenuMediator)?.ViewComponent; }
        }
    }

    /// <summary>Job 15 at a table: the device's battery and the network delay notice.</summary>
    public class DeviceTableTests : IClassFixture<DdzDeviceTable>
    {
        readonly DdzDeviceTable table;

        public DeviceTableTests(DdzDeviceTable table)
        {
            this.table = table;
        }

        [Fact]
        public void BatteryIsReadAtTheTableAndFollowsTheDevice()
        {
            Assert.Equal(0.42f, table.Menu._chargeVar.value, 3);
            // the device's battery message, as the phone sends it
            GameFacade.Instance.SendNotification("getandroidbattery", "0.3");
            Assert.Equal(0.3f, table.Menu._chargeVar.value, 3);
        }

        [Fact]
        public void NetDelayShowsTheWaitAtTheTable()
        {
            GameFacade.Instance.SendNotification("netdelaynotify", "2");
            string wait = Player.Host.PathOf(table.Menu._chargeVar.gameObject).Replace("anthortop/bgtop/bgin/Progress Bar", "anchorcenterpc/ddzloding");
            Assert.True(GameJob.Shown(table.Host, wait), wait);
            Assert.Equal("新桌匹配中...", table.Host.Text(wait + "/Sprite/text").Trim());
        }
    }

    /// <summary>A player in the lobby, shared by the device tests in the lobby.</summary>
    public class DeviceLobby : GameJob
    {
        public DeviceLobby()
        {
            Lobby("device01");
        }

        public Player.Host Host { get { return host; } }

        public void Click(string path)
        {
            ClickWhenReady(path);
        }
    }

    /// <summary>Job 15 in the lobby: voice settings saved and read back, a picture put on the system clipboard.</summary>
    public class DeviceLobbyTests : IClassFixture<DeviceLobby>
    {
        readonly DeviceLobby lobby;
        readonly Player.Host host;

        public DeviceLobbyTests(DeviceLobby lobby)
        {
            this.lobby = lobby;
            host = lobby.Host;
        }

        [Fact]
        public void MusicSwitchedOffIsSavedAndReadBack()
        {
            lobby.Click("GameWorld/Lobby/topright/btn_set");
            lobby.Click("GameWorld/Lobby/center/Panel/menu/btn_sound");
            Assert.True(host.Until(() => GameJob.Shown(host, "GameWorld/SetVoice/music_btn"), 300), "voice settings");
            Assert.True(host.Find("GameWorld/SetVoice/music_btn").GetComponent<UIToggle>().value);
            lobby.Click("GameWorld/SetVoice/music_btn");
            Assert.Equal(0f, PlayerPrefs.GetFloat("SetVoiceMediatorbg", 1f));
            Assert.Equal(0f, GameObject.Find("GameWorld").GetComponent<AudioSource>().volume);
            lobby.Click("GameWorld/SetVoice/btn_exit");
            Assert.True(host.Until(() => !GameJob.Shown(host, "GameWorld/SetVoice/music_btn"), 300), "closed");

            lobby.Click("GameWorld/Lobby/center/Panel/menu/btn_sound");
            Assert.True(host.Until(() => GameJob.Shown(host, "GameWorld/SetVoice/music_btn"), 300), "voice settings again");
            Assert.False(host.Find("GameWorld/SetVoice/music_btn").GetComponent<UIToggle>().value);
            Assert.True(host.Find("GameWorld/SetVoice/effect_btn").GetComponent<UIToggle>().value);
        }

        [Fact]
        public void PictureIsPutOnTheSystemClipboard()
        {
            byte[] png;
            using (Bitmap bmp = new Bitmap(9, 5))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                png = ms.ToArray();
            }
            Assert.False(OnClipboard(() => System.Windows.Forms.Clipboard.SetText("-")));
            bool? saved = null;
            GameFacade.Instance.SendNotification("save picture to clipboard", new PictureInfo(state => saved = state, png));
            Assert.True(saved);
            // (Mono's clipboard tells that it holds an image but does not give it back)
            Assert.True(OnClipboard(null));
        }

        /// <summary>Runs a clipboard call on a single-threaded apartment, then tells whether the clipboard holds an image.</summary>
        static bool OnClipboard(Action call)
        {
            bool image = false;
            Thread thread = new Thread(() =>
            {
                call?.Invoke();
                image = System.Windows.Forms.Clipboard.ContainsImage();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return image;
        }
    }

    /// <summary>Job 15 from the friend page's awards: a prize's share card carries its QR code and is saved to the desktop.</summary>
    public class DeviceShareCardTests : GameJob
    {
        [Fact]
        public void ShareCardShowsItsCodeAndIsSavedToTheDesktop()
        {
            const string award = "GameWorld/GetAward/";
            Lobby("sharer01");
            string[] before = Directory.Exists(GASavePicture.DesktopFolder) ? Directory.GetFiles(GASavePicture.DesktopFolder) : new string[0];
            ClickWhenReady("GameWorld/RoomType/RoomPanel/Friend");
            ClickWhenReady("GameWorld/RoomType/RoomPanel/FriendPage/btn_gold");
            ClickWhenReady(award + "AwardList/scrollview/gird/item0/BtnShowOff");
            Assert.True(host.Until(() => Shown(award + "Share/BtnDeskTop"), 300), "share card");
            Assert.NotNull(host.Find(award + "ShareUI/ErWeiMa").GetComponent<UITexture>().mainTexture);
            ClickWhenReady(award + "Share/BtnDeskTop");
            Assert.True(host.Until(() => AlertText() == "图片已保存到桌面", 300), "saved");
            Assert.Equal("保存到桌面", host.Text("GameWorld/Alert/base/Label_title"));
            foreach (string file in Directory.GetFiles(GASavePicture.DesktopFolder).Except(before))
                File.Delete(file);
        }
    }

    /// <summary>
    /// Job 15: a friend's invite on the system clipboard (its room number as the share text gives it) is
    /// read when the lobby's rooms show, the clipboard is cleaned and the player is taken to that room.
    /// </summary>
    public class DeviceClipboardTests : GameJob
    {
        [Fact]
        public void RoomNumberOnTheClipboardJoinsThatRoom()
        {
            Server.Tables.FriendRoom room;
            Server.Hall.Room hallRoom;
            Assert.Equal(0, server.Hall.NewFriendRoom(Register("inviter01", "牌友"), new[] { "FCREATE", "mcmj", "8", "1", "0", "", "0", "0", "0", "0" }, out room, out hallRoom));
            Register("invited01");

            Assert.True(host.Start());
            Assert.True(host.Until(() => Shown("GameWorld/Login/Panel_win/btn_login"), 900), "login screen");
            GUIUtility.systemCopyBuffer = "蒙村麻将 " + GATextManager.Instance.GetByID("330043", room.Number) + "\n三缺一";
            host.Type("GameWorld/Login/Panel_win/input_name", "invited01");
            host.Type("GameWorld/Login/Panel_win/input_pwd", "secret12");
            host.Click("GameWorld/Login/Panel_win/btn_login");

            GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            Assert.True(host.Until(() => game.CurGame != null && RenvoVio.BaseCom.FriendTable.GetCurFriendTableId() == room.Number, 1500), "at the friend table");
            Assert.Equal(string.Empty, GUIUtility.systemCopyBuffer);
        }
    }

    /// <summary>Job 13: while a voice message records at a table, the chat's meter shows the microphone's level.</summary>
    public class ChatVolumeTests : ChatTable
    {
        [Fact]
        public void RecordingShowsTheMicrophoneLevel()
        {
            Sit("volume01");
            Microphone.Hear(new[] { 0.45f, -0.3f, 0.1f, -0.45f });
            ChatView chat = (GameFacade.Instance.RetrieveMediator(ChatMediator.NAME) as ChatMediator).ViewComponent;
            UISprite meter = chat.micRecordVar.transform.Find("voice").GetComponent<UISprite>();
            UICamera.Press(chat.btnMicVar, true);
            Assert.True(host.Until(() => Math.Abs(meter.fillAmount - 0.45f) < 0.01f, 60), "level shown: " + meter.fillAmount);
            Microphone.Hear(new[] { 0.2f, -0.1f });
            Assert.True(host.Until(() => Math.Abs(meter.fillAmount - 0.2f) < 0.01f, 60), "level follows the voice: " + meter.fillAmount);
            UICamera.Press(chat.btnMicVar, false);
        }
    }
}
