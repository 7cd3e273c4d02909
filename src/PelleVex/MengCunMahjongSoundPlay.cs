/*
 * Plays the announcer sound for a scoring item in the MengCun variant. It maps the fan name to a
 * two-digit code and builds a numeric sound id from that code.
 */
using System;
using XLua;

namespace PelleVex
{
    [Hotfix]
    public class MengCunMahjongSoundPlay : MahjongSoundPlay
    {
        public MengCunMahjongSoundPlay()
        {
        }

        [Hotfix]
        public override void PlayBaoFanSound(string fanName)
        {
            // Exact names are matched first. The default branch then tests substrings in a fixed
            // order, so a name containing several keywords gets the code of the first test that
            // hits.
            string b = string.Empty;
            switch (fanName)
            {
                case "底":
                    b = "00";
                    break;
                case "门清":
                    b = "01";
                    break;
                case "缺门":
                    b = "02";
                    break;
                case "二五八将":
                    b = "03";
                    break;
                case "断幺九":
                    b = "04";
                    break;
                case "四归一":
                    b = "05";
                    break;
                case "亲三对":
                    b = "06";
                    break;
                case "卡五魁":
                    b = "07";
                    break;
                case "五上五下":
                    b = "08";
                    break;
                case "七对":
                    b = "09";
                    break;
                case "一条龙":
                    b = "10";
                    break;
                case "清一色":
                    b = "13";
                    break;
                case "自摸":
                    b = "14";
                    break;
                case "胡绝扇":
                    b = "19";
                    break;
                case "大碰胡":
                    b = "20";
                    break;
                case "坎二五八":
                    b = "21";
                    break;
                case "吊二五八":
                    b = "22";
                    break;
                default:
                    // These keywords are matched as substrings, so names carrying extra text
                    // around them still map.
                    if (fanName.Contains("八扇"))
                    {
                        b = "15";
                    }
                    else if (fanName.Contains("数三七"))
                    {
                        b = "16";
                    }
                    else if (fanName.Contains("数二五八"))
                    {
                        b = "17";
                    }
                    else if (fanName.Contains("碰") && !fanName.Contains("大碰胡"))
                    {
                        b = "18";
                    }
                    else if (fanName.Contains("明杠") || fanName.Contains("加杠"))
                    {
                        b = "23";
                    }
                    else if (fanName.Contains("暗杠"))
                    {
                        b = "24";
                    }
                    else if (fanName.Contains("钻"))
                    {
                        b = "11";
                    }
                    else if (fanName.Contains("边"))
                    {
                        b = "12";
                    }
                    break;
            }
            // The id is "021610", then the code, then "0". For example, 自摸 gives "021610140",
            // parsed as 21610140 because the leading zero is dropped. An unmatched name leaves b
            // empty, giving "0216100", which parses as 216100.
            string key = "021610" + b + "0";
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(key), false);
        }
    }
}
