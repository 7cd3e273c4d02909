namespace PelleVex
{
    /// <summary>
    /// Names of the mall's pages as GAMallView tracks the one shown (its _panelVar keys).
    /// </summary>
    public static class ConstantManager
    {
        public const string Mall_MainPage = "MainPanel";

        /// <summary>
        /// The main page with its left category menu open.
        /// </summary>
        public const string Mall_MainPage_LeftCategory = "MainPanel/LeftCategory";
    }
}
