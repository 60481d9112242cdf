/*
 * Checks whether a coordinate's point name already exists among type 0 records of the current
 * horizontal system, and registers a coordinate as a new type 0 record. FindSameNameCoord runs the
 * name search and keeps the hit list in CoordList before it asks the user. AddToDB resets the
 * record's identity, type and source fields, writes the record, logs it and shows a toast. Each
 * public method passes the inherited DataCenter to a static helper, and row text uses the shared
 * base formatter unchanged.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 基準点復路情報
    /// </summary>
    public class CoordSelectControlJobListView : BaseCoordSelectListView
    {
        /// <summary>
        /// 基準点情報リストを取得する
        /// </summary>
        private List<SurveyCoordinate> CoordList { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンタデータ</param>
        public CoordSelectControlJobListView(DataCenter dataCenter) : base(dataCenter)
        {
            ViewTitle = App.Properties.Resources.CommonMenuItem_CoordSelectControlJob;
            IsUseSearchFilter = false;
        }

        ///<summary>
        /// 文字列を取得する
        /// </summary>
        /// <param name="data">座標情報</param>
        /// <returns>文字列</returns>
        protected override string ToStringCoordinate(BaseCoordSelectListView.CoordinateAllList item, CoordinateResources prm) {
            // Rows are formatted exactly as the base list formats them; this view adds no extra
            // fields.
            return BaseCoordSelectListView.GetStringCoordinate(item, prm);
        }
        
        /// <summary>
        /// 指定した座標と同名の座標がないかを調べる
        /// </summary>
        /// <param name="coord">調査対象</param>
        /// <returns>同名の座標がある場合true</returns>
         public async System.Threading.Tasks.Task<bool> FindSameNameCoord(SurveyCoordinate coord)
        {
            // CoordList becomes null when either input is null or no record with the same name was
            // found.
            CoordList = FindSameNameCoordMain(DataCenter, coord);
            if (CoordList == null)
            {
                return false;
            }
            // When a duplicate exists, the result is whatever the warning dialog returns rather
            // than a fixed true.
            return await MesBox.ShowWarningAsync(App.Properties.Resources.DataEditFormCtrlMessage_SameName);
        }
        private static List<SurveyCoordinate> FindSameNameCoordMain(DataCenter dataCenter, SurveyCoordinate coord)
        {
            if (dataCenter != null && coord != null)
            {
                // The search is limited to type 0 and the current horizontal ID. AddToDBMain
                // assigns the same type, so duplicates are checked within that group.
                List<SurveyCoordinate> list = CoordinateControl.SearchCoordinateByNameAndType(dataCenter.DBConnection, coord.PointName, 0, dataCenter.Horizontal.HorizontalID);
                // The search result counts as a match only when Util.Find returns an element at
                // index 0. Otherwise the method falls through to null.
                if (Util.Find(list, 0) != null)
                {
                    return list;
                }
            }
            return null;
        }
        
        /// <summary>
        /// 復路を追加DBに追加する
        /// </summary>
        /// <param name="coord">追加対象</param>
        /// <returns>追加成功した場合true</returns>
        public bool AddToDB(SurveyCoordinate coord)
        {
            return AddToDBMain(DataCenter, coord);
        }
        private static bool AddToDBMain(DataCenter dataCenter, SurveyCoordinate coord)
        {
            if (dataCenter != null && coord != null)
            {
                // These assignments change the caller's SurveyCoordinate object itself, so the
                // caller sees CoordID 0, Type 0 and the Upload source after the call.
                coord.CoordID = 0;
                coord.Type = 0;
                coord.DataSource = SurveyCoordinate.DataSourceT.Upload;
                CoordinateControl.AddToDB_Coordinate(dataCenter, coord);
                // The log entry is written after the coordinate write, with an empty string as its
                // extra text.
                LogRecord.CoordinateLog(dataCenter, coord, string.Empty);
                MesBox.ShowToast(App.Properties.Resources.CommonMessage_RecordData);
                // The result depends only on the null checks above.
                return true;
            }
            return false;
        }
    }
}
