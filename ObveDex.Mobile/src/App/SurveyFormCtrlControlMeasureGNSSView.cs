/*
 * Runs a GNSS measurement screen for retaining-wall and slope form control by reusing the static
 * helpers of SurveyFormCtrlControlMeasureTSView. The constructor wraps the form data in a
 * FormCtrlView and sets the title and the stake-out point message. OnInitViewItems builds the
 * display pages. Each GNSS fix then runs CalcFormCtrl and refreshes the difference page, the plan
 * page and, when record data exists, the record page. FormCtrlView is the state they share, since
 * the helpers read the values that CalcFormCtrl leaves on it.
 */
using System;

using ObveDex.Mobile.App;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// GNSSーＧＮＳＳ－擁壁法面路体用出来形測定情報ビュー クラス
    /// </summary>
    public class SurveyFormCtrlControlMeasureGNSSView : BaseMeasureGNSSView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SurveyFormCtrlControlMeasureGNSSView(
            DataCenter dataCenter,
            GNSSControl gnssControl,
            FormCtrlData formCtrlData)
            : base(dataCenter, gnssControl)
        {
            FormCtrlView = new FormCtrlView(formCtrlData);
            ViewTitle = FormCtrlSetup.GetViewTitle(formCtrlData.XSectionType);
            //杭ナビメッセージ表示
            SurveyCoordinate stakeoutCoordinate = SurveyFormCtrlControlMeasureTSView.GetStakeoutCoordinate(formCtrlData);
            // The message names the stake-out point: the composed point's code, or the name held
            // in CoordRec for supervisor and inspector measurements.
            TitleMessage.TextMain = BaseMeasure.MeasureMessage(stakeoutCoordinate.PointName);
        }

        /// <summary>
        /// 擁壁・法面路体モデルビュー
        /// </summary>
        private FormCtrlView FormCtrlView
        {
            get;
            set;
        }

        /// <summary>
        /// 実測値があるか
        /// </summary>
        private bool IsExsitRecordData
        {
            get
            {
                return SurveyFormCtrlControlMeasureTSView.GetIsExsitRecordData(FormCtrlView.FormCtrlData);
            }
        }

        /// <summary>
        /// ビューに表示する項目を作成する
        /// </summary>
        internal override void OnInitViewItems()
        {
            try
            {
                base.OnInitViewItems();
                // GetViewItems appends its pages to ListDspData and returns that same list, so
                // this assignment keeps one list; the record page is added only if record data
                // exists at this moment.
                ListDspData = SurveyFormCtrlControlMeasureTSView.GetViewItems(this, FormCtrlView.FormCtrlData.XSectionType, IsExsitRecordData);
            }
            catch (Exception exp)
            {
                MesBox.ShowUnexpected(exp);
            }
        }

        /// <summary>
        /// 各画面で測量データ受信時に実行する処理（各View用）
        /// </summary>
        public override void OnMeasureDataReceived(GNSSRawData gnssRawData)
        {
            try
            {
                base.OnMeasureDataReceived(gnssRawData);
                if (gnssRawData != null)
                {
                    // CreateMsrViewStr catches its own exceptions, so the catch below mainly sees
                    // failures from the base handler.
                    CreateMsrViewStr(gnssRawData);
                }
            }
            catch (Exception exp)
            {
                MesBox.ShowUnexpected(exp);
            }
        }

        /// <summary>
        /// ビューに表示する文字列を作成する
        /// </summary>
        private void CreateMsrViewStr(GNSSRawData gnssRawData)
        {
            try
            {
                if (gnssRawData != null)
                {
                    // This must run first, because every update below only copies values it
                    // computed onto FormCtrlView.
                    FormCtrlView.CalcFormCtrl(gnssRawData);
                    // The PageAdd0 page shows plan differences for controlled sections and record
                    // differences for all others.
                    if (FormCtrlView.FormCtrlData.XSectionType == FormCtrlSetup.FormCtrlXSectionType.controlled)
                    {
                        ListDspData = SurveyFormCtrlControlMeasureTSView.UpdateViewItemsDiffPlan(this, FormCtrlView);
                    }
                    else
                    {
                        ListDspData = SurveyFormCtrlControlMeasureTSView.UpdateViewItemsDiffRecord(this, FormCtrlView);
                    }
                    ListDspData = SurveyFormCtrlControlMeasureTSView.UpdateViewItemsPlan(this, FormCtrlView);
                    // This is re-evaluated on each fix, and UpdateViewItemsRecord writes only when
                    // the index it finds for PageAdd2 lies within ListDspData.
                    if (IsExsitRecordData)
                    {
                        ListDspData = SurveyFormCtrlControlMeasureTSView.UpdateViewItemsRecord(this, FormCtrlView);
                    }
                }
            }
            catch (Exception exp)
            {
                MesBox.ShowUnexpected(exp);
            }
        }
    }
}
