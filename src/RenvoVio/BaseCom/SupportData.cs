// SupportClient calls OnReply with each
// answer before the game's callback runs, so the lists below are filled when it reads them.
using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// Keeps what the support server's answers carry for the lobby screens: a done ('1') answer to
    /// one of these commands is read into its holder (recharge lists, favourable recharge, awards,
    /// tasks, month card, backpack, match tickets, user recall, agent code, the changed name and head) before the screen's callback, which
    /// reads the holder, runs. Other answers change nothing.
    /// </summary>
    public static class SupportData
    {
        private static readonly Dictionary<DataCommand, Action<string>> readers = new Dictionary<DataCommand, Action<string>>
        {
            { DataCommand.GetRechargeCommand, RechargeItemList.OnRechargeList },
            { DataCommand.VIPRequest, OnFavourableRecharge },
            { DataCommand.AVAILIABLEACTIVITYLISTS, AwardList.OnAwardList },
            { DataCommand.任务中心_请求任务列表, TaskList.OnTaskList },
            { DataCommand.QUERY_VIP_MONTH_CARD, OnMonthCard },
            { DataCommand.SUPPORT_REFRESH, UserBox.OnUserBox },
            { DataCommand.GETUsItemList, UserBox.OnUserBox },
            { DataCommand.S2CMD_GET_MATCH_TICKET_LIST, MatchTicketList.OnTicketList },
            { DataCommand.ClinetReport_ChangePlayerName, GameClient.OnNameChanged },
            { DataCommand.C2S_SaveHeadImage, GameClient.OnHeadChanged },
        };

        /// <summary>
        /// Readers of commands whose answer depends on the request's first parameter (its action):
        /// keyed by the command and that parameter ("" when there is none).
        /// </summary>
        private static readonly Dictionary<string, Action<string>> actionReaders = new Dictionary<string, Action<string>>
        {
            { DataCommand.move_adAwCi + ":0", UserReCall.OnUserReCall },
            { (DataCommand)77 + ":", FriendYhCode.OnYhCode },
            { DataCommand.CMD_SHARE_GIFT + ":0", ShareGift.OnShareGift },
        };

        /// <summary>
        /// Reads a done answer of a request whose first parameter was action (null: none).
        /// </summary>
        public static void OnReply(DataCommand command, string action, string reply)
        {
            Action<string> reader;
            if (!string.IsNullOrEmpty(reply) && reply[0] == '1' && actionReaders.TryGetValue(command + ":" + action, out reader))
            {
                reader(reply.Substring(1));
                return;
            }
            OnReply(command, reply);
        }

        /// <summary>
        /// Reads a done answer ("1" then the message) of a command that carries screen data.
        /// </summary>
        public static void OnReply(DataCommand command, string reply)
        {
            Action<string> reader;
            if (string.IsNullOrEmpty(reply) || reply[0] != '1' || !readers.TryGetValue(command, out reader))
            {
                return;
            }
            reader(reply.Substring(1));
        }

        /// <summary>
        /// "favourable recharge#recharge lists" (RechargeItem_Yh.OnRechargeYh, then
        /// RechargeItemList.OnRechargeList).
        /// </summary>
        private static void OnFavourableRecharge(string msg)
        {
            int split = msg.IndexOf('#');
            RechargeItem_Yh.OnRechargeYh(split >= 0 ? msg.Substring(0, split) : msg);
            if (split >= 0)
            {
                RechargeItemList.OnRechargeList(msg.Substring(split + 1));
            }
        }

        /// <summary>
        /// The month card, or "-" while the player has none on offer.
        /// </summary>
        private static void OnMonthCard(string msg)
        {
            VipMonthCard.my_card = msg == "-" ? null : VipMonthCard.Parse(msg);
        }
    }
}
