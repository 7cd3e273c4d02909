namespace PelleVex
{
    /// <summary>
    /// A recharge order saved in PlayerPrefs slot "czOrder" + index ("channel,userid,order") whose
    /// result was not seen; DelayOrderManage sends it again to the support server.
    /// </summary>
    public class GACzDelayOrder
    {
        public int IndexVar;

        public string ChannelVar;

        public string UseridVar;

        public string OrderVar;

        public GACzDelayOrder(int index, string channel, string userid, string order)
        {
            IndexVar = index;
            ChannelVar = channel;
            UseridVar = userid;
            OrderVar = order;
        }
    }
}
