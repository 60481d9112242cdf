/*
 * Shows calculated results for one stored form-control measurement. The constructor keeps the data
 * and prepares an empty ViewList. OnInitialzeView recalculates from the stored raw data with
 * FormCtrlView and adds the result rows through the layout list.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路体路盤横断記録View
    /// </summary> 
    public class SurveyFormCtrlRecordDetailView : BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="formCtrlData">データ</param>
        public SurveyFormCtrlRecordDetailView(FormCtrlData formCtrlData)
        {
            Data = formCtrlData;
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Normal;
        }
        
        /// <summary>
        /// 測定成果
        /// </summary>
        private FormCtrlData Data
        {
            get;
            set;
        }

        /// <summary>
        /// 画面リフレッシュイベント
        /// </summary>
        public override void OnInitialzeView()
        {
            FormCtrlData formCtrlData = Data;
            // Without data or raw data, the list is left as it is.
            if (formCtrlData != null &&
                formCtrlData.RawData != null)
            {
                List<BaseViewObject> layoutList = ViewList;

                // 補助路体路盤横断の場合計算処理が異なるので注意
                if (formCtrlData.WorkerType == FormControlMeasurePoint.MeasureSectionType.ExtraFormControl)
                {
                    // This ref call can replace the local formCtrlData, and FormCtrlView uses the
                    // replacement. The Data property keeps its own reference.
                    FormCtrlView.CalcUserXSectionPrm(ref formCtrlData);
                }

                FormCtrlView formCtrlView = new FormCtrlView(formCtrlData);
                formCtrlView.CalcFormCtrl(formCtrlData.RawData);
                formCtrlView.AddListForDataEdit(ref layoutList);
            }
        }
    }
}
