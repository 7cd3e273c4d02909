namespace PelleVex
{
    /// <summary>Body of "oper network delay": the alert's title and text about the slow connection.</summary>
    public class NetWorkDelayData
    {
        public NetWorkDelayData(string title, string msg)
        {
            TitleVar = title;
            MsgVar = msg;
        }

        public string TitleVar { get; set; }

        public string MsgVar { get; set; }
    }
}
