/*
 * Holds one prize's full record as public string fields, so value, sales, inventory, clicks and
 * timer fields come in as text and must be parsed before any arithmetic or comparison.
 */
namespace PelleVex
{
    public class Detail
    {
        public string PrizeID;
        public string PrizeName;
        public string PrizeValue;
        public string PrizeType;
        public string LImageVersion;
        public string SImageVersion;
        public string BImageVersion;
        public string DImageVersion;
        public string Sales;
        public string Inventory;
        public string Clicks;
        public string SalesValue;
        public string SalesTimer;
        public string SalesRemainingTimer;
        public string PrizeVirtual;
        public string Note;
        public string ShareNote;
        public string ShareReward;
        public string SupplierID;
        public string Evaluation;
        public string Frequency;
        public string LimitOfdays;
        public string AgreementPrice;
        /// <summary>
        /// Set when each instance is constructed by appending "/jpImg/" to GAEntry.getIconPath, so
        /// a later change to that value reaches only objects created afterwards.
        /// </summary>
        public string url = GAEntry.getIconPath + "/jpImg/";
    }
}
