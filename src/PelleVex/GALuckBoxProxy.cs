/*
 * Holds the final award and award type for the lucky box under the proxy name "LuckBoxProxy"; both
 * values start at 1 and can be read or written freely.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GALuckBoxProxy : Proxy
    {
        public new const string NAME = "LuckBoxProxy";

        private int finalAward = 1;
        private int _awardType = 1;

        public GALuckBoxProxy()
            : base(NAME)
        {

        }

        public int FinalAward
        {
            get
            {
                return finalAward;
            }
            // Stores any value as given, with no range check.
            set
            {
                finalAward = value;
            }
        }

        public int AwardType
        {
            get {
                return _awardType;
            }
            set
            {
                _awardType = value;
            }
        }
    }
}
