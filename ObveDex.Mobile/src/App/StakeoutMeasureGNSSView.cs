/*
 * Screen logic for accepting a GNSS stakeout measurement. SetCoordinate sets the design point and
 * the title. DoWork turns the latest GNSS raw reading into a target coordinate and checks it
 * against the design point with the total-station view's static helpers. When the check accepts
 * it, DoWork writes the coordinate and a copy of the raw data into the StakeoutLogic supplied to
 * the second constructor.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// STK GNSS
    /// </summary>
    public class StakeoutMeasureGNSSView : BaseStakeoutMeasureGNSSView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        public StakeoutMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl)
            : base(dataCenter, gnssControl)
        {
 
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        public StakeoutMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl, StakeoutLogic stakeoutData)
            : base(dataCenter, gnssControl)
        {
            // Data is assigned only by this constructor, and DoWork writes its accepted results
            // into it.
            Data = stakeoutData;
        }
        
        /// <summary>
        /// 杭打ち
        /// </summary>
        private StakeoutLogic Data { get; set; }
        

        /// <summary>
        /// 測定座標
        /// </summary>
        /// <param name="coord"></param>
        public void SetCoordinate(SurveyCoordinate coord)
        {
            // A null point is ignored, so the previous target and title stay in place.
            if (coord != null)
            {
                CoordStakeout = coord;
                TitleMessage.TextMain = BaseMeasure.MeasureMessage(coord.PointName);
            }
        }
        
        /// <summary>
        /// 打点取得処理
        /// </summary>
        /// <remarks>
        /// 画面からの打点処理
        /// </remarks>
        /// <returns>true:ok, false:ng</returns>
        public async Task<bool> DoWork()
        {
            // Wraps GNSSRawDataMeasured in a new GNSSRawData before any calculation.
            GNSSRawData gnssRawData = new GNSSRawData(GNSSRawDataMeasured);

            // This local receives the measured target coordinate. CoordStakeout.Coordinate is the
            // design point it is compared with.
            Coordinate coordStakeout = default(Coordinate);
            if (StakeoutMeasureView.CalcSurveyCoordinate(DataCenter, gnssRawData, ref coordStakeout))
            {
                // Height checking is always requested (mode true) and the user may be asked to
                // confirm. CheckMsrOK falls back to a 2D check when either point lacks Z.
                if (await StakeoutMeasureView.CheckMsrOK(CoordStakeout.Coordinate, coordStakeout, true, true, StakeoutPrmIO))
                {
                    Data.StakeoutInfo.MeasureCoordinate = new SurveyCoordinate(coordStakeout);
                    // The stored raw data is a new instance from RawDataTool, not gnssRawData
                    // itself.
                    Data.StakeoutInfo.RawData = RawDataTool.GetNewInstance(gnssRawData);
                    return true;
                }
            }
            return false;
        }
    }
}
