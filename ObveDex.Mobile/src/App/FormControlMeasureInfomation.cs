/*
 * Wraps one form-control measurement record, and every property reads or writes that record
 * directly. Deliverable turns the classification string into a yes or no answer. Nothing here
 * saves to the database, so changes stay in the wrapped record until other code stores it.
 */
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class FormControlMeasureInfomation
    {
        #region フィールド

        /// <summary>
        /// 出来形測定情報クラス
        /// </summary>
        DbFormControlMeasurePnts m_formMeasurePnts;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// A new wrapper holds a fresh, unsaved record.
        /// </summary>
        public FormControlMeasureInfomation()
        {
            m_formMeasurePnts = new DbFormControlMeasurePnts();
        }

        /// <summary>
        /// Internal, so only code in this assembly can wrap an existing record; the record object
        /// is shared, not copied.
        /// </summary>
        internal FormControlMeasureInfomation(DbFormControlMeasurePnts formControlMeasurePnts)
        {
            m_formMeasurePnts = formControlMeasurePnts;
        }
        #endregion

        #region プロパティ

        public int FCMsrPntsID { get { return m_formMeasurePnts.FCMsrPntsID; } }

        public bool Deliverable
        {
            get
            {
                var type = m_formMeasurePnts.Classification;
                return type == "FormControl" ||
                     type == "QualityInspection" ||
                     type == "bySupervisor" ||
                     type == "byInspector" ||
                     type == "ExtraFormControl" ||
                     type == "Any";
             }
        }

        /// <summary>
        /// アライメントIDの取得設定
        /// </summary>
        internal int AlignmentID {
            set { m_formMeasurePnts.AlignmentID = value; }
            get { return m_formMeasurePnts.AlignmentID; }
        }

        /// <summary>
        /// 分類の取得設定
        /// </summary>
        public string Classification
        {
            set { m_formMeasurePnts.Classification = value; }
            get { return m_formMeasurePnts.Classification; }
        }

        /// <summary>
        /// 工種名の取得設定
        /// </summary>
        public string WorkName
        {
            set { m_formMeasurePnts.WorkName = value; }
            get { return m_formMeasurePnts.WorkName; }
        }

        /// <summary>
        /// 監督員名の取得設定
        /// </summary>
        public string Observer
        {
            set { m_formMeasurePnts.Observer = value; }
            get { return m_formMeasurePnts.Observer; }
        }

        /// <summary>
        /// 備考1を取得設定する
        /// </summary>
        public string Note
        {
            set { m_formMeasurePnts.Note = value; }
            get { return m_formMeasurePnts.Note; }
        }
        #endregion
    }
}
