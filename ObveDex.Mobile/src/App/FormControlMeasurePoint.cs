/*
 * Represents one form-control measurement point by pairing a database record, which holds the
 * code, offset, cumulative distance, note and template, with a survey coordinate and a section
 * type kept only in memory. The section type and the control-section cumulative distance are not
 * in the record, so only the copy constructor and Copy carry them from one point to another. Two
 * setters reject empty values, which also makes Copy throw when the source point holds such
 * values.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class FormControlMeasurePoint
    {
        #region 定義フィールド

        /// <summary>
        /// 出来形測定点データベースへのアクセス用クラス
        /// </summary>
        DbFormControlMeasurePnt m_MeasurePoint;

        /// <summary>
        /// 出来形測定点種別
        /// </summary>
        MeasureSectionType m_SectionType;

        /// <summary>
        /// 座標
        /// </summary>
        SurveyCoordinate m_SurveyCoordinate;

        /// <summary>
        /// Stays DataEmpty until a caller assigns a cumulative distance within the control section.
        /// </summary>
        Distance m_ControlSectCumulative = Distance.DataEmpty; //出来形管理区間 切片配列 出力用
        #endregion

        #region コンストラクタ・デストラクタ

        /// <summary>
        /// The section type keeps its default value 0, Controled, because the field is not set
        /// here.
        /// </summary>
        public FormControlMeasurePoint()
        {
            m_MeasurePoint = new DbFormControlMeasurePnt();
            m_SurveyCoordinate = new SurveyCoordinate();
        }

        public FormControlMeasurePoint(DbFormControlMeasurePnt measurePoint, SurveyCoordinate coord)
        {
            m_MeasurePoint = measurePoint;
            m_SurveyCoordinate = coord;
        }

        /// <summary>
        /// Unlike the two-argument constructor, this sets the section type; the record and
        /// coordinate objects are shared with the caller.
        /// </summary>
        public FormControlMeasurePoint(DbFormControlMeasurePnt measurePoint, SurveyCoordinate coord, MeasureSectionType sectionType)
        {
            m_MeasurePoint = measurePoint;
            m_SurveyCoordinate = coord;
            Type = sectionType;
        }

        /// <summary>
        /// Builds new record and coordinate objects from the source's instead of holding the
        /// source's instances.
        /// </summary>
        public FormControlMeasurePoint(FormControlMeasurePoint recordPoints)
        {
            m_MeasurePoint = new DbFormControlMeasurePnt(recordPoints.m_MeasurePoint);
            Type = recordPoints.Type;
            ControlSectCumulative = recordPoints.ControlSectCumulative;
            SurveyCoordinate = new SurveyCoordinate(recordPoints.SurveyCoordinate);
        }

        #endregion

        #region プロパティ

        // DB出来形測定点実装
        public DBManager.DbFormControlMeasurePnt DbFormControlMeasurePnt
        {
            get { return m_MeasurePoint; }
        }

        /// <summary>
        /// 分類
        /// </summary>
        public MeasureSectionType Type
        {
            set { m_SectionType = value; }
            get { return m_SectionType; }
        }

        /// <summary>
        /// 備考2
        /// </summary>
        public string Note
        {
            get { return m_MeasurePoint.Note; }
            set { m_MeasurePoint.Note = value; }
        }

        /// <summary>
        /// 出来形測定座標の取得設定
        /// </summary>
        public SurveyCoordinate SurveyCoordinate
        {
            set { m_SurveyCoordinate = value; }
            // The getter passes the stored coordinate through RoundSurveyCoordinateHeight, which
            // returns the same instance, so callers receive the stored object itself and can
            // change it.
            get { return RoundSurveyCoordinateHeight(m_SurveyCoordinate); }
        }

        internal SurveyCoordinate SurveyCoordinateEx
        {
            get { return m_SurveyCoordinate; }
        }

        /// <summary>
        /// ターゲットポイントコードの取得設定
        /// </summary>
        public string TargetPointCode
        {
            set
            {
                // Only the exact empty string is rejected; null and whitespace are passed through
                // to the record.
                if (value == string.Empty) throw new ArgumentException();
                m_MeasurePoint.UserCode = value;
            }
            get { return m_MeasurePoint.UserCode; }
        }

        /// <summary>
        /// ターゲットポイント記録IDの取得
        /// </summary>
        public int? TargetPointID
        {
            internal set
            {
                m_MeasurePoint.TargetPointID = value;
            }
            get { return m_MeasurePoint.TargetPointID; }
        }

        /// <summary>
        /// CL距離の取得設定
        /// </summary>
        public Distance CLLength
        {
            set
            {
                // DataEmpty is refused, so an unset distance cannot be stored as the CL offset.
                if (value == Distance.DataEmpty) throw new ArgumentException();
                m_MeasurePoint.CLOffset = value;
            }
            get { return m_MeasurePoint.CLOffset; }
        }

        /// <summary>
        /// 出来形管理区間内距離累加
        /// </summary>
        public Distance ControlSectCumulative
        {
            set { m_ControlSectCumulative = value; }
            get { return m_ControlSectCumulative; }
        }

        /// <summary>
        /// 測点距離
        /// </summary>
        public Distance MeasureCumulative
        {
            set { m_MeasurePoint.CumulativeDist = value; }
            get { return m_MeasurePoint.CumulativeDist; }
        }

        /// <summary>
        /// 計算日時
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                // Reads and writes the time stamp on the stored coordinate object, because the
                // getter returns that same instance; a null coordinate throws here.
                return this.SurveyCoordinate.TimeStamp;
            }
            set
            {
                this.SurveyCoordinate.TimeStamp = value;
            }
        }

        /// <summary>
        /// テンプレートID
        /// </summary>
        public int TemplateID
        {
            get
            {
                return m_MeasurePoint.TemplateID;
            }
            set
            {
                m_MeasurePoint.TemplateID = value;
            }
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// 出来形測定点コピー
        /// </summary>
        /// <param name="pt">コピー元</param>
        public void Copy(FormControlMeasurePoint pt)
        {
            // Copies field by field through the setters, so a source whose CLLength is DataEmpty
            // or whose TargetPointCode is empty throws ArgumentException partway, after the
            // earlier fields are already overwritten; TemplateID and TargetPointID are not copied.
            CLLength = pt.CLLength;
            ControlSectCumulative = pt.ControlSectCumulative;
            MeasureCumulative = pt.MeasureCumulative;
            Type = pt.Type;
            Note = pt.Note;
            SurveyCoordinate = new SurveyCoordinate(pt.SurveyCoordinate);
            TargetPointCode = pt.TargetPointCode;
        }

        /// <summary>
        /// Returns its argument unchanged; no copy is made.
        /// </summary>
        public static SurveyCoordinate RoundSurveyCoordinateHeight(SurveyCoordinate input)
        {
            return input;
        }

        #endregion

        public enum MeasureSectionType
        {
            Controled = 0,
            QualityInspection = 1,
            BySupervisor = 2,                 //監督員測定点
            ByInspector   = 3,                //検査員
            ExtraFormControl = 4,             //出来形管理外
            Any = 5,
        };

    }
}
