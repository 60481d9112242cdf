/*
 * Holds the edit rows for one fixed-point record: point name, observation point code and note.
 * SetupData loads a measure point into those rows and remembers its current point name. DoWork
 * then hands the edited row values, the remembered name and the stored measure point to
 * DataEditFormCtrlRecordView.OverWriteMeasurePoint and returns its result. SetupData has to run
 * before DoWork, because until then FormControlMeasurePoint is unset.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 定点記録編集画面表示データクラスです。
    /// </summary>
    public class DataEditFormCtrlUserRecordView : BaseView
    {
        #region Private Fields

        /// <summary>
        /// 旧点名
        /// </summary>
        private string m_OldPointName = String.Empty;

        #endregion

        /// <summary>
        /// Passed through unchanged to the overwrite call in DoWork.
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// Instance built in SetupData from the record being edited; DoWork passes it to the
        /// overwrite call.
        /// </summary>
        private FormControlMeasurePoint FormControlMeasurePoint { get; set; }
        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter"></param>
        public DataEditFormCtrlUserRecordView(DataCenter dataCenter)
        {
            // The rows are built before DataCenter is stored; Initialize does not need it.
            Initialize();
            this.DataCenter = dataCenter;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            this.ViewTitle = AppResources.DataEditSubMenu_FormControl;
            this.LayoutType = Common.LayoutType.Normal;

            //点名
            this.ViewPointName = new ViewString();
            this.ViewPointName.TextMain = AppResources.CommonDetail_PointName;
            // Rows are added in display order: name, code, note.
            this.ViewList.Add(this.ViewPointName);

            //観測点コード
            this.ViewPointCode = new ViewString();
            this.ViewPointCode.TextMain = "観測点コード";
            this.ViewList.Add(this.ViewPointCode);

            //備考
            this.ViewPointNote = new ViewString();
            this.ViewPointNote.TextMain = AppResources.CommonDetail_Note;
            this.ViewList.Add(this.ViewPointNote);
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// 点名
        /// </summary>
        public ViewString ViewPointName
        {
            get;
            private set;
        }

        /// <summary>
        /// 観測点コード
        /// </summary>
        public ViewString ViewPointCode
        {
            get;
            private set;
        }

        /// <summary>
        /// 備考
        /// </summary>
        public ViewString ViewPointNote
        {
            get;
            private set;
        }
        #endregion Properties

        /// <summary>
        /// 適用処理
        /// </summary>
        /// <returns></returns>
        public async Task<bool> DoWork()
        {
            // Row values are read at call time, so edits made after SetupData are included, while
            // m_OldPointName still holds the name from SetupData.
            return await DataEditFormCtrlRecordView.OverWriteMeasurePoint(this.DataCenter, this.FormControlMeasurePoint, this.ViewPointName.Item, this.m_OldPointName, ViewPointCode.Item, this.ViewPointNote.Item);
        }

        public void SetupData(FormControlMeasurePoint formControlMeasurePoint)
        {
            this.FormControlMeasurePoint = new FormControlMeasurePoint(formControlMeasurePoint);
            // Captured before any edit so DoWork can pass the pre-edit name alongside the possibly
            // changed one.
            this.m_OldPointName = formControlMeasurePoint.SurveyCoordinate.PointName;
            this.ViewPointName.Item = formControlMeasurePoint.SurveyCoordinate.PointName;
            this.ViewPointCode.Item = formControlMeasurePoint.TargetPointCode;
            // A null note is shown as an empty string.
            this.ViewPointNote.Item = String.IsNullOrEmpty(formControlMeasurePoint.Note) ? string.Empty : formControlMeasurePoint.Note;
        }
        /// <summary>
        /// Nothing to refresh here; the rows are filled by SetupData.
        /// </summary>
        public override void OnInitialzeView()
        {
            
        }
    }
}
