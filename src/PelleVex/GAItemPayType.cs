namespace PelleVex
{
    /// <summary>
    /// One row of the cz_net_type config (id, describe, icon index, button text, icon url, url):
    /// a pay channel button of the store. An icon index of 0 shows the channel closed.
    /// </summary>
    public class GAItemPayType
    {
        public int IdVar;

        public string Type_lablenameVar;

        public int OpenVar;

        public string SpNameVar;

        public string DisAblenameVar;

        public string UrlVar;

        public GAItemPayType(int id, string describe, int icon_index, string button_text, string icon_url, string url)
        {
            IdVar = id;
            Type_lablenameVar = describe;
            OpenVar = icon_index;
            SpNameVar = button_text;
            DisAblenameVar = icon_url;
            UrlVar = url;
        }
    }
}
