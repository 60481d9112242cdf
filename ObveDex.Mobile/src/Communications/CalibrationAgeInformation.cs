/*
 * Holds the date of the last calibration and an age limit, as returned by
 * GNSSControl.GetCalibrationAgeLimit; both values stay settable after construction.
 */
using System;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// キャリブレーションの経過年数情報
    /// </summary>
    public class CalibrationAgeInformation
    {
        public CalibrationAgeInformation(DateTime lastCalibration, Int32 calibrationAgeLimit)
        {
            LastCalibration = lastCalibration;
            CalibrationAgeLimit = calibrationAgeLimit;
        }

        public DateTime LastCalibration { get; set; }

        public Int32 CalibrationAgeLimit { get; set; }
    }
}
