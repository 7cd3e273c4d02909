/*
 * Formats integers as short Chinese-unit strings (千, 万, 亿). The unit is chosen by the number of
 * characters in the value's text, and the fraction is cut to two digits by DecimalToString.
 */
using System;
using System.Linq;

public class UnitConvert
{
    /// <summary>
    /// 转换汉字单位
    /// </summary>
    /// <param name="var"></param>
    /// <returns></returns>
    public static string TransformTextUnitThousand(int var)
    {
        // The length includes a minus sign, so -100 has length 4 and takes the 千 branch.
        int varType= var.ToString().Length;
        if (varType <= 3)
        {
            return var.ToString();
        }
        else if (varType > 3 && varType < 5)
        {
            if (var % 1000 == 0)
            {
                return (var / 1000) + "千";
            }
            else
            {
                // Trace: 1500 is not a multiple of 1000, and 1500/1000 = 1.5, giving "1.5千". In
                // the 万 branch, 12345 gives 1.2345, which is cut to "1.23万".
                return DecimalToString(Convert.ToDecimal((float)var / 1000), 2) + "千";
            } 
        }
        else if (varType >= 5 && varType < 9)
        {
            if (var % 10000 == 0)
            {
                return (var / 10000) + "万";
            }
            else
            {
                return DecimalToString(Convert.ToDecimal((float)var / 10000), 2) + "万";
            } 
        }
        else
        {
            if (var % 100000000 == 0)
            {
                return (var / 100000000) + "亿";
            }
            else
            {
                return DecimalToString(Convert.ToDecimal((float)var / 100000000), 2) + "亿";
            } 
        }
    }
    /// <summary>
    /// 转换汉字单位
    /// </summary>
    /// <param name="var"></param>
    /// <returns></returns>
    public static string TransformTextUnit(int var)
    {
        int varType = var.ToString().Length;
        // Unlike TransformTextUnitThousand, values shorter than five characters come back
        // unchanged, so 9999 stays "9999".
        if (varType < 5)
        {
            return var.ToString();
        }
        else if (varType >= 5 && varType < 9)
        {
            if (var % 10000 == 0)
            {
                return (var / 10000) + "万";
            }
            else
            {
                return DecimalToString(Convert.ToDecimal((float)var / 10000), 2) + "万";
            }
        }
        else
        {
            if (var % 100000000 == 0)
            {
                return (var / 100000000) + "亿";
            }
            else
            {
                return DecimalToString(Convert.ToDecimal((float)var / 100000000), 2) + "亿";
            }
        }
    }

    /// <summary>
    /// 截取字符串
    /// </summary>
    /// <param name="num"></param>
    /// <param name="scale"></param>
    /// <returns></returns>
    public static string DecimalToString(decimal num, int scale)
    {
        string s = "" + num;

        int idx = s.IndexOf(".");

        int le = s.Length;

        if (idx != -1)
        {

            // Keeps at most scale fraction digits and does not round. With scale 2, 1.239 gives
            // "1.23" and 1.5 stays "1.5".
            return string.Format("{0}.{1}", s.Substring(0, idx), s.Substring(idx + 1, Math.Min(le - idx - 1, scale)));
        }
        else
        {
            // With no decimal point, the text is returned whole.
            return "" + num;
        }

    }
}
