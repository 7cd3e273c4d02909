/*
 * Holds the title, link, description and icon bytes for one share as read-write properties; the
 * constructor stores them and then calls function_ShareWxData_ios, whose body is empty.
 */
namespace PelleVex
{
    using System.Drawing.Imaging;

    public class ShareWxData
    {
        public ShareWxData(string title, string url, string description, byte[] arr)
        {
            // These empty defaults are overwritten right away, so a null argument leaves its field
            // null.
            this.urlVar = string.Empty;
            this.titleVar = string.Empty;
            this.descriptionVar = string.Empty;
            this.titleVar = title;
            this.urlVar = url;
            this.descriptionVar = description;
            // The array reference is stored as is, so later changes the caller makes to it show
            // through IconarrVar.
            this.iconarrVar = arr;
            this.function_ShareWxData_ios();
        }

        public string UrlVar
        {
            get
            {
                return this.urlVar;
            }
            set
            {
                this.urlVar = value;
            }
        }

        public string TitleVar
        {
            get
            {
                return this.titleVar;
            }
            set
            {
                this.titleVar = value;
            }
        }

        public string DescriptionVar
        {
            get
            {
                return this.descriptionVar;
            }
            set
            {
                this.descriptionVar = value;
            }
        }

        public byte[] IconarrVar
        {
            get
            {
                return this.iconarrVar;
            }
            set
            {
                this.iconarrVar = value;
            }
        }

        public void function_ShareWxData_ios()
        {
        }

        private string urlVar;

        private string titleVar;

        private string descriptionVar;

        private byte[] iconarrVar;
    }
}
