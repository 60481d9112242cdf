/*
 * Builds the list of main points of the center line by merging points derived from the plan's
 * elements with intermediate points from the coordinate control, and turns them into list and
 * detail rows. GetElemMidList creates the element points, drops those carrying ATR_NO_NUMBER and
 * gives each one a tangent angle at its cumulative distance. GetPrimeList adds those and the
 * matching intermediate points as the two flags choose, then sorts. SetViewPrimeList caches the
 * result in PrimeList for the detail screen, and SetViewPrimeDetailMain also serves the plus-point
 * detail screen.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ビュー-路面計画(中心線情報_主点情報)
    /// </summary>
    public class RoadPlanCenterLinePrimeData : BaseLogicData
    {
        /// <summary>
        /// 主点情報リストを取得
        /// </summary>
        public List<DbIntermediatePnt> PrimeList { get; private set; } = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataCenter"></param>
        public RoadPlanCenterLinePrimeData(DataCenter dataCenter) : base(dataCenter)
        {

        }

        /// <summary>
        /// リストビュー用データ作成
        /// </summary>
        /// <param name="listViewDetail">リストビュー用データ格納先</param>
        /// <returns></returns>
        public bool SetViewPrimeList(bool addElm, bool addMid, ref List<BaseViewObject> listViewDetail)
        {
            // PrimeList is replaced on every call, so the flags of the latest refresh decide what
            // the detail screen can index.
            this.PrimeList = GetPrimeList(this.DataCenter, addElm, addMid);

            return SetViewPrimeListMain(this.PrimeList, ref listViewDetail);
        }

        /// <summary>
        /// 主点情報データ取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns></returns>
        private static List<DbIntermediatePnt> GetPrimeList(DataCenter dataCenter, bool addElm, bool addMid)
        {
            if (dataCenter == null)
            {
                return null;
            }

            // The element points are always built, since the intermediate points are checked
            // against them even when addElm is false.
            List<DbIntermediatePnt> elmMidList = GetElemMidList(dataCenter);
            if (elmMidList != null)
            {
                List<DbIntermediatePnt> result = new List<DbIntermediatePnt>();

                // With both flags false the result is an empty, non-null list, so the screen shows
                // no rows and the call still returns true.
                if (addElm)
                {
                    result.AddRange(elmMidList);
                }

                if (addMid && dataCenter.CoordinateControlList != null && dataCenter.CoordinateControlList.ListMid != null)
                {
                    foreach (var inpt in dataCenter.CoordinateControlList.ListMid)
                    {
                        // Duplicate test against the element points. Example: element points at
                        // 100 and 200, ListMid at 100 and 150, addElm false and addMid true; 100
                        // matches an element point and is skipped, so only 150 is listed.
                        var find = elmMidList.Find(elem =>
                        {
                            return RoundCalc.Compare(inpt.CumulativeDist, elem.CumulativeDist) == 0;
                        });

                        // Points with ATR_NO_NUMBER belong to the plus-point list and are left out
                        // here.
                        if (find == null && (inpt.Attributes & DbIntermediatePnt.ATR_NO_NUMBER) == 0)
                        {
                            result.Add(inpt);
                        }
                    }
                }

                // Sorting after the merge interleaves element points and intermediate points by
                // cumulative distance.
                result.Sort(DbIntermediatePnt.CompareByCumulativeDist);
                return result;
            }
            // Without element points the result is null even if addMid is true, so nothing is
            // listed.
            return null;
        }

        /// <summary>
        /// 主点情報データ取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns></returns>
        private static List<DbIntermediatePnt> GetElemMidList(DataCenter dataCenter)
        {
            if (dataCenter == null)
            {
                return null;
            }

            List<DbIntermediatePnt> result = IntermediatePnt.CreateElemMidList(dataCenter);
            if (result == null)
            {
                return null;
            }

            // Drops points carrying ATR_NO_NUMBER, as the intermediate-point filter does.
            result.RemoveAll(mid =>
            {
                return ((mid.Attributes & DbIntermediatePnt.ATR_NO_NUMBER) != 0);
            });


            foreach (var mid in result)
            {
                // Evaluates the alignment at the point's cumulative distance with a 0.0 argument,
                // using the EM, GM and PVI lists.
                var info = RoadCalculator.CalcCoordinate(
                    mid.CumulativeDist,
                    0.0,
                    dataCenter.CoordinateControlList.ListEM,
                    dataCenter.CoordinateControlList.ListGM,
                    dataCenter.PVIPntList,
                    true,
                    false);

                // When no result comes back, the point keeps the TangentAngle it already had;
                // intermediate points added in GetPrimeList are not recomputed at all.
                if (info != null)
                {
                    mid.TangentAngle = info.TangentLineAngle.Normalization();
                }

            }

            return result;
        }


        /// <summary>
        /// ListView用データ作成(中心線情報_主点情報)
        /// </summary>
        /// <param name="list">主点情報リスト</param>
        /// <param name="listViewDetail">ListView用データ格納先</param>
        /// <returns></returns>
        private static bool SetViewPrimeListMain(List<DbIntermediatePnt> list, ref List<BaseViewObject> listViewDetail)
        {
            if (list == null || listViewDetail == null)
            {
                return false;
            }
            // Clears the target itself before adding rows.
            listViewDetail.Clear();
            // One CoordinateResources instance serves every row's coordinate text.
            CoordinateResources resources = new CoordinateResources();

            foreach (DbIntermediatePnt item in list)
            {
                // 主点座標
                string strCord = ListTool.GetStringCoordinate(item.CoordValue, resources);
                string textSub = $"{Properties.Resources.CommonRoad_Cumulative}:{AppResources.ToString(item.CumulativeDist)}";
                // Sub text: coordinate text on the first line and cumulative distance on the
                // second, joined by CRLF.
                string textAll = $"{strCord}\r\n{textSub}";

                listViewDetail.Add(
                    new ViewPrimList(item, textAll));
            }
            return true;
        }

        /// <summary>
        /// リストビュー用データ作成(主点情報)
        /// </summary>
        /// <param name="item">主点情報</param>
        /// <param name="listViewDetail">リストビュー用データ格納先</param>
        /// <returns></returns>
        public bool SetViewPrimeDetail(DbIntermediatePnt item, ref List<BaseViewObject> listViewDetail)
        {
            return SetViewPrimeDetailMain(item, ref listViewDetail);
        }

        /// <summary>
        /// リストビュー用データ作成(主点情報)
        /// </summary>
        /// <param name="item">主点情報</param>
        /// <param name="listViewDetail">リストビュー用データ格納先</param>
        /// <returns></returns>
        internal static bool SetViewPrimeDetailMain(DbIntermediatePnt item,  ref List<BaseViewObject> listViewDetail)
        {
            if (item == null || listViewDetail == null)
            {
                return false;
            }

            // Clears the target itself, so callers get only these rows whether they cleared it or
            // not.
            listViewDetail.Clear();
            listViewDetail.Add(
                new ViewDetail(Properties.Resources.CommonDetail_PointName, item.PointCtrl.PointName));

            CoordinateResources resources = new CoordinateResources();
            // Adds the coordinate rows of the point through AddListVertical3D.
            ListTool.AddListVertical3D(item.CoordValue, resources, ref listViewDetail);

            var angle = item.TangentAngle.Normalization();
            // NaN is tested on the raw TangentAngle, and the normalized value is then replaced
            // with Angle.DataEmpty for display.
            angle = double.IsNaN(item.TangentAngle) ? Angle.DataEmpty : angle;
            ListTool.AddList(Properties.Resources.RoadManagerRoad_TangentAngle, AppResources.ToString(angle, 1.0), ref listViewDetail);

            // A NaN cumulative distance is likewise shown as Distance.DataEmpty.
            var cumulative = double.IsNaN(item.CumulativeDist) ? Distance.DataEmpty : item.CumulativeDist;
            ListTool.AddList(Properties.Resources.CommonRoad_Cumulative, cumulative, ref listViewDetail);
            ListTool.AddList(Properties.Resources.CommonDetail_Note, item.Note, ref listViewDetail);

            return true;
        }

        /// <summary>
        /// RoadPlanCenterLinePrimeDataを取得
        /// </summary>
        /// <param name="input">入力データ</param>
        /// <returns>RoadPlanCenterLinePrimeData</returns>
        internal static RoadPlanCenterLinePrimeData GetInstance(BaseLogicData input)
        {
            if (input == null)
            {
                return null;
            }

            // The as cast yields null for data of any other type.
            return (input as RoadPlanCenterLinePrimeData);
        }
    }
}
