namespace VelneRel
{
    /// <summary>
    /// Body of "...showsendpokers" (a seat's played cards as comma-separated ids, and the card
    /// type) and of "...showmingpai" (the shown hand of a seat as ids).
    /// </summary>
    public class PokerInfo
    {
        public int Nsite;
        public string Data = string.Empty;
        public int Hvalue;
        public string[] mingpaiData;

        public PokerInfo(int site, string data)
        {
            Nsite = site;
            Data = data;
        }

        public PokerInfo(int site, string data, int hvalue)
        {
            Nsite = site;
            Data = data;
            Hvalue = hvalue;
        }

        public PokerInfo(int site, string[] mingpai)
        {
            Nsite = site;
            mingpaiData = mingpai;
        }
    }
}
