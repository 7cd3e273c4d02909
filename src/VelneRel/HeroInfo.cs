namespace VelneRel
{
    /// <summary>
    /// Body of the hero (head) animations and the interesting-text bubble: the seat, and the
    /// target seat, the message or the on/off flag.
    /// </summary>
    public class HeroInfo
    {
        public int Nsite;
        public int Targetsite = -1;
        public string Instertingmsg = string.Empty;
        public bool Active;

        public HeroInfo(int site, int target)
        {
            Nsite = site;
            Targetsite = target;
        }

        public HeroInfo(int site, string msg)
        {
            Nsite = site;
            Instertingmsg = msg;
        }

        public HeroInfo(int site, bool active)
        {
            Nsite = site;
            Active = active;
        }
    }
}
