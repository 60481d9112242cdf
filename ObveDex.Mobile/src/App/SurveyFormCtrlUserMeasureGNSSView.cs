/*
 * Screen for user-data form inspection fed by GNSS readings. Each reading goes to a FormCtrlView
 * built from the FormCtrlData passed to the constructor, and the calculation's success is kept in
 * UserXSectionResult. The display page is built and updated by the static helpers of
 * SurveyFormCtrlUserMeasureTSView, so this screen and the TS screen show the same four-field page.
 * DoWork checks the flag left by the latest reading.
 */
using System;
using System.Collections .Generic;
using ObveDex.Mobile.Cad ;
using ObveDex.Mobile.Common ;
using ObveDex.Mobile.Communications ;
using ObveDex.Mobile.DBManager ;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// フォーム検測-ユーザデータ計測(GNSS)画面
    /// </summary>
    public class SurveyFormCtrlUserMeasureGNSSView : BaseMeasureGNSSView
    {
        #region コンストラクタ

        /// <summary>
        /// [BaseMeasureGNSSView.コンストラクタ] - 固有処理
        /// [変数.セット]
        /// 画面タイトルを設定
        /// </summary>
        public SurveyFormCtrlUserMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl, FormCtrlData formCtrlData)
            : base(dataCenter, gnssControl)
        {
            this.FormCtrlView = new FormCtrlView(formCtrlData);

            ViewTitle = Properties.Resources.SurveyFormCtrl_User;
        }

        #endregion

        #region プロパティ
        private FormCtrlView FormCtrlView
        {
            set;
            get;
        }

        /// <summary>
        /// Starts as false. It becomes true after a successful calculation and goes back to false
        /// after any later failed one.
        /// </summary>
        private bool UserXSectionResult
        { 
            get; 
            set; 
        }
        #endregion

        #region 計測
        #region DoWork 計測
        /// <summary>
        /// 計測
        /// </summary>
        public bool DoWork()
        {
            // If no reading has arrived yet, the flag is still its default false, so the warning
            // shows and false is returned.
            if (!UserXSectionResult)
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
                return false;
            }
            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// [BaseMeasureGNSSView.OnMeasureDataReceived] - オーバーライド
        /// [変数.取得]
        /// [FormCtrlView.CalcFormCtrlUserXSection]
        /// [UpdateViewItemsDiffPlan]
        /// </summary>
        public override void OnMeasureDataReceived(GNSSRawData gnssRawData)
        {
            try
            {
                // The base handling runs first, even for a null reading, which is then skipped
                // below.
                base.OnMeasureDataReceived(gnssRawData);
                if (gnssRawData != null)
                {
                    UserXSectionResult = FormCtrlView.CalcFormCtrlUserXSection(gnssRawData);
                    if (UserXSectionResult)
                    {
                        SurveyFormCtrlUserMeasureTSView.UpdateViewItemsDiffPlan(this, FormCtrlView);
                    }
                    else
                    {
                        // Passing null blanks all four fields, so values from the previous good
                        // reading are not left on screen.
                        SurveyFormCtrlUserMeasureTSView.UpdateViewItemsDiffPlan(this, null);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #region コントロールイベント発行関連

        #region OnInitViewItems
        /// <summary>
        /// [BaseMeasureGNSSView.OnInitViewItems] - オーバーライド
        /// 画面項目
        /// </summary>
        internal override void OnInitViewItems()
        {
            try
            {
                base.OnInitViewItems();

                // The page is appended after the base items. UpdateViewItemsDiffPlan later finds
                // it by its page type, not by a fixed position.
                MeasureDataTool item = SurveyFormCtrlUserMeasureTSView.GetViewItem(this);
                ListDspData.Add(item);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
        #endregion
    }
}
