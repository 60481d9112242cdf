/*
 * Holds the GNSS measurement settings and persists them as named values under one key through
 * RegistryMgr's GetValue and SetValue, imported statically. The constructor fills every field from
 * the nested DefaultValue class. Read overwrites every stored field, passing the same defaults.
 * Write stores every field. WriteAnttena, WriteLimit, WriteSatellite and WriteLimitMinSVS each
 * store a separate group, so a screen can save only its own values. SatelliteGPSL1L2 is a constant
 * and is never stored.
 */
using ObveDex.Mobile.Communications;
using static ObveDex.Mobile.Common.RegistryMgr;

namespace ObveDex.Mobile.App
{
    public class MeasureSettingGNSSPrmIO
    {
        #region Registry Key

    /// <summary>
    /// Every value of this class lives under this one key.
    /// </summary>
    private static string RegKeyName => @"Settings\GNSSMeasureSettings";

        /// <summary>
        /// These strings are the stored value names, and some differ from their constant names,
        /// such as LimitElevationMask for RegLimitVerticalMask. Renaming one leaves previously
        /// saved data under the old name, where Read no longer looks.
        /// </summary>
        private const string RegAntennaID = "AntennaID";

        private const string RegAverageCount = "AverageCount";

        private const string RegAntennaHeight = "AntennaHeight";

        private const string RegAntennaTotalHeight = "AntennaTotalHeight";

        private const string RegRecordType = "RecordType";

        private const string RegLimitVerticalMask = "LimitElevationMask";

        private const string RegLimitMinSVS = "LimitMinSVS";

        private const string RegLimitPDOP = "LimitPDOP";

        private const string RegLimitHorizontalPrecision = "LimitHorizontalPrecision";

        private const string RegLimitVerticalPrecision = "LimitVerticalPrecision";

        private const string RegLimitDelayCorr = "LimitDelayCorr";

        private const string RegSatelliteGPSL5 = "SatelliteGPSL5";

        private const string RegSatelliteGLONASS = "SatelliteGLONASS";

        private const string RegSatelliteQZSS = "SatelliteQZSS";

        private const string RegSatelliteGALILEO = "SatelliteGALILEO";

        private const string RegMeasureMode = "MeasureMode";

        private const string RegBubbleLimit = "BubbleLimit";

        private const string RegBubbleSense = "BubbleSence";
        #endregion

        /// <summary>
        /// This is the single source of defaults for both the constructor and Read, so a new object
        /// matches what Read passes as the default for each value.
        /// </summary>
        private class DefaultValue
        {
            public static readonly AntennaVM.Antenna_ID AntennaID = AntennaVM.Antenna_ID.SP80;

            public static readonly int AverageCount = 10;

            /// <summary>
            /// There is no separate total height default; the constructor and Read both use this
            /// value for AntennaTotalHeight as well.
            /// </summary>
            public static readonly Common.Distance AntennaHeight = 0.0;

            public static readonly TargetSetData.TargetRecordType RecordType = TargetSetData.TargetRecordType.Record;

            public static readonly int LimitVerticalMask = 15;

            public static readonly int LimitMinSVS = 6;

            public static readonly int LimitPDOP = 7;

            public static readonly int LimitHorizontalPrecision = 0;

            public static readonly int LimitVerticalPrecision = 0;

            public static readonly int LimitDelayCorr = 0;

            public static readonly bool SatelliteGPSL5 = false;

            public static readonly bool SatelliteGLONASS = true;

            public static readonly bool SatelliteQZSS = true;

            public static readonly bool SatelliteGALILEO = false;

            public static readonly MeasureMode Measure = MeasureMode.Normal;

            public static readonly int BubbleLimit = 10;

public static readonly Bubble BubbleSense = Bubble.Sense40min;

        }

        /// <summary>
        /// Fields that a partial write skips keep these defaults in memory only; they are not
        /// written.
        /// </summary>
        public MeasureSettingGNSSPrmIO()
        {
            AntennaID = DefaultValue.AntennaID;

            AverageCount = DefaultValue.AverageCount;

            AntennaHeight = DefaultValue.AntennaHeight;

            AntennaTotalHeight = DefaultValue.AntennaHeight;

            RecordType = DefaultValue.RecordType;

            LimitVerticalMask = DefaultValue.LimitVerticalMask;

            LimitMinSVS = DefaultValue.LimitMinSVS;

            LimitPDOP = DefaultValue.LimitPDOP;

            LimitHorizontalPrecision = DefaultValue.LimitHorizontalPrecision;

            LimitVerticalPrecision = DefaultValue.LimitVerticalPrecision;

            LimitDelayCorr = DefaultValue.LimitDelayCorr;

            SatelliteGPSL5 = DefaultValue.SatelliteGPSL5;

            SatelliteGLONASS = DefaultValue.SatelliteGLONASS;

            SatelliteQZSS = DefaultValue.SatelliteQZSS;

            SatelliteGALILEO = DefaultValue.SatelliteGALILEO;

            Measure = DefaultValue.Measure;

            BubbleLimit = DefaultValue.BubbleLimit;

            BubbleSence = DefaultValue.BubbleSense;

        }

        public AntennaVM.Antenna_ID AntennaID { get; set; }

        public int AverageCount { get; set; }

        public Common.Distance AntennaHeight { get; set; }

        /// <summary>
        /// アンテナオフセット込みの高さ.
        /// </summary>
        public Common.Distance AntennaTotalHeight { get; set; }

        public TargetSetData.TargetRecordType RecordType { get; set; }

        public int LimitVerticalMask { get; set; }

        public int LimitMinSVS { get; set; }

        public int LimitPDOP { get; set; }

        public int LimitHorizontalPrecision { get; set; }

        public int LimitVerticalPrecision { get; set; }

        public int LimitDelayCorr { get; set; }

        /// <summary>
        /// GPS L1/L2は常にオン
        /// </summary>
        public bool SatelliteGPSL1L2
        {
            // Always true: it has no backing field and is absent from Read and from every write
            // method.
            get
            {
                return true;
            }
        }

        public bool SatelliteGPSL5 { get; set; }

        public bool SatelliteGLONASS { get; set; }

        public bool SatelliteQZSS { get; set; }

        public bool SatelliteGALILEO { get; set; }

        public MeasureMode Measure { get; set; }

        public int BubbleLimit { get; set; }

        public Bubble BubbleSence { get; set; }

        /// <summary>
        /// Normal, Bubble and IMU are 0, 1 and 2. Static has the same value as IMU and Dynamic the
        /// same as Bubble, so a stored or compared value cannot tell the paired names apart.
        /// </summary>
        public enum MeasureMode
        {
            Normal,
            Bubble,
            IMU,
            Static = IMU,
            Dynamic = Bubble,
        }

        /// <summary>
        /// Members take 0 to 4 in declaration order. Inserting a member shifts the numbers of those
        /// after it, while appending keeps them.
        /// </summary>
        public enum Bubble
        {
            Sense8min,
            Sense20min,
            Sense40min,
            Sense60min,
            Sense80min
        }

        /// <summary>
        /// Each call passes the matching DefaultValue entry as its fallback, with
        /// AntennaTotalHeight reusing the AntennaHeight default.
        /// </summary>
        public void Read()
        {
            AntennaID = GetValue<AntennaVM.Antenna_ID>(RegKeyName, RegAntennaID, DefaultValue.AntennaID);

            AverageCount = GetValue<int>(RegKeyName, RegAverageCount, DefaultValue.AverageCount);
            AntennaHeight = GetValue<Common.Distance>(RegKeyName, RegAntennaHeight, DefaultValue.AntennaHeight);
            AntennaTotalHeight = GetValue<Common.Distance>(RegKeyName, RegAntennaTotalHeight, DefaultValue.AntennaHeight);
            RecordType = GetValue<TargetSetData.TargetRecordType>(RegKeyName, RegRecordType, DefaultValue.RecordType);
            LimitVerticalMask = GetValue<int>(RegKeyName, RegLimitVerticalMask, DefaultValue.LimitVerticalMask);
            LimitMinSVS = GetValue<int>(RegKeyName, RegLimitMinSVS, DefaultValue.LimitMinSVS);
            LimitPDOP = GetValue<int>(RegKeyName, RegLimitPDOP, DefaultValue.LimitPDOP);
            LimitHorizontalPrecision = GetValue<int>(RegKeyName, RegLimitHorizontalPrecision, DefaultValue.LimitHorizontalPrecision);
            LimitVerticalPrecision = GetValue<int>(RegKeyName, RegLimitVerticalPrecision, DefaultValue.LimitVerticalPrecision);
            LimitDelayCorr = GetValue<int>(RegKeyName, RegLimitDelayCorr, DefaultValue.LimitDelayCorr);
            SatelliteGPSL5 = GetValue<bool>(RegKeyName, RegSatelliteGPSL5, DefaultValue.SatelliteGPSL5);
            SatelliteGLONASS = GetValue<bool>(RegKeyName, RegSatelliteGLONASS, DefaultValue.SatelliteGLONASS);
            SatelliteQZSS = GetValue<bool>(RegKeyName, RegSatelliteQZSS, DefaultValue.SatelliteQZSS);
            SatelliteGALILEO = GetValue<bool>(RegKeyName, RegSatelliteGALILEO, DefaultValue.SatelliteGALILEO);
            Measure = GetValue<MeasureMode>(RegKeyName, RegMeasureMode, DefaultValue.Measure);
            BubbleLimit = GetValue<int>(RegKeyName, RegBubbleLimit, DefaultValue.BubbleLimit);
            BubbleSence = GetValue<Bubble>(RegKeyName, RegBubbleSense, DefaultValue.BubbleSense);
        }

        /// <summary>
        /// Writes all eighteen stored values. Only the last three calls pass a default as a fourth
        /// argument.
        /// </summary>
        public void Write()
        {
            SetValue(RegKeyName, RegAntennaID, AntennaID);
            SetValue(RegKeyName, RegAverageCount, AverageCount);
            SetValue(RegKeyName, RegAntennaHeight, AntennaHeight);
            SetValue(RegKeyName, RegAntennaTotalHeight, AntennaTotalHeight);
            SetValue(RegKeyName, RegRecordType, RecordType);
            SetValue(RegKeyName, RegLimitVerticalMask, LimitVerticalMask);
            SetValue(RegKeyName, RegLimitMinSVS, LimitMinSVS);
            SetValue(RegKeyName, RegLimitPDOP, LimitPDOP);
            SetValue(RegKeyName, RegLimitHorizontalPrecision, LimitHorizontalPrecision);
            SetValue(RegKeyName, RegLimitVerticalPrecision, LimitVerticalPrecision);
            SetValue(RegKeyName, RegLimitDelayCorr, LimitDelayCorr);
            SetValue(RegKeyName, RegSatelliteGPSL5, SatelliteGPSL5);
            SetValue(RegKeyName, RegSatelliteGLONASS, SatelliteGLONASS);
            SetValue(RegKeyName, RegSatelliteQZSS, SatelliteQZSS);
            SetValue(RegKeyName, RegSatelliteGALILEO, SatelliteGALILEO);
            SetValue(RegKeyName, RegMeasureMode, Measure, DefaultValue.Measure);
            SetValue(RegKeyName, RegBubbleLimit, BubbleLimit, DefaultValue.BubbleLimit);
            SetValue(RegKeyName, RegBubbleSense, BubbleSence, DefaultValue.BubbleSense);
        }

        //新規計測用
        public void WriteAnttena()
        {
            // Stores the antenna screen's group: antenna id, average count, both heights, record
            // type, measure mode and the bubble settings. Limits and satellites are left as
            // stored. Unlike Write, the measure and bubble calls here pass no default.
            SetValue(RegKeyName, RegAntennaID, AntennaID);
            SetValue(RegKeyName, RegAverageCount, AverageCount);
            SetValue(RegKeyName, RegAntennaHeight, AntennaHeight);
            SetValue(RegKeyName, RegAntennaTotalHeight, AntennaTotalHeight);
            SetValue(RegKeyName, RegRecordType, RecordType);
            SetValue(RegKeyName, RegMeasureMode, Measure);
            SetValue(RegKeyName, RegBubbleLimit, BubbleLimit);
            SetValue(RegKeyName, RegBubbleSense, BubbleSence);
        }

        //新規計測用
        public void WriteLimit()
        {
            // Stores only the six limit values.
            SetValue(RegKeyName, RegLimitVerticalMask, LimitVerticalMask);
            SetValue(RegKeyName, RegLimitMinSVS, LimitMinSVS);
            SetValue(RegKeyName, RegLimitPDOP, LimitPDOP);
            SetValue(RegKeyName, RegLimitHorizontalPrecision, LimitHorizontalPrecision);
            SetValue(RegKeyName, RegLimitVerticalPrecision, LimitVerticalPrecision);
            SetValue(RegKeyName, RegLimitDelayCorr, LimitDelayCorr);
        }

        //新規計測用
        public void WriteSatellite()
        {
            // Stores the four switchable satellite systems; GPS L1/L2 has no stored value.
            SetValue(RegKeyName, RegSatelliteGPSL5, SatelliteGPSL5);
            SetValue(RegKeyName, RegSatelliteGLONASS, SatelliteGLONASS);
            SetValue(RegKeyName, RegSatelliteQZSS, SatelliteQZSS);
            SetValue(RegKeyName, RegSatelliteGALILEO, SatelliteGALILEO);
        }

        //新規計測(IMU)用
        public void WriteLimitMinSVS()
        {
            // Stores only the minimum satellite count, leaving the other limits as stored.
            SetValue(RegKeyName, RegLimitMinSVS, LimitMinSVS);
        }
    }
}
