/*
 * Holds the state used to stake out a point on a road: the data center, stakeout type, measured
 * and design road positions, cross sections and a comparer. SurveyAsBuiltLogCompare.SetData takes
 * a snapshot of the dimension, center coordinate, width and slope from a logic object. CompareData
 * later recomputes these values and reports whether they still match the snapshot.
 * StakeoutRoadPointPrmIO reads and writes the extra design-point inputs as five values under one
 * registry key, using fixed defaults.
 */
using System;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路線stakeout計算クラス
    /// </summary>
    public class StakeoutRoadPointLogic
    {
        #region コンストラクタ
        /// <summary>
        /// The cross-section data is created from the same data center. The comparer starts without
        /// a snapshot until SetData is called.
        /// </summary>
        public StakeoutRoadPointLogic(DataCenter dataCenter, CoordinateControl.StakeoutType stakeoutType)
        {
            this.DataCenter = dataCenter;
            this.RoadPlanXSectionData = new RoadPlanXSectionData(dataCenter);
            StakeoutType = stakeoutType;
            LogCompare = new SurveyAsBuiltLogCompare();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// DataCenter
        /// </summary>
        public DataCenter DataCenter { get; set; }

        /// <summary>
        /// 次元種別
        /// </summary>
        public Dimention Dimention
        {
            get
            {
                // The dimension follows the current station's instrument coordinate: with no Z
                // value the work is 2D, with any Z value it is 3D.
                if (this.DataCenter.CurrentStation.InstrumentCoordinate.Z.HasValue == false)
                {
                    return Dimention.Dimention_2D;
                }
                return Dimention.Dimention_3D;
            }
        }

        /// <summary>
        /// Stakeout情報
        /// </summary>
        public StakeoutInfo StakeoutInfo { get; set; }

        /// <summary>
        /// Stakeout Action
        /// </summary>
        public CoordinateControl.StakeoutType StakeoutType { get; private set; }
        /// <summary>
        /// 路線追加入力情報
        /// </summary>
        public RoadPlanXSectionData RoadPlanXSectionData { get; set; }

        /// <summary>
        /// 路線計算測距点情報
        /// </summary>
        public RoadPosition RoadMeasure { get; set; }

        /// <summary>
        /// 路線計算設計点情報
        /// </summary>
        public RoadPosition RoadPlan { get; set; }
        /// <summary>
        /// 路線logを比較するクラス
        /// </summary>
        internal SurveyAsBuiltLogCompare LogCompare { get; set; }

        /// <summary>
        /// XSection
        /// </summary>
        public XSection XSection { get; set; }
        /// <summary>
        /// UserXSection
        /// </summary>
        public XSection UserXSection { get; set; }
        /// <summary>
        /// XSectionがUser定義ならばTrue
        /// </summary>
        public bool IsUserXSection { get; set; }

        /// <summary>
        /// XSectionのセット　クリア
        /// </summary>
        public void SetupXSection()
        {
            // Only the flag is cleared; UserXSection keeps its last value but stops counting as
            // the one in use.
            IsUserXSection = false;
            if (RoadPlanXSectionData != null)
            {
                RoadPlanXSectionData.SetXSectionListAll();
            }
        }

        /// <summary>
        /// User定義XSectionのセット
        /// </summary>
        public void SetupUserXSection(XSection userXSection)
        {
            // A null argument changes nothing, so an earlier user cross section stays active.
            if (userXSection != null)
            {
                IsUserXSection = true;
                UserXSection = userXSection;
            }
        }
        #endregion
    }

    /// <summary>
    /// 比較クラス
    /// </summary>
    internal class SurveyAsBuiltLogCompare
    {
        #region プロパティ
        /// <summary>
        /// Set to true by SetData; nothing in this class clears it.
        /// </summary>
        public bool BPEPWrite { get; set; }
        /// <summary>
        /// 値の登録
        /// </summary>
        /// <param name="data"></param>
        public void SetData(StakeoutRoadPointLogic data)
        {
            Dimention = data.Dimention;
            // Without a cross section an empty coordinate is kept, and CompareData then checks the
            // center only if IsExist2D reports one.
            CoordCenter = new SurveyCoordinate();
            if (data.XSection != null)
            {
                CoordCenter = new SurveyCoordinate(data.XSection.CenterCoordinate);
            }
            Distance width, slope;
            width = slope = Distance.DataEmpty;
            // Width and slope start as DataEmpty and come from the same helper that CompareData
            // calls, so both sides are computed the same way.
            StakeoutRoadSelectPointView.CalcWidthSlope(data, ref width, ref slope);
            Width = width;
            Slope = slope;
            BPEPWrite = true;
        }
        /// <summary>
        /// Dimention
        /// </summary>
        private Dimention Dimention { get; set; }
        /// <summary>
        /// SurveyCoord
        /// </summary>
        private SurveyCoordinate CoordCenter { get; set; }

        private Distance Width { get; set; }
        private Distance Slope { get; set; }
        #endregion

        #region パブリックメソッド

        /// <summary>
        /// 値の比較
        /// ***比較***
        /// 次元種別
        /// 路線計算結果の中心位置
        /// 求められた幅と斜面勾配
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool CompareData(StakeoutRoadPointLogic data)
        {
            // Checks run in order and the first mismatch returns false: dimension, then center,
            // then width, then slope.
            if (Dimention != data.Dimention)
            {
                return false;
            }
            // The center is compared in 2D only, and only when a stored center exists and RoadPlan
            // is set; otherwise this step passes.
            if ((CoordCenter != null && CoordCenter.IsExist2D()) && data.RoadPlan != null
                && RoundCalc.Equals2D(CoordCenter.Coordinate, data.RoadPlan.CenterCoord) == false)
            {
                return false;
            }
            Distance width, slope;
            width = slope = Distance.DataEmpty;

            StakeoutRoadSelectPointView.CalcWidthSlope(data, ref width, ref slope);
            // Any difference from the snapshot width or slope counts as a change.
            if (Width != width)
            {
                return false;
            }
            if (Slope != slope)
            {
                return false;
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// 設計点計算のためのパラメータファイル登録
    /// </summary>
    class StakeoutRoadPointPrmIO
    {
        /// <summary>
        /// These defaults are returned by Read when a value is absent and are passed with each
        /// value on Write.
        /// </summary>
        private static class DefaultValue
        {
            /// <summary>設計点追加入力値</summary>
            public static readonly RoadPlanXSectionInputPrmView.InputTypeT RoadStakeoutType = RoadPlanXSectionInputPrmView.InputTypeT.ComposedPioint;
            /// <summary>設計点追加入力値(幅員)</summary>
            public static readonly Distance Width = 0;
            /// <summary>設計点追加入力値(高低差)</summary>
            public static readonly Distance DiffHeight = 0;
            /// <summary>設計点追加入力値(切土)</summary>
            public static readonly Distance Slope = 0;
            /// <summary>設計点追加入力値(勾配)</summary>
            public static readonly Distance SlopeRatio = 0;
        }

        #region 性使用追加入力関連
        /// <summary>設計点追加入力値保存用</summary>
        private const string RegRoadStakeoutTypet = "RoadStakeoutTypet";
        /// <summary>設計点追加入力値(幅員)保存用</summary>
        private const string RegWidth = "Width";
        /// <summary>設計点追加入力値(高低差)保存用</summary>
        private const string RegDiffHeight = "DiffHeight";
        /// <summary>設計点追加入力値(切土)保存用</summary>
        private const string RegSlope = "Slope";
        /// <summary>設計点追加入力値(勾配)保存用</summary>
        private const string RegSlopeRate = "SlopeRate";

        public RoadPlanXSectionInputPrmView.InputTypeT RoadStakeoutType { get; set; }
        public Distance Width { get; set; }
        public Distance DiffHeight { get; set; }
        public Distance Slope { get; set; }
        public Distance SlopeRatio { get; set; }

        #endregion

        #region Public

        /// <summary>
        /// 入力情報の読み込み
        /// </summary>
        public void Read()
        {
            // All five values are read from the key App\StakeoutRoad, each falling back to its
            // default.
            RoadStakeoutType = RegistryMgr.GetValue<RoadPlanXSectionInputPrmView.InputTypeT>(RegKeyName, RegRoadStakeoutTypet, DefaultValue.RoadStakeoutType);
            Width = RegistryMgr.GetValue<Distance>(RegKeyName, RegWidth, DefaultValue.Width);
            DiffHeight = RegistryMgr.GetValue<Distance>(RegKeyName, RegDiffHeight, DefaultValue.DiffHeight);
            Slope = RegistryMgr.GetValue<Distance>(RegKeyName, RegSlope, DefaultValue.Slope);
            SlopeRatio = RegistryMgr.GetValue<Distance>(RegKeyName, RegSlopeRate, DefaultValue.SlopeRatio);
        }
        /// <summary>
        /// 入力情報の書き込み
        /// </summary>
        public void Write()
        {
            // Each value is written with its default, in the same order and under the same names
            // that Read uses.
            RegistryMgr.SetValue<RoadPlanXSectionInputPrmView.InputTypeT>(RegKeyName, RegRoadStakeoutTypet, RoadStakeoutType, DefaultValue.RoadStakeoutType);
            RegistryMgr.SetValue<Distance>(RegKeyName, RegWidth, Width, DefaultValue.Width);
            RegistryMgr.SetValue<Distance>(RegKeyName, RegDiffHeight, DiffHeight, DefaultValue.DiffHeight);
            RegistryMgr.SetValue<Distance>(RegKeyName, RegSlope, Slope, DefaultValue.Slope);
            RegistryMgr.SetValue<Distance>(RegKeyName, RegSlopeRate, SlopeRatio, DefaultValue.SlopeRatio);
        }

        #endregion

        #region Private

        /// <summary>
        /// 本ロジック用登録キーを返す
        /// </summary>
        private static string RegKeyName
        {
            get
            {
                // One fixed key holds every value this class reads or writes.
                return @"App\StakeoutRoad";
            }
        }
        #endregion
    }
}
