namespace VelneRel
{
    /// <summary>
    /// Body of the poker desk notifications ("DdzDeskMediator..." / "JzdDeskMediator..."): one seat
    /// and the one value the notification is about (shown or not, animation, card count or card id,
    /// event icon, name and head image, kick type).
    /// </summary>
    public class GADeskInfo
    {
        public int NsiteVar = -1;
        public bool ActicveVar;
        public int NAnmitypeVar;
        public int PokernumVar;
        public int ChuaiTypeVar;
        public EventIcon eventIcon = EventIcon.Empty;
        public string UsernameVar = string.Empty;
        public string UseridVar = string.Empty;
        public string UserimageVar = string.Empty;

        public GADeskInfo(int site, bool active)
        {
            NsiteVar = site;
            ActicveVar = active;
        }

        /// <summary>The seat's hero animation; NAnmitypeVar is the AnmiName value.</summary>
        public GADeskInfo(int site, AnmiName anmi)
        {
            NsiteVar = site;
            NAnmitypeVar = (int)anmi;
        }

        /// <summary>A number for the seat: its card count (-1 hides it) or a card id.</summary>
        public GADeskInfo(int site, int pokernum)
        {
            NsiteVar = site;
            PokernumVar = pokernum;
        }

        /// <summary>Whether to show, and the card id (the friend card of Jzd five).</summary>
        public GADeskInfo(bool active, int pokernum)
        {
            ActicveVar = active;
            PokernumVar = pokernum;
        }

        public GADeskInfo(int site, EventIcon icon)
        {
            NsiteVar = site;
            eventIcon = icon;
            ActicveVar = icon != EventIcon.Empty;
        }

        public GADeskInfo(int site, string username)
        {
            NsiteVar = site;
            UsernameVar = username;
        }

        public GADeskInfo(int site, string username, string userid, string userimage)
        {
            NsiteVar = site;
            UsernameVar = username;
            UseridVar = userid;
            UserimageVar = userimage;
        }

        /// <summary>Kick icon: type 0 is kick (踹), 1 is counter-kick (反踹).</summary>
        public GADeskInfo(int site, int chuaiType, bool active)
        {
            NsiteVar = site;
            ChuaiTypeVar = chuaiType;
            ActicveVar = active;
        }
    }
}
