/*
 * Gives band modes the values 8000 and 16000, so the default 0 matches neither.
 */
namespace Chat.Voice
{

    public enum BandMode
    {
        Narrow = 8000,
        Wide = 16000,
    }

}
