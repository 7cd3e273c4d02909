namespace VelneRel
{
    /// <summary>Body of the bomb/rocket animation: the seat and the card type played.</summary>
    public class AnmitionInfo
    {
        public int Nsite;
        public int Ntype;

        public AnmitionInfo(int site, int type)
        {
            Nsite = site;
            Ntype = type;
        }
    }
}
