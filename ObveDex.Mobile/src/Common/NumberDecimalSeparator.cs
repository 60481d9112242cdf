using System;
using ObveDex.Mobile.Common;
using System.Text.RegularExpressions;
using System.Globalization;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 小数点変換クラス。
    /// </summary>
    public class NumberDecimalSeparator
    {
        /// <summary>
        /// 小数点変換。
        /// </summary>
        /// <param name="input">入力文字列。</param>
        /// <returns>変換文字列。</returns>
        public static string Replace(string input)
        {
            // Only the first run of non-digits after an optional sign and leading digits is taken
            // as the separator, so in "1,234.5" it is ","; it is kept when the decimal mark is present.
            string sep = GetPeriod(input);

            if (!string.IsNullOrEmpty(sep))
            {
                string decsep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                if (decsep != sep && !input.Contains(decsep))
                {
                    // The separator is wrapped in a character class, so a multi-character run such
                    // as ", " matches each of its characters singly; regex metacharacters inside
                    // the run are not escaped.
                    string pat = string.Format("[{0}]", sep);
                    input = Regex.Replace(input, pat, decsep);
                }
            }

            return input;
        }
        /// <summary>
        /// 小数点区切りの印を得る。
        /// </summary>
        /// <param name="input">入力文字列。</param>
        /// <returns>変換文字列。</returns>
        private static string GetPeriod(string input)
        {
            // Every group can match empty, so this pattern always succeeds; for input "12" the sep
            // group is empty and nothing is replaced.
            string pattern = @"(?<int>[-+]{0,1}\d*)(?<sep>\D*)(?<real>\d*)";
            Regex r = new Regex(pattern);
            Match m = r.Match(input);

            if (m.Success)
            {
                string intdata = m.Groups["int"].Value;
                string ret = m.Groups["sep"].Value;
                string floatdata = m.Groups["real"].Value; ;
                return ret;
            }
            return string.Empty;
        }
        /// <summary>
        /// すべての小数点区切りの印をピリオドに置き換える。
        /// </summary>
        /// <param name="input">入力文字列。</param>
        /// <returns>変換文字列。</returns>
        public static string ReplaceToPeriod(string input)
        {
            string sep = GetPeriod(input);

            if (!string.IsNullOrEmpty(sep))
            {
                // Example: "3,50" gives sep "," and becomes "3.50"; input already using "." is
                // returned unchanged.
                if (sep != ".")
                {
                    string pat = string.Format("[{0}]", sep);
                    input = Regex.Replace(input, pat, ".");
                }
            }

            return input;
        }
    }
}
