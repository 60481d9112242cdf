/*
 * Holds one stakeout target together with the point actually measured for it and the raw
 * observation behind that measurement. A new instance starts with an empty measured coordinate and
 * no raw data. Setting RawData marks the point as finished once RawDataTool sees it as non-empty,
 * and it clears the Record flag. Clear returns the instance to its starting state.
 * CalcDiffCoordinate gives measured minus target only once raw data is present, and otherwise a
 * coordinate whose three components are Distance.DataEmpty.
 */
using ObveDex.Mobile.Common;


namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 放出情報クラス
    /// </summary>
    public class StakeoutInfo
    {
        //-------------------------------------------------------------------
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="stakeoutCoordinate">放出座標</param>
        /// <param name="stakeoutType">放出点列挙</param>
        public StakeoutInfo(
            SurveyCoordinate stakeoutCoordinate,
            CoordinateControl.StakeoutType stakeoutType = CoordinateControl.StakeoutType.StakeoutCoord) 
        {
            TargetCoordinate = stakeoutCoordinate;
            // The measured point starts as a fresh object rather than null, so Clear and the
            // difference calculation have an object to work with before the first measurement.
            MeasureCoordinate = new SurveyCoordinate();
            RawData = null;
            Record = false;
            StakeoutType = stakeoutType;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="stakeoutCoordinate">放出座標</param>
        /// <param name="stakeoutType">放出点列挙</param>
        public StakeoutInfo(
            Coordinate stakeoutCoordinate,
            CoordinateControl.StakeoutType stakeoutType) 
        {
            // A plain Coordinate is wrapped in a new SurveyCoordinate, so TargetCoordinate has the
            // same type from both constructors. Unlike the other constructor, the stakeout type
            // has no default here.
            TargetCoordinate = new SurveyCoordinate(stakeoutCoordinate);
            MeasureCoordinate = new SurveyCoordinate();
            RawData = null;
            Record = false;
            StakeoutType = stakeoutType;
        }

        #endregion

        //-------------------------------------------------------------------
        #region メンバ変数


        /// <summary>
        /// 放出座標
        /// </summary>
        public SurveyCoordinate TargetCoordinate { get; private set; }

        /// <summary>
        /// 実測点
        /// </summary>
        public SurveyCoordinate MeasureCoordinate { get; set; }

        /// <summary>
        /// データ格納用
        /// </summary>
        private BaseRawData m_tsRawData;

        /// <summary>
        /// RawData
        /// </summary>
        public BaseRawData RawData
        {
            get
            {
                return m_tsRawData;
            }
            set
            {
                m_tsRawData = value;
                // Any assignment clears Record, including null or the same object. A newly taken
                // measurement therefore counts as not yet recorded until a caller sets Record
                // again.
                Record = false;
            }
        }

        /// <summary>
        /// Record flag
        /// </summary>
        public bool Record { get; set; }

        #endregion

        //-------------------------------------------------------------------
        #region プロパティ

        /// <summary>
        /// 放出点列挙
        /// </summary>
        public CoordinateControl.StakeoutType StakeoutType { get; private set; }

        /// <summary>
        /// Finish Measurement  がOKチェック済みか
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// 放出作業が終了しているか判定
        /// (点名ビュー を表示して良いか。座標表示の点名ビューを表示するタイミングの判定に使用)
        /// </summary>
        /// <value>放出作業終了時はtrue、放出作業中はfalse</value>
        public bool IsStakeoutFinished
        {
            get
            {
                // Finished means RawDataTool.IsEmpty reports the current RawData as not empty.
                return RawDataTool.IsEmpty(RawData) == false;
            }
        }

        #endregion

        #region パブリック関数

        /// <summary>
        /// クリアする
        /// </summary>
        public void Clear()
        {
            if (RawData != null)
            {
                // Going through the setter also clears Record. The later Record assignment covers
                // the case where RawData was already null.
                RawData = null;
            }

            Record = false;

            if (MeasureCoordinate != null)
            {
                // The measured coordinate is emptied through its own Empty method instead of being
                // replaced by a new object.
                MeasureCoordinate.Empty();
            }
        }

        #endregion


        #region 計算用関数

        /// <summary>差分座標を求める</summary>
        public Coordinate CalcDiffCoordinate()
        {
            Coordinate coord; coord = new Coordinate();
            CalcDiffCoordinateMain(RawData, TargetCoordinate, MeasureCoordinate,
                                   IsStakeoutFinished, out coord);
            return coord;
        }

        /// <summary>差分座標を求める</summary>
        private static bool CalcDiffCoordinateMain(
            BaseRawData rawData, 
            SurveyCoordinate stakeoutCoordinate, 
            SurveyCoordinate measureCoordinate,
            bool isFinished, out Coordinate coord)
        {
            // All three components start as Distance.DataEmpty. This is what callers get when any
            // input is null or no observation exists yet.
            coord = new Coordinate(
                (double)Distance.DataEmpty,
                (double)Distance.DataEmpty,
                (double)Distance.DataEmpty);

            if ((rawData != null) && (stakeoutCoordinate != null) && (measureCoordinate != null))
            {
                bool empty = RawDataTool.IsEmpty(rawData);
                if ((isFinished) && (empty == false))
                {
                    // The difference is measured minus target. For example, target N 100.000, E
                    // 200.000 and measured N 100.020, E 199.990 give N +0.020, E -0.010.
                    coord = RoundCalc.Subtract(measureCoordinate.Coordinate, stakeoutCoordinate.Coordinate);

                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
