/*
 * Builds the menu view for this mahjong variant over a given root transform and exposes it as its
 * concrete type. It also holds two text-id tables that the menu view reads by play-way. When the
 * player invites a friend, it composes a room address from a server config entry and the current
 * table id, then posts a public alert notification.
 */
using UnityEngine;

namespace CalneLor
{
    //蒙村麻将菜单处理类
    public class MengCunGameMenuMediator : GAGameMenuMediator
    {
        //玩法名称文字
        public static string[] wayNames = { "370003", "370004", "370004", "280099", "280100", "280101", "280131", "370005", "370006", "370007", string.Empty, string.Empty, "370008", "370009", "370010" };
        //分享玩法名称文字
        public static string[] wayShareNames = { "371005", "371006", "371006", "280071", "280098", "2800114", "280132", "371007", "371008", "371009", string.Empty, string.Empty, "371010", "371011", "371012" };

        public MengCunGameMenuMediator() { }
        //初始化视图
        public override void Func_InitViewComponent(Transform root)
        {
            // Assigning through ViewComponent stores the view that Mc_ViewComponent later casts
            // back to MengCunGameMenuView.
            ViewComponent = new MengCunGameMenuView(root);
        }

        public MengCunGameMenuView Mc_ViewComponent
        {
            // The `as` cast gives null when the stored view is of another type.
            get { return m_viewComponent as MengCunGameMenuView; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// 叫好友
        /// </summary>
        /// <param name="type"></param>
        protected override void Func_InviteFriend(int type)
        {
            GAMahjongGameProxy _gproxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            // Looks up a server config entry by numeric id; the indexer throws if that id is
            // absent.
            var config = PelleVex.GAAssetsManager.Instance.SvrConfig[100100026];
            string baseurl = config.url;
            string url = baseurl + "room=" + RenvoVio.BaseCom.FriendTable.GetCurFriendTableId();

            // The alert title and body come from the text table by id.
            SendNotification("AlertMediatorshow_message_public",
                 new PelleVex.AlertInfo(
                     PelleVex.GATextManager.Instance.GetByID("260008"),
                     PelleVex.GATextManager.Instance.GetByID("280026")
                     ));

        }
    }
}
