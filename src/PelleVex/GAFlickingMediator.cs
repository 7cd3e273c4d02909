
namespace PelleVex
{
    /// <summary>
    /// 任务界面notice
    /// </summary>
    public partial class GAFlickingMediator
    {
        /// <summary>
        /// Every notice name below begins with this prefix, so the string values must stay distinct
        /// from other mediators' notices or the wrong handler will react.
        /// </summary>
        public const string NAME = "FlickingMediator";

        /// <summary>
        /// 加载界面
        /// </summary>
        public const string LOAD = "FlickingMediatorload";

        /// <summary>
        /// 显示界面
        /// </summary>
        public const string SHOW = "FlickingMediatorshow";

        /// <summary>
        /// 关闭界面
        /// </summary>
        public const string CLOSE = "FlickingMediatorclose";

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public const string HIDE = "FlickingMediatorhide";

        /// <summary>
        /// 摧毁界面
        /// </summary>
        public const string DESTROY = "FlickingMediatordestroy";

        /// <summary>
        /// 扫码界面
        /// </summary>
        public const string GETSCANNING = "FlickingMediatorgetscanning";

        /// <summary>
        /// 领取任务界面
        /// </summary>
        public const string PICKUPTHETASK = "FlickingMediatorPick up the task";

        /// <summary>
        /// 活动结束界面
        /// </summary>
        public const string ENDACTIVITY = "FlickingMediatorEndActivity";

        /// <summary>
        /// 兑换界面
        /// </summary>
        public const string EXCHANGE = "FlickingMediatorexchange";

        /// <summary>
        /// 多次兑换奖励成功提示
        /// </summary>
        public const string REFRESHSUCCESS = "FlickingMediatorrefreshsuccess";

        /// <summary>
        /// 旋转
        /// </summary>
        public const string ROTATE = "FlickingMediatorRotate";
    }
}
