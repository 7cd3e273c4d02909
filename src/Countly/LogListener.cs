/*
 * Declares one log method that receives a line of text.
 */
namespace Countly
{
    public interface LogListener
    {
        void log(string logText);
    }
}
