/*
 * Menu mediator that creates a YanShanGameMenuView and gives typed access to it through the shared
 * m_viewComponent field. It also holds two static tables of text IDs. YanShanGameMenuView passes
 * wayNames to GetWays when it builds the play-way text. Func_InviteFriend replaces the base
 * invite: it assembles a room share URL and then sends an alert notification built from two text
 * IDs.
 */
using PelleVex;
using ZXing;
using ZXing.QrCode;

namespace CalneLor
{
    public class YanShanGameMenuMediator : GAGameMenuMediator
    {        
        public YanShanGameMenuMediator() :
            base()
        {
        }

        public override void Func_InitViewComponent(UnityEngine.Transform root)
        {
            ViewComponent = new YanShanGameMenuView(root);
        }

        public YanShanGameMenuView Mc_ViewComponent
        {
            get
            {
                // An explicit cast, so it throws if the stored view is not a YanShanGameMenuView.
                return (YanShanGameMenuView)m_viewComponent;
            }
            set
            {
                m_viewComponent = value;
            }
        }

        /// <summary>
        /// Entries are text IDs resolved through GATextManager.GetByID. wayNames and wayShareNames
        /// both hold 14 entries, and their comments match position by position.
        /// </summary>
        public static string[] wayNames = { "380003"/*"四川玩法(180张)"*/, "380004"/*"江西玩法(132张)"*/, "380004"/*"江西玩法(132张)"*/, "280099"/*"幺鸡玩法1(45张)"*/, "280100"/*"幺鸡玩法2(40张)"*/, "280101"/*"幺鸡玩法3(36张)"*/, "280131"/*"斩混"*/, "380005"/*"海底捞月"*/
            , "380006"/*"天地胡"*/, "380007"/*"硬胡"*/,"380000"/*"吃碰不分"*/, "380001"/*"去风"*/,"380002"/*"去中发白"*/, "380008"/*"七对胡牌"*/};
        public static string[] wayShareNames = { "381008"/*"四川玩法(180张)"*/, "381009"/*"江西玩法(132张)"*/,
            "381009", "280071", "280098", "2800114"/*"幺鸡玩法3(36张)"*/, "280132", "381005"/*"海底捞月"*/,
            "381006"/*"天地胡"*/, "381007"/*"硬胡"*/,"381002"/*"吃碰不分"*/, "381003"/*"去风"*/, "381004"/*"去中发白"*/, "381010"/*"七对胡牌"*/
        };

        protected override void Func_InviteFriend(int type)
        {
            GAMahjongGameProxy proxy = this.Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;

            // Reads the server config entry with key 100100026u; its url is the base of the share
            // link.
            GAAssetsManager.Asset asset = GAAssetsManager.Instance.SvrConfig[100100026u];
            string url = asset.url;
            // The current friend table id becomes a query fragment. With id 123456 this gives
            // "room=123456".
            string gameId = "room=" + RenvoVio.BaseCom.FriendTable.GetCurFriendTableId();
           
            string title = string.Empty;
            string desc = string.Empty;
            string playName = string.Empty;
            
            // The base URL has the room fragment appended directly, with no separator added here.
            string shareUrl = url + gameId;

            // Whichever mediator lists this notification name receives it, and the AlertInfo is
            // built from the text for the two IDs.
            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280026")));
        }
    }
}
