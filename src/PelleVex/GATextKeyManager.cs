/*
 * Builds fixed tables of numeric string keys and small integer indexes when an instance is
 * created. Nothing in this class reads them again. Several of them, both jagged and flat, have
 * twelve entries, and others have four or seven. After all fields are filled, the constructor runs
 * a hotfix bridge if one is registered, so the patch sees the filled tables and can replace any
 * value.
 */
using UnityEngine;
using XLua;
namespace PelleVex
{
    /// <summary>
    /// No access modifier is given, so the class is internal to its assembly.
    /// </summary>
    class GATextKeyManager
    {
        /// <summary>
        /// Single index set to 6. The field is public, so any holder of the instance can change it.
        /// </summary>
        public int iYanShanWangSanIndexVar;
        public int iSpecialItemIndexVar;
        /// <summary>
        /// Two indexes, 3 and 4, kept in this order.
        /// </summary>
        public int[] iSpecialItemsIndexVar;
        /// <summary>
        /// The constructor never assigns this field, so it keeps the int default of 0.
        /// </summary>
        public int iModeJZDIndexVar;
        public int iSpecialThreeItemsIndexVar;
        /// <summary>
        /// Two indexes, 0 and 2.
        /// </summary>
        public int[] iArrayDetailTipIndexVar;
        public int iIndexForFourJZDVar;
        public int iSpecialIndexVar;
        /// <summary>
        /// Single key for the main mode on/off switch. It is a string, not an int.
        /// </summary>
        public string sMainModeOnOffVar;
        /// <summary>
        /// Twelve keys kept in the order given by their trailing comments. Code that indexes it
        /// must stay within 0 to 11.
        /// </summary>
        public string[] sArrayScoreVar;
        /// <summary>
        /// Jagged table of twelve rows, each holding exactly three keys.
        /// </summary>
        public string[][] sArrayCostWayVar;
        /// <summary>
        /// Jagged table of twelve rows whose lengths differ from row to row, so each row needs its
        /// own bounds check.
        /// </summary>
        public string[][] sArraySpecialPlayWayVar;
        public string[] sArraySetShowCostWayVar;
        public string[] sArraySetShowHHMJPlayWayVar;
        public string[] sArraySetShowYSMJPlayWayVar;
        public string[] sArraySetShowMCMJPlayWayVar;
        public string[] sArrayDefaultModeOnOffVar;
        public string sDefaultModeValueVar;
        public string[] sDefaultDetailVar;
        public string[] sSpecialItemOneVar;
        public string[] sSpecialItemTwoVar;
        /// <summary>
        /// Twelve entries, all set to the same key.
        /// </summary>
        public string[] sBeMustOpenGPSVar;

        /// <summary>
        /// Static bridge, shared by every instance. When set, it runs at the end of each
        /// constructor call.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        public GATextKeyManager()
        {
            // Every integer index below lies between 1 and 10, within the bounds of the
            // twelve-entry tables.
            iYanShanWangSanIndexVar = 6;
            iSpecialItemIndexVar = 2;
            iSpecialItemsIndexVar = new int[] { 3, 4, };
            iSpecialThreeItemsIndexVar = 1;
            iArrayDetailTipIndexVar = new int[] { 0, 2, };
            // 10 is the eleventh position, which is valid for the twelve-row tables.
            iIndexForFourJZDVar = 10;
            iSpecialIndexVar=4;
            // Kept as a string, like all keys in this class.
            sMainModeOnOffVar = "500023";
            // Twelve entries, indexes 0 to 11. Entries 0 to 3, 4 to 7 and 8 to 11 each form a
            // group of four by their comments.
            sArrayScoreVar = new string[]
            {
            "500003",                                        //10飘 
            "500004",                                        //20飘  
            "500005",                                        //50飘 
            "500006",                                        //100飘 
			"500027",                                           //2分场 
			"500028",                                           //5分场 
			"500029",                                           //10分场 
			"500030",                                           //20分场
            "500019",                                        //起胡1番
            "500052",                                        //500分封顶
            "500048",                                        //3比一
            "500063",                                           // 支持十二人打牌            

            };

            // Twelve rows of three keys each. Rows 0, 4 and 6 are identical, as are rows 1, 5 and
            // 7, and rows 2 and 8, and rows 10 and 11. Row 3 differs from row 2 only in its third
            // key. Because every row has three keys, a column index of 0, 1 or 2 is valid for all
            // rows.
            sArrayCostWayVar = new string[][]
            {
                new string[]
                {
                    "280110",                                        //赢家出资 
                    "280111",                                        //均摊房费  
                    "280112",                                        //房主买单 
                },
                new string[]
                {
                    "280110",                                        //赢家出资 
                    "280111",                                        //均摊房费  
                    "280113",                                        //房主代付 
                },
                new string[]
                {
                    "310016",                                        //赢家出资 
                    "310017",                                        //均摊房费  
                    "310018",                                        //房主代付 
                },
                new string[]
                {
                    "310016",                                        //赢家出资 
                    "310017",                                        //均摊房费  
                    "310019",                                        //房主代付 
                },
                new string[]
                {
                    "280110",                                        //赢家出资 
                    "280111",                                        //均摊房费  
                    "280112",                                        //房主买单 
                },
                new string[]
                {
                    "280110",                                        //赢家出资 
                    "280111",                                        //均摊房费  
                    "280113",                                        //房主代付    
                },
                new string[]
                {
                    "280110",                                        //赢家出资 
                    "280111",                                        //均摊房费  
                    "280112",                                        //房主代付 
                },
                new string[]
                {
                    "280110",                                        //赢家出资 
                    "280111",                                        //均摊房费  
                    "280113",                                        //房主代付                
                },
                new string[]
                {
                    "310016",                                        //赢家出资 
                    "310017",                                        //均摊房费  
                    "310018",                                        //房主代付 
                },
                new string[]
                {
                    "310031",                                        //赢家出资
                    "310032",                                        //房主出资
                    "310033",                                        //房主代付
                },
                new string[]
                {
                    "310024",                                        //不能摸二门代金
                    "310025",                                        //不能胡二门代金
                    "310026",                                        //胜者付各方代金
                },
                new string[]
                {
                    "310024",                                        //不能摸二门代金
                    "310025",                                        //不能胡二门代金
                    "310026",                                        //胜者付各方代金 
                },
            };
            // Twelve rows with lengths 13, 4, 6, 3, 14, 4, 15, 4, 6, 2, 5 and 5. Rows 1, 3, 5, 7
            // and 9 are short, so an index valid for row 0 (up to 12) fails on row 1 (up to 3).
            // Rows 0, 4 and 6 all start with the same seven keys and then diverge. Rows 1, 5 and 7
            // hold the same four keys.
            sArraySpecialPlayWayVar = new string[][] 
            {
                new string[] 
                {
                    "280102",                                            //白板
                    "280104",                                            //一点是发财白板                    
                    "280106",                                            //白板下雨财源广进
                    "280099",                                            //一点是钓鱼
                    "280100",                                            //一点是1二三
                    "280101",                                            //一点是9八七
                    "280131", //发财不进门，进门就满堂新增可选项
                    "280075", //单吊       
                    "280076", //3张以上下雨
                    "280077", //点点点间隔 
                    "280136", //二七十
                    "280137", //偏天
                    "280147", // 抓3次强制听
                },
                new string[]
                {
                    "280099",                                            //一点是钓鱼
                    "280100",                                            //一点是1二三
                    "280101",                                            //一点是9八七
                    "280131",                                            //发财不进门，进门就满堂
                },
                new string[]
                {    
                    "310012",                                       //可以选择播报色子
                    "310013",                                       //可以选择下翻计分
                    "310034",                                       //{一点一点管周边 无色子不播报
                    "310035",                                       //A4567癞子双倍}
                    "310036",                                       //{单癞子做色子打[1][9]，且大胡花色不能与[1][9]同色}
                    "310037",                                       //{双癞子胡可触发两次鬼牌奖励}
                },
                new string[]
                {
                    "310012",                                       //可以选择播报色子
                    "310013",                                       //可以选择下翻计分
                    "310014",                                       //可以选择下翻计分
                },
                new string[] 
                {
                    "280102",                                            //白板
                    "280104",                                            //一点是发财白板                    
                    "280106",                                            //白板下雨财源广进
                    "280099",                                            //一点是钓鱼
                    "280100",                                            //一点是1二三
                    "280101",                                            //一点是9八七
                    "280131", //发财不进门，进门就满堂新增可选项                 
                    "380005", // 一点是什么就算什么
                    "380006", // 单吊，两张带钩判断，三张带钩以上下雨
                    "380007", // 点点点间隔
                    "380000", // 幺九钩钩调
                    "380001", // 清一色七对，听手里钩钩
                    "380002", // 二七十杠
                    "380008", // 幺鸡钩钩调
                },
                    new string[]
                {
                    "280099",                                            //一点是钓鱼
                    "280100",                                            //一点是1二三
                    "280101",                                            //一点是9八七
                    "280131",                                            //发财不进门，进门就满堂
                },
                new string[]
                {
                    "280102",                                            //白板
                    "280104",                                            //一点是发财白板                    
                    "280106",                                            //白板下雨财源广进
                    "280099",                                            //一点是钓鱼
                    "280100",                                            //一点是1二三
                    "280101",                                            //一点是9八七
                    "280131",     //发财不进门，进门就满堂新增可选项    
                    "370005",                                       //温州推倒胡
                    "370006",                                            //大四喜
                    "370007",                                            //字一色
                    "370003",                                           //自摸花4倍
                    "370004",
                    "370008",
                    "370009",
                    "370010",
                },
                new string[]
                {
                    "280099",                                            //一点是钓鱼
                    "280100",                                            //一点是1二三
                    "280101",                                            //一点是9八七
                    "280131",                                            //发财不进门，进门就满堂
                },
                new string[]
                {
                    "340000",                                        //听张2倍！                    
                    "340001",                                        //摸牌特殊算法发财牌！
                    "340002",                                        // 数花
                    "340021",                                        //下胡发财/下胡七对 选中互斥
                    "340022",                                        // 被查叫不赔或13烂不赔
                    "340023",                                        //清一色/字一色二胡四胡特殊算法
                },
                new string[]
                {
                    "310029",                                        //发财下胡5分15分 选中互斥 ，15分需加选项                   
                    "310030",                                        //碰碰胡打四家
                },
                new string[] 
                {   
                    "310021",                                        //下胡七对 
                    "310022",                                        //下胡七对15分 
                    "310023",                                        //七对暗三对 
                    "310027",                                        //听三张
                    "310028",                                        //三摸五引                    
                },
                new string[]
                {
                    "383000",                                        //字胡打5.5倍
                    "383001",                                        //清一色打8倍
					"383002",                                        //大四喜打 8倍
					"383003",                                        //清碰打 5.5倍
					"383004",                                        //摸打 2倍 
                }

            };
            // Twelve flat keys. The order follows the trailing comments, and positions 0 to 3 line
            // up by comment with the three cost-way options in each row of the jagged table above.
            sArraySetShowCostWayVar = new string[]
            {
                "500007",                                        //赢家出资 
                "500008",                                        //均摊房费  
                "500009",                                        //房主买单 
                "500010",                                        //房主代付 
                "500033",                                        //不能摸二门代金
                "500034",                                        //不能胡二门代金
                "500031",                                        //胜者付各方代金
                "500032",                                        //局局打赏
                "500021",                                        //收房卡提示
                "500053",                                        //准备倒计时
                "500049",                                        //第三炮开始收费
                "500062",                                        //房主出资
            };
            // Four keys, the same count as the YSMJ and MCMJ arrays that follow.
            sArraySetShowHHMJPlayWayVar = new string[]
            {
                "500058",                                       //杭州麻将
                "500016",                                       //可以选择播报色子
                "500017",                                       //可以选择下翻计分
                "500018",                                       //可以选择下翻计分
            };
            // Four keys. Positions 1 to 3 match the comments on the first keys of row 8 in the
            // special play way table.
            sArraySetShowYSMJPlayWayVar = new string[]
            {
                "500045",                                       //温州推倒胡
                "500035",                                       //听张2倍！                     
                "500036",                                       //摸牌特殊算法发财牌！
                "500037",                                       //下胡发财/下胡七对 选中互斥 , 下胡七对 单选
            };
            // Four keys. Position 0 stands apart from the three that follow, as in the YSMJ array.
            sArraySetShowMCMJPlayWayVar = new string[]
            {
                "500047",                                       //缙云倒胡
                "500038",                                       //被查叫不赔或13烂不赔
                "500039",                                       //清一色/字一色二胡
                "500040",                                       //数花
            };
            // Seven keys. The last two are both "500056", so a lookup by value finds index 5,
            // never 6.
            sArrayDefaultModeOnOffVar = new string[]
            {
            "500001",                                //血战开关
            "500002",                                //大胡开关
            "500025",                                //SIGN_GANG
            "500026",                                //SIGN_PIANLUCK
            "500020",                                //播报开关
            "500056",                                //SIGN_ANTI_CHEATING
            "500056",                                //默认 防作弊GPS
            };
            // One key, stored as a single string rather than in an array.
            sDefaultModeValueVar = "500015";                   //一个圈

            // Twelve keys in the order given by their comments. Entries 5 to 7 have no comment but
            // sit in sequence after entry 4.
            sDefaultDetailVar = new string[]
            {
            "500011",                                        //无风
            "500012",                                        //无鬼
            "500014",                                        //封顶
            "500013",                                        //不下雨
			"500041",                                        // 碰碰胡不下 不常用
			"500042",
			"500043",
			"500044",
			"500022",                                        // 托管不计算鬼牌
            "500054",                                        //准备超时踢人
            "500051",                                        //起胡1番
            "500059",                                        //三缺一换桌
            };
            // Twelve entries that all hold "332008", even though the trailing comments alternate.
            // Any index from 0 to 11 returns the same key.
            sSpecialItemOneVar = new string[]
            {
            "332008",                                            //开启局局大胡
            "332008",                                            //缙云倒胡
            "332008",                                            //开启局局大胡
            "332008",                                            //缙云倒胡
            "332008",                                            //开启局局大胡
            "332008",                                            //开启局局大胡
            "332008",                                            //开启局局大胡            
            "332008",                                            //开启局局大胡
            "332008",                                            //开启局局大胡
            "332008",                                            //开启局局大胡 
            "332008",                                            //开启局局大胡
            "332008",                                            //开启局局大胡
           
            };
                       
            // Twelve entries that all hold "340024", so the index chosen does not change the
            // result.
            sSpecialItemTwoVar = new string[]
            {
            "340024",                                            //互斥功能开启
            "340024",                                            //互斥功能开启
            "340024",                                            //互斥功能开启
            "340024",                                            //互斥功能开启
            "340024",                                            //互斥功能开启             
            "340024",                                            //互斥功能开启
            "340024",                                            //互斥功能开启
            "340024",                                            //互斥功能开启
            "340024",                                            //互斥功能开启
            "340024",                                            //互斥功能开启
            "340024",                                            //互斥功能开启
            "340024",                                            //互斥功能开启
            };
                    
            // Twelve copies of "130221". Only the first carries a comment, and any index from 0 to
            // 11 gives the same key.
            sBeMustOpenGPSVar = new string[]
            {
                "130221",                  //启动防作弊GPS检测，房费将变为AA制房费。
			    "130221",
			    "130221",
			    "130221",
			    "130221",                           
			    "130221",
			    "130221",
			    "130221",
			    "130221",
			    "130221",
			    "130221",
			    "130221",
            };

            // The static bridge is copied to a local so the null check and the call see the same
            // delegate.
            DelegateBridge _Hotfix0_ctor = _c__Hotfix0_ctor;
            if(_Hotfix0_ctor!=null)
            {
                // Unlike the view methods, the constructor does not return early. The bridge runs
                // after all defaults are set, so a patch can change any table before the object is
                // used.
                _Hotfix0_ctor.__Gen_Delegate_Imp6(this);
            }
        }
    }
}
