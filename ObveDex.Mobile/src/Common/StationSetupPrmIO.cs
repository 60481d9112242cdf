/*
 * Holds the station setup settings: data dimension, tolerances for XY, Z, HD and VD, whether the
 * instrument coordinate is recorded, the lower and upper angle limits, which point
 * ResectionBSDefaultPoint starts on, whether point height is registered, and the setup method. It
 * moves them to and from the settings store through RegistryMgr. Read loads all eleven properties
 * from one key, supplying each DefaultValue entry to RegistryMgr, and Write stores them under the
 * same names. Callers construct the object, call Read, change properties, then call Write; changes
 * made without Write are not stored.
 */
using ObveDex.Mobile.App;


namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// StationSetup用パラメータクラス
    /// </summary>
    public class StationSetupPrmIO
    {
        /// <summary>
        /// 局方法
        /// </summary>
        public enum Station_SetupWay
        {
            /// <summary>
            /// Both members carry explicit numbers. Coordinate, being 0, is also the value of an
            /// unassigned field of this type and the DefaultValue setting.
            /// </summary>
            Coordinate = 0, // 既知点から局方位
            Angle = 1,      // 角度入力で局方位
        }

        /// <summary>
        /// 相互標定時の初期値
        /// </summary>
        public enum ResectionBSDefaultPointType
        {
            /// <summary>
            /// 1点目を帯標に設定
            /// </summary>
            FirstPoint = 0,

            /// <summary>
            /// 2点目を帯標に設定
            /// </summary>
            LastPoint = 1,
        }

        /// <summary>
        /// レジストリのキー名
        /// </summary>
        private const string keyName = @"Settings\StationSetup";

        /// <summary>
        /// 次元レジストリ名
        /// </summary>
        private const string RegDimention = "Dimention";

        /// <summary>
        /// XYの許容値レジストリ名
        /// </summary>
        private const string RegDiffXY = "DiffXY";

        /// <summary>
        /// Zの許容値レジストリ名
        /// </summary>
        private const string RegDiffZ = "DiffZ";

        /// <summary>
        /// HDの許容値レジストリ名
        /// </summary>
        private const string RegDiffHD = "DiffHD";

        /// <summary>
        /// VDの離角値レジストリ名
        /// </summary>
        private const string RegDiffVD = "DiffVD";

        /// <summary>
        /// 機械高座標自動記録レジストリ名
        /// </summary>
        private const string RegSaveInst = "SaveInst";

        /// <summary>
        /// 鉛直角リミット値(下限)レジストリ名
        /// </summary>
        private const string RegHAMin = "HAMin";

        /// <summary>
        /// 鉛直角リミット値(上限)レジストリ名
        /// </summary>
        private const string RegHAMax = "HAMax";

        /// <summary>
        /// 相互標定の既定の帯標の点レジストリ名
        /// </summary>
        private const string RegResectionDBDefaultPoint = "ResectionDBDefaultPoint";

        /// <summary>
        /// 点高を登録するかを判定するレジストリ名
        /// </summary>
        private const string RegCalcHeightInstrument = "CalcHeightInstrument";

        /// <summary>
        /// 局方法レジストリ名
        /// </summary>
        private const string RegStationSetupWay = "StationSetupWay";

        /// <summary>
        /// Sets eight of the eleven properties from DefaultValue. Dimention, CalcHeightInstrument
        /// and StationSetupWay keep their type defaults until Read runs; for the last two those
        /// type defaults are false and Coordinate, which match their DefaultValue entries.
        /// </summary>
        public StationSetupPrmIO()
        {
            DiffHD = DefaultValue.DiffHD;
            DiffVD = DefaultValue.DiffVD;
            DiffXY = DefaultValue.DiffXY;
            DiffZ = DefaultValue.DiffZ;
            HAMax = DefaultValue.HAMax;
            HAMin = DefaultValue.HAMin;
            ResectionBSDefaultPoint = DefaultValue.ResectionBSDefaultPoint;
            SaveInstCoord = DefaultValue.SaveInstCoord;
        }

        /// <summary>
        /// データの次元
        /// </summary>
        public ObveDex.Mobile.App.Dimention Dimention { get; set; }
        /// <summary>
        /// XYの許容値
        /// </summary>
        public Distance DiffXY { get; set; }
        /// <summary>
        /// Zの許容値
        /// </summary>
        public Distance DiffZ { get; set; }
        /// <summary>
        /// HDの許容値
        /// </summary>
        public Distance DiffHD { get; set; }
        /// <summary>
        /// VDの離角値
        /// </summary>
        public Distance DiffVD { get; set; }
        /// <summary>
        /// 機械高座標記録
        /// </summary>
        public RecordType SaveInstCoord { get; set; }
        /// <summary>
        /// 鉛直角リミット値(下限)
        /// </summary>
        public Angle HAMin { get; set; }
        /// <summary>
        /// 鉛直角リミット値(上限)
        /// </summary>
        public Angle HAMax { get; set; }
        /// <summary>
        /// 相互標定時の点名の初期値
        /// </summary>
        public ResectionBSDefaultPointType ResectionBSDefaultPoint { get; set; }
        /// <summary>
        /// 点高を登録するか
        /// </summary>
        public bool CalcHeightInstrument { get; set; }
        /// <summary>
        /// 局方法
        /// </summary>
        public Station_SetupWay StationSetupWay { get; set; }

        /// <summary>
        /// パラメータを取得
        /// </summary>
        public void Read()
        {
            // Each line reads one value from keyName under its own name and type, handing
            // RegistryMgr the matching DefaultValue entry. The type argument must agree with the
            // one Write uses for the same name.
            Dimention = RegistryMgr.GetValue<Dimention>(keyName, RegDimention, DefaultValue.Dimention);
            DiffXY = RegistryMgr.GetValue<Distance>(keyName, RegDiffXY, DefaultValue.DiffXY);
            DiffZ = RegistryMgr.GetValue<Distance>(keyName, RegDiffZ, DefaultValue.DiffZ);
            DiffHD = RegistryMgr.GetValue<Distance>(keyName, RegDiffHD, DefaultValue.DiffHD);
            DiffVD = RegistryMgr.GetValue<Distance>(keyName, RegDiffVD, DefaultValue.DiffVD);
            SaveInstCoord = RegistryMgr.GetValue<RecordType>(keyName, RegSaveInst, DefaultValue.SaveInstCoord);
            // The two angle limits are read separately, each with its own default, and nothing
            // here compares them.
            HAMin = RegistryMgr.GetValue<Angle>(keyName, RegHAMin, DefaultValue.HAMin);
            HAMax = RegistryMgr.GetValue<Angle>(keyName, RegHAMax, DefaultValue.HAMax);
            // Read and Write both use RegResectionDBDefaultPoint for this property, so changing
            // that string changes which stored value is found.
            ResectionBSDefaultPoint = RegistryMgr.GetValue<ResectionBSDefaultPointType>(keyName, RegResectionDBDefaultPoint, DefaultValue.ResectionBSDefaultPoint);
            CalcHeightInstrument = RegistryMgr.GetValue<bool>(keyName, RegCalcHeightInstrument, DefaultValue.CalcHeightInstrument);
            // The setup method is read last, and StationSetupWay falls back to Coordinate through
            // its DefaultValue entry.
            StationSetupWay = RegistryMgr.GetValue<Station_SetupWay>(keyName, RegStationSetupWay, DefaultValue.StationSetupWay);
        }

        /// <summary>
        /// パラメータを設定
        /// </summary>
        public void Write()
        {
            // Writes all eleven properties in the same order and under the same names and types as
            // Read, passing each DefaultValue entry as well. Adding a setting needs a line here, a
            // line in Read and an entry in DefaultValue.
            RegistryMgr.SetValue<Dimention>(keyName, RegDimention, Dimention, DefaultValue.Dimention);
            RegistryMgr.SetValue<Distance>(keyName, RegDiffXY, DiffXY, DefaultValue.DiffXY);
            RegistryMgr.SetValue<Distance>(keyName, RegDiffZ, DiffZ, DefaultValue.DiffZ);
            RegistryMgr.SetValue<Distance>(keyName, RegDiffHD, DiffHD, DefaultValue.DiffHD);
            RegistryMgr.SetValue<Distance>(keyName, RegDiffVD, DiffVD, DefaultValue.DiffVD);
            RegistryMgr.SetValue<RecordType>(keyName, RegSaveInst, SaveInstCoord, DefaultValue.SaveInstCoord);
            RegistryMgr.SetValue<Angle>(keyName, RegHAMin, HAMin, DefaultValue.HAMin);
            RegistryMgr.SetValue<Angle>(keyName, RegHAMax, HAMax, DefaultValue.HAMax);
            RegistryMgr.SetValue<ResectionBSDefaultPointType>(keyName, RegResectionDBDefaultPoint, ResectionBSDefaultPoint, DefaultValue.ResectionBSDefaultPoint);
            RegistryMgr.SetValue<bool>(keyName, RegCalcHeightInstrument, CalcHeightInstrument, DefaultValue.CalcHeightInstrument);
            RegistryMgr.SetValue<Station_SetupWay>(keyName, RegStationSetupWay, StationSetupWay, DefaultValue.StationSetupWay);
        }

        /// <summary>
        /// パラメータ既定値
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// Data defaults to three dimensions.
            /// </summary>
            public static readonly ObveDex.Mobile.App.Dimention Dimention = ObveDex.Mobile.App.Dimention.Dimention_3D;

            /// <summary>
            /// The four distance tolerances share the same default of 0.01, turned into Distance by
            /// an explicit cast.
            /// </summary>
            public static readonly Distance DiffXY = (Distance)0.01;
            public static readonly Distance DiffZ = (Distance)0.01;

            public static readonly Distance DiffHD = (Distance)0.01;
            public static readonly Distance DiffVD = (Distance)0.01;

            /// <summary>
            /// Instrument coordinates are recorded by default.
            /// </summary>
            public static readonly RecordType SaveInstCoord = RecordType.Recored;

            /// <summary>
            /// Both limits are radian values cast to Angle, π/6 and 5π/6, so the default range is
            /// symmetric about a right angle.
            /// </summary>
            public static readonly Angle HAMin = (Angle)0.5235987755982988;  // 30度
            public static readonly Angle HAMax = (Angle)2.6179938779914944;  // 150度

            /// <summary>
            /// Resection starts on the first point.
            /// </summary>
            public static readonly ResectionBSDefaultPointType ResectionBSDefaultPoint = ResectionBSDefaultPointType.FirstPoint;

            /// <summary>
            /// Point height is not registered by default.
            /// </summary>
            public static readonly bool CalcHeightInstrument = false;

            /// <summary>
            /// The setup method defaults to the known-point way.
            /// </summary>
            public static readonly Station_SetupWay StationSetupWay = Station_SetupWay.Coordinate;
        }
    }
}
