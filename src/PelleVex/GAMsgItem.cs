namespace PelleVex
{
    /// <summary>One message of the hall inbox: id, read flag, kind (0 notice, else message), title, time and body.</summary>
    public class GAMsgItem
    {
        public int IdVar { get; set; }

        /// <summary>1 once the message has been read.</summary>
        public int IreadVar { get; set; }

        public int IMsgTypeVar { get; set; }

        public string MsgTitleVar { get; set; }

        public string MsgTimeVar { get; set; }

        public string MsgBodyVar { get; set; }
    }
}
