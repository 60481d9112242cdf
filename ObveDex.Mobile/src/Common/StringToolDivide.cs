using System.Text.RegularExpressions;
using ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 文字列を分ける処理ツール
    /// </summary>
    public class StringToolDivide
    {
        /// <summary>
        /// public method数値文字列を分ける
        /// </summary>
        /// <param name="input">入力文字列</param>
        /// <param name="strHead">頭部文字列</param>
        /// <param name="strSep">区切り文字列</param>
        /// <param name="strNum">数字部分文字列</param>
        /// <returns>true:成功 false:失敗</returns>
        public static bool DivideNumString(string input, ref string strHead, ref string strSep, ref string strNum)
        {
            // 最後の連続する数値を検出する正規表現
            // "^"を使用することで逆文字列から(=最後から)検索可能
            // SEPをオプションにしているため区切りをスキップするパターンを除外
            string pattern = @"(?<NUM>^[0-9]+)(?<SEP>[\D]?)";

            // The anchored pattern runs on the reversed string, so it matches only digits at the
            // very end; "P10X" has no trailing digits and gives no match.
            return DivideString(input, pattern, ref strHead, ref strSep, ref strNum);
        }
        /// <summary>
        /// public method数値文字列を分ける(小数部を含む)
        /// </summary>
        /// <param name="input">入力文字列</param>
        /// <param name="strHead">頭部文字列</param>
        /// <param name="strSep">区切り文字列</param>
        /// <param name="strNum">数字部分文字列</param>
        /// <returns>true:成功 false:失敗</returns>
        public static bool DivideDoubleString(string input, ref string strHead, ref string strSep, ref string strNum)
        {
            // 連続する数値(小数部を含む)を検出する正規表現
            // 逆文字列に対して検索する
            string pattern = @"(?<NUM>[0-9]+(\.?)([0-9]+)?)(?<SEP>[+-]?)";

            // Unanchored, this matches the first number found from the end, so trailing non-digits
            // are ignored by the match and the head is taken from after the match in the reversed
            // string.
            return DivideString(input, pattern, ref strHead, ref strSep, ref strNum);
        }
        /// <summary>
        /// 数字を頭部、区切り、数字部に分割
        /// </summary>
        /// <param name="input">入力文字列</param>
        /// <param name="pattern">正規表現パターン</param>
        /// <param name="strHead">頭部文字列</param>
        /// <param name="strSep">区切り文字列</param>
        /// <param name="strNum">数字部分文字列</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool DivideString(string input, string pattern, ref string strHead, ref string strSep, ref string strNum)
        {
            if (!string.IsNullOrEmpty(input) && !string.IsNullOrEmpty(pattern))
            {
                // 逆順
                string revinput = StrRev(input);

                Regex r = new Regex(pattern);
                Match m = r.Match(revinput);

                if (m.Success)
                {
                    // 数字部
                    string num = m.Groups["NUM"].Value;
                    // The reversed digits are reversed back; the separator is a single character
                    // and needs no reversing.
                    strNum = StrRev(num);

                    // 区切り部
                    string sep = m.Groups["SEP"].Value;
                    strSep = sep;

                    // 頭部
                    string head = revinput.Substring(m.Index + m.Length, revinput.Length - m.Index - m.Length);
                    strHead = StrRev(head);
                }
                else
                {
                    strHead = input;
                    strSep = string.Empty;
                    strNum = string.Empty;
                }
                // No match still counts as success, with the whole input as head and empty
                // separator and number.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 文字列を逆順にする
        /// </summary>
        /// <param name="input">入力文字列</param>
        /// <returns>逆順文字列(失敗空文)</returns>
        public static string StrRev(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                string strRev = string.Empty;
                for (int index = 0; index < input.Length; index++)
                {
                    // Reversal works per UTF-16 unit, so surrogate pairs are split; string
                    // concatenation here costs O(n²) for long input.
                    strRev += input.Substring(input.Length - index - 1, 1);
                }
                return strRev;
            }
            return string.Empty;
        }
    }
}
