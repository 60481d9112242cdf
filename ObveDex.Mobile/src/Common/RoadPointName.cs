/*
 * Converts between road point names and positions along a centre line, given as station number,
 * added distance and cumulative distance. Parsing goes through the static ToString with out
 * parameters, which dispatches by PointDspStyle to the station, cumulative (K or +) or SP/absolute
 * parser. Each parser turns the text into a cumulative distance, derives the station number and
 * added distance with CalcStationNO_AddDist, and rebuilds a normalized name. The static ToString
 * taking a station number formats in the other direction. An instance keeps prefix, pitch and
 * style from its constructor. Its ToString(string) and GetNumberPoint_FromDB fill the public
 * result properties only on success.
 */
using System;
using System.Text.RegularExpressions;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// ポイント測量  点名名称変換
    /// </summary>
    public class RoadPointName
    {
        /// <summary>
        /// Matches a signed station number, then optionally one sign and an added distance, with
        /// spaces allowed between. For example "12+5.5" gives no=12, sgn=+, add=5.5. Any text after
        /// the match is handled by StringToDistanceAdd.
        /// </summary>
        private const string GETSTATION_KEIYA_TAIHI = @"^(?<no>[-+]{0,1}\d+)\s*(?:(?<sgn>[-+])\s*(?<add>\d*\.{0,1}\d*)){0,1}\s*";

        private RoadPointName() { }
        public RoadPointName(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            // Without a DataCenter or its Horizontal data, prefix, pitch and style keep their
            // default values.
            if(dataCenter != null && dataCenter.Horizontal != null)
            {
                Prefix = dataCenter.PointPrefixInfo.PrefixNO;
                Pitch = dataCenter.Horizontal.IntervalMain;
                PointDspStyle = dataCenter.PointDspStyle;
            }
        }
        public RoadPointName(string prefix, Distance pitch, PointDspStyle pointDspStyle)
        {
            Prefix = prefix;
            Pitch = pitch;
            PointDspStyle = pointDspStyle;
        }
        /* プロパティ */
        /// <summary>
        /// Prefix 番号端末
        /// </summary>
        private string Prefix { get; set; }
        /// <summary>
        /// 中心線ピッチ
        /// </summary>
        private Distance Pitch { get; set; }
        private PointDspStyle PointDspStyle { get; set; }

        /* 
         * 点名文字列への変換
         */
        /// <summary>
        /// 点名文字列への変換
        /// 引数なしのプロパティからの変換
        /// </summary>
        /// <param name="input">測点No.</param>
        /// <returns>点名</returns>
        public string ToString(string input)
        {
            string pointName = string.Empty;
            int stationNO = 0;
            Distance addDist = Distance.DataEmpty;
            Distance cumulativeDist = Distance.DataEmpty;
            // On failure the result properties keep their previous values and an empty string is
            // returned.
            if (RoadPointName.ToString(input, Prefix, Pitch, PointDspStyle,
                out pointName, out stationNO, out addDist, out cumulativeDist))
            {
                this.StationNO = stationNO;
                this.AddDist = addDist;
                this.CumulativeDist = cumulativeDist;
                this.PointName = pointName;
                return pointName;
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 数値点に相当するデータを探し出す
        /// </summary>
        public bool GetNumberPoint_FromDB(ObveDex.Mobile.App.DataCenter dataCenter, string input)
        {
            if (dataCenter != null)
            {
                // On a match the stored station values are copied, and PointName is set to the
                // input as typed rather than to a reformatted name.
                NumberPoint num = ObveDex.Mobile.App.RoadUtility.GetNumberPoint_FromDB(dataCenter, input);
                if (num != null)
                {
                    this.StationNO = num.StationNO;
                    this.AddDist = num.AddDist;
                    this.CumulativeDist = num.CumulativeDist;
                    this.PointName = input;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 文字列への変換
        /// </summary>
        public static string ToString(int stationNO, Distance addDist, Distance pitch, string prifix, PointDspStyle pointDspStyle)
        {
            // NO_AddDist and any unlisted style use station-plus-offset text. The SK and
            // CumulativeDist styles ignore the prefix and split the total distance into a
            // thousands or hundreds block. Absolute and SP_CumulativeDist write the total distance
            // after the prefix.
            switch (pointDspStyle)
            {
                case PointDspStyle.NO_AddDist:
                default:
                    return RoadPointName.ToString_Station(stationNO, addDist, prifix);
                case PointDspStyle.SK_3digit:
                case PointDspStyle.SK_2digit:
                case PointDspStyle.CumulativeDist:
                    return RoadPointName.ToString_CumulativeDist(stationNO, addDist, pitch, pointDspStyle);
                case PointDspStyle.Absolute:
                case PointDspStyle.SP_CumulativeDist:
                    return RoadPointName.ToString_SP(stationNO, addDist, pitch, prifix, pointDspStyle);
            }
        }
        private static string ToString_Station(int stationNO, Distance addDist, string prifix)
        {
            string pointName = string.Empty;
            // Without an added distance the result is an empty string.
            if (addDist.HasValue)
            {
                // The sign and zero tests use the road-rounded value. The digits come from the
                // unrounded addDist through ToStringRoad, which drops the sign so that the
                // separator supplies it.
                Distance dist = RoundCalc.RoundRoad(addDist);
                if (0 > dist)
                {
                    //追加距離が0を含まずマイナスなら+は不要、絶対値表示
                    pointName = string.Format("{0}{1}-{2}", prifix, stationNO, RoadPointName.ToStringRoad(addDist));
                }
                else if (dist == (Distance)0)
                {
                    pointName = string.Format("{0}{1}", prifix, stationNO);
                }
                else
                {
                    pointName = string.Format("{0}{1}+{2}", prifix, stationNO, RoadPointName.ToStringRoad(addDist));
                }

            }
            return pointName;
        }
        private static string ToString_CumulativeDist(int stationNO, Distance addDist, Distance pitch, PointDspStyle pointDspStyle)
        {
            string pointName = string.Empty;
            // Both values are needed; otherwise the name is empty.
            if (addDist.HasValue && pitch.HasValue)
            {
                // Total distance from the line start: station 12, pitch 20 and add 5.5 give 245.5.
                Distance dist = RoundCalc.RoundRoad((Distance)stationNO * pitch + addDist);
                int devide = pointDspStyle == PointDspStyle.SK_2digit ? 100 : 1000;
                // The casts bind before the division, so this divides the truncated distance as
                // integers, rounding toward zero: 245.5 gives 0, 1234 gives 1, and -1050 gives -1
                // for a block of 1000.
                int cumulativeDist = (int)(double)dist / devide;
                string strPM = string.Empty;

                // Remainder within the block: 245.5 - 0 = 245.5, or -1050 - (-1000) = -50.
                Distance planeDist = dist - (Distance)(cumulativeDist * devide);

                // A negative remainder is shown as its magnitude. The minus sign goes in front
                // only when the block number is 0, because a negative block number already carries
                // it. So -50 gives "-0+050" and -1050 gives "-1+050" in SK_3digit.
                if (0 > planeDist)
                {
                    planeDist = (Distance)Math.Abs(planeDist);
                    if (0 == cumulativeDist) strPM = "-";
                }

                string strSepalater = pointDspStyle == PointDspStyle.CumulativeDist ? "K" : "+";

                // Whole remainders use format "000" or "00"; fractional ones use "000.000" or
                // "00.000", so 245.5 in SK_3digit follows "0+" with format "000.000".
                if (planeDist == (Distance)Math.Floor(planeDist))
                {
                    string strKeta = pointDspStyle == PointDspStyle.SK_2digit ? "00" : "000";
                    pointName = strPM + cumulativeDist.ToString() + strSepalater + planeDist.ToString(strKeta);
                }
                else
                {
                    string strKeta = pointDspStyle == PointDspStyle.SK_2digit ? "00.000" : "000.000";
                    pointName = strPM + cumulativeDist.ToString() + strSepalater + planeDist.ToString(strKeta);
                }
            }
            return pointName;
        }
        private static string ToString_SP(int stationNO, Distance addDist, Distance pitch, string prifix, PointDspStyle pointDspStyle)
        {
            // The total distance is rounded once, and that rounded value is what gets written
            // after the prefix.
            Distance dist = (Distance)stationNO * pitch + addDist;
            dist = RoundCalc.RoundRoad(dist);
            string pointName = string.Empty;
            // Absolute always goes through ToStringRoad, which writes the magnitude. The SP style
            // writes whole totals with plain ToString and fractional ones through ToStringRoad.
            if (PointDspStyle.Absolute == pointDspStyle)
            {
                pointName = prifix + RoadPointName.ToStringRoad(dist);
            }
            else if (dist == (Distance)Math.Floor(dist))
            {
                pointName = prifix + dist.ToString();
            }
            else
            {
                pointName = prifix + RoadPointName.ToStringRoad(dist);
            }
            return pointName;
        }
        private static string ToStringRoad(Distance input)
        {
            // The absolute value is passed, so callers must supply any sign themselves.
            return RoundEx.ToStringRoad((Distance)Math.Abs(input), false);
        }

        /// <summary>
        /// 点名
        /// </summary>
        public string PointName { get; set; }
        /// <summary>
        /// 測点No
        /// </summary>
        public int StationNO { get; private set; }
        /// <summary>
        /// 追加距離
        /// </summary>
        public Distance AddDist { get; private set; }
        /// <summary>
        /// 累加距離
        /// </summary>
        public Distance CumulativeDist { get; private set; }

        /* 
         * 文字列から、変換
         */
        internal static bool ToString(string input, string prefix, Distance pitch, PointDspStyle pointDspStyle,
            out string pointName, out int stationNO, out Distance addDist, out Distance cumulativeDist)
        {
            // Parsing uses the program-wide distance unit from ConstantData, not one supplied by
            // the caller.
            DistanceUnit unit = ConstantData.DistanceUnit;
            pointName = string.Empty;
            stationNO = 0;
            addDist = Distance.DataEmpty;
            cumulativeDist = Distance.DataEmpty;
            // Null or empty input fails, with the out values left at their empty defaults.
            if (!string.IsNullOrEmpty(input))
            {
                switch (pointDspStyle)
                {
                    case PointDspStyle.NO_AddDist:
                    default:
                        return ToString_Station(input, prefix, pitch, unit, out pointName, out stationNO, out addDist, out cumulativeDist);
                    case PointDspStyle.SK_3digit:
                    case PointDspStyle.SK_2digit:
                        // An empty prefix falls back to the style's separator, "+" for the SK
                        // styles and "K" for CumulativeDist, because the cumulative parser
                        // requires a separator character.
                        if (string.IsNullOrEmpty(prefix)) prefix = "+";
                        return ToString_CumulativeDist(input, prefix, pitch, unit, pointDspStyle, out pointName, out stationNO, out addDist, out cumulativeDist);
                    case PointDspStyle.CumulativeDist:
                        if (string.IsNullOrEmpty(prefix)) prefix = "K";
                        return ToString_CumulativeDist(input, prefix, pitch, unit, pointDspStyle, out pointName, out stationNO, out addDist, out cumulativeDist);
                    case PointDspStyle.SP_CumulativeDist:
                        return ToString_SPCumulativeDist(input, prefix, pitch, unit, out pointName, out stationNO, out addDist, out cumulativeDist);
                    case PointDspStyle.Absolute:
                        return ToString_SPCumulativeDist(input, prefix, pitch, unit, out pointName, out stationNO, out addDist, out cumulativeDist);
                }
            }
            return false;
        }

        /* 
         * Station方式 0+0.000～99+15.354 
         */
        internal static bool ToString_Station(string input, string prefixNO, Distance pitch, DistanceUnit distanceUnit,
            out string pointName, out int stationNO, out Distance addDist, out Distance cumulativeDist)
        {
            pointName = string.Empty;
            stationNO = 0;
            addDist = Distance.DataEmpty;
            cumulativeDist = Distance.DataEmpty;
            if (!string.IsNullOrEmpty(input))
            {
                //prefixが設定されている時だけこわどりを行なう
                string strTemp = GetAfterPrefix(input, prefixNO);
                // GetAfterPrefix returns null when a prefix is set but the input does not start
                // with it (ignoring case), so such input fails. With no prefix the whole input is
                // parsed.
                if (null != strTemp && StringToCumulativeDist(strTemp, pitch, ref stationNO, ref addDist, ref cumulativeDist))
                {
                    // Station and added distance are recomputed from the cumulative distance,
                    // which carries oversized offsets: with pitch 20, "3+25" gives cumulative 85
                    // and becomes station 4, add 5.
                    CalcStationNO_AddDist(cumulativeDist, pitch, ref stationNO, ref addDist);
                    // Calc then rounds and carries a remainder equal to the pitch. With pitch 20,
                    // "-2" gives cumulative -40, and CalcStationNO_AddDist yields station -3, add
                    // 20. Calc turns that into station -2, add 0.
                    Calc(ref addDist, pitch, distanceUnit, ref stationNO);
                    // The name is rebuilt from the normalized values with the prefix as given, and
                    // this step always reports success.
                    return ToStringStation(prefixNO, 1, stationNO, addDist, distanceUnit, out pointName);
                }
            }
            return false;
        }
        /// <summary>
        /// Prefixで指定された文字列があれば除去する
        /// </summary>
        private static string GetAfterPrefix(string input, string prefixNO)
        {
            // An empty prefix leaves the input untouched. Otherwise the comparison ignores case
            // under the current culture, and exactly the prefix's length is cut off the front.
            if (string.IsNullOrEmpty(prefixNO))
            {
                return input;
            }
            else if (!input.StartsWith(prefixNO, StringComparison.CurrentCultureIgnoreCase))
            {
                return null;
            }
            else
            {
                return input.Substring(prefixNO.Length);
            }
        }
        /// <summary>
        /// 入力から変換用の文字列を抽出
        /// </summary>
        private static bool StringToCumulativeDist(string stationStr, Distance pitch, ref int stationNO, ref Distance addDist, ref Distance cumulativeDist)
        {
            // The pattern is anchored, so any match starts at the beginning, and m.Length marks
            // where the leftover text begins.
            Match m = new Regex(
                GETSTATION_KEIYA_TAIHI
                ).Match(stationStr);
            if (m.Success)
            {
                string strNo = m.Groups["no"].Value;
                string strAdd = m.Groups["add"].Value;
                string strSgn = m.Groups["sgn"].Value;
                // int.Parse accepts the optional leading sign captured in the group; StringToInt
                // turns unparsable numbers into 0.
                stationNO = RoadPointName.StringToInt(strNo);
                // When no sign-and-number part is present, or the sign has no digits after it,
                // addDist is Distance.DataEmpty.
                addDist = StringToDistanceMeter(strSgn, strAdd);
                //測点No.から計算した距離
                if (RoadPointName.StringToDistanceAdd(stationStr, m.Length, ref addDist))
                {
                    //累加距離はメートル単位で計算する
                    Distance cdA = (Distance)stationNO * pitch;
                    // AddDistance keeps only station times pitch when no added distance was
                    // parsed, so "12" with pitch 20 gives 240.
                    cumulativeDist = RoadPointName.AddDistance(cdA, addDist);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Roadの場合、追加、累加を計算する
        /// addDist: 追加距離、pitch: 中心線ピッチ、累加距離が設定されていることが前提
        /// stationNO: 測点NO(追加距離分はプラスされている)、cumulativeDist: 累加距離
        /// </summary>
        /// <param name="addDist"></param>
        /// <param name="pitch"></param>
        /// <param name="distanceUnit"></param>
        /// <param name="stationNO"></param>
        /// <returns></returns>
        private static bool Calc(ref Distance addDist, Distance pitch, DistanceUnit distanceUnit, ref int stationNO)
        {
            // If either value is empty nothing changes and false is returned; the only caller
            // shown ignores the result.
            if (Distance.DataEmpty != addDist && Distance.DataEmpty != pitch)
            {
                //X+0.999999が残るのを回避
                addDist = RoundCumulativeDistance(addDist, distanceUnit);
                // Only one pitch is carried. CalcStationNO_AddDist already normalizes the offset,
                // so this only handles a remainder that rounding brought up to the pitch.
                if (Math.Abs(addDist) >= pitch)
                {
                    if (0 <= addDist)
                    {
                        addDist -= pitch;
                        stationNO += 1;
                    }
                    else
                    {
                        addDist += pitch;
                        stationNO -= 1;
                    }
                    //X+0.999999が残るのを回避
                    addDist = RoundCumulativeDistance(addDist, distanceUnit);
                }

                return true;
            }
            return false;
        }
        /// <summary>
        /// Rounds in the given unit at ConstantData.DistanceCumulativeRound.
        /// </summary>
        private static Distance RoundCumulativeDistance(Distance input, DistanceUnit distanceUnit)
        {
            return RoundEx.Round(input, distanceUnit, ConstantData.DistanceCumulativeRound);
        }
        private static bool ToStringStation(string prefixNO, int keta, int stationNo, Distance addDist, DistanceUnit distanceUnit, out string stationName)
        {
            // With keta 1 the format is "{0,1:d1}", so the number has at least one digit and no
            // further padding.
            string strStationNo = RoadPointName.ToString001(stationNo, keta);
            // A zero or missing added distance gives only the prefix and number, for example the
            // prefix followed by "4" for station 4.
            if (addDist == (Distance)0.0d || addDist == Distance.DataEmpty)
            {
                stationName = string.Format("{0}{1}",
                    prefixNO,
                    strStationNo);
            }
            else
            {
                // GetSepalater gives "-" for negative offsets and "+" for positive ones, and
                // ToStringCumulative writes the magnitude rounded to 0.001.
                string strSeparater = RoadPointName.GetSepalater(addDist);
                stationName = string.Format("{0}{1}{2}{3}",
                    prefixNO,
                    strStationNo,
                    strSeparater,
                    RoadPointName.ToStringCumulative(addDist, distanceUnit));
            }
            return true;
        }
        private static string ToString001(int input, int keta)
        {
            string strKeta = keta.ToString();
            return string.Format("{0," + strKeta + ":d" + strKeta + "}", input);
        }
        private static string GetSepalater(Distance addDist)
        {
            if (Distance.DataEmpty == addDist)
            {
                return string.Empty;
            }
            else if (0 >= addDist)
            {
                return "-";
            }
            else
            {
                return "+";
            }
        }

        /* 
         * Cumulative方式 0K+0.000～999K+15.354
         * Cumulative方式 0+0.000～999+15.354
         */

        internal static bool ToString_CumulativeDist(string input, string prefix, Distance pitch, DistanceUnit distanceUnit, PointDspStyle pointDspStyle,
            out string pointName, out int stationNO, out Distance addDist, out Distance cumulativeDist)
        {
            pointName = string.Empty;
            stationNO = 0;
            addDist = Distance.DataEmpty;
            cumulativeDist = Distance.DataEmpty;
            // Both input and prefix are required; the parse dispatcher supplies a default prefix
            // for these styles.
            if (!string.IsNullOrEmpty(input) && !string.IsNullOrEmpty(prefix))
            {
                Distance cumulative = Distance.DataEmpty;
                // The uppercased prefix becomes a regex character class, so the input counts as
                // block-style text if it contains any one of those characters. The match is
                // case-sensitive, so lowercase "1k234" takes the plain-distance branch and fails
                // there on the letter.
                prefix = prefix.ToUpper();
                string strCC = string.Format("[{0}]", prefix);
                if (Regex.Match(input, strCC).Success)
                {
                    //文字列からの引用
                    if (StringToCumulativeDist(input, prefix, pointDspStyle, pitch, ref cumulative))
                    {
                        return RoadPointName.CalcPrmCumulativeDist(cumulative, prefix, pointDspStyle,
                            pitch, distanceUnit, ref pointName, ref stationNO, ref addDist, ref cumulativeDist);
                    }
                }
                else if (StringToDistance(input, ref cumulative))
                {

                    return RoadPointName.CalcPrmCumulativeDist(cumulative, prefix, pointDspStyle,
                        pitch, distanceUnit, ref pointName, ref stationNO, ref addDist, ref cumulativeDist);
                }
            }
            return false;
        }
        private static bool StringToCumulativeDist(string input, string prefix, PointDspStyle pointDspStyle, Distance pitch, ref Distance cumulativeDist)
        {
            if (!string.IsNullOrEmpty(input) && !string.IsNullOrEmpty(prefix) && Distance.DataEmpty != pitch)
            {
                // The number before the separator counts whole blocks of 1000, or 100 for
                // SK_2digit, and the text after it is parsed as a distance and added. So "1+234.5"
                // in SK_3digit gives 1000 + 234.5 = 1234.5.
                string strLogic = @"^(?<sgn>[-+]?)(?<add>\d*\.?\d*)";
                Match m = new Regex(
                    string.Format("{0}[{1}]", strLogic, prefix)
                    ).Match(input);
                if (m.Success)
                {
                    string strSgn = m.Groups["sgn"].Value;
                    string strAdd = m.Groups["add"].Value;

                    Distance dist = StringToDistanceMeter(strSgn, strAdd);
                    double devide = pointDspStyle == PointDspStyle.SK_2digit ? 100 : 1000;
                    cumulativeDist = dist * (Distance)devide;

                    // A remainder that fails to parse fails the whole conversion. That includes an
                    // empty remainder, as in "1+", and trailing letters.
                    string strRember = input.Substring(m.Length, input.Length - m.Length);
                    Distance data = Distance.DataEmpty;
                    bool vNum = RoadPointName.StringToDistance(strRember, ref data);
                    if (vNum)
                    {
                        cumulativeDist = RoadPointName.AddDistance(cumulativeDist, data);
                    }
                    return vNum;
                }
            }
            return false;
        }

        private static string ToStringCumulativeDist(Distance data, string prefix, PointDspStyle pointDspStyle)
        {
            // The sign is recorded first, and the digits are built from the magnitude.
            bool sgn = 0 <= data;
            data = (Distance)Math.Abs(data);
            double devide = pointDspStyle == PointDspStyle.SK_2digit ? 100 : 1000;
            // The block number and the whole metres within the block are both truncated. 1234.5
            // gives 1 and 234, and the metres are padded by "{0,3:d3}", or "{0,2:d2}" for
            // SK_2digit.
            int cumulativeDist = (int)(double)(data / (Distance)devide);
            int planeDist = (int)(double)(data - (Distance)(int)(cumulativeDist * devide));
            string strKeta = pointDspStyle == PointDspStyle.SK_2digit ? "2" : "3";
            string strPlaneDist = string.Format("{0," + strKeta + ":d" + strKeta + "}", planeDist);
            string pointName = string.Empty;
            // For a negative value a "-" goes before the block number only when that number is
            // non-zero. A "-" is always placed between the prefix and the padded metres.
            if (!sgn && 0 != cumulativeDist)
            {
                pointName = "-";
            }
            pointName = pointName + cumulativeDist.ToString() + prefix;

            if (!sgn)
            {
                pointName += "-";
                pointName += strPlaneDist;
            }
            else
            {
                pointName += strPlaneDist;
            }

            // The fractional metres are tested at the measurement rounding. If any remain,
            // ToStringCumulative's text from the decimal point on is appended, so 1234.5 becomes
            // "1+234" followed by that fraction text.
            Distance dist = data - (Distance)(int)(cumulativeDist * devide);
            Distance temp = dist - (Distance)(int)(double)dist;
            if (!RoadPointName.IsIntegerNumber(temp))
            {
                string strCumulativeDist = RoadPointName.ToStringCumulative(temp, DistanceUnit.Meter);
                if (!string.IsNullOrEmpty(strCumulativeDist))
                {
                    int idx = strCumulativeDist.IndexOf(".");
                    if (0 <= idx &&
                        idx < strCumulativeDist.Length)
                    {
                        string strCumulative = strCumulativeDist.Substring(idx, strCumulativeDist.Length - idx);
                        pointName += strCumulative;
                    }
                }
            }

            return pointName;
        }

        public static bool IsIntegerNumber(Distance input)
        {
            // Rounding to ConstantData.DistanceMeasureRound first lets a value within that
            // rounding of a whole number count as whole.
            Distance rem = RoundEx.Round(input, ConstantData.DistanceUnit, ConstantData.DistanceMeasureRound);
            if (rem - (Distance)(int)(double)rem == (Distance)0)
            {
                return true;
            }
            return false;
        }

        private static bool CalcPrmCumulativeDist(Distance cumulativeDistMeter, string prefix, PointDspStyle pointDspStyle,
            Distance pitch, DistanceUnit distanceUnit, ref string pointName, ref int stationNO, ref Distance addDist, ref Distance cumulativeDist)
        {
            // cumulativeDist is converted from the configured unit to metres for the station
            // arithmetic, while the name is built from the unconverted value.
            cumulativeDist = RoadPointName.FeetToMeter(cumulativeDistMeter, distanceUnit);
            pointName = RoadPointName.ToStringCumulativeDist(cumulativeDistMeter, prefix, pointDspStyle);
            return RoadPointName.CalcStationNO_AddDist(cumulativeDist, pitch, ref stationNO, ref addDist);

        }


        /* 
         * SP_Cumulative方式 0.000～999.354 
         */
        internal static bool ToString_SPCumulativeDist(string input, string prefix, Distance pitch, DistanceUnit distanceUnit,
            out string pointName, out int stationNO, out Distance addDist, out Distance cumulativeDist)
        {
            Distance data = Distance.DataEmpty;
            pointName = string.Empty;
            stationNO = 0;
            addDist = cumulativeDist = Distance.DataEmpty;
            // Input that starts with the prefix is parsed after stripping it. Input without the
            // prefix, or any input when the prefix is empty, is parsed whole, so the prefix is
            // optional here, unlike in the station style.
            if (null != RoadPointName.GetAfterPrefix(input, prefix))
            {

                if (RoadPointName.StringToDistance(RoadPointName.GetAfterPrefix(input, prefix), ref data))
                {
                    return RoadPointName.CalcPrmSPCumulativeDist(data, prefix, pitch, distanceUnit, ref pointName, ref stationNO, ref addDist, ref cumulativeDist);
                }
            }
            else
            {
                if (RoadPointName.StringToDistance(input, ref data))
                {
                    return RoadPointName.CalcPrmSPCumulativeDist(data, prefix, pitch, distanceUnit, ref pointName, ref stationNO, ref addDist, ref cumulativeDist);
                }

            }

            return false;

        }
        private static string ToStringSPCumulativeDist(Distance data, DistanceUnit distanceUnit, string prefix)
        {
            // The fractional part is rounded at the measurement rounding. A non-zero result
            // selects the rounded text; otherwise Distance.ToString writes the value.
            Distance rem = RoundEx.Round(data - (Distance)(int)(double)data, distanceUnit, ConstantData.DistanceMeasureRound);
            string pointName = string.Empty;
            if (rem != (Distance)0)
            {
                pointName = prefix + RoundEx.ToString(data, distanceUnit, ConstantData.DistanceMeasureRound, false);
            }
            else
            {
                pointName = prefix + data.ToString();
            }
            return pointName;
        }
        private static bool CalcPrmSPCumulativeDist(Distance cumulativeDistMeter, string prefix,
            Distance pitch, DistanceUnit distanceUnit, ref string pointName, ref int stationNO, ref Distance addDist, ref Distance cumulativeDist)
        {
            // Here both the station values and the name use the value converted to metres.
            cumulativeDist = RoadPointName.FeetToMeter(cumulativeDistMeter, distanceUnit);
            pointName = RoadPointName.ToStringSPCumulativeDist(cumulativeDist, distanceUnit, prefix);
            return RoadPointName.CalcStationNO_AddDist(cumulativeDist, pitch, ref stationNO, ref addDist);
        }


        /*
         * 数値変換系
         */
        /// <summary>
        /// 文字列を数値に変換
        /// 点名起始値の変換系
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static int StringToInt(string input)
        {
            // Empty input and parse failures such as overflow leave 0, since any exception is
            // caught and ignored.
            int data = 0;
            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    data = int.Parse(input);
                }
            }
            catch { }
            return data;
        }
        /// <summary>
        /// 文字列を距離（Meter）に変換
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static Distance StringToDistanceMeter(string sign, string input)
        {
            // Empty digits, or text that Distance.Parse rejects, give Distance.DataEmpty. Only a
            // "-" sign negates; "+" or no sign leaves the value positive.
            if (!string.IsNullOrEmpty(input))
            {
                Distance data = Distance.DataEmpty;
                try
                {
                    data = Distance.Parse(input, DistanceUnit.Meter);
                    if (!string.IsNullOrEmpty(sign) && sign == "-")
                    {
                        data *= (Distance)(-1);
                    }
                }
                catch { }
                return data;
            }
            else
            {
                return Distance.DataEmpty;
            }
        }
        private static bool StringToDistance(string input, ref Distance data)
        {
            if (!string.IsNullOrEmpty(input))
            {
                // The pattern can match zero characters, so it always succeeds. Text that does not
                // start with a number is then rejected by StringToDistanceAdd, as with "abc".
                string strLogic = @"^(?<sgn>[-+]?)(?<add>\d*\.?\d*)";
                Match m = new Regex(strLogic).Match(input);
                if (m.Success)
                {
                    string strSgn = m.Groups["sgn"].Value;
                    string strAdd = m.Groups["add"].Value;
                    data = RoadPointName.StringToDistanceMeter(strSgn, strAdd);
                    // A lone sign such as "-" is matched in full with no digits, so this returns
                    // true with data still Distance.DataEmpty.
                    return RoadPointName.StringToDistanceAdd(input, m.Length, ref data);
                }
            }
            return false;
        }
        private static bool StringToDistanceAdd(string input, int matchLength, ref Distance addDist)
        {
            if (!string.IsNullOrEmpty(input))
            {
                // When the first match already covered the whole input, the value is left as it is
                // and true is returned.
                if (matchLength != input.Length)
                {
                    string strDepend = input.Substring(matchLength, input.Length - matchLength);
                    // The rest must be exactly one sign and a number. "5+1+2" leaves "+1+2", which
                    // fails. A sign with no number after it adds nothing but still succeeds.
                    string strLogic = @"^(?<sgn>[-+])(?<add>\d*\.{0,1}\d*)$";
                    Match m1 = new Regex(strLogic).Match(strDepend);
                    if (m1.Success)
                    {
                        string strSgn1 = m1.Groups["sgn"].Value;
                        string strAdd1 = m1.Groups["add"].Value;
                        Distance dataAdd = RoadPointName.StringToDistanceMeter(strSgn1, strAdd1);
                        if (dataAdd != Distance.DataEmpty)
                        {
                            addDist += dataAdd;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 文字列からの生成
        /// </summary>
        /// <param name="input"></param>
        /// <param name="distanceUnit"></param>
        /// <returns></returns>
        private static string ToStringCumulative(Distance input, DistanceUnit distanceUnit)
        {
            // The magnitude is written rounded to 0.001 in the given unit; callers add any sign.
            return RoundEx.ToString((Distance)Math.Abs(input), distanceUnit,
            0.001,
            false);

        }
        private static Distance AddDistance(Distance a, Distance b)
        {
            // An empty operand on either side returns a unchanged, so an empty a stays empty and
            // an empty b is ignored.
            if (a != Distance.DataEmpty && b != Distance.DataEmpty)
            {
                return a + b;
            }
            else
            {
                return a;
            }
        }
        private static bool CalcStationNO_AddDist(Distance cumulativeDist, Distance pitch, ref int stationNO, ref Distance addDist)
        {
            if (cumulativeDist != Distance.DataEmpty && pitch != Distance.DataEmpty)
            {
                // Non-negative totals truncate to the station below, leaving add between 0 and the
                // pitch: 245.5 with pitch 20 gives station 12, add 5.5.
                if (0 <= cumulativeDist)
                {
                    stationNO = (int)(double)(cumulativeDist / pitch);
                    addDist = cumulativeDist - ((Distance)stationNO * pitch);
                }
                else
                {
                    // Negative totals truncate toward zero and then subtract one so that add stays
                    // positive: -5 with pitch 20 gives station -1, add 15. An exact multiple such
                    // as -40 gives station -3, add 20, which Calc carries to -2, 0 in the station
                    // style.
                    stationNO = (int)(double)(cumulativeDist / pitch) - 1;
                    addDist = cumulativeDist - ((Distance)stationNO * pitch);
                }
                return true;
            }
            return false;
        }
        private static Distance FeetToMeter(Distance input, DistanceUnit distanceUnit)
        {
            Distance data = Distance.DataEmpty;
            // Only IFeet and UFeet are converted, through Distance.IFeetToMeter or
            // Distance.UFeetToMeter; Meter and any other unit pass through unchanged.
            switch (distanceUnit)
            {
                case DistanceUnit.IFeet:
                    data = (Distance)Distance.IFeetToMeter(input);
                    break;
                case DistanceUnit.UFeet:
                    data = (Distance)Distance.UFeetToMeter(input);
                    break;
                case DistanceUnit.Meter:
                default:
                    data = input;
                    break;
            }
            return data;
        }
    }
}
