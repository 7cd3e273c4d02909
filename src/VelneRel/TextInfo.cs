namespace VelneRel
{
    /// <summary>
    /// Body of "...showusercalltextlabel": the seat and the sprite name of the text shown over it
    /// (empty hides it). The statics are the sprite names of the fixed texts.
    /// </summary>
    public class TextInfo
    {
        public static string buchu = "不出";
        public static string ready = "准备";
        public static string touxiang = "投降";
        /// <summary>Bid texts by bid value: no bid, 1, 2 and 3 points.</summary>
        public static string[] jiaofen = new string[] { "不叫", "1分", "2分", "3分" };
        /// <summary>0 no kick, 1 kick.</summary>
        public static string[] chuai = new string[] { "不踹", "踹" };
        /// <summary>0 no counter-kick, 1 counter-kick.</summary>
        public static string[] fanchuai = new string[] { "不反踹", "反踹" };
        /// <summary>Jzd five: 0 call a friend, 1 play alone.</summary>
        public static string[] jzdfiveLable = new string[] { "叫朋友", "独吃" };
        /// <summary>Finishing places, first to fifth.</summary>
        public static string[] number = new string[] { "1", "2", "3", "4", "5" };

        public int Nsite;
        public string TextSpitename;

        public TextInfo(int site, string spritename)
        {
            Nsite = site;
            TextSpitename = spritename ?? string.Empty;
        }
    }
}
