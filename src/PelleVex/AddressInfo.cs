/*
 * Holds one address entry: an id, a name, a shorter name and an XElement, each exposed through a
 * read-write property.
 */
namespace PelleVex
{
using System.Xml.Linq;
using XLua;

    /// <summary>
    /// 地址信息
    /// </summary>
    public class AddressInfo
    {
        /// <summary>
        /// 地址ID
        /// </summary>
        private string _idVar;

        /// <summary>
        /// 地址名称
        /// </summary>
        private string _nameVar;

        /// <summary>
        /// 简称
        /// </summary>
        private string _smallNameVar;

        /// <summary>
        /// 地址XML
        /// </summary>
        private XElement _element;

        [Hotfix]
        public AddressInfo()
        {
            // Leaves _element null, so XMLVar returns null for an instance built this way.
            _idVar = string.Empty;
            _nameVar = string.Empty;
            _smallNameVar = string.Empty;
        }
        [Hotfix]
        public AddressInfo(string id, string name, string smallName, XElement element)
        {
            _idVar = string.Empty;
            _nameVar = string.Empty;
            _smallNameVar = string.Empty;
            // The empty defaults above are replaced at once by the arguments, so null arguments
            // give null fields, not empty strings.
            _idVar = id;
            _nameVar = name;
            _smallNameVar = smallName;
            _element = element;
            function_ls_ios();
        }

        public void function_ls_ios()
        {
        }

        /// <summary>
        /// id
        /// </summary>
        [Hotfix]
        public string IDVar
        {
            get { return _idVar; }
            set { _idVar = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        [Hotfix]
        public string NameVar
        {
            get { return _nameVar; }
            set { _nameVar = value; }
        }

        /// <summary>
        /// 更小名称
        /// </summary>
        [Hotfix]
        public string SmallNameVar
        {
            get { return _smallNameVar; }
            set { _smallNameVar = value; }
        }

        /// <summary>
        /// xml
        /// </summary>
        [Hotfix]
        public XElement XMLVar
        {
            // Returns the element as stored without reading the id or names from it, so the string
            // properties are set separately and can differ from it once changed.
            get { return _element; }
            set { _element = value; }
        }
    }
}
