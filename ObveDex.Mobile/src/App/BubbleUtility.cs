using Android.Graphics;
using ObveDex.Mobile.App;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.Communications.GNSSControl;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Utility class for GNSS bubble calculations and display
    /// </summary>
    public class BubbleUtility
    {
        /// <summary>
        /// Seconds per minute
        /// </summary>
        private const int _BaseSecond = 60;

        /// <summary>
        /// Maximum scale value for bubble graphics
        /// </summary>
        private static int _ScaleMaxXY = 360 * 40;

        /// <summary>
        /// Base value for calculations
        /// </summary>
        private const int _BaseValue = 360;

        /// <summary>
        /// Count of averaging for bubble data
        /// </summary>
        private const int _AveCount = 3;

        #region Put
        /// <summary>
        /// Limit in minutes for bubble tilt
        /// </summary>
        private static int _LimitMin = 40;

        /// <summary>
        /// Degree limit for bubble tilt
        /// </summary>
        private static int _LimitDeg = 0;
        #endregion

        #region Static
        /// <summary>
        /// Indicates if bubble calculation is over limit
        /// </summary>
        private static bool _isOver = false;
        #endregion

        /// <summary>
        /// Gets whether the bubble is in "over" state
        /// </summary>
        /// <returns>True if over limit, otherwise false</returns>
        public static bool IsOver()
        {
            return _isOver;
        }

        /// <summary>
        /// Collection of tilt data for averaging calculations
        /// </summary>
        private static List<TiltData> _tiltDataList = new List<TiltData>();

        /// <summary>
        /// Sets the sensitivity value for bubble measurements
        /// </summary>
        /// <param name="value">The bubble sensitivity setting</param>
        public static void DataSet(MeasureSettingGNSSPrmIO.Bubble value)
        {
            // Averaging restarts on a sensitivity change so readings taken under the old limits
            // don't carry over into the new average.
            if (_tiltDataList != null)
            {
                _tiltDataList.Clear();
            }
            SetValue(value);
        }

        /// <summary>
        /// Sets the limit values based on the bubble sensitivity
        /// </summary>
        /// <param name="value">The bubble sensitivity setting</param>
        private static void SetValue(MeasureSettingGNSSPrmIO.Bubble value)
        {
            // The scale is always 360 times the limit in minutes, e.g. 8 min gives 2880.
            // Sense80min is 1 degree 20 minutes, so it stores 20 minutes plus 1 degree. An
            // unlisted value keeps the previous limits.
            switch (value)
            {
                case MeasureSettingGNSSPrmIO.Bubble.Sense8min:
                    _ScaleMaxXY = 360 * 8;
                    _LimitMin = 8;
                    _LimitDeg = 0;
                    break;
                case MeasureSettingGNSSPrmIO.Bubble.Sense20min:
                    _ScaleMaxXY = 360 * 20;
                    _LimitMin = 20;
                    _LimitDeg = 0;
                    break;
                case MeasureSettingGNSSPrmIO.Bubble.Sense40min:
                    _ScaleMaxXY = 360 * 40;
                    _LimitMin = 40;
                    _LimitDeg = 0;
                    break;
                case MeasureSettingGNSSPrmIO.Bubble.Sense60min:
                    _ScaleMaxXY = 360 * 60;
                    _LimitMin = 60;
                    _LimitDeg = 0;
                    break;
                case MeasureSettingGNSSPrmIO.Bubble.Sense80min:
                    _ScaleMaxXY = 360 * 80;
                    _LimitMin = 20;
                    _LimitDeg = 1;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Calculates the average tilt data for stable bubble guidance
        /// </summary>
        /// <param name="val">Current tilt data point</param>
        /// <returns>Averaged tilt data</returns>
        public static TiltData CalcTiltData(TiltData val)
        {
            if (_tiltDataList == null)
            {
                return val;
            }

            // Keeps a sliding window of the last _AveCount (3) readings; the oldest is dropped
            // before the new one is added.
            if (_tiltDataList.Count >= _AveCount)
            {
                _tiltDataList.RemoveAt(0);
            }

            _tiltDataList.Add(val);

            TiltData tiltData = new TiltData();
            foreach (TiltData data in _tiltDataList)
            {
                tiltData.X += data.X;
                tiltData.Y += data.Y;
            }

            // Plain mean of the window, e.g. X values 10, 20, 30 give 20. Count is at least 1 here
            // because a reading was just added.
            return new TiltData()
            {
                X = tiltData.X / _tiltDataList.Count,
                Y = tiltData.Y / _tiltDataList.Count,
            };
        }

        /// <summary>
        /// Converts angle to seconds
        /// </summary>
        /// <param name="input">Angle value</param>
        /// <returns>Equivalent value in seconds</returns>
        public static int AngleToSec(Angle input)
        {
            // Returns -1 when there is no value, so callers can't tell it apart from a true
            // reading of -1 second.
            if (!input.HasValue)
                return -1;

            double TmpAngle = input.ToDegree();
            TmpAngle *= 3600;

            // Rounds half away from zero before truncating, so 1.5 s gives 2 and -1.5 s gives -2.
            if (TmpAngle >= 0)
                TmpAngle += 0.5;
            else
                TmpAngle -= 0.5;

            return (int)TmpAngle;
        }

        /// <summary>
        /// Converts tilt angle to a formatted string for GNSS device display
        /// </summary>
        /// <param name="tilt">Tilt angle</param>
        /// <returns>Formatted tilt string</returns>
        public static string TiltStringGNSS(Angle tilt)
        {
            return ConvertRadianToDMS(tilt);
        }

        /// <summary>
        /// Converts radian value to degree, minute, second string format
        /// </summary>
        /// <param name="value">Value in radians</param>
        /// <returns>Formatted degree/minute/second string</returns>
        private static string ConvertRadianToDMS(double value)
        {
            int IPM = 1;
            // The sign is split off so the breakdown works on a positive value; it is put back on
            // the degree part only.
            if (value < 0)
            {
                value = Math.Abs(value);
                IPM = -1;
            }

            // Small bias added before each Truncate so a value just under a whole number from
            // floating error, like 2.9999999999, is not cut down to 2.
            double Kyousei = .0000000001;

            // The result is treated as total seconds with a fraction, e.g. 1 deg 20 min 5.25 s
            // gives 4805.25.
            double mDbl_DegreeSeconds = Angle.RadianToDms(value);
            mDbl_DegreeSeconds = Math.Round(mDbl_DegreeSeconds, 4);
            string ret = string.Empty;

            double tmp_whole = Math.Truncate(mDbl_DegreeSeconds + Kyousei);
            double tmp_fraction = mDbl_DegreeSeconds - tmp_whole;

            // Splits whole seconds into degrees, minutes and seconds; 4805 gives 1 degree, 20
            // minutes, then 5 seconds after rounding.
            double tmp_work = tmp_whole / 3600;
            double tmp_deg = Math.Truncate(tmp_work + Kyousei);
            tmp_work -= tmp_deg;

            tmp_work *= 60;
            double tmp_min = Math.Truncate(tmp_work + Kyousei);
            tmp_work -= tmp_min;

            tmp_work *= 60;
            double tmp_sec = Math.Round(tmp_work);
            tmp_sec += tmp_fraction;

            tmp_sec = Math.Round(tmp_sec, 2);

            // The seconds are written as two digits each side of the decimal point, which is then
            // removed, so 5.25 gives "0525" and 12.5 gives "1250"; no single digit is left for
            // the trailing zero below.
            string[] sArry = tmp_sec.ToString("00.00").Split('.');
            string num = string.Empty;
            foreach (string i in sArry)
            {
                num += i;
            }

            if (num.Length == 1)
            {
                num = num + "0";
            }

            // Reset on every call; IsOver reports the result of the most recent formatting only.
            _isOver = false;

            double tmp_twodeg = tmp_deg;

            tmp_deg *= IPM;

            // The limit check uses the unsigned degree, so negative tilts are held to the same
            // limits as positive ones.
            if (tmp_twodeg != 0)
            {
                if (tmp_twodeg > _LimitDeg)
                {
                    _isOver = true;
                    ret = Resources.CommonMessage_Over;
                }
                else if (tmp_min > _LimitMin)
                {
                    _isOver = true;
                    ret = Resources.CommonMessage_Over;
                }
                else if (tmp_min == _LimitMin)
                {
                    if (tmp_sec == 0)
                    {
                        ret = string.Format("{0}°{1}′{2:0000}″",
                            new object[] { tmp_deg.ToString(), tmp_min.ToString("00"), num });
                    }
                    else
                    {
                        _isOver = true;
                        ret = Resources.CommonMessage_Over;
                    }
                }
                else
                {
                    ret = string.Format("{0}°{1}′{2:0000}″",
                        new object[] { tmp_deg.ToString(), tmp_min.ToString("00"), num });
                }
            }
            else
            {
                // With no whole degree, a tilt beyond the minute limit is over only when the limit has no
                // degree part. For Sense80min, under 1 degree is never over.
                if ((tmp_min > _LimitMin || (tmp_min == _LimitMin && tmp_sec != 0)) && _LimitDeg == 0)
                {
                    _isOver = true;
                    ret = Resources.CommonMessage_Over;
                }
                else
                {
                    ret = string.Format("{0}′{1:0000}″",
                        new object[] { tmp_min.ToString("00"), num });
                }
            }

            return ret;
        }

        /// <summary>
        /// Calculates the x,y coordinates for moving bubble graphics
        /// </summary>
        /// <param name="tiltX">X tilt value</param>
        /// <param name="tiltY">Y tilt value</param>
        /// <param name="radius">Bubble radius</param>
        /// <param name="maxTiltX">Maximum X tilt allowed</param>
        /// <param name="minTiltX">Minimum X tilt allowed</param>
        /// <param name="maxTiltY">Maximum Y tilt allowed</param>
        /// <param name="minTiltY">Minimum Y tilt allowed</param>
        /// <param name="yOffset">Y axis offset</param>
        /// <param name="pointXY">Current point coordinates</param>
        /// <returns>New point coordinates</returns>
        public static Android.Graphics.Point MoveXY(
            int tiltX,
            int tiltY,
            int radius,
            int maxTiltX,
            int minTiltX,
            int maxTiltY,
            int minTiltY,
            int yOffset,
            Android.Graphics.Rect pointXY)
        {
            if (pointXY == null)
                return null;

            // Pixels per tilt unit, so a tilt at the full scale moves the bubble one radius from
            // the rectangle's top-left.
            double move = (double)radius / (double)_ScaleMaxXY;
            int x = Max(tiltX, _ScaleMaxXY);
            int y = Max(tiltY, _ScaleMaxXY);

            // X is inverted so the bubble moves opposite to the tilt; Y is not inverted here,
            // unlike MoveXY_Tab.
            x = ((int)(move * x) * -1) + pointXY.Left;
            y = (int)(move * y) + pointXY.Top - yOffset;

            return new Android.Graphics.Point(x, y);
        }

        /// <summary>
        /// Calculates bubble movement for tablet devices
        /// </summary>
        /// <param name="tiltX">X tilt value</param>
        /// <param name="tiltY">Y tilt value</param>
        /// <param name="max">Maximum scale value</param>
        /// <returns>New point coordinates</returns>
        public static Android.Graphics.Point MoveXY_Tab(int tiltX, int tiltY, int max)
        {
            // Maps the range -max..max onto -200..200 pixels. A max of zero divides by zero.
            double move = 200.0 / max;
            int x = Max(tiltX, max);
            int y = Max(tiltY, max);

            bool isMaxLimitX = false;
            bool isMaxLimitY = false;
            
            x = (int)(move * x) * -1;
            y = (int)(move * y) * -1;

            // These flags are never set, so the clamp to ±200 always runs.
            if (!isMaxLimitX)
            {
                if (x > 200) x = 200;
                if (x < -200) x = -200;
            }

            if (!isMaxLimitY)
            {
                if (y > 200) y = 200;
                if (y < -200) y = -200;
            }

            return new Android.Graphics.Point(x, y);
        }

        /// <summary>
        /// Checks if a new position is within allowed bounds
        /// </summary>
        /// <param name="point">Target point</param>
        /// <param name="pointXY">Current point</param>
        /// <param name="yOffset">Y axis offset</param>
        /// <param name="limit">Maximum allowed distance</param>
        /// <returns>True if within limits, otherwise false</returns>
        public static bool CheckMovePostion(Android.Graphics.Point point, Android.Graphics.Rect pointXY, int yOffset, int limit)
        {
            if (point == null)
                return false;

            Android.Graphics.Point retP = new Android.Graphics.Point();
            retP.X = pointXY.Left;
            retP.Y = pointXY.Top - yOffset;
            
            // The whole bubble must fit: its centre distance plus half the rectangle width must
            // stay within limit.
            double dis = Math.Sqrt(Math.Pow(point.X - retP.X, 2) + Math.Pow(point.Y - retP.Y, 2));
            // Integer division, so an odd width loses half a pixel.
            double rd = (pointXY.Right - pointXY.Left) / 2;

            return dis + rd <= limit;
        }

        /// <summary>
        /// Returns maximum value with sign preserved
        /// </summary>
        /// <param name="tilt">Input value</param>
        /// <param name="max">Maximum value</param>
        /// <returns>Limited value with preserved sign</returns>
        public static int Max(int tilt, int max)
        {
            // Zero counts as negative here, but it is never clamped, so this has no effect.
            int PM = tilt > 0 ? 1 : -1;
            if (Math.Abs(tilt) > max)
                return PM * max;
            return tilt;
        }

        /// <summary>
        /// Returns a string status message based on the tilt state for GNSSs
        /// </summary>
        /// <param name="state">Current state</param>
        /// <returns>Status message</returns>
        public static string GetStrGNSSCailbState(BubbleState state)
        {
         switch (state)
            {
                case BubbleState.CalibrationExpired:
                    return "有効期限が切れました";
                case BubbleState.NeedsCalibration:
                    return "気泡管調整が必要です";
                case BubbleState.Ok:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Calculates the bubble slope from tilt angles and height using sine function
        /// </summary>
        /// <param name="x">X tilt angle</param>
        /// <param name="y">Y tilt angle</param>
        /// <param name="height">Height of the bubble</param>
        /// <returns>Calculated slope distance</returns>
        public static Distance CalcBubbleSlope(Angle x, Angle y, Distance height)
        {
            if (x == Angle.DataEmpty || y == Angle.DataEmpty || height == Distance.DataEmpty)
            {
                return Distance.DataEmpty;
            }
            // Combined tilt is the root of the squares of X and Y, used as radians by Math.Sin.
            // For example, a 0.01 rad tilt with height 2 gives about 0.02.
            return Math.Sin(Math.Sqrt(x * x + y * y)) * height;
        }
    }
}
