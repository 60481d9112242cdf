/*
 * Sorts measure-point records loaded from the database into one bucket per measure section type,
 * by each record's classification, and answers per-type lookups. The constructor stores the
 * DataCenter, creates the outer list and loads at once, so DataCenter must already have a
 * connection and a current horizontal. InitListFormCtrlMeasurePnts rebuilds every bucket and sends
 * each record through AddMeasurePoints. SearchDbByTargetPointID then uses a type's bucket to run
 * one detail query per record and merges the results.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    internal class FormCtrlMsrPnt
    {
        #region 制定情報＆計測点情報の管理クラス

        /// <summary>
        /// Holds one bucket of records. The constructor starts it with an empty list so adding
        /// works at once, but the public setter can replace the list with null, which
        /// AddMeasurePoints handles.
        /// </summary>
        internal class FormCtrlMsrPnts
        {
            /// <summary>
            /// 計測点情報管理の初期化を行います。
            /// </summary>
            internal FormCtrlMsrPnts()
            {
                FormCtrlMeasurePnts = new List<DbFormControlMeasurePnts>();
            }

            /// <summary>計測点情報リスト</summary>
            public List<DbFormControlMeasurePnts> FormCtrlMeasurePnts { get; set; }
        }

        #endregion

        #region データメンバー

        /// <summary> 計測点情報管理リストの要素数を 表す定数 </summary>
        private const int constArrNum = 6;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 計測点情報管理を 初期化します。
        /// </summary>
        /// <param name="instance"> データセンタークラスのインスタンス </param>
        public FormCtrlMsrPnt(DataCenter instance)
        {
            DataCenter = instance;
            // The outer list must exist before the next call, because InitListFormCtrlMeasurePnts
            // starts by clearing it.
            ListFormCtrlMeasurePnts = new List<FormCtrlMsrPnts>();
            InitListFormCtrlMeasurePnts();
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// データセンタークラスのインスタンスを取得、設定
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// 制定工情報管理リストを取得、設定
        /// </summary>
        private List<FormCtrlMsrPnts> ListFormCtrlMeasurePnts { get; set; }

        #endregion

        #region メソッド

        #region 計測点情報
        /// <summary>
        /// 計測点情報リストを初期化します。
        /// </summary>
        internal void InitListFormCtrlMeasurePnts()
        {
            // Clearing first means calling this again reloads everything rather than appending
            // duplicate buckets and records.
            ListFormCtrlMeasurePnts.Clear();
            // Creates six empty buckets, the same as the number of classification strings handled
            // below.
            for (var i = 0; i < constArrNum; i++)
            {
                var fc = new FormCtrlMsrPnts();
                ListFormCtrlMeasurePnts.Add(fc);
            }
            List<DbFormControlMeasurePnts> list = null;
            // Only records for the current horizontal's ID are loaded.
            list = DbFormControlMeasurePnts.GetMeasurePntsListFromDB(DataCenter.DBConnection, DataCenter.Horizontal.HorizontalID);
            // A null result leaves all six buckets empty, so later lookups report no records.
            if (list != null)
            {
                foreach (var listPnt in list)
                {
                    // The match is an exact, case-sensitive string comparison. For example,
                    // "FormControl" goes to the Controled bucket, but "formcontrol" or any unknown
                    // text falls through to default and the record is dropped.
                    switch (listPnt.Classification)
                    {
                        case "FormControl":
                            AddMeasurePoints(FormControlMeasurePoint.MeasureSectionType.Controled, listPnt);
                            break;
                        case "QualityInspection":
                            AddMeasurePoints(FormControlMeasurePoint.MeasureSectionType.QualityInspection, listPnt);
                            break;
                        case "bySupervisor":
                            AddMeasurePoints(FormControlMeasurePoint.MeasureSectionType.BySupervisor, listPnt);
                            break;
                        case "byInspector":
                            AddMeasurePoints(FormControlMeasurePoint.MeasureSectionType.ByInspector, listPnt);
                            break;
                        case "ExtraFormControl":
                            AddMeasurePoints(FormControlMeasurePoint.MeasureSectionType.ExtraFormControl, listPnt);
                            break;
                        case "Any":
                            AddMeasurePoints(FormControlMeasurePoint.MeasureSectionType.Any, listPnt);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 計測点情報リストに計測点追加点情報及び計測点情報を登録します。
        /// </summary>
        /// <param name="workerType">作業者種別</param>
        /// <param name="measurePoints">DBから取得した計測点情報</param>
        internal void AddMeasurePoints(FormControlMeasurePoint.MeasureSectionType workerType, DbFormControlMeasurePnts measurePoints)
        {
            // Picks the bucket by passing the section type's integer value to Util.Find with the
            // bucket list.
            FormCtrlMsrPnts measurePnts = Common.Util.Find<FormCtrlMsrPnts>(ListFormCtrlMeasurePnts, (int)workerType);

            // If no bucket is found or the record is null, nothing is added and no error is
            // raised.
            if (measurePnts != null && measurePoints != null)
            {
                // Rebuilds the list in case a caller set the bucket's list to null through its
                // setter.
                if (measurePnts.FormCtrlMeasurePnts == null)
                {
                    measurePnts.FormCtrlMeasurePnts = new List<DbFormControlMeasurePnts>();
                }
                measurePnts.FormCtrlMeasurePnts.Add(measurePoints);
            }
        }

        /// <summary>
        /// リストに指定した計測点が存在するか判定します
        /// </summary>
        /// <param name="workerType">作業者種別</param>
        /// <returns>true=存在する false=存在しない</returns>
        internal bool CheckMeasurePntsIDCount(FormControlMeasurePoint.MeasureSectionType workerType)
        {
            FormCtrlMsrPnts measurePnts = Common.Util.Find<FormCtrlMsrPnts>(ListFormCtrlMeasurePnts, (int)workerType);
            // Returns true only when a bucket is found and Util.Find returns a non-null entry for
            // 0 from that bucket's list.
            return measurePnts == null ? false : Common.Util.Find<DbFormControlMeasurePnts>(measurePnts.FormCtrlMeasurePnts, 0) != null;
        }

        /// <summary>
        /// 計測点情報リストの取得
        /// </summary>
        /// <param name="workerType">作業者種別</param>
        /// <returns>計測点情報リストを返します</returns>
        internal List<DbFormControlMeasurePnts> GetFormCtrlMeasurePnts(FormControlMeasurePoint.MeasureSectionType workerType)
        {
            FormCtrlMsrPnts measurePnts = Common.Util.Find<FormCtrlMsrPnts>(ListFormCtrlMeasurePnts, (int)workerType);   // 作業者に対応する計測点情報リストを取得する
            // Hands back the bucket's own list object, not a copy, so a caller that changes it
            // changes the stored records.
            return measurePnts == null ? null : measurePnts.FormCtrlMeasurePnts;
        }

        /// <summary>
        /// 合成後の計測点ポイントIDからDBから該当する計測点情報を取得します
        /// </summary>
        /// <param name="composedPntID">合成後の計測点ポイントID</param>
        /// <param name="workerType">作業者種別</param>
        /// <returns>計測点情報の配列</returns>
        internal List<DbFormControlMeasurePnt> SearchDbByTargetPointID(int composedPntID, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            List<DbFormControlMeasurePnt> dbFormCtrlMsrPnt = null;
            // A composed ID of 0, or a type whose check fails, skips the search and returns null.
            // The check also makes sure the bucket exists before the loop enumerates its list.
            if (composedPntID != 0 && CheckMeasurePntsIDCount(workerType))
            {
                foreach (DbFormControlMeasurePnts fcmsPnts in GetFormCtrlMeasurePnts(workerType))
                {
                    // Runs one database query per record in the bucket, using that record's
                    // FCMsrPntsID with the composed ID. Matches are appended in bucket order, so a
                    // bucket of three records means three queries.
                    List<DbFormControlMeasurePnt> dbFCMPnt = DbFormControlMeasurePnt.SearchDbByTargetPointID(DataCenter.DBConnection,
                                fcmsPnts.FCMsrPntsID, composedPntID);
                    if (dbFCMPnt != null)
                    {
                        if (dbFormCtrlMsrPnt == null)
                        {
                            dbFormCtrlMsrPnt = new List<DbFormControlMeasurePnt>();
                        }
                        dbFormCtrlMsrPnt.AddRange(dbFCMPnt);
                    }
                }
            }
            // Returns null rather than an empty list when no query found anything, so callers must
            // check for null.
            return dbFormCtrlMsrPnt;
        }
        #endregion

        #endregion
    }
}
