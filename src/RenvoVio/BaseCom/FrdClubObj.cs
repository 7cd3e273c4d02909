namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One friend club the player belongs to: its id and name, and its owner (agent) name and
    /// head picture url ("-" or empty when none).
    /// </summary>
    public class FrdClubObj
    {
        public int club_id;

        public string club_name = string.Empty;

        public string owner_name = string.Empty;

        public string owner_image = string.Empty;
    }
}
