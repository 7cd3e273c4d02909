namespace PelleVex
{
    /// <summary>
    /// All fields, including quantity, time and state, are strings; callers convert them to other
    /// types as needed.
    /// </summary>
    public class OrdersItem
    {
        /// <summary>
        ///  ID
        /// </summary>
        public string OrdersID;

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrdersNumber;

        /// <summary>
        /// 商品ID
        /// </summary>
        public string PrizeID;

        /// <summary>
        ///  名称
        /// </summary>
        public string PrizeName;
        /// <summary>
        ///  价值
        /// </summary>
        public string PrizeValue;
        /// <summary>
        ///  数量
        /// </summary>
        public string PrizeNum;
        /// <summary>
        /// 订单时间
        /// </summary>
        public string OrdersTime;
        /// <summary>
        /// 订单状态
        /// </summary>
        public string OrdersState;
        /// <summary>
        ///  领取渠道
        /// </summary>
        public string Channel;
        /// <summary>
        /// 订单图标资源
        /// </summary>
        public string OrdersIcon;
    }

    /// <summary>
    /// ExpressInfo repeats OrdersID and OrdersNumber so a courier record can be matched to its
    /// OrdersItem.
    /// </summary>
    public class ExpressInfo
    {
        public string PrizeName;
        public string OrdersID;
        public string PrizeValue;
        public string CourierCompany;
        public string CourierID;
        public string OrdersNumber;
        public string OrderNote;
    }
}
