/*
 * GNSS measuring screen for cross-section coordinates. The constructor sets the title and the
 * record button, and fills the point-name field with the name that
 * SurveyXSectionCoordMeasureTSView.GetPointName derives from the cross-section coordinate list.
 * OnPageCreated loads the record-type setting into MeasureSettingPrm. OnPageCreated must run
 * first, because OnMeasureCompleted reads that property, which is only assigned there. When the
 * setting is Record, a finished measurement goes straight to the base record path. The OK button
 * stores the coordinate and writes its log entry through the static helpers of the TS screen. It
 * then clears the GNSS data, proposes the next point name and prepares the screen for the next
 * point.
 */
namespace ObveDex.Mobile.App
{
    using System;

    using Common;

    using DBManager;

    using Resources = ObveDex.Mobile.App.Properties.Resources;

    /// <summary>
    /// 断面座標測定画面(GNSS測量機)
    /// </summary>
    /// <remarks>
    /// 断面座標測定用の測定画面。
    /// 簡易測定後、入力した点名で断面座標を追加して、点名入力欄の点名を自動インクリメントして、画面を再表示します。
    /// </remarks>
    public class SurveyXSectionCoordMeasureGNSSView : BaseMeasureGNSSView
    {
        /// <summary>
        /// SurveyXSectionCoordMeasureGNSSViewのコンストラクタです
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="gnssControl">GNSSコントローラ</param>
        public SurveyXSectionCoordMeasureGNSSView(DataCenter dataCenter, ObveDex.Mobile.Communications.GNSSControl gnssControl)
            : base(dataCenter, gnssControl)
        {
            // ビューの名称を取得
            ViewTitle = Resources.CommonTitle_Measure;

            // The title is first built with an empty point name and is rebuilt below once the
            // initial name is known.
            this.TitleMessage.TextMain = MeasureMessage(string.Empty);

            //　記録ボタン
            this.ButtonOK.TextMain = Resources.CommonCaption_Record;

            // 点名初期状態設定
            PointName.Item = SurveyXSectionCoordMeasureTSView.GetPointName(dataCenter.CoordinateControlList.ListXSec);

            this.TitleMessage.TextMain = MeasureMessage(PointName.Item);
        }

        /// <summary>
        /// 測定設定プロパティ
        /// </summary>
	    SurveyXSectionMeasureSettingPrmIO MeasureSettingPrm { get; set; }

        #region BaseMeasure実装

        /// <summary> テーブルに表示する画面を作成 </summary>
        public override void OnPageCreated()
        {
            try
            {
                // The base page setup runs before the setting file is read, so a failure in either
                // one lands in the same handler.
                base.OnPageCreated();

                // (A-001)断面測量座標測定設定情報ファイル読み込み
                this.MeasureSettingPrm = new SurveyXSectionMeasureSettingPrmIO();
                this.MeasureSettingPrm.Read();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary> データの記録 </summary>
        public override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                // A value of zero means no ID has been assigned. RecordXSection fills it through
                // AddToDB_NewCoordData. If it stays zero, FindSurveyCoordinate returns null and
                // nothing is logged.
                int coordID = 0;  //座標ＩＤ

                // 内業点計算
                SurveyXSectionCoordMeasureTSView.RecordXSection(DataCenter, this.Station, GNSSRawData, ref coordID);
                // The log entry is built from the coordinate read back from ListXSec by coordID,
                // not from the in-memory result.
                SurveyXSectionCoordMeasureTSView.RecordXSectionLog(DataCenter, coordID);

                MesBox.ShowRecordMessage();

                // 計測結果を0
                this.GNSSRawData.Clear();

                // 点名(入力値)の自動インクリメント
                PointName.Item = SurveyXSectionCoordMeasureTSView.GetPointName(this.DataCenter.CoordinateControlList.ListXSec);
                // The next name is computed again from ListXSec after recording, and the title is
                // updated to show it.
                this.TitleMessage.TextMain = MeasureMessage(PointName.Item);

                // 画面の再表示
                ClearMsrData(true);
                // ClearMsrData(true) followed by PreMeasureSetup resets the displayed values and
                // prepares the next measurement.
                PreMeasureSetup();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 断面計算処理を行う
        /// </summary>
        /// <param name="gnssRawData">GNSS測量取得データ</param>
        protected override void OnMeasureCompleted(GNSSRawData gnssRawData)
        {
            try
            {
                base.OnMeasureCompleted(gnssRawData);
                
                // Recording happens automatically only when RecordType is Record, which is also
                // the default when nothing is stored.
                if (this.MeasureSettingPrm.RecordType == TargetSetData.TargetRecordType.Record)
                {
                    OnMeasureAndRecord(true);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion BaseMeasure実装
    }
}
