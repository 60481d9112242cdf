/*
 * Builds an NMEA GPGGA sentence from a grid coordinate. MakeXYtoBL finds the zone from the current
 * GPS fix through the shared CoordinateManager and converts N/E to latitude and longitude in
 * radians. ConvertRadianToDMS formats each as degrees and decimal minutes, and MakeCheckSum
 * appends the XOR checksum. The quality, satellite count and other fields are fixed values.
 */
using ObveDex.Mobile.Common;
using System;
using System.Text;

namespace ObveDex.Mobile.Communications
{
    public class NMEAUtility
    {
        #region 메소드
        public static string MakeGPGGA(Coordinate coordinate)
        {
            double ido;
            double keido;
            // Grid N is passed as x and E as y. A conversion that fails gives an empty string
            // instead of a sentence.
            if(!MakeXYtoBL((double)coordinate.N, (double)coordinate.E, out ido, out keido))
            {
                return string.Empty;
            }
            var sb = new StringBuilder();
            sb.Append(GPGGA + COMMA);
            sb.Append(MakeUTC() + COMMA);
            sb.Append(ConvertRadianToDMS(ido) + COMMA);
            sb.Append(NORTH + COMMA);
            sb.Append(ConvertRadianToDMS(keido) + COMMA);
            sb.Append(EAST + COMMA);
            sb.Append("1" + COMMA);           // Quality
            sb.Append("08" + COMMA);          // Satelites
            sb.Append("1.0" + COMMA);         // Delusion
            sb.Append("1.0" + COMMA);         // Height
            sb.Append(METER + COMMA);
            sb.Append("1.0" + COMMA);
            sb.Append(METER + COMMA);
            // Empty field, followed by the fixed station ID as the last field.
            sb.Append(COMMA);
            sb.Append("0000");                // Diff
            var str = sb.ToString();
            // Dropping the leading '$' makes the checksum cover only the text between '$' and '*'.
            str = str.Substring(1);
            sb.Append(ASTERISK + MakeCheckSum(str));
            sb.Append("\r\n");
            return sb.ToString();
        }
        private static bool MakeXYtoBL(double x, double y, out double radIdo, out double radKeido)
        {
            double? geoidH, syuku;
            geoidH = null;
            syuku = null;

            var coordinateManager = CoordinateManager.GetInstance();
            coordinateManager.InitLocation();
            // With no GPS fix GetZoneNumber returns 0, and zone 1 is used instead.
            var currZone = coordinateManager.GetZoneNumber();
            if(currZone == 0)
            {
                currZone = 1;
            }
            coordinateManager.CurrentZone = currZone;
            return coordinateManager.Examination_XYtoBL(coordinateManager.CurrentZone, x, y, out radIdo, out radKeido, ref geoidH, ref syuku);
        }
        public static string ConvertRadianToDMS(double value) {
            var eps = 1.0e-10;

            // Works in arc-seconds. Example: 35.5 degrees (127800 seconds) gives degree 35, minute
            // 30 and 0 seconds, producing "3530.0000".
            var second = Math.Round(RadianToDms(value), 4);
            var tmpDegree = Math.Truncate((second + eps));
            var second2 = second - tmpDegree;
            var degree = tmpDegree = tmpDegree / (3600);
            degree = Math.Truncate((degree + eps));
            var tmpMinute = tmpDegree = tmpDegree - degree;
            var minute = tmpMinute = tmpMinute * 60;
            minute = Math.Truncate((minute + eps));
            var tmpSecond = tmpDegree = (tmpMinute - minute) * 60;
            var tmpSecond2 = Math.Round(tmpSecond);
            tmpSecond2 = tmpSecond2 + second2;

            tmpSecond2 = Math.Round(tmpSecond2 / 60, 4);
            // When the seconds round up to a full minute, the carry moves into minutes and from
            // there into degrees.
            if (tmpSecond2 >= 1)
            {
                tmpSecond2 = tmpSecond2 - 1;
                minute = minute + 1;
                if (minute >= 60)
                {
                    minute = minute - 60;
                    degree = degree + 1;
                }
            }
            // The seconds are converted to a fraction of a minute, so the result is NMEA
            // ddmm.mmmm with four zero-padded decimal-minute digits after the point.
            String str = ((int)Math.Round(tmpSecond2 * 10000)).ToString("0000");

            return string.Format("{0}{1}.{2:0000}", degree.ToString(), minute.ToString("00"), str);
        }
        public static double RadianToDms(double rad) {
            return rad * 180 * 60 * 60 / Math.PI;
        }
        private static string MakeCheckSum(string str) {
            if (string.IsNullOrEmpty(str)) {
                return string.Empty;
            }
            int sum = 0;
            for (int i = 0; i < str.Length; i++) {
                // XOR of every character; for example, "AB" gives 0x41 ^ 0x42 = 0x03, written as
                // "03".
                sum ^= Convert.ToByte(str[i]);
            }
            return sum.ToString("X2");
        }
        private static string MakeUTC() {
            // UTC time as hhmmss with two fractional digits, filling the sentence's time field.
            return DateTime.UtcNow.ToString("HHmmss.ff");
        }
        #endregion

        #region 변수
        #region NMEA 0183
        private static readonly string GPGGA = "$GPGGA";
        private static readonly string METER = "M";
        private static readonly string COMMA = ",";
        private static readonly string ASTERISK = "*";
        private static readonly string NORTH = "N";
        private static readonly string EAST = "E";
        #endregion
        #endregion
    }
}
