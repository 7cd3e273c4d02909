/*
 * Declares a championship game type that adds nothing to its base class.
 */
namespace CalneLor
{
    public class GAMahjongChampionshipGame : GAChampionshipGameBase
    {
    }
}
