/*
 * Declares a friends game type that adds nothing to its base class.
 */
namespace CalneLor
{
    public class GAFriendsGame : GAFriendsGameBase
    {
    }
}
