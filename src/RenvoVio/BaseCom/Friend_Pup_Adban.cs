namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The friend hall's pop-up banner (a sign-in picture, version pic_vesion, opening link_url;
    /// "-" for none).
    /// </summary>
    public class Friend_Pup_Adban
    {
        public int pic_vesion;

        public string link_url = "-";
    }
}
