/*
 * GNSS measuring screen for the batter rail workflow. When the shared BatterRailData already has a
 * stakeout coordinate, the constructor clears the data and makes that coordinate the target, with
 * its point name in the title. SetMeasuredCoordinate does nothing until a GNSS measurement exists.
 * It then stores a copy of the raw data and the coordinate that DataCenter derives from it in the
 * shared data.
 */
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class BatterRailStakeoutMeasureGNSSView : BaseStakeoutMeasureGNSSView
    {
        /// <summary>法勾配のり摺り合わせ機能のデータを格納したBatterRailDataのForm</summary>
        private BatterRailData BatterRailData { get; set; }

        /// <summary>
        /// 法勾配のり摺り合わせ機能の測定機能のイニシャライザ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="gnssControl">GNSS通信ｺﾝﾄﾛｰﾙ</param>
        /// <param name="batterRailData">法勾配のり摺り合わせ機能のデータを格納しているBatterRailDataのForm</param>
        public BatterRailStakeoutMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl, BatterRailData batterRailData)
            : base(dataCenter, gnssControl)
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
            if ((this.GNSSRawDataMeasured != null) && (this.BatterRailData != null) && (this.DataCenter != null))
            {
                this.BatterRailData.RawData = RawDataTool.GetNewInstance(GNSSRawDataMeasured);
                this.BatterRailData.SetMeasuredCoordinate(this.DataCenter.GetTargetCoordinate(GNSSRawDataMeasured, false));
            }
        }
    }
}
