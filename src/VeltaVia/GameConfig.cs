namespace VeltaVia
{
    /// <summary>
    /// Same first eleven members as VelneRel.HeroAction. From there the two differ, e.g. Fanchuai
    /// is 15 here and 11 there.
    /// </summary>
    public enum HeroAction
    {
        Deauflt, Jiaofen, Chuai, Baojing, Zhadan, Wangzha, Shunzi, Baopai, Buyao, Meishi, GuanPai, DuiHong4, DuiHong5, Hong, JianZiDing, Fanchuai
    }

    public enum Sex
    {
        Man,
        Women
    }
}
