/*
 * Plays the voiced sound for a scoring pattern by turning its name into a position in a fixed list
 * and building a numeric clip ID from that position. PlayBaoFanSound gets the position from
 * GetFanXingIndex, pads it to two digits and wraps it in a constant prefix and a trailing zero.
 */
namespace PelleVex
{
    public class YanShanMajongSoundPlay : MahjongSoundPlay
    {
        /// <summary>
        /// Each entry's position becomes part of a sound ID, so reordering or inserting entries
        /// changes which clip plays.
        /// </summary>
        private string[] fanxings = null;

        public YanShanMajongSoundPlay()
        {
            this.fanxings = new string[] { "暗杠", "边", "明杠", "四归一", "自摸",
                                                    "边张", "坎张", "单吊", "门清", "底",
                                                    "鸡鹐米", "八张", "摸副", "对倒", "一连",
                                                    "暗坎", "缺门", "花三副", "碰", "四副落",
                                                    "数三七", "中心伍", "续亮", "三副幺", "老少副",
                                                    "卡五魁", "中发白", "三七将", "亲三对", "独幺",

                                                    "断幺", "大碰胡", "胡三七", "报听", "混一色",
                                                    "十三不靠", "钻", "孤风", "独赢", "一条龙",
                                                    "七对", "亮四张", "四不沾", "清一色", "天胡"
            };
        }

        public override void PlayBaoFanSound(string fanName)
        {
            string text = string.Empty;
            int index = this.GetFanXingIndex(fanName);
            // Indices run from 0 to 44, so padding always gives two digits. For example, index 7
            // gives "07", then "021610070", parsed as 21610070.
            text = index.ToString().PadLeft(2, '0');
            string text2 = "021610" + text + "0";
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(text2), false);
        }

        private int GetFanXingIndex(string fanName)
        {
            int result = 0;
            // These names get fixed positions that the substring search below would not produce.
            if (fanName == "加杠")
            {
                return 2;
            }
            if (fanName == "吊几算几")
            {
                return 7;
            }
            // This catches longer names that contain this entry, which the loop's
            // entry-contains-name test would miss.
            if (fanName.Contains("四副落"))
            {
                return 19;
            }
            // The first entry containing fanName wins; no match, or an empty name, returns 0.
            for (int i = 0; i < this.fanxings.Length; i++)
            {
                if (this.fanxings[i].Contains(fanName))
                {
                    result = i;
                    break;
                }
            }
            return result;
        }
    }
}
