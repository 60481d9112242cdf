/*
 * Edits the name and note of one recorded form-control measure point; the code row is shown
 * read-only. SetupData must be called first: it keeps a copy of the point, remembers the name
 * before editing, and fills the three rows. DoWork then hands the row values and the old name to
 * OverWriteMeasurePoint. That method rereads the stored record to fill the work info, applies the
 * edits to the point, and passes the rest to FormCtrlRecord. If DoWork runs before SetupData, the
 * point is null and the result is false.
 */
namespace ObveDex.Mobile.App
{
    using System;
    using System.Threading.Tasks;
    using ObveDex.Mobile;
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.DBManager;

    /// <summary>
    /// 計測帳　出来形管理点編集
    /// </summary>
    public class DataEditFormCtrlRecordView : BaseView
    {
        /// <summary>
        /// 編集前の点名
        /// </summary>
        private string m_OldPointName = string.Empty;

        #region プロパティ

        /// <summary>
        /// データセンター
        /// </summary>
        private DataCenter DataCenter
        {
            get;
            set;
        }

        /// <summary>
        /// 出来形管理のデータ
        /// </summary>
        private FormControlMeasurePoint FormControlMeasurePoint
        {
            get;
            set;
        }

        #endregion // プロパティ
        
        #region コンストラクタ、初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        public DataEditFormCtrlRecordView(DataCenter dataCenter)
        {
            // Must run first, because it creates ViewList and the three row objects that the
            // following lines configure.
            this.Initialize();

            this.DataCenter = dataCenter; 

            this.ViewPointName.TextMain = Properties.Resources.CommonDetail_PointName;
            this.ViewList.Add(this.ViewPointName);
            this.ViewPointCode.TextMain = "観測点コード";
            // The code row is read-only, so DoWork writes back the code that SetupData loaded.
            this.ViewPointCode.ReadOnly = true;
            this.ViewList.Add(this.ViewPointCode);
            this.ViewPointNote.TextMain = Properties.Resources.CommonDetail_Note;
            this.ViewList.Add(this.ViewPointNote);

            this.ViewTitle = Properties.Resources.DataEditSubMenu_FormControl;
            this.LayoutType = LayoutType.Normal;
        }

        /// <summary>
        /// ビューの初期化
        /// </summary>
        private void Initialize()
        {
            this.ViewList = new System.Collections.Generic.List<BaseViewObject>();

            this.ViewPointName = new ViewString();
            this.ViewPointCode = new ViewString();
            this.ViewPointNote = new ViewString();
        }
        #endregion // コンストラクタ

        #region ビュー用プロパティ

        /// <summary>
        /// 点名のビュー
        /// </summary>
        public ViewString ViewPointName
        {
            get;
            private set;
        }

        /// <summary>
        /// 観測点コードのビューを取得します。
        /// </summary>
        /// <value>
        /// 観測点コードのビュー
        /// </value>
        public ViewString ViewPointCode
        {
            get; 
            private set; 
        }

        /// <summary>
        /// 備考のビュー
        /// </summary>
        public ViewString ViewPointNote
        {
            get;
            private set;
        }
        #endregion // ビュー用プロパティ

        /// <summary>
        /// 表示したデータを上書きを行う
        /// </summary>
        /// <returns>成功したらtrue、失敗ならfalseを返す</returns>
        public async Task<bool> DoWork()
        {
            // m_OldPointName is the name captured by SetupData, or an empty string if SetupData
            // was never called.
            return await OverWriteMeasurePoint(this.DataCenter, this.FormControlMeasurePoint, this.ViewPointName.Item, this.m_OldPointName, this.ViewPointCode.Item, this.ViewPointNote.Item);
        }

        /// <summary>
        /// 出来形管理の計測データを編集する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="formControlMeasurePoint">出来形管理計測データ</param>
        /// <param name="pointName">点名</param>
        /// <param name="pointNameOld">古い点名</param>
        /// <param name="pointCode">点コード</param>
        /// <param name="note">備考</param>
        /// <returns>編集した出来形管理計測データ</returns>
        internal static async Task<bool> OverWriteMeasurePoint(DataCenter dataCenter, FormControlMeasurePoint formControlMeasurePoint, string pointName, string pointNameOld, string pointCode, string note)
        {
            if (dataCenter != null && formControlMeasurePoint != null)
            {
                var formControl = new FormCtrlData(dataCenter);

                var dbData = new DbFormControlMeasurePnts();
                // The stored record is read by the point's FCMsrPntsID. Its classification, work
                // name and note fill WorkInfo, so the work details come from the database, not
                // from the caller.
                dbData.ReadFromDB(dataCenter.DBConnection, formControlMeasurePoint.DbFormControlMeasurePnt.FCMsrPntsID);
                formControl.WorkInfo.WorkerType = FormCtrlControl.ConvertToMeasureSectionType(dbData.Classification);
                formControl.WorkInfo.WorkName = dbData.WorkName;
                formControl.WorkInfo.WorkNote = dbData.Note;

                // The passed point object itself receives the new name, code and note; from DoWork
                // this is the instance created in SetupData.
                formControl.FormControlMeasurePoint = formControlMeasurePoint;
                formControl.FormControlMeasurePoint.SurveyCoordinate.PointName = pointName;
                formControl.FormControlMeasurePoint.TargetPointCode = pointCode;
                formControl.FormControlMeasurePoint.Note = note;
                var formCtrlRecord = new FormCtrlRecord(formControl);

                // The old name is passed along with the point, which by now already carries the
                // new name.
                return await formCtrlRecord.OverWriteMeasurePoint(pointNameOld);
            }
            // Returned without any message when the data center or the point is null.
            return false;
        }

        /// <summary>
        /// 計測データし取り込む
        /// </summary>
        /// <param name="formControlMeasurePoint">出来形管理の計測データ</param>
        public void SetupData(FormControlMeasurePoint formControlMeasurePoint)
        {
            // The view keeps a new FormControlMeasurePoint built from the argument, and DoWork
            // later edits that instance rather than the argument.
            this.FormControlMeasurePoint = new FormControlMeasurePoint(formControlMeasurePoint);

            this.m_OldPointName = formControlMeasurePoint.SurveyCoordinate.PointName;
            this.ViewPointName.Item = formControlMeasurePoint.SurveyCoordinate.PointName;
            this.ViewPointCode.Item = formControlMeasurePoint.TargetPointCode;
            // A null note is shown as an empty string.
            this.ViewPointNote.Item = string.IsNullOrEmpty(formControlMeasurePoint.Note) ? string.Empty : formControlMeasurePoint.Note;
        }

        /// <summary>
        /// ビューが初期化された時に呼ばれるメソッド
        /// アクティビティ、ファンクションの初期化を行う。
        /// </summary>
        public override void OnInitialzeView()
        {
        }
    }
}
