using System.Collections.Generic;
using System.Xml.Linq;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// Provinces, cities and areas of the "area" config, and the one the player is picking.
    /// The config is XML: province elements holding city elements holding area elements, each
    /// with the attributes id, name and smallname (short name, provinces and cities).
    /// </summary>
    public class AddressProxy : Proxy
    {
        public new const string NAME = "AddressProxy";

        private Dictionary<string, AddressInfo> _provinces = new Dictionary<string, AddressInfo>();
        private Dictionary<string, AddressInfo> _citys = new Dictionary<string, AddressInfo>();
        private Dictionary<string, AddressInfo> _areas = new Dictionary<string, AddressInfo>();

        /// <summary>Ids of the province, city and area picked so far (empty: none).</summary>
        public string CurProvince = string.Empty;
        public string CurCity = string.Empty;
        public string CurArea = string.Empty;

        public AddressProxy() : base(NAME)
        {
        }

        public Dictionary<string, AddressInfo> Provinces
        {
            get { return _provinces; }
        }

        /// <summary>Every city of every province, by id.</summary>
        public Dictionary<string, AddressInfo> Citys
        {
            get { return _citys; }
        }

        /// <summary>Every area of every city, by id.</summary>
        public Dictionary<string, AddressInfo> Area
        {
            get { return _areas; }
        }

        /// <summary>The picked place as it reads: province, city and area names.</summary>
        public string Address
        {
            get
            {
                string text = string.Empty;
                AddressInfo info;
                if (!string.IsNullOrEmpty(CurProvince) && _provinces.TryGetValue(CurProvince, out info))
                {
                    text += info.SmallNameVar;
                }
                if (!string.IsNullOrEmpty(CurCity) && _citys.TryGetValue(CurCity, out info))
                {
                    text += info.NameVar;
                }
                if (!string.IsNullOrEmpty(CurArea) && _areas.TryGetValue(CurArea, out info))
                {
                    text += info.NameVar;
                }
                return text;
            }
        }

        /// <summary>Reads the area config; a second call with the data loaded does nothing.</summary>
        public void InitData(string xml)
        {
            if (_provinces.Count > 0 || string.IsNullOrEmpty(xml))
            {
                return;
            }

            XElement root = XElement.Parse(xml);
            foreach (XElement province in root.Elements("province"))
            {
                AddressInfo p = Read(province);
                _provinces[p.IDVar] = p;
                foreach (XElement city in province.Elements("city"))
                {
                    AddressInfo c = Read(city);
                    _citys[c.IDVar] = c;
                    foreach (XElement area in city.Elements("area"))
                    {
                        AddressInfo a = Read(area);
                        _areas[a.IDVar] = a;
                    }
                }
            }
        }

        private static AddressInfo Read(XElement element)
        {
            string id = (string)element.Attribute("id") ?? string.Empty;
            string name = (string)element.Attribute("name") ?? string.Empty;
            string smallName = (string)element.Attribute("smallname") ?? name;
            return new AddressInfo(id.Trim(), name.Trim(), smallName.Trim(), element);
        }

        /// <summary>The cities of a province.</summary>
        public Dictionary<string, AddressInfo> GetCitys(string provinceId)
        {
            return Children(_provinces, provinceId, "city");
        }

        /// <summary>The areas of a city.</summary>
        public Dictionary<string, AddressInfo> GetAreas(string cityId)
        {
            return Children(_citys, cityId, "area");
        }

        private static Dictionary<string, AddressInfo> Children(Dictionary<string, AddressInfo> parents, string id, string kind)
        {
            Dictionary<string, AddressInfo> children = new Dictionary<string, AddressInfo>();
            AddressInfo parent;
            if (id != null && parents.TryGetValue(id, out parent) && parent.XMLVar != null)
            {
                foreach (XElement child in parent.XMLVar.Elements(kind))
                {
                    AddressInfo info = Read(child);
                    children[info.IDVar] = info;
                }
            }
            return children;
        }

        /// <summary>Forgets the place being picked.</summary>
        public void ReSetData()
        {
            CurProvince = string.Empty;
            CurCity = string.Empty;
            CurArea = string.Empty;
        }

        /// <summary>A place name as the player's info keeps it: without its spaces.</summary>
        public static string DealString(string name)
        {
            return string.IsNullOrEmpty(name) ? string.Empty : name.Replace(" ", string.Empty).Trim();
        }
    }
}
