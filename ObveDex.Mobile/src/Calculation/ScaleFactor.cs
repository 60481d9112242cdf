/*
 * Computes a scale factor for a numbered plane-coordinate zone from two Y values. GetPrm picks
 * ellipsoid constants through GetA and GetF by the mode flag and takes the zone's latitude in
 * radians from GetLat. It derives M from these values and scales 0.9999 by a correction that grows
 * with the square of the mean Y.
 */
using System;
using Android.Util;

namespace ObveDex.Mobile.Calculation
{
    /// <summary>
    /// 任意座標系の縮尺係数と標高を取得する
    /// </summary>
    public class ScaleFactor
    {
        /// <summary>
        /// 縮尺係数を取得する。
        /// </summary>
        /// <param name="mode">データモード、true:JGD2011、false:JGD2000</param>
        /// <param name="kei">座標系番号</param>
        /// <param name="Y1">Y座標1</param>
        /// <param name="Y2">Y座標2</param>
        /// <returns>縮尺係数</returns>
        public static double GetPrm(bool mode, int kei, double Y1, double Y2)
        {
            double a = GetA(mode);
            double f = GetF(mode);
            // Treats GetF's value as the reciprocal of flattening f: sqrt(2f−1)/f equals sqrt(2/f
            // − 1/f²), the eccentricity.
            double e = Math.Pow(((2.0 * f) - 1.0), 0.5) / f;

            double latBY = GetLat(kei);
            double W = Math.Sqrt(1.0 - e * e);
            double V = 1.0 - e * e * (Math.Sin(latBY) * Math.Sin(latBY));
            double M = a * (W / V);
            double yMidY = (Y1 + Y2) / 2.0;
            // 3/6 reduces to 1/2, so h = 1 + yMid²/(2·M²·0.9999²); with Y1 = −Y2, yMid is 0 and
            // the method returns exactly 0.9999.
            double h = 1.0 + (3.0 * yMidY * yMidY) / (6.0 * M * M * 0.9999 * 0.9999);
            return 0.9999 * h;
        }

        /// <summary>
        /// 地球長半径を取得する
        /// </summary>
        /// <param name="mode">データモード</param>
        /// <returns>地球長半径</returns>
        private static double GetA(bool mode)
        {
            if (mode)
                return 6377397.155;             // JGD2011
            else
                return 6378137;                 // JGD2000
        }

        /// <summary>
        /// 地球偏平率を取得する
        /// </summary>
        /// <param name="mode">データモード</param>
        /// <returns>地球偏平率</returns>
        private static double GetF(bool mode)
        {
            if (mode)
                return 299.152813;
            else
                return 298.257222101;
        }

        /// <summary>
        /// 緯度を取得する。
        /// </summary>
        /// <param name="kei">座標系</param>
        /// <returns>緯度(ラジアン)</returns>
        private static double GetLat(int kei)
        {
            double[] latlist = new double[]{ 33.0, 33.0, 36.0, 33.0, 36.0, 36.0, 36.0, 36.0, 36.0,
                                             40.0, 44.0, 44.0, 44.0,  26.0,  26.0,  26.0,  26.0, 20.0, 26.0};

            // kei runs from 1 to 19, and kei 3 gives 36.0 → 0.6283 rad. Any other kei gives 0, so
            // the sine terms vanish and V becomes 1.
            if (1 <= kei && kei <= latlist.Length)
            {
                return (latlist[kei - 1]) / 180.0 * Math.PI;
            }
            return 0;
        }
    }
}
