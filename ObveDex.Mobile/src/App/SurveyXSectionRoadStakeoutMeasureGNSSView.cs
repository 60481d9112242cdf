/*
 * GNSS stakeout measurement for a road cross-section point. The constructor reads the target
 * stored by the stakeout point selection view and, if one is present, shows its name and sets it
 * as the stakeout and debug target. DoWork turns the current GNSS raw data into a coordinate and
 * computes the cross-section result. It then records the point and its log and clears the raw and
 * measured data.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Survey_横断図測量（道路）Stakeout_GNSS観測View
    /// </summary>
    public class SurveyXSectionRoadStakeoutMeasureGNSSView : BaseStakeoutMeasureGNSSView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="gnssControl">GNSSControl</param>
        /// <param name="xSecRoadData">座標データ</param>
        public SurveyXSectionRoadStakeoutMeasureGNSSView(
            DataCenter dataCenter, GNSSControl gnssControl, XSecRoadData xSecRoadData)
            : base(dataCenter, gnssControl)
        {
            //データの設定
            Data = xSecRoadData;

            if (xSecRoadData != null)
            {
                SurveyCoordinate coord = xSecRoadData.StakeoutCoordinate;
                // Without a stored stakeout coordinate, the title and targets stay at the base
                // class defaults.
                if (coord != null)
                {
                    //測設点の設定
                    CoordStakeout = coord;

                    //メッセージ表示
                    TitleMessage.TextMain = BaseMeasure.MeasureMessage(coord.PointName);

                    //ダミー観測用データ
                    TargetCoodForDebug = coord.Coordinate;
                }
            }
        }

        #region プロパティ

        /// <summary>
        /// データ定義
        /// </summary>
        private XSecRoadData Data { get; set; }

        #endregion

        #region メソッド

        /// <summary>
        /// 決定ボタンを押下時処理
        /// </summary>
        public bool DoWork()
        {
            //横断データ
            XSection xsec = Data.GetXSection();

            //データセンター
            DataCenter dataCenter = DataCenter;
            // Nothing is recorded until GNSS raw data exists.
            if (GNSSRawData != null && dataCenter != null)
            {
                //観測座標
                Coordinate coord = dataCenter.GetTargetCoordinate(GNSSRawData, false);

                //表示用データ作成
                XSecRoadViewData vewData = new XSecRoadViewData();
                // A failed cross-section calculation returns false and leaves the raw data in
                // place for another try.
                if (vewData.Calc(dataCenter, xsec, coord))
                {
                    // RecordXSection sets index by ref, and RecordXSectionLog uses that value to
                    // log the same record. No station is passed when recording from GNSS.
                    int index = 0;
                    FromXSectionResult result = vewData.CalcResult;

                    //点名の設定
                    PointName.Item = SurveyXSectionRoadMeasureView.GetPointName(Data);

                    //観測結果の記録
                    SurveyXSectionRoadMeasureView.RecordXSection(dataCenter, xsec, result, null, GNSSRawData, PointName.Item, ref index);

                    //観測ログの記録
                    SurveyXSectionRoadMeasureView.RecordXSectionLog(dataCenter, xsec, index);

                    //記録済みデータ表示
                    MesBox.ShowRecordMessage();

                    //RAWデータの削除
                    GNSSRawData.Clear();

                    //観測データのクリア
                    ClearMsrData(true);

                    // Raw data and measured data are cleared only after the record, log and
                    // message steps.
                    return true;
                }
            }

            // Returns false when there is no raw data or data centre, or when the calculation
            // fails.
            return false;
        }

        #endregion
    }
}
