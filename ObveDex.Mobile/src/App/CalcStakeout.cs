/*
 * Computes stakeout guidance for total-station and GNSS observations, using the current station of
 * the DataCenter given to the constructor. Width and length come from an internal CalcStakeDiffTS,
 * whose values the Width and Length properties expose. CalcDiffTS also sets the height difference.
 * CalcDiffHA returns the angle between the turned horizontal reading and the bearing from the
 * instrument to the stakeout point. CalcDiffCoord fills CoordMsr and CoordDiff from GNSS data. All
 * results other than the angle are held in properties, so callers read them after the matching
 * method has run.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// TS、GNSS 計算ロジック
    /// </summary>
    public class CalcStakeout
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        public CalcStakeout(DataCenter dataCenter)
        {
            DataCenter = dataCenter;
            StakeDiffCalc = new CalcStakeDiffTS();
            HorizontalAngle = (Angle)0d;
        }

        /// <summary>
        /// データセンター
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// 幅・奥行き計算ロジック
        /// </summary>
        private CalcStakeDiffTS StakeDiffCalc { get; set; }

        /// <summary>
        /// 計算結果
        /// 幅
        /// </summary>
        public Distance Width
        {
            // Width and Length read and write the inner calculator's properties, so setting them
            // overwrites the last CalcDiffTS result.
            get { return StakeDiffCalc.Width; }
            set { StakeDiffCalc.Width = value; }
        }

        /// <summary>
        /// 計算結果
        /// 奥行
        /// </summary>
        public Distance Length
        {
            get { return StakeDiffCalc.Length; }
            set { StakeDiffCalc.Length = value; }
        }

        /// <summary>
        /// 高低差
        /// </summary>
        public Distance DiffUpDown { get; private set; }

        /// <summary>
        /// 水平角差
        /// </summary>
        public Angle HorizontalAngle { get; private set; }

        /// <summary>
        /// 座標差(GNSS)
        /// </summary>
        public Coordinate CoordDiff { get; private set; }

        /// <summary>
        /// 測定座標(GNSS)
        /// </summary>
        public Coordinate CoordMsr { get; private set; }

        /// <summary>
        /// 観測点と杭打ち地点の間の水平距離計算
        /// </summary>
        /// <param name="coordStakeout"></param>
        /// <returns>水平距離</returns>
        public Distance GetHolizontalDistance(Coordinate coordStakeout)
        {
            // Returns DataEmpty when there is no DataCenter or current station, or when the
            // instrument's N or E is DataEmpty. Otherwise it returns the horizontal distance from
            // the instrument to the stakeout point.
            var station = DataCenter?.CurrentStation;
            if (station != null)
            {
                if (station.InstrumentCoordinate.N != Distance.DataEmpty)
                {
                    if (station.InstrumentCoordinate.E != Distance.DataEmpty)
                    {
                        return station.InstrumentCoordinate.CalcHorizontalDistance(coordStakeout);
                    }
                }
            }

            return Distance.DataEmpty;
        }

        /// <summary>
        /// 水平角差計算
        /// </summary>
        /// <param name="coordStakeout"></param>
        /// <param name="tsRawData"></param>
        /// <returns>水平角差</returns>
        public Angle CalcDiffHA(Coordinate coordStakeout, TSRawData tsRawData)
        {
            // The offset is the bearing HaVal from the instrument to the stakeout point, and it is
            // DataEmpty when CalcOffset cannot compute it. The raw horizontal reading passes
            // through TurnHAngle before the comparison.
            Angle offset = CalcOffset(DataCenter.CurrentStation, coordStakeout);
            return CalcDiffHA(BasicCalc2D.TurnHAngle(tsRawData.HorizontalAngle), tsRawData.VerticalAngle, offset);
        }

        /// <summary>
        /// 両画面の観測点と杭打ち地点との角度誤差回収
        /// </summary>
        /// <param name="station"></param>
        /// <param name="coordStakeout"></param>
        /// <returns></returns>
        private static Angle CalcOffset(Station station, Coordinate coordStakeout)
        {
            // The result is DataEmpty unless a station exists, the stakeout N and E both have
            // values and GetAngleDistFromCoord reports Normal.
            if (station != null)
            {
                if (coordStakeout.N.HasValue)
                {
                    if (coordStakeout.E.HasValue)
                    {
                        if (BasicCalc2D.GetAngleDistFromCoord(station.InstrumentCoordinate, coordStakeout, out AngleDist angleDist)
                            != BasicCalc2D.Status.Normal)
                        {
                            return Angle.DataEmpty;
                        }
                        return angleDist.HaVal;
                    }
                }
            }
            return Angle.DataEmpty;
        }

        /// <summary>
        /// 水平角差分計算処理
        /// 
        /// </summary>
        /// <remarks>
        ///  此值为计算实际值与理论值的差值
        /// </remarks>
        /// <param name="ha"></param>
        /// <param name="Va"></param>
        /// <param name="offset"></param>
        /// <returns>水平角差分</returns>
        private static Angle CalcDiffHA(Angle ha, Angle Va, Angle offset)
        {
            // 鉛直角が180°を超えるときだけ実施する
            if (Math.PI < (double)Va)
            {
                // When the vertical reading is above π, the horizontal reading is turned by half a
                // revolution and normalized before it is compared.
                ha = (ha - (Angle)Math.PI).Normalization();
            }

            // 水平角誤差算出
            Angle diffha = ha - offset;

            // Folds the difference into a signed angle: a negative value gains 2π, then anything
            // outside [0, π] loses 2π. For inputs in [0, 2π) the result lies in (-π, π]. For
            // example, ha 0.1 with offset 6.2 gives -6.1 and then 0.183; ha 5.5 with offset 0.5
            // gives 5.0 and then about -1.28.
            if ((double)diffha < 0d)
            {
                diffha += (Angle)(2 * Math.PI);
            }

            if (!(0d <= (double)diffha && (double)diffha <= Math.PI))
            {
                diffha -= (Angle)(2 * Math.PI);
            }

            return diffha;
        }

        /// <summary>
        /// 幅・奥行き計算
        /// </summary>
        /// <param name="tsRawData">測定値</param>
        /// <param name="coordStakeout">杭打ち座標</param>
        public void CalcDiffTS(Coordinate coordStakeout, TSRawData tsRawData)
        {
            // Without a DataCenter or raw data nothing changes, so Width, Length and DiffUpDown
            // keep their earlier values.
            if (DataCenter != null && tsRawData != null)
            {
                var coordMeasure = DataCenter.GetTargetCoordinate(tsRawData, false);
                StakeDiffCalc.Calc(coordMeasure, DataCenter.CurrentStation.InstrumentCoordinate, coordStakeout);
                // DiffUpDown is positive when the stakeout height is above the measured point.
                DiffUpDown = coordStakeout.Z - coordMeasure.Z;
            }
        }

        /// <summary>
        /// 座標差を計算する
        /// </summary>
        /// <param name="coordStakeout">杭打ち座標</param>
        /// <param name="gnssRawData">測定値</param>
        public void CalcDiffCoord(Coordinate coordStakeout, GNSSRawData gnssRawData)
        {
            // CoordDiff is cleared to DataEmpty first, so a call with missing inputs leaves no old
            // difference. CoordMsr is not cleared and keeps the last measured coordinate.
            CoordDiff = new Coordinate((double)Distance.DataEmpty, (double)Distance.DataEmpty, (double)Distance.DataEmpty);
            if (DataCenter != null && gnssRawData != null)
            {
                CoordMsr = DataCenter.GetTargetCoordinate(gnssRawData, false);
                if (CoordMsr.IsExist2D())
                {
                    // The difference is design minus measured, which is the move still needed from
                    // the measured point. It is computed only when the measurement has a 2D
                    // position.
                    CoordDiff = coordStakeout - CoordMsr;
                }
                else
                {
                    CoordDiff = new Coordinate((double)Distance.DataEmpty, (double)Distance.DataEmpty, (double)Distance.DataEmpty);
                }
            }
        }
    }
}
