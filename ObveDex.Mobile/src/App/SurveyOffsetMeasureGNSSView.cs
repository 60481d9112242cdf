/*
 * Shows the line or curve offset of a GNSS measurement, reusing the static layout and calculation
 * helpers of SurveyLineOffsetMeasureTSView. The offset page is always laid out in 3D. Live
 * readings recalculate without a warning, a completed measurement recalculates and warns on
 * failure, and OK resets the shown values.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Communications;
using System;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>オフセット計測用ＧＮＳＳ反射View</summary>
    public class SurveyOffsetMeasureGNSSView : BaseMeasureGNSSView
    {
        /// <summary>ビジネスロジック</summary>
        BaseStakeoutOffsetLogic Data { get; set; }

        /// <summary>コンストラクタ</summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="gnssControl">制御クラス</param>
        /// <param name="data">計算用データ</param>
        public SurveyOffsetMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl, BaseStakeoutOffsetLogic data)
            : base(dataCenter, gnssControl)
        {
            ViewTitle = Properties.Resources.CommonTitle_Measure;
            Data = data;
        }

        /// <summary>初期表示時</summary>
        internal override void OnInitViewItems()
        {
            try
            {
                base.OnInitViewItems();
                // Always 3D here, unlike the total station view, which asks GetDimention, so the
                // third row always gets its title.
                MeasureDataTool tool = SurveyLineOffsetMeasureTSView.GetViewItems(this, Dimention.Dimention_3D);
                ListDspData.Add(tool);
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        /// <summary>計測値を受信</summary>
        /// <param name="gnssRawData">計測値</param>
        public override void OnMeasureDataReceived(GNSSRawData gnssRawData)
        {
            // flag false keeps live updates silent when the calculation fails.
            try
            {
                // 親クラスの処理実行
                base.OnMeasureDataReceived(gnssRawData);
                // 計測値表示
                CalcCreateView(gnssRawData, false);
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        /// <summary>計算を行って表示</summary>
        /// <param name="gnssRawData">ＧＮＳＳデータ</param>
        /// <param name="flag">true:計算失敗時にメッセージボックスを表示</param>
        private void CalcCreateView(GNSSRawData gnssRawData, bool flag)
        {
            BaseStakeoutOffsetLogic data = Data;
            // The GNSS raw data goes through the same DataType dispatch as total-station data;
            // Data is routed through a local because a property cannot be passed by ref.
            ListDspData = SurveyLineOffsetMeasureTSView.UpdateViewItems(this, gnssRawData, flag, ref data);
            Data = data;
        }

        /// <summary>計測完了時</summary>
        /// <param name="gnssRawData">計測値</param>
        protected override void OnMeasureCompleted(GNSSRawData gnssRawData)
        {
            // flag true, so only a completed measurement that fails brings up the
            // calculation-failed warning.
            try
            {
                // 親クラスの処理実行
                base.OnMeasureCompleted(gnssRawData);
                // 計算して表示
                CalcCreateView(gnssRawData, true);
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        /// <summary>ＯＫボタンクリック時</summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        /// <remarks>buttonOK.Click</remarks>
        public override void OnButtonOKClick(object sender, EventArgs e)
        {
            // Resets the displayed values once the base OK handling has run.
            try
            {
                // 親クラスの処理実行
                base.OnButtonOKClick(sender, e);
                // 計測データを初期化
                ClearMsrData(true);
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }
    }
}
