namespace VelneRel
{
    /// <summary>
    /// Member names are spelled exactly as they stand, so renaming any of them changes its text.
    /// </summary>
    public enum AnmiName
    {
        Idle,
        chipai,
        chupai,
        daiji,
        shengli,
        shibai,
        bianshen
    }
    public enum EventIcon
    {
        Dawang,
        Xiaowang,
        Call,
        Ming,
        Liang,
        Jiu,
        Chuai,
        FanChuai,
        Liu,
        Dizhu,
        Empty,
        RedA,
        RedA_x
    }

    /// <summary>
    /// The order sets the values. This list differs from VeltaVia.HeroAction from Fanchuai on, so
    /// the two do not cast into each other.
    /// </summary>
    public enum HeroAction
    {
        Deauflt, Jiaofen, Chuai, Baojing, Zhadan, Wangzha, Shunzi, Baopai, Buyao, Meishi, GuanPai, Fanchuai,LianDui
    }

    public enum Sex
    {
        Man,
        Women
    }
    public enum SpakeEffectType
    {
        NianLiu, GameStart, Speak, MingLiao, LiangWang, JiuWang, CONFIRMIDENTITY,TIANYAO
    }
}
