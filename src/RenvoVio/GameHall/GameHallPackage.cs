/*
 * Declares a callback that receives a char result code and a message string.
 */
namespace RenvoVio.GameHall
{
    public delegate void SupportConnCallBack(char re_result, string msg);
}
