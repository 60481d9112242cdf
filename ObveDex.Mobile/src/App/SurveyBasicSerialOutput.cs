/*
 * Builds the text lines that the basic survey sends over the serial port from a target coordinate:
 * a comma-separated XYZ line, a three-value block for a site compacter, or an NMEA GGA sentence.
 * The GGA path uses CoordinateManager to convert the plane coordinate of the job's zone into
 * latitude and longitude in radians. It writes them as degrees and decimal minutes, takes the
 * satellite count, DOP and heights from the GNSS data, and ends the sentence with an XOR checksum.
 * Each builder returns an empty string when it cannot make a line, and the caller treats that as
 * nothing to send.
 */
using System;
using System.Text;
using ObveDex.Mobile.Common;
using Android.Content;
using Android.OS;
using ObveDex.Mobile.DBManager;

using ObveDex.Mobile.Communications;
using Android.App;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ベーシック測量  シリアル出力
    /// </summary>
    internal class SurveyBasicSerialOutput
    {
        /// <summary>
        /// ＧＰＧＧＡデータ作成
        /// </summary>
        /// <param name="dataCenter">データ管理</param>
        /// <param name="coordinate">座標値</param>
        /// <param name="rawData">計測データ</param>
        /// <returns>作成データ</returns>
        public static string MakeGPGGA(DataCenter dataCenter, Common.Coordinate coordinate, BaseRawData rawData)
        {
            if ((dataCenter != null) && (dataCenter.JobInfo != null))
            {
                // The job's coordinate system number selects the plane zone for the conversion
                // from XY to latitude and longitude.
                int zone = dataCenter.JobInfo.CoordinateSystemNo;
                string geoidPath = dataCenter.JobInfo.GeoidFilePath;
                // A total station record has no satellite data, so a new, empty GNSSRawData
                // supplies the satellite, DOP and height fields from its initial values.
                if (rawData is TSRawData)
                {
                    GNSSRawData dummyGnssRawData = new GNSSRawData();
                    return NMEAUtility.MakeGPGGA(zone, coordinate, dummyGnssRawData, geoidPath);
                }

                GNSSRawData gnssRawData = rawData as GNSSRawData;

                if (gnssRawData != null)
                {
                    return NMEAUtility.MakeGPGGA(zone, coordinate, gnssRawData, geoidPath);
                }
            }
            // Also returned for a missing job and for data that is neither TS nor GNSS.
            return string.Empty;
        }

        /// <summary>
        /// MakeXYZデータ作成
        /// </summary>
        /// <param name="coordnaite">座標値</param>
        /// <returns>作成データ</returns>
        public static string MakeXYZ(Coordinate coordnaite, CoordinateResources coordPrm)
        {
            Coordinate coord = coordnaite;
            // Without a 2D position no line is produced.
            if (coord.IsExist2D())
            {
                string delimiter = ",";
                StringBuilder builder = new StringBuilder();
                // Which of N, E and Z comes first, second and third is decided by coordPrm.
                Distance firstValue = coordPrm.GetCoordinateFirst(coord);
                Distance secondValue = coordPrm.GetCoordinateSecond(coord);
                Distance thirdValue = coordPrm.GetCoordinateThird(coord);

                builder.Append(AppResources.ToString(firstValue, false) + delimiter);
                builder.Append(AppResources.ToString(secondValue, false) + delimiter);
                // Every value, including the timestamp, is followed by a comma, e.g.
                // "first,second,third,time,\r\n".
                builder.Append(AppResources.ToString(thirdValue, false) + delimiter);
                // Local time, in the current culture's default format.
                builder.Append(DateTime.Now.ToString() + delimiter);
                builder.Append("\r\n");

                return builder.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// MakeSiteCompacterデータ作成
        /// </summary>
        /// <param name="coordnaite">座標値</param>
        /// <returns>作成データ</returns>
        public static string MakeSiteCompacter(Coordinate coordnaite)
        {
            Coordinate coord = coordnaite;
            if (coord.IsExist2D())
            {
                string LineFeed = "\r\n";
                // The block starts with ">0", followed by lines "37=" for north, "38=" for east
                // and "39=" for height, each ending in CR LF.
                string northStr = ">" + "0" + LineFeed +
                          "37" + "=";

                Common.Distance n = coord.N;
                // Rounded to 1e-6 in metres and printed with six decimals, e.g. 12.3456789 m
                // becomes 12.345679.
                n = n.Round(DistanceUnit.Meter, 1e-06);
                string northStr2 = northStr + n.ToString("F6") + LineFeed;

                string eastStr = "38" + "=";

                n = coord.E;
                n = n.Round(DistanceUnit.Meter, 1e-06);
                string eastStr2 = northStr2 + eastStr + n.ToString("F6") + LineFeed;


                string heightStr = "39" + "=";

                n = coord.Z;
                n = n.Round(DistanceUnit.Meter, 1e-06);

                string heightStr2 = eastStr2 + heightStr + n.ToString("F6") + LineFeed;

                return heightStr2;
            }

            return string.Empty;
        }

        /// <summary>
        /// ＧＰＧＧＡ作成関連クラス
        /// </summary>
        private class NMEAUtility
        {
            /// <summary>
            /// ＧＰＧＧＡ文字列
            /// </summary>
            private static readonly string GPGGA = "$GPGGA";

            /// <summary>
            /// ＧＰＧＧＡ単位名称
            /// </summary>
            private static readonly string METER = "M";
            /// <summary>
            /// ＧＰＧＧＡ区切り文字
            /// </summary>
            private static readonly string COMMA = ",";
            /// <summary>
            /// ＧＰＧＧＡ文字無効値
            /// </summary>
            private static readonly string ASTERISK = "*";
            /// <summary>
            /// ＧＰＧＧＡ北識別子
            /// </summary>
            private static readonly string NORTH = "N";
            /// <summary>
            /// ＧＰＧＧＡ東識別子
            /// </summary>
            private static readonly string EAST = "E";
            /// <summary>
            /// ＧＰＧＧＡ作成
            /// </summary>
            /// <param name="zone">系番号</param>
            /// <param name="coordinate">座標データ（系番号ベース）</param>
            /// <param name="gnssRawData">GNSS観測データ</param>
            /// <returns>ＧＰＧＧＡ文字列</returns>
            public static string MakeGPGGA(int zone, Common.Coordinate coordinate, GNSSRawData gnssRawData, string geoidPath)
            {
                Coordinate coord = coordinate;
                double radIdoParam;
                double radKeidoParam;
                // Nothing is produced without a 2D position or when the zone conversion fails; the
                // && keeps the conversion from running without a position.
                if (coord.IsExist2D() && MakeXYtoBL(zone, (double)coord.N, (double)coord.E, out radIdoParam, out radKeidoParam))
                {
                    double height = 0.0;
                    double geoidHeight = 0.0;
                    // NaN results leave the height fields empty below.
                    GetHeight(gnssRawData, geoidPath, ref height, ref geoidHeight);

                    StringBuilder builder = new StringBuilder();

                    builder.Append(GPGGA + COMMA);//ＧＰＧＧＡ

                    builder.Append(MakeUTC() + COMMA);//ＵＴＣ時間

                    builder.Append(ConvertRadianToDMS(radIdoParam) + COMMA);//緯度（∂ ノ ハ）

                    // Hemispheres are always written as N and E.
                    builder.Append(NORTH + COMMA);//緯度（N／S）

                    builder.Append(ConvertRadianToDMS(radKeidoParam) + COMMA);//経度（∂ ノ ハ）

                    builder.Append(EAST + COMMA);//経度（E／W）

                    // Fix quality is always 1.
                    builder.Append("1" + COMMA);//固定値

                    // Satellite count from the GNSS data, without padding.
                    builder.Append(gnssRawData.NumberOfSatellites.ToString() + COMMA);//観測衛星数

                    Distance dop = Distance.DataEmpty;

                    // With a height, PDOP is used; otherwise the horizontal precision is used;
                    // either is rounded to one decimal.
                    if (coord.Z != Distance.DataEmpty)
                    {
                        dop = (Common.Distance)Math.Round((double)gnssRawData.PrecisionPDOP, 1);
                    }
                    else
                    {
                        dop = (Common.Distance)Math.Round((double)gnssRawData.PrecisionHorizontal, 1);
                    }
                    builder.Append(dop.ToString() + COMMA);//衛星配置図(2D PDOP/3D VDOP)2D時は　HDOP

                    if (!double.IsNaN(height))
                    {
                        // Heights are rounded to three decimals.
                        height = Math.Round(height, 3);
                        builder.Append(height.ToString() + COMMA);//アンテナ高さ
                        builder.Append(METER + COMMA);//アンテナ高さM
                    }
                    else
                    {
                        builder.Append(COMMA);//アンテナ高さ
                        builder.Append(COMMA);//アンテナ高さM
                    }

                    if (!double.IsNaN(geoidHeight))
                    {
                        geoidHeight = Math.Round(geoidHeight, 3);
                        builder.Append(geoidHeight.ToString() + COMMA);//ジオイド高
                        builder.Append(METER + COMMA);//ジオイド高M                     
                    }
                    else
                    {
                        builder.Append(COMMA);//ジオイド高
                        builder.Append(COMMA);//ジオイド高M           
                    }

                    // One empty field follows the geoid height, before the checksum.
                    builder.Append(COMMA);//更新時間 不明

                    string subStr = builder.ToString();
                    // Drops the leading $ so the checksum covers everything from GPGGA to the
                    // final comma, as NMEA requires for the text between $ and *.
                    subStr = subStr.Substring(1);//チェックサム対象データ抽出
                    builder.Append(ASTERISK + MakeCheckSum(subStr));

                    builder.Append("\r\n");

                    return builder.ToString();
                }

                return string.Empty;
            }

            /// <summary>
            /// UTC文字列を作る
            /// </summary>
            private static string MakeUTC()
            {
                // Example: 09:05:03.47 UTC gives "090503.47".
                return DateTime.UtcNow.ToString("HHmmss.ff");
            }

            /// <summary>
            /// チェックサム計算
            /// </summary>
            /// <param name="str">対象文字列</param>
            /// <returns>チェックサム</returns>
            private static string MakeCheckSum(string str)
            {
                if (string.IsNullOrEmpty(str))
                {
                    return string.Empty;
                }

                int cs = 0;
                for (int i = 0; i < str.Length; i++)
                {
                    // XOR of every character code, e.g. "AB" gives 0x41 ^ 0x42 = 0x03, written
                    // "03"; Convert.ToByte throws for a character above 255.
                    cs = cs ^ Convert.ToByte(str[i]);
                }

                // Two uppercase hex digits.
                return cs.ToString("X2");
            }

            /// <summary>
            /// 系別平面直角座標（X,Y）を経緯度（rad）に変換
            /// </summary>
            /// <param name="zone">系番号</param>
            /// <param name="x">X座標</param>
            /// <param name="y">Y座標</param>
            /// <param name="radIdo">Rad緯度</param>
            /// <param name="radKeido">Rad経度</param>
            /// <returns>OK:True／"NG:False"</returns>
            private static bool MakeXYtoBL(int zone, double x, double y, out double radIdo, out double radKeido)
            {
                double? h23;
                h23 = null;
                double? hms;
                hms = null;

                // h23 and hms are passed as null; only the radians are used here.
                return CoordinateManager.GetInstance().Examination_XYtoBL(zone, x, y, out radIdo, out radKeido, ref h23, ref hms);
            }

            /// <summary>
            /// ラジアン TO ＤＭＳ
            /// </summary>
            /// <param name="value">ラジアン値</param>
            /// <returns>ＤＭＳ値</returns>
            private static string ConvertRadianToDMS(double value)
            {
                double err = 1e-10;
                // Works in arc-seconds. Example: 35°30'15.5" is 127815.5 seconds, which gives
                // degrees 35, minutes 30 and seconds 15.5.
                double second = Math.Round(RadianToDms(value), 8);

                // The small err term keeps a value just below a whole number, such as
                // 29.99999999995, from truncating one unit short.
                double s = Math.Truncate(second + err);
                double a = second - s;
                double hour = s / 3600.0;
                double day = Math.Truncate(hour + err);

                double minute = (hour - day) * 60.0;
                double hou = Math.Truncate(minute + err);
                double second2 = (minute - hou) * 60.0;
                // Whole seconds are rounded from the recomputed value, and the fraction a from the
                // original seconds is added back.
                double ss = Math.Round(second2);
                ss += a;
                ss = Math.Round(ss, 6);
                // The seconds are turned into a fraction of a minute and written as eight digits
                // with no decimal point, so they can be joined into the fractional minutes field.
                var strs = Math.Truncate(ss * 1e8 / 60.0).ToString("00000000").Split('.');
                // Joins the pieces of the split back into one digit string.
                string hoge = string.Empty;
                foreach (var str in strs)
                {
                    hoge += str;
                }

                // A string argument ignores the 00000000 format, so the digits come from the
                // earlier ToString; the example above gives "3530.25833333", i.e. 30.25833333
                // minutes.
                return string.Format("{0}{1}.{2:00000000}", day.ToString(), hou.ToString("00"), hoge);
            }

            /// <summary>
            /// double値RadianToDms
            /// </summary>
            /// <param name="rad">ラジアン値</param>
            /// <returns>Dms</returns>
            public static double RadianToDms(double rad)
            {
                // Example: π/180 radians, one degree, gives 3600.
                return rad * 180.0 * 60.0 * 60.0 / Math.PI;
            }
            /// <summary>
            /// アンテナ高計算
            /// </summary>
            /// <param name="gnssRawData">GNSS計測データ</param>
            /// <param name="geoidPath">ジオイドファイルパス</param>
            /// <param name="height">アンテナ高</param>
            /// <param name="geoidHeight">ジオイド高</param>
            public static void GetHeight(GNSSRawData gnssRawData, string geoidPath, ref double height, ref double geoidHeight)
            {
                // Without a geoid file both heights are NaN, so the GGA height fields stay empty.
                if (string.IsNullOrEmpty(geoidPath))
                {
                    height = double.NaN;
                    geoidHeight = double.NaN;
                    return;
                }

                // A failed geoid lookup at the measured latitude and longitude also gives NaN for
                // both.
                if (!CoordinateManager.GetInstance().GetGeoidHeight((double)gnssRawData.PositionLatitude, (double)gnssRawData.PositionLongitude, out geoidHeight, geoidPath))
                {
                    height = double.NaN;
                    geoidHeight = double.NaN;
                    return;
                }
                // Ellipsoidal height minus geoid height minus antenna height, e.g. 50.000 − 36.500
                // − 1.500 = 12.000.
                height = (double)(gnssRawData.PositionWgsHgt - (Common.Distance)geoidHeight - gnssRawData.AntennaTotalHeight);
            }
        }
    }
}
