/*
 * Measures an as-built road point with a GNSS receiver. All page layout, calculation and display
 * work is handed to the static helpers of SurveyAsBuiltMeasureTSView, so both instrument types
 * show the same pages. The pages are built once in OnInitViewItems. Each received or completed
 * reading then goes through CalcCreateView into UpdateViewItems, which recalculates the road
 * position, rewrites ListDspData and writes the updated StakeoutRoadPointLogic back into Data.
 * DoWork passes only when a road position has been calculated.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 「GNSSアンテナ用」道路用出来形測設計測画面
    /// </summary>
    public class SurveyAsBuiltMeasureGNSSView : BaseMeasureGNSSView
    {
        /// <summary>
        /// データ保持クラス
        /// </summary>
        private StakeoutRoadPointLogic Data { get; set; }		
	 
        public SurveyAsBuiltMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl, StakeoutRoadPointLogic data)
            : base(dataCenter, gnssControl)
        {
            this.ViewTitle = Resources.CommonTitle_Measure;
            this.Data = data;
            // The target comes from the caller's stakeout info, so data and its
            // StakeoutInfo.TargetCoordinate must be non-null here or construction throws.
            this.TargetCoodForDebug = data.StakeoutInfo.TargetCoordinate.Coordinate;
            this.TitleMessage.TextMain = MeasureMessage(data.StakeoutInfo.TargetCoordinate.PointName);
        }

        #region 

        internal override void OnInitViewItems()
        {
            try
            {
                base.OnInitViewItems();

                // The cross-section difference page is added before the road value page because
                // GetViewItems2 chooses its page type by asking whether a PageAdd0 page already
                // exists.
                MeasureDataTool listDspData1 = SurveyAsBuiltMeasureTSView.GetViewItems1(this, this.Data.Dimention);
                this.ListDspData.Add(listDspData1);
                MeasureDataTool listDspData2 = SurveyAsBuiltMeasureTSView.GetViewItems2(this, this.Data.Dimention);
                this.ListDspData.Add(listDspData2);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// カーポからの受信イベント
        /// </summary>
        /// <param name="gnssRawData">生データ</param>
        public override void OnMeasureDataReceived(GNSSRawData gnssRawData)
        {
            try
            {
                base.OnMeasureDataReceived(gnssRawData);
                // flag false lets streamed readings refresh the pages without raising the
                // calculation-failed warning.
                this.CalcCreateView(gnssRawData, false);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// 計算　& 画面データ作成
        /// </summary>
        private void CalcCreateView(GNSSRawData gnssRawData, bool flag)
        {
            // A property cannot be passed by ref, so Data goes through a local and is written back
            // after UpdateViewItems may have changed it.
            StakeoutRoadPointLogic data = this.Data;
            this.ListDspData = SurveyAsBuiltMeasureTSView.UpdateViewItems(this, gnssRawData, flag, ref data);
            this.Data = data;
        }

        /// <summary>
        /// カーポからの観測完了イベント
        /// </summary>
        /// <param name="gnssRawData">生データ</param>
        protected override void OnMeasureCompleted(GNSSRawData gnssRawData)
        {
            try
            {            
                base.OnMeasureCompleted(gnssRawData);
                // flag true makes UpdateViewItems warn when the completed reading cannot be placed
                // on the road.
                this.CalcCreateView(gnssRawData, true);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion 

        /// <summary>
        /// ロードリボット：アジャスト計画画面：Menu実行処理
        /// </summary>
        /// <returns></returns>
        public bool DoWork()
        {
            // CalcAsBuilt overwrites RoadMeasure whenever it runs with raw data, even with a null
            // result, so this checks the latest reading.
            if (Data.RoadMeasure == null)
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
                return false;
            }
            return true;
        }

        public override List<SelectItemData> OptionMenuDatas 
        {
            get
            {
                List<SelectItemData> data = base.OptionMenuDatas;
                SelectItemData.AddMenuItem(Properties.Resources.CommonDetail_XSectionSpanSettings, OptionMenuItem.Span, ref data);
                return data;
            }
        }

        /// <summary>
        /// オプションメニュー
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// 横断スパンの設定
            /// </summary>
            Span = 10,
            // Names the Android screens use.
            XsecitonSpanConfigutation = Span,
            /// <summary>
            /// Setting follows the alias XsecitonSpanConfigutation, which equals Span (10), so
            /// Setting is 11.
            /// </summary>
            Setting,
        }
    }
}
