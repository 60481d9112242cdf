/*
 * Loads the DbBrake records of the current horizontal alignment from the database and turns them
 * into list rows and detail rows for the center-line screens. SetViewBrakeList reads the records
 * for DataCenter.Horizontal.HorizontalID, sorts them by cumulative distance, keeps them in
 * BrakeList and appends one ViewBrakeList row per record. SetViewBrakeDetail works on that stored
 * BrakeList, so it only succeeds after SetViewBrakeList has filled it. Both paths take the before
 * and after texts from BrakeTool.InitializeData, and neither clears the target list, so callers
 * clear it first.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ビュー-路面計画(中心線情報-ブレーク?)
    /// </summary>
    public class RoadPlanCenterLineBrakeData : BaseLogicData
    {
        /// <summary>
        /// ブレークリストを取得
        /// </summary>
        public List<DbBrake> BrakeList { get; private set; } = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataCenter"></param>
        public RoadPlanCenterLineBrakeData(DataCenter dataCenter) : base(dataCenter)
        {

        }

        /// <summary>
        /// リストビュー用データ作成
        /// </summary>
        /// <param name="listViewDetail">リストビュー用データ格納先</param>
        /// <returns></returns>
        public bool SetViewBrakeList(ref List<BaseViewObject> listViewDetail)
        {
            // BrakeList is overwritten even with null, so a failed load also makes later
            // SetViewBrakeDetail calls return false.
            this.BrakeList = GetBrakeList(this.DataCenter);

            return SetViewBrakeListMain(this.DataCenter, this.BrakeList, ref listViewDetail);
        }

        /// <summary>
        /// ブレークデータ取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns></returns>
        private static List<DbBrake> GetBrakeList(DataCenter dataCenter)
        {
            // Without a DataCenter or a current horizontal alignment there is no ID to query, so
            // the result is null.
            if (dataCenter == null || dataCenter.Horizontal == null)
            {
                return null;
            }

            List<DbBrake> result = DbBrake.GetBrakeListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);

            // Sorted ascending by cumulative distance through RoundCalc.Compare, so row order
            // equals BrakeList order and a row index can be used as a BrakeList index. The
            // null-conditional skips sorting when the query yields null.
            result?.Sort((x, y) => RoundCalc.Compare(x.CumulativeDist, y.CumulativeDist));
            return result;
        }

        /// <summary>
        /// ListView用データ作成(中心線情報_ブレーク？)
        /// </summary>
        /// <param name="list">ブレークリスト</param>
        /// <param name="listViewDetail">ListView用データ格納先</param>
        /// <returns></returns>
        private static bool SetViewBrakeListMain(DataCenter dataCenter, List<DbBrake> list, ref List<BaseViewObject> listViewDetail)
        {
            // Returns false without touching listViewDetail when any input is missing; an empty
            // list returns true with no rows added.
            if (dataCenter == null || dataCenter.Horizontal == null || list == null || listViewDetail == null)
            {
                return false;
            }

            // Rows are appended, not replaced; the list view's GetData clears the target before
            // calling.
            foreach (DbBrake item in list)
            {
                Distance distOffset = Distance.DataEmpty;
                string before = string.Empty;
                string after = string.Empty;
                Distance distSide = Distance.DataEmpty;
                // Fills the before and after texts and two distances for this record; only the
                // before and after texts are used for the row.
                BrakeTool.InitializeData(dataCenter, item, ref distOffset, ref before, ref after, ref distSide);

                string textMain = $"{Properties.Resources.CommonRoad_Cumulative}:{AppResources.ToString(item.CumulativeDist)}";
                // Sub text holds two lines joined by CRLF, before first and after second.
                string textSub = $"{Properties.Resources.RoadManagerBrake_Before}:{before}\r\n" +
                                 $"{Properties.Resources.RoadManagerBrake_After}:{after}";

                listViewDetail.Add(new ViewBrakeList(item, textMain, textSub));
            }
            return true;
        }

        /// <summary>
        /// リストビュー用データ作成
        /// </summary>
        /// <param name="item">屈折点情報</param>
        /// <param name="listViewDetail">リストビュー用データ格納先</param>
        /// <returns></returns>
        public bool SetViewBrakeDetail(DbBrake item, ref List<BaseViewObject> listViewDetail)
        {
            // Passes the cached BrakeList, which is null until SetViewBrakeList has run, making
            // the call return false.
            return SetViewBrakeDetailMain(this.DataCenter, item, this.BrakeList, ref listViewDetail);
        }

        /// <summary>
        /// リストビュー用データ作成(屈折点情報)
        /// </summary>
        /// <param name="item">屈折点情報</param>
        /// <param name="listViewDetail">リストビュー用データ格納先</param>
        /// <returns></returns>
        private static bool SetViewBrakeDetailMain(DataCenter dataCenter, DbBrake item, List<DbBrake> list, ref List<BaseViewObject> listViewDetail)
        {
            // list is only null-checked; the detail rows are built from item alone.
            if (dataCenter == null || dataCenter.Horizontal == null || list == null || item == null 
                || listViewDetail == null)
            {
                return false;
            }

            Distance distOffset = Distance.DataEmpty;
            string before = string.Empty;
            string after = string.Empty;
            Distance distSide = Distance.DataEmpty;
            BrakeTool.InitializeData(dataCenter, item, ref distOffset, ref before, ref after, ref distSide);

            // Four rows in fixed order: cumulative distance, before, after, and distSide under the
            // offset label. They are appended, so the detail view clears the list first.
            ListTool.AddList(Properties.Resources.CommonRoad_Cumulative  , item.CumulativeDist, ref listViewDetail);
            ListTool.AddList(Properties.Resources.RoadManagerBrake_Before, before, ref listViewDetail);
            ListTool.AddList(Properties.Resources.RoadManagerBrake_After , after, ref listViewDetail);
            ListTool.AddList(Properties.Resources.RoadManagerBrake_Offset, distSide, ref listViewDetail);

            return true;
        }


        /// <summary>
        /// RoadPlanCenterLineBrakeDataを取得
        /// </summary>
        /// <param name="input">入力データ</param>
        /// <returns>RoadPlanCenterLineBrakeData</returns>
        internal static RoadPlanCenterLineBrakeData GetInstance(BaseLogicData input)
        {
            if (input == null)
            {
                return null;
            }

            // The as cast yields null for a data object of any other type, so callers get null
            // both for null input and for another screen's data.
            return (input as RoadPlanCenterLineBrakeData);
        }
    }
}
