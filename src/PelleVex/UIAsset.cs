namespace PelleVex
{
    /// <summary>
    /// One screen of the uilist config: its id, name, download URL and version (-1: never cached).
    /// </summary>
    public class UIAsset
    {
        private GAUILib _id;
        private string _name;
        private string _url;
        private int _version;

        public UIAsset(uint id, string name, string url, int version)
        {
            _id = (GAUILib)id;
            _name = name;
            _url = url;
            _version = version;
        }

        public GAUILib ID
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Url
        {
            get { return _url; }
        }

        public int Version
        {
            get { return _version; }
        }
    }
}
