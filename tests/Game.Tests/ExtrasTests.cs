/*
 * Runs end-to-end tests of the extras. The picture tests call the save-to-desktop command directly
 * and read its result through the callback passed in its PictureInfo. The Animal Run and mahjong
 * playback tests start a server on the repository's data folder and a game host from NewHost, then
 * drive the UI by object path and poll with host.Until. The Animal Run test logs in on the login
 * screen, loads the game's configs and fills the room proxy's fields before sending "select game".
 * The playback tests fill FrdGameRecList with a record, its hand and its video before the playback
 * screen opens: the mahjong test builds them in code, while the poker test asks the server for
 * them in turn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PelleVex;
using PureMVC.Patterns;
using RenvoVio.BaseCom;
using Xunit;

namespace Game.Tests
{
    /// <summary>Helpers of the extras' tests (Animal Run, pictures, playback).</summary>
    static class Extras
    {
        /// <summary>
        /// Each host gets its own folder under the temp path, named with a new GUID, so runs don't
        /// share files; the test fails at once if Start returns false.
        /// </summary>
        public static Player.Host NewHost()
        {
            Player.Host host = new Player.Host(Path.Combine(Path.GetTempPath(), "extras-tests-" + Guid.NewGuid().ToString("N")));
            Assert.True(host.Start());
            return host;
        }
    }

    /// <summary>Saving a picture to the desktop folder (job 15), through the game's own command.</summary>
    public class ExtrasPictureTests
    {
        /// <summary>
        /// Draws a width-by-height bitmap filled with one colour and returns its bytes encoded as
        /// PNG.
        /// </summary>
        static byte[] Png(int width, int height)
        {
            using (Bitmap bmp = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.SeaGreen);
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        [Fact]
        public void SavePictureToDesktopWritesThePictureAsPng()
        {
            // The files already in the folder are listed first, so the one the command writes can
            // be picked out afterwards as the single new file.
            string folder = GASavePicture.DesktopFolder;
            Directory.CreateDirectory(folder);
            string[] before = Directory.GetFiles(folder);
            // Stays null until the command calls back, so the asserts can tell a callback of true
            // from one of false or no callback at all.
            bool? saved = null;

            // The assert right after Execute expects the callback to have run by the time Execute
            // returns.
            new GASavePictureToDesktopCmd().Execute(new Notification("save picture to desktop",
                new PictureInfo(state => saved = state, Png(12, 7))));

            Assert.True(saved);
            string file = Directory.GetFiles(folder).Except(before).Single();
            try
            {
                // Reopening the file and checking its format and its 12 by 7 size shows that it
                // decodes as the same picture, not only that it has a .png name.
                Assert.Equal(".png", Path.GetExtension(file));
                using (Bitmap back = new Bitmap(file))
                {
                    Assert.Equal(ImageFormat.Png, back.RawFormat);
                    Assert.Equal(new Size(12, 7), back.Size);
                }
            }
            finally
            {
                // Deleting the file in finally leaves the desktop folder as it was, even when an
                // assert fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void BrokenPictureIsReportedNotSaved()
        {
            bool? saved = null;
            // Three bytes are no image, so the command must report false through the callback.
            new GASavePictureToDesktopCmd().Execute(new Notification("save picture to desktop",
                new PictureInfo(state => saved = state, new byte[] { 1, 2, 3 })));
            Assert.False(saved);
        }
    }

    /// <summary>
    /// Animal Run (job 8) from the player's start: the game is chosen as the lobby's room screen
    /// chooses one (its configs, then the room); a stake on two animals is sent with "start
    /// now", the server runs the race and pays the account the winner's stake times its odds.
    /// </summary>
    public class ExtrasAnimalRunTests
    {
        [Fact]
        public void AnimalRunOpensAndPlaysARound()
        {
            // Silences the server's log for this run.
            Server.Net.Log.Quiet = true;
            using (Server.Program.Host server = Server.Program.Start(Path.Combine(GameJob.RepoDir(), "data")))
            {
                string error;
                // Registers directly through the server's accounts; error stays null when
                // registration succeeds.
                server.Accounts.Register("runner01", "secret12", "测试", "-", "-", "pc", out error);
                Assert.Null(error);
                Player.Host host = Extras.NewHost();
                Assert.True(host.Until(() => GameJob.Shown(host, "GameWorld/Login/Panel_win/btn_login"), 900), "login screen");
                host.Type("GameWorld/Login/Panel_win/input_name", "runner01");
                host.Type("GameWorld/Login/Panel_win/input_pwd", "secret12");
                host.Click("GameWorld/Login/Panel_win/btn_login");
                Assert.True(host.Until(() => GameJob.Shown(host, "GameWorld/Lobby"), 900), "lobby");

                // The game id is set before the config check so that Animal Run's configs are the
                // ones checked; the callback only flags that the check ran.
                RenvoVio.GameHall.XDataMessage.InitGameID("dwkp");
                bool configs = false;
                GAAssetsManager.Instance.CheckUpdateList((update, size) => configs = true);
                Assert.True(host.Until(() => configs, 300), "Animal Run's configs");
                // Fills the room proxy as the lobby's room screen does before "select game": game
                // dwkp, room 0, with an empty code and an empty match signup.
                GARoomProxy room = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
                room.gameidVar = "dwkp";
                room.roomidVar = "0";
                room.codeVar = string.Empty;
                room.match_signupVar = string.Empty;
                GameFacade.Instance.SendNotification("select game");

                const string ui = "GameWorld/Animalrun/UIPart/";
                // The round's bets open when the table's deal arrives.
                Assert.True(host.Until(() => ZenvaNo.GAAnimalRunProxy.isGameAnimationPlay, 900), "bets open");
                Assert.True(host.Until(() => host.Text(ui + "Bottom/Button/AnimalGroup/Animal0/Panel/Label") == "x2", 300), "odds");
                Assert.Equal("x12", host.Text(ui + "Bottom/Button/AnimalGroup/Animal5/Panel/Label"));
                // The record count before the round; a larger count later means the race result
                // has come in.
                int rounds = RenvoVio.Client_Animal.TableWin.GetGameReco().Count;

                // One click on animal 0 and two on animal 3. At 10 per click that stakes 10 and
                // 20, 30 in all, and the gold label shows this 30 taken off the start money.
                host.Click(ui + "Bottom/Button/AnimalGroup/Animal0");
                host.Click(ui + "Bottom/Button/AnimalGroup/Animal3");
                host.Click(ui + "Bottom/Button/AnimalGroup/Animal3");
                Assert.Equal("10", host.Text(ui + "Bottom/Number/Number0/Label"));
                Assert.Equal((Server.Hall.Accounts.StartMoney - 30).ToString(), host.Text(ui + "Top/Gold/Label"));
                Assert.True(GameJob.Shown(host, ui + "Center/BeforeStart/StartNow"));
                host.Click(ui + "Center/BeforeStart/StartNow");

                Assert.True(host.Until(() => RenvoVio.Client_Animal.TableWin.GetGameReco().Count > rounds, 600), "race");
                // 10 on animal 0 (x2) and 20 on animal 3 (x6): the winner's stake comes back times its odds.
                int winner = RenvoVio.Client_Animal.TableWin.GetGameReco().Last();
                // For example, a win by animal 3 leaves StartMoney − 30 + 120, and a win by animal
                // 5 leaves StartMoney − 30.
                int payout = winner == 0 ? 20 : winner == 3 ? 120 : 0;
                string money = (Server.Hall.Accounts.StartMoney - 30 + payout).ToString();
                Assert.Equal(money, server.Accounts.FindByName("runner01").Money.ToString());
                // the next round clears the stakes; its table gold is the seat's money after the race (never the amount on entering)
                Assert.True(host.Until(() => host.Text(ui + "Bottom/Number/Number0/Label") == "0", 1200), "next round");
                // Only a short wait of 30 is allowed, since the gold should already be right when
                // the stakes clear; on failure the message shows both values.
                Assert.True(host.Until(() => host.Text(ui + "Top/Gold/Label") == money, 30),
                    "table gold " + host.Text(ui + "Top/Gold/Label") + ", not " + money);
            }
        }
    }

    /// <summary>
    /// Playback of a mahjong record (job 14): the record and its hand's video are handed to the
    /// record store as the friend hall gives them (the server stand-in keeps no records), then
    /// the playback screen opens on it and steps through the discards.
    /// </summary>
    public class ExtrasPlaybackTests
    {
        /// <summary>
        /// Splits a string into two-character tile codes; a trailing odd character is dropped, and
        /// an empty string gives an empty list.
        /// </summary>
        static List<string> Tiles(string s)
        {
            List<string> l = new List<string>();
            for (int i = 0; i + 1 < s.Length; i += 2)
                l.Add(s.Substring(i, 2));
            return l;
        }

        [Fact]
        public void MahjongRecordIsPlayedBackStepByStep()
        {
            Server.Net.Log.Quiet = true;
            using (Server.Program.Start(Path.Combine(GameJob.RepoDir(), "data")))
            {
                Player.Host host = Extras.NewHost();
                Assert.True(host.Until(() => GameJob.Shown(host, "GameWorld/Login/Panel_win/btn_login"), 900), "login screen");

                // Four seats deal 13 tiles each; seats 0, 1 and 2 each discard their first tile; a drawn hand.
                string[] dealt = { "11121314151617181921222324", "31323334353637383941414243", "25262728292526272829444445", "11121314151617181921222324" };
                // The video has three steps, one per discarding seat, and the dealt hands go in
                // site_cards.
                FrdGamePartVideo video = new FrdGamePartVideo
                {
                    game_time = "2026-12-14 10:00:00",
                    game_init_data = new[] { 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0 },
                    site_cards = dealt,
                    game_end_data = new[] { -1, -1 },
                };
                // Only the discarding seat's hand is shortened, by its first tile; the other
                // seats' hands are listed as dealt.
                for (int seat = 0; seat < 3; seat++)
                {
                    FrdGamePartVideoStep step = new FrdGamePartVideoStep { cur_play_site = seat, cur_action = 7, cur_card = dealt[seat].Substring(0, 2),
                        hand_cards = new List<string>[4], showhand_cards = new List<MjVideoShowHand>[4] };
                    for (int k = 0; k < 4; k++)
                    {
                        step.hand_cards[k] = Tiles(k == seat ? dealt[k].Substring(2) : dealt[k]);
                        step.showhand_cards[k] = new List<MjVideoShowHand>();
                    }
                    video.step_list.Add(step);
                }
                FrdGameRecObj rec = new FrdGameRecObj { rec_id = 7, gameid = "mcmj", gamename = "蒙村麻将", roomnum = "654321", site_count = 4,
                    view_player_uname = new[] { "东家", "南家", "西家", "北家" }, view_play_userid = new[] { "1", "2", "3", "4" }, view_player_image = new[] { "-", "-", "-", "-" } };
                // The part's rec_id and video_code are the same values set on the playback proxy
                // below.
                rec.part_list.Add(new FrdGameRecPartItem { rec_id = 7, video_code = "123456", view_part_score = new int[4], part_video = video });
                FrdGameRecList.AddGameRec(rec);

                // The proxy's record id and video code pick the record added above, so they must
                // be set before the load notification is sent.
                PlayBackProxy playback = GameFacade.Instance.RetrieveProxy(PlayBackProxy.NAME) as PlayBackProxy;
                playback.iRecordID = 7;
                playback.video_code = "123456";
                GameFacade.Instance.SendNotification("MahjongPlayBackMediatorload");

                const string ui = "GameWorld/mahjongplayback/";
                Assert.True(host.Until(() => GameJob.Shown(host, ui + "bottom/root/btnNext"), 300), "playback screen");
                Assert.Contains("654321", host.Text(ui + "roominfo/title/description/Label"));
                // The seat's name comes from view_player_uname[1].
                Assert.Equal("南家", host.Text(ui + "desk/seats/1/info/name"));

                host.Click(ui + "bottom/root/btnNext");
                Assert.True(host.Until(() => host.Text(ui + "center/step/Label") == "第1步", 90), "step 1");
                // Runs 30 frames between the clicks so that step 1 has time to play out before the
                // next step is asked for.
                host.Frames(30);
                host.Click(ui + "bottom/root/btnNext");
                Assert.True(host.Until(() => host.Text(ui + "center/step/Label") == "第2步", 90), "step 2");
                // Seat 1 has put out its 31: its hand now starts at 32.
                Assert.Equal("m32", host.Find(ui + "desk/seats/1/hand/0").GetComponent<UISprite>().spriteName);
            }
        }
    }

    /// <summary>
    /// Playback of a poker record (job 14): a Dou Di Zhu hand played at the player's friend room (joined by its
    /// number) is kept by the server; its record, hand and video come from the hall, and the poker playback
    /// screen steps through the plays.
    /// </summary>
    public class ExtrasPokerPlaybackTests : PokerTableJob
    {
        [Fact]
        public void DdzHandIsPlayedBackFromTheServersRecord()
        {
            // A short bot delay keeps the bots' turns from slowing the hand.
            Server.Tables.Table.BotDelay = 0.02;
            Login();
            LoadGame("ddz");
            Server.Tables.FriendRoom room;
            Server.Hall.Room hallRoom;
            // NewFriendRoom returns 0 on success and hands back the room; the client joins it by
            // its Number.
            Assert.Equal(0, server.Hall.NewFriendRoom(server.Accounts.FindByName("poker01"), new[] { "FCREATE", "ddz", "8", "1", "0", "", "0", "0", "0", "0" }, out room, out hallRoom));
            GameFacade.Instance.SendNotification("fastjoinfriendtable", room.Number);
            Assert.True(host.Until(() => FriendTable.GetCurFriendTableId() == room.Number && Shown(host.Find("GameWorld/Ddzmenu/ThreePeople/anchorbtm/friendtablebuttons/btnready")), 1500), "at the friend table");
            Tap("GameWorld/Ddzmenu/ThreePeople/anchorbtm/friendtablebuttons/btnready");
            // 17 cards is each seat's Dou Di Zhu deal before the 3 bottom cards.
            AutoPlayOnceDealt(17);
            Assert.True(host.Until(() => FriendTable.GetGameCount() == 1, 4500), "hand played");

            // Each request returns 0 when it is sent, and its answer reaches FrdGameRecList later,
            // hence the poll after each one. The order is list, then hands, then video, since each
            // request needs an id from the answer before it.
            Assert.Equal(0, FrdGameRecList.StartGetGameRecList());
            Assert.True(host.Until(() => FrdGameRecList.GetFrdGameRecList().Count == 1, 300), "record list");
            FrdGameRecObj rec = FrdGameRecList.GetFrdGameRecList()[0];
            Assert.Equal("ddz", rec.gameid);
            Assert.Equal(0, FrdGameRecList.StartGetGameRecPartInfo(rec.rec_id));
            Assert.True(host.Until(() => FrdGameRecList.GetFrdGameRecObj(rec.rec_id).part_list.Count == 1, 300), "hands of the record");
            FrdGameRecPartItem part = FrdGameRecList.GetFrdGameRecObj(rec.rec_id).part_list[0];
            Assert.Equal(0, FrdGameRecList.StartGetGameRecPartVideo(part.video_code));
            Assert.True(host.Until(() => FrdGameRecList.GetFrdGamePartItem(part.video_code).part_video != null, 300), "video");
            FrdGamePartVideo video = FrdGameRecList.GetFrdGamePartItem(part.video_code).part_video;
            // the landlord (who leads) holds the 3 bottom cards: 54 cards in all
            FrdGamePartVideoStep first = video.step_list[0];
            Assert.Equal(video.game_init_data[0], first.cur_play_site);
            // The cards in site_cards are comma-separated: three hands of 17 plus the 3 bottom
            // cards make 54.
            Assert.Equal(54, video.site_cards.Sum(c => c.Split(',').Length));
            // the last play empties a hand
            Assert.Contains(video.step_list.Last().hand_cards, h => h.Count == 0);

            // the video's answer opens its playback (GARecordMediator)
            const string ui = "GameWorld/PokerPlayback/";
            Assert.True(host.Until(() => Shown(host.Find(ui + "Menu/center/stepProgress/btnNext")), 300), "playback screen");
            Assert.Contains(room.Number, host.Text(ui + "Menu/Top/roomInfo/3people/roominfo"));
            // The seat names follow the three-player layout. The hand nodes and the played-card
            // nodes spell the side names with different case, hence the two arrays.
            string seat = new[] { "center", "righttop", "lefttop" }[first.cur_play_site];
            // The leader starts with 20 cards (17 + 3); after step 1 it holds 20 minus the cards
            // of its first play, which then appear in its played-card grid.
            Assert.Equal(20, host.Find(ui + "Handpoker/ThreePeople/" + seat + "/handpoker").transform.childCount);
            Tap(ui + "Menu/center/stepProgress/btnNext");
            Assert.True(host.Until(() => host.Text(ui + "Menu/center/stepProgress/Slider/Thumb/Label") == "1", 90), "step 1");
            Assert.Equal(20 - first.cur_card.Split(',').Length, host.Find(ui + "Handpoker/ThreePeople/" + seat + "/handpoker").transform.childCount);
            string played = new[] { "center", "rightTop", "leftTop" }[first.cur_play_site];
            Assert.Equal(first.cur_card.Split(',').Length, host.Find(ui + "SendPoker/ThreePeople/" + played + "/card/gird").transform.childCount);
        }
    }
}
