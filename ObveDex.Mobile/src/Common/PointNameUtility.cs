/*
 * Adds increment to a point name's trailing digits, splitting it with
 * StringToolDivide.DivideNumString and rejoining through StringToolIncrement.AddNum; null or empty
 * input is returned unchanged.
 */
using ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 点名称ユーティリティ。
    /// </summary>
    public class PointNameUtility
    {
        /// <summary>
        /// 点名加算。
        /// </summary>
        /// <param name="input">入力文字列。</param>
        /// <param name="increment">加算量。</param>
        /// <returns>加算結果。</returns>
        public static string IncrementPointName(string input, int increment)
        {
            string strHead = string.Empty;
            string strSep = string.Empty;
            string strNum = string.Empty;
            // The character before the digits counts as separator: "P12" splits into head "",
            // separator "P" and digits "12".
            if (StringToolDivide.DivideNumString(input, ref strHead, ref strSep, ref strNum))
            {
                return strHead + StringToolIncrement.AddNum(strNum, increment, strSep);
            }
            else
            {
                return input;
            }
        }
    }
}
