/*
 * Numbers band modes 0 to 2, unlike Chat.Voice.BandMode's 8000 and 16000.
 */
namespace NSpeex
{
    public enum BandMode
    {
        Narrow = 0,
        Wide = 1,
        UltraWide = 2
    }
}
