/*
 * Builds the recording screen for a structure-management point, with a point name, an observation
 * code and a note. The code is either typed as text or picked from the cross-section's composed
 * points. OnInitialzeView proposes a point name from FormCtrlRecord; for the Height target type it
 * shows the text field, otherwise the composed point picker preselected with the point nearest the
 * measured coordinate. Picking a composed point writes it into the shared FormCtrlData. DoWork
 * checks that a code is present, stores the code and note on FormCtrlData.FormControlMeasurePoint,
 * then lets FormCtrlRecord record the raw data.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>観測入力</summary>
    public class SurveyFormCtrlUserRecordView : BaseView
    {
        #region " プロパティ "
        /// <summary>計算用データ</summary>
        private FormCtrlData FormCtrlData { get; set; }
        /// <summary>構造物管理の記録を行うクラス</summary>
        private FormCtrlRecord FormCtrlRecord { get; set; }

        /// <summary>観測点名</summary>
        public ViewString ViewPointName { get; private set; }
        /// <summary>観測点コード入力</summary>
        public ViewString ViewPointCode { get; private set; }
        /// <summary>観測点コード選択</summary>
        public ViewComposedPoint ViewPointCodeSelect { get; private set; }
        /// <summary>備考</summary>
        public ViewString ViewPointNote { get; private set; }
        #endregion " プロパティ "

        #region " コンストラクタ "
        /// <summary>コンストラクタ</summary>
        /// <param name="formCtrlData">計算用データ</param>
        public SurveyFormCtrlUserRecordView(FormCtrlData formCtrlData)
        {
            // The controls are created before FormCtrlData is assigned, and the FormCtrlRecord
            // built next is given the same FormCtrlData instance, so values written to it here are
            // visible to the recorder.
            Initialize();
            FormCtrlData = formCtrlData;
            FormCtrlRecord = new FormCtrlRecord(formCtrlData);
        }
        /// <summary>初期化</summary>
        private void Initialize()
        {
            // リストを生成
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.SurveyFormCtrl_User;
            LayoutType = LayoutType.Normal;
            {
                // 点名
                ViewPointName = new ViewString() { TextMain = Properties.Resources.CommonDetail_PointName };
                ViewList.Add(ViewPointName);
            }
            {
                //== 観測点コード入力 ==//
                ViewPointCode = new ViewString{TextMain = "観測点コード"};
                ViewList.Add(ViewPointCode);
                //== 観測点コード選択 ==//
                ViewPointCodeSelect = new ViewComposedPoint{TextMain = "観測点コード"};
                // Both code controls stay in ViewList; OnInitialzeView hides one of them depending
                // on the target type.
                ViewPointCodeSelect.SelectedChanged += viewPointCodeSelect_SelectedChanged;
                ViewList.Add(ViewPointCodeSelect);
            }
            {
                // コメント
                ViewPointNote = new ViewString() { TextMain = Properties.Resources.CommonDetail_Note };
                ViewList.Add(ViewPointNote);
            }
        }

        /// <summary>構成点名検索</summary>
        /// <param name="coord">座標</param>
        /// <param name="list">構成点リスト</param>
        /// <returns>構成点</returns>
        private static ComposedPoint FindNearestPoint(SurveyCoordinate coord, List<ComposedPoint> list)
        {
            if (coord == null) { return null; }
            if (list == null) { return null; }
            // The minimum starts at 100000, so a point farther than that horizontally is never
            // chosen. Because the comparison below is strict, the first of two equally near points
            // wins: distances 3.2, 1.5, 1.5 pick the second point.
            Distance min = (Distance)100000.0;
            ComposedPoint cp = null;
            foreach (ComposedPoint val in list )
            {
                // Only horizontal distance is compared, so height differences do not affect which
                // point is chosen.
                Distance dis = coord.Coordinate.CalcHorizontalDistance(val.Coordinate);
                if (min > dis)
                {
                    min = dis;
                    cp = val;
                }
            }
            return cp;
        }
        #endregion " コンストラクタ "

        #region " Android.View.View.IOnClickListener の実装 "
        /// <summary>構成点選択変更時の処理</summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        /// <remarks>viewPointCodeSelect_SelectedChanged</remarks>
        private void viewPointCodeSelect_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                ViewComposedPoint view = sender as ViewComposedPoint;
                if (view == null) { return; }
                // The picked point is copied into FormCtrlData.ComposedPoint, whose Code
                // OnInitialzeView reads for the text field.
                FormCtrlData.ComposedPoint.SetComposedPoint(view.Item);
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        /// <summary>観測結果を記録</summary>
        /// <param name="pointName">点名</param>
        /// <param name="targetDataList">ターゲット情報リスト</param>
        /// <returns>FormCtrlRecord.AsyncData</returns>
        public async Task<FormCtrlRecord.AsyncData> DoWork(string pointName, List<FormCtrlSetup.TargetData> targetDataList)
        {
            // A Height target uses the free text code; the other types use the selected composed
            // point's code. When nothing is selected, the code is null.
            string pointCode = FormCtrlData.ItemUserType == FormCtrlItemUserType.Height ? ViewPointCode.Item : ViewPointCodeSelect.Item?.Code;
            // コード入力
            if (string.IsNullOrEmpty(pointCode))
            {
                // Warns and returns a failed AsyncData without writing to FormCtrlData or
                // recording anything.
                MesBox.ShowWarning(Properties.Resources.DataEditFormCtrlMessage_InputCode);
                return new FormCtrlRecord.AsyncData() { Result = false };
            }
            FormCtrlData.FormControlMeasurePoint.TargetPointCode = pointCode;
            FormCtrlData.FormControlMeasurePoint.Note = ViewPointNote.Item;
            // The code and note are stored first, so they are already in FormCtrlData when
            // FormCtrlRecord records the raw data with the given point name and target list.
            return await FormCtrlRecord.DoWork(pointName, FormCtrlData.RawData, targetDataList);
        }

        /// <summary>初回表示設定</summary>
        public override void OnInitialzeView()
        {
            {
                FormCtrlData data = FormCtrlData;
                // 点名
                ViewPointCode.Item = data.ComposedPoint.Code;
                string pointName = ViewPointName.Item;
                // Asks FormCtrlRecord for a re-measured point name; the next point name is
                // requested only when that leaves the name empty.
                FormCtrlRecord.GetReMeasuredPointName(ref pointName);
                if (string.IsNullOrEmpty(pointName))
                {
                    FormCtrlRecord.GetNextPointName(ref pointName);
                }
                ViewPointName.Item = pointName;
                if (data.ItemUserType == FormCtrlItemUserType.Height)
                {
                    ViewPointCode.Visible = true;
                    // For Height, the text field is cleared and the cross-section's composed point
                    // codes are added to its item list.
                    ViewPointCode.Item = string.Empty;
                    ViewPointCodeSelect.Visible = false;
                    if (data != null && data.XSection != null)
                    {
                        List<string> list = new List<string>();
                        foreach (ComposedPoint cp in data.XSection.ComposedPoints)
                        {
                            list.Add(cp.Code);
                        }
                        ViewPointCode.AddRange(list);
                    }
                }
                else
                {
                    ViewPointCode.Visible = false;
                    ViewPointCodeSelect.Visible = true;
                    if (data != null && data.XSection != null)
                    {
                        ViewPointCodeSelect.AddRange(data.XSection.ComposedPoints);
                        // Preselects the composed point nearest the measured coordinate; when none
                        // is found, the picker keeps its current selection.
                        ComposedPoint cp = FindNearestPoint(data.FormControlMeasurePoint.SurveyCoordinate, data.XSection.ComposedPoints);
                        if (cp != null)
                        {
                            ViewPointCodeSelect.Item = cp;
                        }
                    }
                }
            }
        }
        #endregion " Android.View.View.IOnClickListener の実装 "
    }

}
