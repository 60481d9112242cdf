/*
 * Holds the inputs for a stakeout offset calculation and loads and saves its stored settings.
 * BaseStakeoutOffsetLogic carries the two reference points P1 and P2, a PT point, their raw data,
 * and the offset and height options. Its DataCenter constructor creates empty coordinates and raw
 * data, then copies the stored options from StakeoutLineOffsetPrmIO. StakeoutLineOffsetLogic fixes
 * the data type to Line and holds the computed result. StakeoutLineOffsetPrmIO reads and writes
 * each option under one registry key, and a default stands in for any value that is absent.
 */
namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.Common.Calculation;
    /// <summary>
    /// Base for line and curve offset data; subclasses must set DataType, because the view's
    /// calculation and height check branch on it.
    /// </summary>
    public abstract class BaseStakeoutOffsetLogic : BaseReferncePositionData
    {
        /// <summary>
        /// Unlike the DataCenter constructor, this one creates no coordinates or raw data and reads
        /// no stored settings.
        /// </summary>
        protected BaseStakeoutOffsetLogic()
        {
        }
        /// <summary>
        /// Order matters: the coordinate and raw-data objects are created before the settings are
        /// copied, so Clear and the view can use them straight away.
        /// </summary>
        public BaseStakeoutOffsetLogic(DataCenter dataCenter)
            : base()
        {
            this.DataCenter = dataCenter;
            CoordP1 = new SurveyCoordinate();
            CoordP2 = new SurveyCoordinate();
            CoordPT = new SurveyCoordinate();
            RawDataP1 = new BaseRawData();
            RawDataP2 = new BaseRawData();
            RawDataPT = new BaseRawData();

            // Read gives every property a value, from the stored setting or from DefaultValue, so
            // a first run still gets a 5 length, 0 width and 3D dimension.
            StakeoutLineOffsetPrmIO io = new StakeoutLineOffsetPrmIO();
            io.Read();
            OffsetLength = io.Length;
            OffsetWidth = io.Width;
            Dimention = io.Dimention;
            ReferencePositionType = io.ReferencePositionType;
            SelectWayHeight = io.SelectWayHeight;
            Slope = io.Slope;
            SlopeRatio = io.SlopeRatio;
            DiffHeight = io.DiffHeight;
            P1HeightConst = io.P1HeightConst;
            // An empty name makes DoWork fall back to the resource default point name.
            this.DefaultPointName = string.Empty;
        }
        public SurveyCoordinate CoordP1 { get; set; }
        public SurveyCoordinate CoordP2 { get; set; }
        public BaseRawData RawDataP1 { get; set; }
        public BaseRawData RawDataP2 { get; set; }
        public Distance OffsetLength { get; set; }
        public Distance OffsetWidth { get; set; }
        public Dimention Dimention { get; set; }
        public RoadPlanXSectionInputPrmView.InputTypeT SelectWayHeight { get; set; }
        public Distance DiffHeight { get; set; }
        public Distance Slope { get; set; }
        public Distance SlopeRatio { get; set; }
        public bool P1HeightConst { get; set; }
        /// <summary>
        /// Set only by subclass constructors; for example, StakeoutLineOffsetLogic sets it to Line.
        /// </summary>
        public Data_Type DataType { get; protected set; }
        public string DefaultPointName { get; set; }
        public enum Data_Type
        {
            /// <summary>直線</summary>
            Line,
            /// <summary>曲線</summary>
            Curve,
        }
        /// <summary>
        /// The coordinates are emptied in place, but RawDataTool.Empty returns a value that must be
        /// assigned back, so the raw-data properties are replaced.
        /// </summary>
        public override void Clear()
        {
            this.CoordP1.Empty();
            this.CoordP2.Empty();
            this.CoordPT.Empty();
            RawDataP1 = RawDataTool.Empty(RawDataP1);
            RawDataP2 = RawDataTool.Empty(RawDataP2);
            RawDataPT = RawDataTool.Empty(RawDataPT);

        }
    }
    /// <summary>
    /// Straight-line variant of the stakeout offset data. Its result is filled in by the view's
    /// line calculation.
    /// </summary>
    public class StakeoutLineOffsetLogic : BaseStakeoutOffsetLogic
    {
        /// <summary>
        /// Sets only the type tag, because the base parameterless constructor loads nothing.
        /// </summary>
        private StakeoutLineOffsetLogic()
            : base()
        {
            DataType = Data_Type.Line;
        }
        public StakeoutLineOffsetLogic(DataCenter dataCenter)
            : base(dataCenter)
        {
            DataType = Data_Type.Line;
        }
        /// <summary>
        /// Stays unset until a line calculation returns General; CalcStakeOutOffset reads CoordCalc
        /// only in that case.
        /// </summary>
        public LineOffsetResult LineOffsetResult { get; set; }
    }
    /// <summary>
    /// Persists the offset settings as a group. Callers create an instance, call Read, change
    /// fields, then call Write, so settings they do not touch are saved back unchanged.
    /// </summary>
    internal class StakeoutLineOffsetPrmIO
    {
        /// <summary>
        /// Fallback values that Read uses when a setting is absent; the same values are passed to
        /// Write alongside each setting.
        /// </summary>
        private class DefaultValue
        {
            public static readonly Distance Length = 5;
            public static readonly Distance Width = 0;
            public static readonly Dimention Dimention = Dimention.Dimention_3D;
            public static readonly bool Direction = true;
            public static readonly BaseReferncePositionData.DefSelectWayCoord SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.Survey;
            public static readonly ReferencePositionType ReferencePositionType = ReferencePositionType.StartPoint;
            public static readonly RoadPlanXSectionInputPrmView.InputTypeT SelectWayHeight = RoadPlanXSectionInputPrmView.InputTypeT.W_VP;
            public static readonly Distance DiffHeight = 0;
            public static readonly Distance Slope = 0;
            public static readonly Distance SlopeRate = 0;
            public static readonly bool P1HeightConst = false;
        }

        private const string RegLength = "Length";
        private const string RegWidth = "Width";
        private const string RegDirection = "Direction";
        private const string RegDimention = "Dimention";
        private const string RegSelectWayCoord = "SelectWayCoord";
        /// <summary>
        /// Unlike the other value names, this one keeps the Reg prefix in the stored name. Renaming
        /// it would stop previously saved values from being found.
        /// </summary>
        private const string RegReferencePositionType = "RegReferencePositionType";
        private const string RegSelectWayHeight = "SelectWayHeight";
        private const string RegDiffHeight = "DiffHeight";
        private const string RegSlope = "Slope";
        private const string RegSlopeRate = "SlopeRate";
        private const string RegP1HeightConst = "P1HeightConst";
        public Distance Length { get; set; }
        public Distance Width { get; set; }
        public Dimention Dimention { get; set; }
        public bool Direction { get; set; }
        public BaseReferncePositionData.DefSelectWayCoord SelectWayCoord { get; set; }
        public ReferencePositionType ReferencePositionType { get; set; }
        public RoadPlanXSectionInputPrmView.InputTypeT SelectWayHeight { get; set; }
        public Distance DiffHeight { get; set; }
        public Distance Slope { get; set; }
        public Distance SlopeRatio { get; set; }
        public bool P1HeightConst { get; set; }
        /// <summary>
        /// Loads all eleven settings from the key given by RegKeyName, each with its own default.
        /// </summary>
        public void Read()
        {
            Length = RegistryMgr.GetValue(RegKeyName, RegLength, DefaultValue.Length);
            Width = RegistryMgr.GetValue(RegKeyName, RegWidth, DefaultValue.Width);
            Dimention = RegistryMgr.GetValue(RegKeyName, RegDimention, DefaultValue.Dimention);
            Direction = RegistryMgr.GetValue(RegKeyName, RegDirection, DefaultValue.Direction);
            SelectWayCoord = RegistryMgr.GetValue(RegKeyName, RegSelectWayCoord, DefaultValue.SelectWayCoord);
            ReferencePositionType = RegistryMgr.GetValue(RegKeyName, RegReferencePositionType, DefaultValue.ReferencePositionType);
            SelectWayHeight = RegistryMgr.GetValue(RegKeyName, RegSelectWayHeight, DefaultValue.SelectWayHeight);
            DiffHeight = RegistryMgr.GetValue(RegKeyName, RegDiffHeight, DefaultValue.DiffHeight);
            Slope = RegistryMgr.GetValue(RegKeyName, RegSlope, DefaultValue.Slope);
            SlopeRatio = RegistryMgr.GetValue(RegKeyName, RegSlopeRate, DefaultValue.SlopeRate);
            P1HeightConst = RegistryMgr.GetValue(RegKeyName, RegP1HeightConst, DefaultValue.P1HeightConst);
        }
        /// <summary>
        /// Saves the same eleven settings under the same key; every setting is always written, so
        /// Read should come first or unset fields are stored as-is.
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue(RegKeyName, RegLength, Length, DefaultValue.Length);                         // 偏開長       (長度計算)
            RegistryMgr.SetValue(RegKeyName, RegWidth, Width, DefaultValue.Width);                            // 偏開幅       (長度計算)
            RegistryMgr.SetValue(RegKeyName, RegDimention, Dimention, DefaultValue.Dimention);                   // 偏開次元       (長度計算)
            RegistryMgr.SetValue(RegKeyName, RegDirection, Direction, DefaultValue.Direction);                // 偏開方向 (視点) (長度計算)
            RegistryMgr.SetValue(RegKeyName, RegSelectWayCoord, SelectWayCoord, DefaultValue.SelectWayCoord);            // 座標入力方法 (長度計算)
            RegistryMgr.SetValue(RegKeyName, RegReferencePositionType, ReferencePositionType, DefaultValue.ReferencePositionType);    // 補正位置 (長度計算)
            RegistryMgr.SetValue(RegKeyName, RegSelectWayHeight, SelectWayHeight, DefaultValue.SelectWayHeight);               // 高低入力方法 (長度計算)
            RegistryMgr.SetValue(RegKeyName, RegDiffHeight, DiffHeight, DefaultValue.DiffHeight);                      // 高低差       (長度計算)
            RegistryMgr.SetValue(RegKeyName, RegSlope, Slope, DefaultValue.Slope);                           //法面長	(長度計算)
            RegistryMgr.SetValue(RegKeyName, RegSlopeRate, SlopeRatio, DefaultValue.SlopeRate);                      //比 1: (長度計算)
            RegistryMgr.SetValue(RegKeyName, RegP1HeightConst, P1HeightConst, DefaultValue.P1HeightConst);
        }
        /// <summary>
        /// The single key shared by every setting of this class.
        /// </summary>
        private static string RegKeyName
        {
            get { return "App\\StakeoutOffsetLine"; }
        }
    }
}
