/*
 * Forwards messages from the base client message layer: general messages go to
 * ClientMessageEvent.addMessage, while table messages and table setup go to XDataMessage keyed by
 * table id.
 */
using System;
using System.Net.Sockets;
using XLua;
using RenvoVio.BaseCom;
using UnityEngine;

namespace RenvoVio.GameHall
{
    [LuaCallCSharp]
    public class ClientMessage : BaseCom.ClientMessage
    {
        public ClientMessage() : base()
        {

        }

        public override void On_ClientMsgEvent(String msg)
        {
            ClientMessageEvent.addMessage(msg);
        }
        public override void On_TableMsgEvent(Int32 tableid, String msg)
        {
            XDataMessage.AddTableMessage(tableid, msg);
        }

        public override void Init_TableMsgEvent(Int32 tableid)
        {
            XDataMessage.InitTableMessage(tableid);
        }
    }
}
