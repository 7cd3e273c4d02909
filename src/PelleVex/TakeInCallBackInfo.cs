/*
 * Carries a table id together with an error code and its error text.
 */
namespace PelleVex
{
    public class TakeInCallBackInfo
    {
        public int tableId;
        public int errorCode;
        public string errorInfo;
    }
}
