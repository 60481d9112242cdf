/*
 * Total station measuring screen for the batter rail workflow. When the shared BatterRailData
 * already has a stakeout coordinate, the constructor clears the data and makes that coordinate the
 * target, with its point name in the title. SetMeasuredCoordinate stores a copy of the measured
 * raw data and the coordinate that DataCenter derives from it in the shared data.
 */
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class BatterRailStakeoutMeasureTSView : BaseStakeoutMeasureTSView
    {
        /// <summary>法勾配のり摺り合わせ機能のデータを格納したBatterRailDataのForm</summary>
        private BatterRailData BatterRailData { get; set; }

        /// <summary>
        /// 法勾配のり摺り合わせ機能の測定機能のイニシャライザ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="tsControl">トータルステーション通信制御</param>
        /// <param name="targetSet">ターゲット設定</param>
        /// <param name="batterRailData">法勾配のり摺り合わせ機能のデータを格納しているBatterRailDataのForm</param>
        public BatterRailStakeoutMeasureTSView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, BatterRailData batterRailData)
            : base(dataCenter, tsControl, targetSet)
        {
            this.BatterRailData = batterRailData;
            // Without data, or without a stakeout coordinate, the view keeps the target and title
            // set by the base class.
            if ((batterRailData != null) && (batterRailData.StakeoutCoordinate != null))
            {
                this.BatterRailData.Clear();

                SurveyCoordinate survcord = batterRailData.StakeoutCoordinate;
                this.CoordStakeout = survcord;
                this.TitleMessage.TextMain = MeasureMessage(survcord.PointName);
                this.TargetCoodForDebug = survcord.Coordinate;
            }
        }
        /// <summary>
        /// 生データから座標を求め、BatterRailData.MeasuredCoordinatに格納する
        /// </summary>
        public void SetMeasuredCoordinate()
        {
            // Unlike the GNSS view, this also requires a current station in the DataCenter;
            // without a measurement or a station nothing is stored.
            if ((this.TSRawDataMeasured != null) && (this.BatterRailData != null) && (this.DataCenter != null) && (this.DataCenter.CurrentStation != null))
            {
                this.BatterRailData.RawData = RawDataTool.GetNewInstance(TSRawDataMeasured);
                this.BatterRailData.SetMeasuredCoordinate(this.DataCenter.GetTargetCoordinate(TSRawDataMeasured, false));
            }
        }
    }
}
