/*
 * Screen for user-data form inspection fed by total-station readings. It holds two static helpers
 * that both this screen and the GNSS screen use. GetViewItem builds a page of four titled fields.
 * UpdateViewItemsDiffPlan fills those fields from a FormCtrlView, using the cross-section name,
 * its cumulative distance, HeightMeasure and CLLengthMeasure, or blanks them. Each reading goes
 * through FormCtrlView.CalcFormCtrlUserXSection; its success decides between filling and blanking
 * and is kept for DoWork.
 */
using System;
using System.Collections .Generic;
using System.Linq;
using ObveDex.Mobile.Cad ;
using ObveDex.Mobile.Common ;
using ObveDex.Mobile.Communications ;
using ObveDex.Mobile.DBManager ;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// フォーム検測-ユーザデータ計測(TS)画面
    /// </summary>
    public class SurveyFormCtrlUserMeasureTSView : BaseMeasureTSView
    {
        #region コンストラクタ

        /// <summary>
        /// [BaseMeasureTSView.コンストラクタ] - 固有処理
        /// [変数.セット]
        /// 画面タイトルを設定
        /// </summary>
        public SurveyFormCtrlUserMeasureTSView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet,FormCtrlData formCtrlData)
            : base(dataCenter, tsControl, targetSet)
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

        private bool UserXSectionResult
        {
            get;
            set;
        }
        /// <summary>
        /// [BaseMeasureTSView.Dimention] - オーバーライド
        /// </summary>
        public override Dimention Dimention 
        { 
            get 
            {
                // Fixed at 3D for this screen, whatever the base class would report.
                return Dimention.Dimention_3D;
            }
        }
        #endregion

        #region 計測データ表示項目作成

        #region GetViewItem 計測データ表示項目作成
        /// <summary>
        /// 計測データ表示項目作成
        /// </summary>
        /// <returns></returns>
        internal static MeasureDataTool GetViewItem(BaseMeasureView instance)
        {
            // Each call builds a new item from the calling view's angle settings and coordinate
            // settings.
            MeasureDataTool item = new MeasureDataTool(instance.AnglePrmIO, instance.CoordRes);

            // 項目表示
            item.SetDefaultTitleString();
            // Indices 0 to 3 here must match the indices UpdateViewItemsDiffPlan writes into
            // ListMsrF1Data.
            item.ListTitleF1[0] = Properties.Resources.CommonRoad_XSectionName;
            item.ListTitleF1[1] = Properties.Resources.CommonRoad_Cumulative;
            item.ListTitleF1[2] = Properties.Resources.CommonDetail_Elevation;
            item.ListTitleF1[3] = Properties.Resources.CommonRoad_CLWidth;

            // Index 0 uses the Wide type, index 1 the cumulative-distance type, and indices 2 and
            // 3 the distance type. Each matches the kind of value written at that index later.
            item.ListViewType[0] = MeasureDataTool.MeasureViewType.Wide;
            item.ListViewType[1] = MeasureDataTool.MeasureViewType.CumulativDist;
            item.ListViewType[2] = MeasureDataTool.MeasureViewType.Distance;
            item.ListViewType[3] = MeasureDataTool.MeasureViewType.Distance;

            // UpdateViewItemsDiffPlan uses this page type as the key to find the page again.
            item.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd0;
            item.PageTitle = Properties.Resources.RoadManagerXSection_Name;
            return item;
        }
        #endregion

        #region UpdateViewItemsDiffPlan 計測データ表示項目更新
        /// <summary>
        /// 計測データ表示項目更新
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static List<MeasureDataTool> UpdateViewItemsDiffPlan(BaseMeasureView instance, FormCtrlView data)
        {
            // The page is found by its type. Any index outside 0 to Count-1 makes the method
            // change nothing, for example when the page has not been added yet.
            int no = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);
            if (0 <= no && no < instance.ListDspData.Count)
            {
                // A null data, FormCtrlData or XSection sends control to the blanking branch. This
                // is why callers pass null to clear the page.
                if (data != null && data.FormCtrlData != null && data.FormCtrlData.XSection != null)
                {
                    // 横断名
                    instance.ListDspData[no].ListMsrF1Data[0] = data.FormCtrlData.XSection.Name;

                    // 累加距離
                    instance.ListDspData[no].ListMsrF1Data[1] = AppResources.ToString(data.FormCtrlData.XSection.CumulativDist);

                    // 標高
                    instance.ListDspData[no].ListMsrF1Data[2] = AppResources.ToString(data.HeightMeasure);

                    // センター幅
                    instance.ListDspData[no].ListMsrF1Data[3] = AppResources.ToString(data.CLLengthMeasure);
                }
                else
                {
                    instance.ListDspData[no].ListMsrF1Data[0] = string.Empty;
                    instance.ListDspData[no].ListMsrF1Data[1] = string.Empty;
                    instance.ListDspData[no].ListMsrF1Data[2] = string.Empty;
                    instance.ListDspData[no].ListMsrF1Data[3] = string.Empty;
                }
            }
            // The whole list is returned whether or not anything was written. The callers in these
            // screens ignore it.
            return instance.ListDspData;
        }
        #endregion



        #endregion

        #region 計測

        #region DoWork 計測
        /// <summary>
        /// 計算結果を確認
        /// </summary>
        public bool DoWork()
        {
            // If no reading has arrived, or the latest one failed, the flag is false, so the
            // warning shows and false is returned.
            if (!UserXSectionResult)
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
                return false;
            }
            return true;
        }
        #endregion


        #endregion



        #region コントロールイベント発行関連

        #region OnInitViewItems

        /// <summary>
        /// [BaseMeasureTSView.OnInitViewItems] - オーバーライド
        /// 画面項目
        /// </summary>
        internal override void OnInitViewItems()
        {
            try
            {
                base.OnInitViewItems();

                // The page is appended after the base class's items, so it exists before the first
                // reading updates it.
                MeasureDataTool item = GetViewItem(this);
                ListDspData.Add(item);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        /// <summary>
        /// [BaseMeasureTSView.OnMeasureDataReceived] - オーバーライド
        /// [変数.取得]
        /// [FormCtrlView.CalcFormCtrlUserXSection]
        /// [UpdateViewItemsDiffPlan]
        /// 計測結果を受信したときの処理
        /// </summary>
        /// <param name="tsRawData"></param>
        protected override void OnMeasureDataReceived(TSRawData tsRawData)
        {
            try
            {
                // The base handling runs first, even for a null reading, which is then skipped
                // below.
                base.OnMeasureDataReceived(tsRawData);

                if (tsRawData != null)
                {
                    UserXSectionResult = FormCtrlView.CalcFormCtrlUserXSection(tsRawData);
                    // On failure the page is blanked with null instead of keeping the previous
                    // result.
                    if (UserXSectionResult)
                    {
                        UpdateViewItemsDiffPlan(this, FormCtrlView);
                    }
                    else
                    {
                        UpdateViewItemsDiffPlan(this, null);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnAngleChanged()
        {
        }
        #endregion
    }
}
