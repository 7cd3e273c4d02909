/*
 * Requests the match ticket list for the current GlobalVar.GAME_ID from the support server. On
 * success, it takes the list from MatchTicketList in the order set by sort_typeVar and sends it in
 * a TicketsMediatorInitList notification. SetSortType stores a new order and requests the list
 * again.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
namespace PelleVex
{
    public class GATicketsProxy : Proxy
    {
        public const string NAME = "TicketsProxy";
        public int sort_typeVar;//0表示最新排序 1表示报名人数排序
        public GATicketsProxy() : base(NAME){ }


        //通过游戏ID取得当前报名列表
        public void GetMatchTicketList()
        {
            List<string> dataList = new List<string>(2);
            dataList.Add(GlobalVar.GAME_ID);//游戏ID
            SupportConnect.SendToSupportServer(DataCommand.S2CMD_GET_MATCH_TICKET_LIST, dataList, OnGetMatchTicket);
        }

        public void OnGetMatchTicket(char result, string msg)
        {
            // Only the result '1' counts as success. Any other result sends nothing, and msg is
            // not used.
            if (result == '1')
            {
                List<MatchTicket> matchTicketList = MatchTicketList.GetMatchTicketList(sort_typeVar);
                this.SendNotification("TicketsMediatorInitList", matchTicketList);
            }
        }
        public void SetSortType(string type) {
            // int.Parse throws if the type text is not an integer.
            sort_typeVar = int.Parse(type);
            GetMatchTicketList();
        }
    }
    public class TicketVar {
        public int ticket_idVar;
        public string ticket_titleVar;
        public int ticket_icon_idVar;
        public int room_idVar;
        public string gameidVar;
        public int ex_timeVar;
        int get_timeVar;
        public int can_rebuyVar;
        public string match_reqVar;
        public string match_timeVar;
        public int match_closeVar;
        public int award_typeVar;
        public int award_topVar;
        public string award_descVar;
        /// <summary>
        /// New instances default their game id to the current GlobalVar.GAME_ID.
        /// </summary>
        public TicketVar() {
            gameidVar = GlobalVar.GAME_ID;
        }
    }
}
