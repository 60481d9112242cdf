/*
 * Adds more formatting helpers to AppResources: temperature, pressure, unit labels, DMS parts,
 * local date and time, slope and gradient ratios, prism constants and ON/OFF labels. Values are
 * formatted through RoundEx with units and steps from ConstantData. The slope and gradient methods
 * first check the range and return a message from Resources instead of a number when the value is
 * out of range.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// アプリケーション共通リソース（TSデータ変換）。
    /// </summary>
    public partial class AppResources
    {
        #region メソッド
        #region 文字列変換

        /// <summary>
        /// Temperature型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="addUnit">単位有無</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Temperature input, bool addUnit)
        {
            // Uses the configured temperature unit and rounding step; addUnit only controls the
            // suffix.
            return RoundEx.ToString(input, ConstantData.TemperatureUnit, ConstantData.TemperatureRound, addUnit);
        }

        /// <summary>
        /// Temperature型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Temperature input)
        {
            // Same as the overload above with the suffix always added.
            return RoundEx.ToString(input, ConstantData.TemperatureUnit, ConstantData.TemperatureRound, true);
        }

        /// <summary>
        /// Pressure型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="addUnit">単位有無</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Pressure input, bool addUnit)
        {
            // Uses the configured pressure unit and step; addUnit only controls the suffix.
            return RoundEx.ToString(input, ConstantData.PressureUnit, ConstantData.PressureRound, addUnit);
        }

        /// <summary>
        /// Pressure型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Pressure input)
        {
            return RoundEx.ToString(input, ConstantData.PressureUnit, ConstantData.PressureRound, true);
        }

        /// <summary>
        /// 距離単位取得。
        /// </summary>
        /// <returns>距離。</returns>
        public static string GetUnitDistanceStr()
        {
            // Returns only the label for the current distance unit setting; no value is formatted.
            return RoundEx.GetUnitStr(ConstantData.DistanceUnit);
        }

        /// <summary>
        /// 角度単位取得。
        /// </summary>
        /// <returns>角度。</returns>
        public static string GetUnitAngleStr()
        {
            // Returns the label for the current angle unit setting.
            return RoundEx.GetUnitStr(ConstantData.AngleUnit); 
        }

        /// <summary>
        /// Angle型を丸め文字列(度分秒)で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="deg">度文字列。</param>
        /// <param name="min">分文字列。</param>
        /// <param name="sec">秒文字列。</param>
        /// <param name="subsec">秒以下文字列。</param>
        public static void ToStringDMSViewNoUnit(Angle input, out string deg, out string min, out string sec, out string subsec)
        {
            // Splits the angle into degree, minute, second and sub-second strings at the
            // configured angle rounding step; none of the parts carries a unit mark.
            RoundEx.ToStringDMSViewNoUnit(input, ConstantData.AngleRound, out deg, out min, out sec, out subsec);
        }

        /// <summary>
        /// 日付を文字列(yyyy/MM/dd)で表示。
        /// </summary>
        /// <param name="input">日付。</param>
        /// <returns>日付文字列。</returns>
        public static string ToStringDate(DateTime input)
        {
            // ToLocalTime converts from UTC unless Kind is already Local (an Unspecified value is
            // treated as UTC). The short date pattern follows the current culture.
            return input.ToLocalTime().ToShortDateString();
        }

        /// <summary>
        /// 時刻を文字列(HH:mm:ss)で表示。
        /// </summary>
        /// <param name="input">日付。</param>
        /// <returns>時刻分字列。</returns>
        public static string ToStringTime(DateTime input)
        {
            // Same local conversion; the long time pattern of the current culture decides the
            // layout.
            return input.ToLocalTime().ToLongTimeString();
        }

        /// <summary>
        /// 鉛直角変化率を文字列で表示。
        /// </summary>
        /// <param name="rVp">鉛直角変化率。</param>
        /// <returns>鉛直角変化率。</returns>
        public static string ToString_rVp(Angle rVp)
        {
            // An empty angle gives an empty string; otherwise the raw numeric value of the angle
            // is used directly as the percentage.
            if (rVp == Angle.DataEmpty)
            {
                return string.Empty;
            }

            return ToString_rVp((double)rVp);
        }

        /// <summary>
        /// 鉛直角変化率を文字列で表示。
        /// </summary>
        /// <param name="rVp">鉛直角変化率(パーセント)。</param>
        /// <returns>鉛直角変化率。</returns>
        public static string ToString_rVp(double rVp)
        {
            // -100%以下は、下限エラー。
            if (rVp < -100)
            {
                return Resources.CommonMessage_SlantPerUnder;
            }
            else if (rVp > 100)
            {
                // Values above 100 return the over-range message. Exactly −100 and 100 are not
                // caught by either check and are formatted.
                return Resources.CommonMessage_SlantPerOver;
            }
            else
            {
                // Formatted through the Distance formatter with Meter at a 0.01 step and no unit.
                // " %" is added only when some text came out, so an empty result stays empty.
                var temp = RoundEx.ToString((Distance)rVp, DistanceUnit.Meter, 0.01, false);
                if (!string.IsNullOrEmpty(temp))
                {
                    var unit = " %";
                    temp += unit;
                }

                return temp;
            }
        }

        /// <summary>
        /// 路面変化率を文字列で表示。
        /// </summary>
        /// <param name="rGd">路面変化率(1/X)</param>
        /// <returns>路面変化率。</returns>
        public static string ToString_rGd(Distance rGd)
        {
            return ToString_rGd(rGd, false);
        }

        /// <summary>
        /// 路面変化率を文字列で表示。
        /// </summary>
        /// <param name="rGd">路面変化率(1/X)</param>
        /// <returns>路面変化率。</returns>
        public static string ToString_rGd(Distance rGd, bool mode)
        {
            // Annex A では NaN だったが、AndroidだとEMPTYコードに割り当った。
            if (rGd == Distance.DataEmpty)
            {
                return Resources.CommonMessage_OverRange;
            }
            // 1000を超える設定は所詮処理に入れない。   
            if (Math.Abs(rGd) >= 1000)
            {
                // Magnitudes of 1000 or more, positive or negative, return the same over-range
                // message: 999.99 is formatted, −1000 is not.
                return Resources.CommonMessage_OverRange;
            }

            var result = ToString_rGdMain(rGd);
            if (mode)
            {
                // mode true only adds one trailing space; the ratio text itself is the same.
                result += " ";
            }

            return result;
        }

        /// <summary>
        /// 路面変化率を文字列で表示。
        /// </summary>
        /// <param name="rGd">路面変化率(1/X)</param>
        /// <returns>路面変化率。</returns>
        private static string ToString_rGdMain(Distance rGd)
        {
            // Puts "1:" in front of the value rounded at 0.01 with no unit. The sign is kept, so a
            // negative ratio shows as "1:" followed by a negative number.
            var str = "1:";
            var temp = RoundEx.ToString(rGd, DistanceUnit.Meter, 0.01, false);
            return str + temp;
        }

        /// <summary>
        /// 路面変化率を文字列で表示。
        /// </summary>
        /// <param name="rGd">路面変化率(1/X)</param>
        /// <returns>路面変化率。</returns>
        public static string ToString_rGdEx(Distance rGd)
        {
            // Uses the magnitude and calls the formatter directly, skipping the empty and ±1000
            // checks of ToString_rGd.
            return ToString_rGdMain(Math.Abs(rGd));
        }

        /// <summary>
        /// プリズム定数を文字列で表示。
        /// </summary>
        /// <param name="prismConst">プリズム定数(0mを起点とした0.001m単位（ただし繰り上がりはしない　最大値1.000m）)</param>
        /// <param name="prismConstAccuracy">プリズム定数(0mを起点とした0.001m単位（ただし繰り上がりはしない　最大値1.000m）)</param>
        /// <param name="addUnit">単位有無</param>
        /// <returns>プリズム定数(/1000)。</returns>
        public static string ToString_PrismConst(Distance prismConst, double prismConstAccuracy, bool addUnit)
        {
            // Scales by 1000 before rounding, so 0.03 is formatted as 30 at the given accuracy
            // step. The unit label, when asked for, comes from Resources after a space.
            var str = RoundEx.ToString((prismConst * 1000), DistanceUnit.Meter, prismConstAccuracy, false);
            if (addUnit)
            {
                str += " " + Resources.CommonDetail_PrismConstUnit;
            }

            return str;
        }

        /// <summary>
        /// プリズム定数を文字列で表示。
        /// </summary>
        /// <param name="prismConst">プリズム定数(0mを起点とした0.001m単位（ただし繰り上がりはしない　最大値1.000m）)</param>
        /// <param name="prismConstAccuracy">プリズム定数(0mを起点とした0.001m単位（ただし繰り上がりはしない　最大値1.000m）)</param>
        /// <returns>プリズム定数(/1000)。</returns>
        public static string ToString_PrismConst(Distance prismConst, double prismConstAccuracy)
        {
            // Same as the three-argument overload, with the unit label always added.
            return ToString_PrismConst(prismConst, prismConstAccuracy, true);
        }

        /// <summary>
        /// プリズム定数を文字列で表示（1mm単位、単位付き）。
        /// </summary>
        public static string ToString_PrismConst(Distance prismConst)
        {
            // Uses an accuracy step of 1.0 and adds the unit label.
            return ToString_PrismConst(prismConst, 1.0);
        }

        /// <summary>
        /// 文字列(表示：非表示)を返す
        /// </summary>
        /// <param name="visible">表示・非表示。</param>
        /// <returns>文字列(表示：非表示)。</returns>
        public static string ToString(bool visible)
        {
            // false returns the OFF label and true returns the ON label; no other text is
            // possible.
            if (!visible)
            {
                return Resources.CommonDetail_OFF;
            }

            return Resources.CommonDetail_ON;
        }

        /// <summary>
        /// 文字列：boolを返す
        /// </summary>
        /// <param name="input">文字列</param>
        /// <param name="flag">フラグ值。</param>
        /// <returns>文字列：bool。</returns>
        public static string ToStringBool(string input, bool flag)
        {
            // Builds "label : ON" or "label : OFF" from the caller's label and ToString(bool).
            return $"{input} : {ToString(flag)}";
        }

        #endregion 文字列変換
        #endregion
    }
}
