/*
 * Declares a four-player game type that adds nothing to its base class.
 */
namespace CalneLor
{
    public class GAFourPeopleGame : GAFourPeopleGameBase
    {
    }
}
