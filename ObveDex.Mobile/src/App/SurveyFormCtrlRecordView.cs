/*
 * Screen for recording a form-control measurement point. Initialize builds the top list of point
 * name, read-only point code, note and a results header. OnInitialzeView sets the title and code,
 * picks a point name and fills ViewList with results recalculated from the raw data. DoWork copies
 * the code and note into the measure point, records through FormCtrlRecord, and on success stores
 * the returned composed point and proposes the next point name.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路体路盤横断記録View
    /// </summary> 
    public class SurveyFormCtrlRecordView : BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SurveyFormCtrlRecordView(FormCtrlData formCtrlData)
        {
            FormCtrlData = formCtrlData;
            FormCtrlRecord = new FormCtrlRecord(formCtrlData);
            Initialize();
        }
                
        /// <summary>
        /// 横断設計ファイル
        /// </summary>
        private FormCtrlData FormCtrlData { get; set; }

        /// <summary>
        /// 画面間受け渡しクラス
        /// </summary>
        private FormCtrlRecord FormCtrlRecord { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            //
            // リスト、リストレイアウト
            //
            ViewListTop = new List<BaseViewObject>();
            ViewListTopBackColor = System.Drawing.Color.Empty;
            LayoutTypeTop = LayoutType.Setting;
                        
            // 点名
            ViewPointName = new ViewString();
            ViewPointName.TextMain = Properties.Resources.CommonDetail_PointName;
            ViewListTop.Add(ViewPointName);

            // 観測点コード
            ViewPointCode = new ViewString();
            // This label is a literal string, unlike the resource-based labels around it.
            ViewPointCode.TextMain = "観測点コード";
            // The code is shown read-only, yet DoWork still copies ViewPointCode.Item into the
            // measure point.
            ViewPointCode.ReadOnly = true;
            ViewListTop.Add(ViewPointCode);

            // 備考
            ViewPointNote = new ViewString();
            ViewPointNote.TextMain = Properties.Resources.CommonDetail_Note;
            ViewListTop.Add(ViewPointNote);

            ViewDetail viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.CommonCaption_Results;
            viewDetail.BackColor = System.Drawing.Color.LightGray;
            viewDetail.ViewControlSize = ViewControlSize.Small;
            ViewListTop.Add(viewDetail);

            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;
        }
        
        /// <summary>
        /// 点名
        /// </summary>
        public ViewString ViewPointName { get; private set; }

        /// <summary>
        /// 観測点コード
        /// </summary>
        public ViewString ViewPointCode { get; private set; }

        /// <summary>
        /// 備考
        /// </summary>
        public ViewString ViewPointNote { get; private set; }

        /// <summary>
        /// 画面リフレッシュイベント
        /// </summary>
        public override void OnInitialzeView()
        {
            ViewTitle = FormCtrlSetup.GetViewTitle(FormCtrlData.XSectionType);
            ViewPointCode.Item = FormCtrlData.ComposedPoint.Code;

            // The current field text goes to GetReMeasuredPointName first. A new name is generated
            // by GetNextPointName only if that result is empty.
            string pointName = ViewPointName.Item;

            FormCtrlRecord.GetReMeasuredPointName(ref pointName);
            if (string.IsNullOrEmpty(pointName))
            {
                FormCtrlRecord.GetNextPointName(ref pointName);
            }

            ViewPointName.Item = pointName;

            FormCtrlData formCtrlData = FormCtrlData;
            if (formCtrlData != null &&
                formCtrlData.RawData != null)
            {
                List<BaseViewObject> layoutList = ViewList;

                // 補助路体路盤横断の場合計算処理が異なるので注意
                if (formCtrlData.WorkerType == FormControlMeasurePoint.MeasureSectionType.ExtraFormControl)
                {
                    // This ref call can replace the local formCtrlData used below, while the
                    // FormCtrlData property keeps its own reference.
                    FormCtrlView.CalcUserXSectionPrm(ref formCtrlData);
                }

                FormCtrlView formCtrlView = new FormCtrlView(formCtrlData);
                formCtrlView.CalcFormCtrl(formCtrlData.RawData);
                formCtrlView.AddListForDataEdit(ref layoutList);
            }
        }

        /// <summary>
        /// 横断記録
        /// </summary>
        /// <param name="pointName">点名</param>
        /// <param name="targetDataList">路体路盤横断結果データリスト</param>
        /// <returns>非同期オブジェクト</returns>
        public async Task<FormCtrlRecord.AsyncData> DoWork(string pointName, List<FormCtrlSetup.TargetData> targetDataList)
        {
            // The edited code and note go into the measure point before recording, whatever the
            // outcome.
            FormCtrlData.FormControlMeasurePoint.TargetPointCode = ViewPointCode.Item;
            FormCtrlData.FormControlMeasurePoint.Note = ViewPointNote.Item;
            // The pointName argument is recorded, not ViewPointName.Item.
            FormCtrlRecord.AsyncData asyncData = await FormCtrlRecord.DoWork(pointName, FormCtrlData.RawData, targetDataList);
            if (asyncData.Result)
            {
                // 路体路盤横断の場合には計算結果を再代入しておく
                if (asyncData.ComposedPoint != null)
                {
                    // The composed point returned by the record is copied into the form data and
                    // then used to find the matching Controled measure point.
                    FormCtrlData.ComposedPoint.SetComposedPoint(asyncData.ComposedPoint);

                    FormControlMeasurePoint formCtrlMsrControled = FormCtrlData.FormCtrlControl.
                        FindMeasurePointByComposedPoint(asyncData.ComposedPoint, FormControlMeasurePoint.MeasureSectionType.Controled);

                    // 次の点名をセットする
                    string nextPointName = string.Empty;
                    // A Controled measure point, if found, supplies the starting name. Otherwise
                    // the candidate stays empty and the same re-measure, then next-name fallback
                    // as in OnInitialzeView follows.
                    if (formCtrlMsrControled != null)
                    {
                        nextPointName = formCtrlMsrControled.SurveyCoordinate.PointName;
                    }

                    FormCtrlRecord.GetReMeasuredPointName(ref nextPointName);
                    // A next name is generated only when no controlled or re-measure name was
                    // found.
                    if (string.IsNullOrEmpty(nextPointName))
                    {
                        FormCtrlRecord.GetNextPointName(ref nextPointName);
                    }

                    // The field changes only after a successful record that returned a composed
                    // point; on failure it keeps the entered name.
                    ViewPointName.Item = nextPointName;
                }
            }
            // データの再設定（観測失敗の結果が含まれるため、必ず実行する必要がある）
            FormCtrlData.DataSetFlag = false;

            // asyncData is returned whatever the outcome, so the caller must check Result.
            return asyncData;
        }
    }
}
