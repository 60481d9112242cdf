/*
 * Reads a horizontal centerline's elements, element end points and IPs from the database and turns
 * them into display rows for a list screen and for a per-item detail screen.
 * SetViewInputElementList stores the three lists in the instance properties and then branches on
 * Horizontal.Method. The BearingDist and Element methods list one row per element end point.
 * IPCoord, IPAngDist and any other method list a BP entry, built from the first element's start
 * point, followed by the stored IPs. SetViewInputElementDetail and the two public GetData methods
 * read those properties, so they see null lists until SetViewInputElementList has run. Detail rows
 * depend on whether the selected item is the starting point, a middle point or the last IP, and
 * they are appended through ListTool.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路計画[中心線作成]
    /// </summary>
    public class RoadPlanCenterLineElementData : BaseLogicData
    {

        #region プロパティ

        /// <summary>
        /// 要素情報リスト
        /// </summary>
        public List<DbGmElement> GmElemList
        {
            // Filled by SetViewInputElementList from
            // RoadPlanCenterLineGmElementData.GetGmElementList and read later by the detail and
            // GetData methods; it stays null until that call.
            get;
            private set;
        }
        /// <summary>
        /// 要素端部情報リスト
        /// </summary>
        public List<DbElementPnt> ElemPntList
        {
            // End points in element order: each element's start point, then the last element's end
            // point when it is not already present. FindBPElemPnt may clear and refill this same
            // list object when its first point is not the first element's start point.
            get;
            private set;
        }
        /// <summary>
        /// IP情報リスト
        /// </summary>
        public List<DbPI> IPList
        {
            // IPs of the current horizontal, sorted with CenterLineTool.CompareByID. The BP entry
            // is never stored here, so IsIPStart takes the last entry of this list as the end IP.
            get;
            private set;
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        public RoadPlanCenterLineElementData(DataCenter dataCenter)
            : base(dataCenter)
        {
        }

        #endregion


        #region 関数、メソッド

        /// <summary>
        /// [中心線入力リスト]の画面表示情報リストをDBから取得する
        /// </summary>
        /// <param name="listViewDetail">表示情報リスト実体</param>
        /// <returns>true:正常　false:異常</returns>
        public bool SetViewInputElementList(ref List<BaseViewObject> listViewDetail)
        {
            // The order matters because the end-point lookup needs the element list just loaded.
            // All three lists are kept in the properties so that SetViewInputElementDetail and the
            // GetData methods reuse them.
            GmElemList = RoadPlanCenterLineGmElementData.GetGmElementList(DataCenter);
            ElemPntList = GetElementPntList(DataCenter, GmElemList);
            IPList = GetIPList(DataCenter);

            // Rows are appended to listViewDetail, which is not cleared here. The caller must pass
            // a non-null list and clear it first if it wants a fresh view.
            return SetViewInputElementListMain(DataCenter, GmElemList, ElemPntList, IPList, ref listViewDetail);
        }
        /// <summary>
        /// 要素端部情報リスト取得
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="gmElemList">要素情報リスト</param>
        /// <returns>要素端部情報リスト</returns>
        public static List<DbElementPnt> GetElementPntList(DataCenter dataCenter, List<DbGmElement> gmElemList)
        {
            // Stays null until a point is found, so callers get null rather than an empty list
            // when nothing matches.
            List<DbElementPnt> listElemPnt = null;

            // Without a data center or a database connection nothing is read and null is returned.
            if ((dataCenter != null) && (dataCenter.DBConnection != null))
            {
                // With no element list, only the first stored end point of the horizontal is
                // returned, so a centerline with no elements still yields its starting point. This
                // branch requires dataCenter.Horizontal to be set.
                if (gmElemList == null)
                {
                    List<DbElementPnt> list = DbElementPnt.GetElementPntListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                    DbElementPnt item = Util.Find(list, 0);
                    if (item != null)
                    {
                        if (listElemPnt == null)
                        {
                            listElemPnt = new List<DbElementPnt>();
                        }
                        listElemPnt.Add(item);
                    }
                    return listElemPnt;
                }

                // Adds one start point per element, in element order. An element whose start point
                // is not found is skipped rather than failing the whole list.
                foreach (DbGmElement item in gmElemList)
                {
                    DbElementPnt elemPnt = DbElementPnt.SearchDB(dataCenter.DBConnection, item.StartPntID);
                    if (elemPnt != null)
                    {
                        if (listElemPnt == null)
                        {
                            listElemPnt = new List<DbElementPnt>();
                        }
                        listElemPnt.Add(elemPnt);
                    }
                }
                // The loop collects start points only, so the final end point is appended here and
                // inner end points are never read. Example: elements (start 10, end 11) and (start
                // 11, end 12) give points 10 and 11 from the loop, then 12 here.
                if (Util.Find(gmElemList, 0) != null)
                {
                    DbGmElement itemEnd = Util.Find(gmElemList, gmElemList.Count - 1);
                    // An EndPntID of 0 is skipped. The Find check keeps a point already collected
                    // as a start point from being added twice. When no start point was found at
                    // all, listElemPnt is null and this step is skipped too.
                    if (itemEnd != null && itemEnd.EndPntID != 0 && listElemPnt != null &&
                        listElemPnt.Find(elem => elem.ElementPntID == itemEnd.EndPntID) == null)
                    {
                        DbElementPnt elemPntEnd = DbElementPnt.SearchDB(dataCenter.DBConnection, itemEnd.EndPntID);
                        if (elemPntEnd != null)
                        {
                            listElemPnt.Add(elemPntEnd);
                        }
                    }
                }
            }
            // Reached after the element branch, or directly with null when the connection is
            // missing.
            return listElemPnt;
        }
        /// <summary>
        /// IP情報リスト取得
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <returns>IP情報リスト</returns>
        private static List<DbPI> GetIPList(DataCenter dataCenter)
        {
            // Returns null without reading when dataCenter or its Horizontal is missing, because
            // the horizontal's ID is needed for the query.
            List<DbPI> list = null;

            if ((dataCenter != null) && (dataCenter.Horizontal != null))
            {
                list = DbPI.GetPIListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                if (list != null)
                {
                    // The sort fixes the order that IsIPStart relies on when it takes the last
                    // entry as the end IP. It is also the order in which the list screen shows IPs
                    // after the BP row.
                    list.Sort(new Comparison<DbPI>(CenterLineTool.CompareByID));
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// 画面表示情報リスト設定
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="gmElemList">要素情報リスト</param>
        /// <param name="elemPntList">要素端部情報リスト</param>
        /// <param name="ipList">IP情報リスト</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputElementListMain(DataCenter dataCenter, List<DbGmElement> gmElemList, List<DbElementPnt> elemPntList, List<DbPI> ipList, ref List<BaseViewObject> listViewDetail)
        {
            // Reads Horizontal.Method without null checks, so dataCenter and its Horizontal must
            // be set. BearingDist and Element share the element-row layout. IPCoord, IPAngDist and
            // any unlisted method reach the IP layout through default.
            switch (dataCenter.Horizontal.Method)
            {
                case HorizontalMethod.BearingDist:
                case HorizontalMethod.Element:
                    return SetViewBearingDistElemInputItemMain(dataCenter, gmElemList, elemPntList, ref listViewDetail);

                case HorizontalMethod.IPCoord:
                case HorizontalMethod.IPAngDist:
                default:
                    return SetViewIPListInputItemMain(dataCenter, dataCenter.Horizontal, gmElemList, elemPntList, ipList, ref listViewDetail);
            }
        }
        /// <summary>
        /// [中心線入力]項目のデータ取得
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="horizontal">DB中心線情報テーブル</param>
        /// <param name="gmElemList">要素情報リスト</param>
        /// <param name="elemPntList">要素端部情報リスト</param>
        /// <param name="ipList">IP情報リスト</param>
        /// <returns>[中心線入力]項目リスト</returns>
        private static List<DbPI> GetDataIPCoordIPAngDistListMain(
            DataCenter dataCenter, DbHorizontal horizontal, List<DbGmElement> gmElemList, List<DbElementPnt> elemPntList, List<DbPI> ipList)
        {
            // Stays null when no BP point can be found, so the IPs are never returned without the
            // BP.
            List<DbPI> newIPList = null;
            if ((dataCenter != null) && dataCenter.DBConnection != null && horizontal != null)
            {
                // gmElemList is passed by ref, so a refetch inside FindBPElemPnt replaces this
                // local reference for the rest of this method; elemPntList is refilled in place,
                // so the caller's list and the instance property see the rebuilt points.
                DbElementPnt elemPnt = FindBPElemPnt(dataCenter, horizontal, ref gmElemList, ref elemPntList);
                if (elemPnt != null)
                {
                    // BP追加
                    DbPI pi = GetBPPI(horizontal, elemPnt);
                    if (pi != null)
                    {
                        newIPList = new List<DbPI>();
                        newIPList.Add(pi);
                        // A null IP list still yields a one-entry list holding just the BP.
                        if (ipList != null)
                        {
                            foreach (DbPI item in ipList)
                            {
                                newIPList.Add(item);
                            }
                        }
                    }
                }
            }
            return newIPList;
        }
        /// <summary>
        /// 中心線リスト設定
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="horizontal">DB中心線情報テーブル</param>
        /// <param name="gmElemList">要素情報リスト</param>
        /// <param name="elemPntList">要素端部情報リスト</param>
        /// <param name="ipList">IP情報リスト</param>
        /// <param name="listDetaliView">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewIPListInputItemMain(DataCenter dataCenter, DbHorizontal horizontal, List<DbGmElement> gmElemList, List<DbElementPnt> elemPntList, List<DbPI> ipList, ref List<BaseViewObject> listDetaliView)
        {
            // A null result, meaning no BP point was found, adds no rows and returns false.
            List<DbPI> newList = GetDataIPCoordIPAngDistListMain(dataCenter, horizontal, gmElemList, elemPntList, ipList);

            if (newList != null)
            {
                foreach (DbPI item in newList)
                {
                    // Each row shows the PI's point name; the BP entry's PointCtrl comes from its
                    // end point through GetBPPI. The third argument is always empty here.
                    ViewIPList viewInput = new ViewIPList(item, item.PointCtrl.PointName, string.Empty);

                    listDetaliView.Add(viewInput);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// BPの要素端部情報を取得する
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="horizontal">中心線</param>
        /// <param name="gmElemList">要素情報リスト</param>
        /// <param name="elemPntList">要素端部情報リスト</param>
        /// <returns>BP用の要素端部情報</returns>
        private static DbElementPnt FindBPElemPnt(DataCenter dataCenter, DbHorizontal horizontal,ref List<DbGmElement> gmElemList, ref List<DbElementPnt> elemPntList)
        {
            // The result is null when the connection, the horizontal or the first end point is
            // missing. It is also null when the first element's start point is not in the
            // end-point list.
            DbElementPnt newElemPnt = null;
            if ((dataCenter != null) && (dataCenter.DBConnection != null) && (horizontal != null))
            {
                if (Util.Find(gmElemList, 0) == null)
                {
                    // 要素情報がなかったら、DBからもう一回取ってみる
                    gmElemList = DbGmElement.GetGmElementListFromDB(dataCenter.DBConnection, horizontal.HorizontalID);
                }
                // The first entry of the end-point list is the BP candidate. With no points at
                // all, nothing is compared or rebuilt.
                DbElementPnt elemPnt = Util.Find(elemPntList, 0);
                if (elemPnt != null)
                {
                    DbGmElement gmElem = Util.Find(gmElemList, 0);
                    if (gmElem != null)
                    {
                        // The BP is the point whose ID matches the first element's StartPntID, not
                        // simply the first list entry. Example: points [5, 10, 11] with a first
                        // element starting at 10 return point 10 and trigger the rebuild below.
                        newElemPnt = RoadCalculator.FindElementPnt(elemPntList, gmElem.StartPntID);
                        if ((newElemPnt != null) && (newElemPnt.ElementPntID != elemPnt.ElementPntID))
                        {
                            // 要素情報に設定されてるBPのIDと、BPのIDが一致しない過去のデータだったら、整合性とるように取り直す。
                            List<DbElementPnt> rebuiltList = GetElementPntList(dataCenter, gmElemList);
                            elemPntList.Clear();
                            if (rebuiltList != null)
                            {
                                elemPntList.AddRange(rebuiltList);
                            }
                        }
                    }
                    else
                    {
                        // With end points but no elements, the first end point is used as the BP.
                        newElemPnt = elemPnt;
                    }
                }
            }
            return newElemPnt;
        }
        /// <summary>
        /// 中心線情報のBPをPIに変換する
        /// </summary>
        /// <param name="horizontal">中心線情報</param>
        /// <param name="elemPnt">要素端部情報</param>
        /// <returns>中心線情報のBP</returns>
        private static DbPI GetBPPI(DbHorizontal horizontal, DbElementPnt elemPnt)
        {
            // Returns null when either input is missing, and the caller then produces no IP list.
            if ((horizontal != null) && (elemPnt != null))
            {
                // The BP PI takes its position and name from the end point. Distance and IA carry
                // the horizontal's LengthToIP and TangentAngle. PI_ID is not assigned here, and
                // IsIPStart treats an ID of 0 as the start.
                return new DbPI()
                {
                    CoordValue = elemPnt.CoordValue,
                    PointCtrl = elemPnt.PointCtrl,
                    Distance = horizontal.LengthToIP,
                    IA = horizontal.TangentAngle
                };
            }
            return null;
        }

        /// <summary>
        /// [中心線入力]項目のデータ取得
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="gmElemList">要素情報リスト</param>
        /// <param name="elemPntList">要素端部情報リスト</param>
        /// <returns>[中心線入力]項目リスト</returns>
        private static List<ElemData> GetDataBearingDistElementListMain(
            DataCenter dataCenter, List<DbGmElement> gmElemList, List<DbElementPnt> elemPntList)
        {
            // A null result means nothing can be shown. A missing end-point list makes the whole
            // list null, and so does any element whose start or end point is missing.
            List<ElemData> list = null;

            if ((dataCenter != null) && (elemPntList != null))
            {
                // With no elements, the list holds a single row pairing a blank DbGmElement with
                // the first end point.
                if (Util.Find(gmElemList, 0) == null)
                {
                    if (!AddElementFirst(elemPntList, ref list))
                    {
                        return null;
                    }
                    return list;
                }

                // Only the first element adds its start point; every element adds its end point.
                // Example: E1 (10 to 11) and E2 (11 to 12) give rows (E1, 10), (E1, 11), (E2, 12),
                // so E1 appears twice, and IsElementStart tells the two apart by point ID.
                int count = 0;
                foreach (DbGmElement item in gmElemList)
                {
                    if (count == 0)
                    {
                        if (!AddElementStartPoint(item, elemPntList, ref list))
                        {
                            return null;
                        }
                    }
                    if (!AddElementEndPoint(item, elemPntList, ref list))
                    {
                        return null;
                    }
                    count++;
                }
            }
            // Also null when dataCenter or elemPntList is null.
            return list;
        }

        /// <summary>
        /// 要素端部情報を要素情報を作成する
        /// </summary>
        /// <param name="elemPntList">要素端部情報リスト</param>
        /// <param name="list">要素情報リスト</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddElementFirst(List<DbElementPnt> elemPntList, ref List<ElemData> list)
        {
            // A null list fails here. When Util.Find yields no point, AddElementMain rejects it
            // and false is returned.
            if (elemPntList != null)
            {
                DbElementPnt elemPnt = Util.Find(elemPntList, 0);
                // The new DbGmElement is a blank element, so the row still has a non-null element
                // to show.
                return AddElementMain(new DbGmElement(), elemPnt, ref list);
            }
            return false;
        }
        /// <summary>
        /// 要素端部情報を要素情報を作成する
        /// </summary>
        /// <param name="item">要素情報</param>
        /// <param name="elemPntList">要素端部情報リスト</param>
        /// <param name="list">要素情報リスト</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddElementStartPoint(DbGmElement item, List<DbElementPnt> elemPntList, ref List<ElemData> list)
        {
            // List.Find returns null when no point has the element's StartPntID, and
            // AddElementMain then reports failure.
            DbElementPnt elemPnt = elemPntList.Find(input => input.ElementPntID == item.StartPntID);
            return AddElementMain(item, elemPnt, ref list);
        }
        /// <summary>
        /// 要素端部情報を要素情報を作成する
        /// </summary>
        /// <param name="item">要素情報</param>
        /// <param name="elemPntList">要素端部情報リスト</param>
        /// <param name="list">要素情報リスト</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddElementEndPoint(DbGmElement item, List<DbElementPnt> elemPntList, ref List<ElemData> list)
        {
            // Matching is by EndPntID only, so the point is found wherever it sits in the list.
            DbElementPnt elemPnt = elemPntList.Find(input => input.ElementPntID == item.EndPntID);
            return AddElementMain(item, elemPnt, ref list);
        }
        /// <summary>
        /// 要素情報/要素端部情報を追加する
        /// </summary>
        /// <param name="item">要素情報</param>
        /// <param name="elemPnt">要素端部情報</param>
        /// <param name="list">要素情報リスト</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddElementMain(DbGmElement item, DbElementPnt elemPnt, ref List<ElemData> list)
        {
            // Both the element and the point must be present. Otherwise nothing is added and false
            // is returned, which makes the caller discard the whole list.
            if ((item != null) && (elemPnt != null))
            {
                string name = elemPnt.PointCtrl.PointName;
                string distance = string.Empty;
                
                // The list is created on the first successful add, so a caller's null list stays
                // null until a row exists.
                if (list == null)
                {
                    list = new List<ElemData>();
                }

                // ElemData pairs the element with this one point; the same element object can be
                // paired with two points.
                ElemData element = new ElemData(item, elemPnt);
                list.Add(element);
                return true;
            }
            return false;
        }
        /// <summary>
        /// [中心線入力]項目のデータ取得
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="gmElemList">要素情報リスト</param>
        /// <param name="elemPntList">要素端部情報リスト</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewBearingDistElemInputItemMain(
            DataCenter dataCenter, List<DbGmElement> gmElemList, List<DbElementPnt> elemPntList, ref List<BaseViewObject> listViewDetail)
        {
            // A null list adds no rows and returns false. Rows are appended without clearing
            // listViewDetail.
            List<ElemData> list = GetDataBearingDistElementListMain(dataCenter, gmElemList, elemPntList);
            if (list != null)
            {
                foreach (ElemData item in list)
                {
                    // The row shows the point's name, and the distance text passed on is always
                    // empty.
                    string name = item.ElemPnt.PointCtrl.PointName;
                    string distance = string.Empty;

                    listViewDetail.Add(new ViewGmElemList(item.GmElem, item.ElemPnt, name, distance));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定
        /// </summary>
        /// <param name="ip">IP情報</param>
        /// <param name="gmElem">要素情報</param>
        /// <param name="elemPnt">要素端部情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        public bool SetViewInputElementDetail(DbPI ip, DbGmElement gmElem, DbElementPnt elemPnt, ref List<BaseViewObject> listViewDetail)
        {
            // Passes the stored GmElemList and IPList. If SetViewInputElementList has not run,
            // those are null: the IP angle-distance, bearing and element branches then return
            // false, and the IP coordinate branch can only detect the start.
            return SetViewInputElementDetailMain(DataCenter, ip, gmElem, elemPnt, GmElemList, IPList, ref listViewDetail);
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="ip">IP情報</param>
        /// <param name="gmElem">要素情報</param>
        /// <param name="elemPnt">要素端部情報</param>
        /// <param name="gmElemList">要素情報メモリ</param>
        /// <param name="ipList">IP情報メモリ</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputElementDetailMain(
            DataCenter dataCenter, DbPI ip, DbGmElement gmElem, DbElementPnt elemPnt, List<DbGmElement> gmElemList, List<DbPI> ipList, ref List<BaseViewObject> listViewDetail)
        {
            // The detail view is always rebuilt from empty. A null list is created and an existing
            // one is cleared before any branch runs, so the list is empty even when false is
            // returned.
            if (listViewDetail == null)
            {
                listViewDetail = new List<BaseViewObject>();
            }
            listViewDetail.Clear();

            if (dataCenter != null)
            {
                // Horizontal is read without a null check. Methods not listed fall out of the
                // switch and return false, while the list screen sends them to the IP layout.
                switch (dataCenter.Horizontal.Method)
                {
                case HorizontalMethod.IPCoord:
                    return SetViewInputDetailIPCoord(dataCenter, ip, ipList, ref listViewDetail);

                case HorizontalMethod.IPAngDist:
                    return SetViewInputDetailIPAngDist(dataCenter, ip, ipList, ref listViewDetail);

                case HorizontalMethod.BearingDist:
                    return SetViewInputDetailBearingDist(dataCenter, elemPnt, gmElem, gmElemList, ref listViewDetail);

                case HorizontalMethod.Element:
                    return SetViewInputDetailElement(dataCenter, elemPnt, gmElem, gmElemList, ref listViewDetail);
                }
            }
            return false;
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.IP座標の場合
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="ip">IP情報</param>
        /// <param name="ipList">IP情報メモリ</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailIPCoord(DataCenter dataCenter, DbPI ip, List<DbPI> ipList, ref List<BaseViewObject> listViewDetail)
        {
            if ((dataCenter != null) && (ip != null))
            {
                // The start IP gets the start-point rows, and middle and end IPs share one layout
                // here. A null ipList is accepted, but then only the PI_ID 0 test can pick Start
                // and no IP is classed as End.
                switch (IsIPStart(ip, ipList))
                {
                case IPPoint.Start:
                    return SetViewInputDetailIPCoordStartPoint(dataCenter, ip, ref listViewDetail);

                case IPPoint.Norma:
                    return SetViewInputDetailIPCoordNormalPoint(ip, ref listViewDetail);

                case IPPoint.End:
                    return SetViewInputDetailIPCoordNormalPoint(ip, ref listViewDetail);
                }
            }
            return false;
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.IP座標の場合.開始点
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="coord">座標情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailIPCoordStartPoint(DataCenter dataCenter, DbCoordBase coord, ref List<BaseViewObject> listViewDetail)
        {
            // These start rows are shared by the IP coordinate, IP angle-distance, bearing and
            // element methods.
            if ((dataCenter != null) && (dataCenter.Horizontal != null) && (coord != null) && (listViewDetail != null))
            {
                // Adds the start-point name with its 2D coordinate rows, then the horizontal's
                // cumulative distance.
                SetViewInputDetailAddCoord(Resources.RoadManagerRoad_StartPointName, coord, ref listViewDetail);
                ListTool.AddList(Resources.CommonRoad_Cumulative, dataCenter.Horizontal.CumulativeDist, ref listViewDetail);
                return true;
            }
            return false;
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.IP座標の場合.通常点
        /// </summary>
        /// <param name="ip">IP情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailIPCoordNormalPoint(DbPI ip, ref List<BaseViewObject> listViewDetail)
        {
            if ((ip != null) && (listViewDetail != null))
            {
                // IPCoord middle and end points show the IP name with coordinates, followed by the
                // shared A1, R, A2 and curve-type rows.
                SetViewInputDetailAddCoord(Resources.RoadManagerRoad_IPName, ip, ref listViewDetail);
                SetViewInputDetailIPCommon(ip, ref listViewDetail);
                return true;
            }
            return false;
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.IP座標の場合.共通
        /// </summary>
        /// <param name="ip">IP情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailIPCommon(DbPI ip, ref List<BaseViewObject> listViewDetail)
        {
            if ((ip != null) && (listViewDetail != null))
            {
                // A1 and A2 are formatted by this class's ToString overloads; R is passed to
                // ListTool as is.
                ListTool.AddList(Resources.RoadManagerRoad_A1, ToString(ip.A1), ref listViewDetail);
                ListTool.AddList(Resources.CommonRoad_Radius, ip.R, ref listViewDetail);
                ListTool.AddList(Resources.RoadManagerRoad_A2, ToString(ip.A2), ref listViewDetail);
                // Only hairpin IPs get a curve-type row. Its text is the hairpin label and the
                // direction label joined by a space, so a null direction leaves the label followed
                // by a trailing space.
                if (ip.IPType == IPType.Hairpin)
                {
                    string text = string.Format(
                        "{0} {1}"
                        , Resources.RoadManagerRoad_Hairpin, ToString(ip.Direction));
                    ListTool.AddList(Resources.RoadManagerRoad_CurveType, text, ref listViewDetail);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.IP座標の場合
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="ip">IP情報</param>
        /// <param name="ipList">IP情報メモリ</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailIPAngDist(DataCenter dataCenter, DbPI ip, List<DbPI> ipList, ref List<BaseViewObject> listViewDetail)
        {
            // Unlike the IPCoord branch, a null ipList fails here and returns false.
            if ((dataCenter != null) && (ip != null) && (ipList != null))
            {
                switch (IsIPStart(ip, ipList))
                {
                case IPPoint.Start:
                    return SetViewInputDetailIPAngDistStartPoint(dataCenter, ip, ref listViewDetail);

                case IPPoint.Norma:
                    return SetViewInputDetailIPAngDistNormalPoint(ip, ref listViewDetail);

                case IPPoint.End:
                    return SetViewInputDetailIPAngDistNormalPoint(ip, ref listViewDetail);
                }
            }
            return false;
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.IP座標の場合.開始点
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="coord">座標情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailIPAngDistStartPoint(DataCenter dataCenter, DbCoordBase coord, ref List<BaseViewObject> listViewDetail)
        {
            // Adds to the IPCoord start rows the horizontal's TangentAngle and LengthToIP. These
            // are the same values that GetBPPI stores in the BP PI's IA and Distance.
            if (SetViewInputDetailIPCoordStartPoint(dataCenter, coord, ref listViewDetail))
            {
                ListTool.AddList(Resources.RoadManagerRoad_BPtoIPAngle, ToString(dataCenter.Horizontal.TangentAngle), ref listViewDetail);
                ListTool.AddList(Resources.RoadManagerRoad_BPtoIPLength, dataCenter.Horizontal.LengthToIP, ref listViewDetail);
                return true;
            }
            return false;
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.IP座標の場合.通常点
        /// </summary>
        /// <param name="ip">IP情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailIPAngDistNormalPoint(DbPI ip, ref List<BaseViewObject> listViewDetail)
        {
            if ((ip != null) && (listViewDetail != null))
            {
                // Unlike the IPCoord layout, the name and coordinates are added directly here. The
                // IA and IP-length rows come before the shared A1, R, A2 rows.
                ListTool.AddList(Resources.RoadManagerRoad_IPName, ip.PointCtrl.PointName, ref listViewDetail);
                ListTool.AddListVertical2D(ip.CoordValue, new CoordinateResources(), ref listViewDetail);
                ListTool.AddList(Resources.RoadManagerRoad_IA, ip.IA, ref listViewDetail);
                ListTool.AddList(Resources.RoadManagerRoad_IPLength, ip.Distance, ref listViewDetail);
                SetViewInputDetailIPCommon(ip, ref listViewDetail);
                return true;
            }
            return false;
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.矢方向距離要素長さの場合
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="elemPnt">要素端部情報</param>
        /// <param name="gmElem">要素情報</param>
        /// <param name="gmElemList">要素情報メモリ</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailBearingDist(DataCenter dataCenter, DbElementPnt elemPnt, DbGmElement gmElem, List<DbGmElement> gmElemList, ref List<BaseViewObject> listViewDetail)
        {
            if ((dataCenter != null) && (gmElem != null) && (elemPnt != null) && (gmElemList != null))
            {
                // Only the start point of the first element uses the start layout. Every other
                // point, including the first element's own end point, uses the normal layout.
                if (IsElementStart(gmElem, elemPnt, gmElemList))
                {
                    return SetViewInputDetailBearingDistStart(dataCenter, elemPnt, ref listViewDetail);
                }
                else
                {
                    return SetViewInputDetailBearingDistNormal(elemPnt, gmElem, ref listViewDetail);
                }
            }
            return false;
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.矢方向距離要素座標の場合.始点
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="elemPnt">要素端部情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailBearingDistStart(DataCenter dataCenter, DbElementPnt elemPnt, ref List<BaseViewObject> listViewDetail)
        {
            // The end point is passed as a DbCoordBase, so the start rows are the same as for the
            // IP coordinate start.
            return SetViewInputDetailIPCoordStartPoint(dataCenter, elemPnt, ref listViewDetail);
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.矢方向距離要素座標の場合.通常点
        /// </summary>
        /// <param name="elemPnt">要素端部情報</param>
        /// <param name="gmElem">要素情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailBearingDistNormal(DbElementPnt elemPnt, DbGmElement gmElem, ref List<BaseViewObject> listViewDetail)
        {
            if ((elemPnt != null) && (gmElem != null) && (listViewDetail != null))
            {
                // Rows appear in this order: end point with coordinates, normalized tangent angle,
                // element type rows, then a length row.
                SetViewInputDetailAddCoord(Resources.RoadManagerRoad_EndPrimePoint, elemPnt, ref listViewDetail);
                ListTool.AddList(Resources.RoadManagerRoad_TangentAngle, ToString(Angle.Normalization(gmElem.TangentAngle)), ref listViewDetail);
                SetViewInputDetailElemCommon(gmElem, ref listViewDetail);
                // Only straight and curve elements get a length row, each with its own label; a
                // clothoid gets none.
                switch (gmElem.LineType)
                {
                case LineElementType.StraightLine:
                    ListTool.AddList(Resources.RoadManagerRoad_SegmentLength, gmElem.Length, ref listViewDetail);
                    break;

                case LineElementType.CurveLine:
                    ListTool.AddList(Resources.RoadManagerRoad_CurveLength, gmElem.Length, ref listViewDetail);
                    break;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.要素の場合
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="elemPnt">要素端部情報</param>
        /// <param name="gmElem">要素情報</param>
        /// <param name="gmElemList">要素情報メモリ</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailElement(DataCenter dataCenter, DbElementPnt elemPnt, DbGmElement gmElem, List<DbGmElement> gmElemList, ref List<BaseViewObject> listViewDetail)
        {
            if ((dataCenter != null) && (gmElem != null) && (elemPnt != null) && (gmElemList != null))
            {
                // Same start test as the bearing branch: only the first element's start point
                // takes the start layout.
                if (IsElementStart(gmElem, elemPnt, gmElemList))
                {
                    return SetViewInputDetailElementStartPoint(dataCenter, elemPnt, ref listViewDetail);
                }
                else
                {
                    return SetViewInputDetailElementNormalPoint(elemPnt, gmElem, ref listViewDetail);
                }
            }
            return false;
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.要素の場合.始点
        /// </summary>
        /// <param name="dataCenter">データセンタクラス</param>
        /// <param name="elemPnt">要素端部情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailElementStartPoint(DataCenter dataCenter, DbElementPnt elemPnt, ref List<BaseViewObject> listViewDetail)
        {
            return SetViewInputDetailIPCoordStartPoint(dataCenter, elemPnt, ref listViewDetail);
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.要素の場合.通常点
        /// </summary>
        /// <param name="elemPnt">要素端部情報</param>
        /// <param name="gmElem">要素情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailElementNormalPoint(DbElementPnt elemPnt, DbGmElement gmElem, ref List<BaseViewObject> listViewDetail)
        {
            if ((elemPnt != null) && (gmElem != null) && (listViewDetail != null))
            {
                // Differs from the bearing layout only by leaving out the tangent angle and length
                // rows.
                SetViewInputDetailAddCoord(Resources.RoadManagerRoad_EndPrimePoint, elemPnt, ref listViewDetail);
                SetViewInputDetailElemCommon(gmElem, ref listViewDetail);
                return true;
            }
            return false;
        }
        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.矢方向距離要素座標,要素の場合.共通
        /// </summary>
        /// <param name="gmElem">要素情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailElemCommon(DbGmElement gmElem, ref List<BaseViewObject> listViewDetail)
        {
            if ((gmElem != null) && (listViewDetail != null))
            {
                // Each line type adds a type row. Curves also add direction and radius; clothoids
                // add direction, start radius, parameter A and end radius. Any other line type
                // adds nothing, yet true is still returned.
                switch (gmElem.LineType)
                {
                    case LineElementType.StraightLine:
                        ListTool.AddList(Resources.RoadManagerRoad_Type, Resources.RoadManagerRoad_Line, ref listViewDetail);
                        break;
                    case LineElementType.CurveLine:
                        ListTool.AddList(Resources.RoadManagerRoad_Type, Resources.RoadManagerRoad_Curve, ref listViewDetail);
                        ListTool.AddList(Resources.RoadManagerRoad_Direct, ToString(gmElem.Direction), ref listViewDetail);
                        ListTool.AddList(Resources.CommonRoad_Radius, gmElem.R1, ref listViewDetail);
                        break;
                    case LineElementType.ClothoidCurveLine:
                        ListTool.AddList(Resources.RoadManagerRoad_Type, Resources.RoadManagerRoad_Clothoid, ref listViewDetail);
                        ListTool.AddList(Resources.RoadManagerRoad_Direct, ToString(gmElem.Direction), ref listViewDetail);
                        ListTool.AddList(Resources.RoadManagerRoad_StartRadius, gmElem.R1, ref listViewDetail);
                        ListTool.AddList(Resources.RoadManagerRoad_ClothoidParameter, ToString(gmElem.A), ref listViewDetail);
                        ListTool.AddList(Resources.RoadManagerRoad_EndRadius, gmElem.R2, ref listViewDetail);
                        break;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// IP情報が、開始か終了かチェックする
        /// </summary>
        /// <param name="ip">IP情報</param>
        /// <param name="ipList">IP情報メモリ</param>
        /// <returns>Start:開始/Norma:通常/End:終了</returns>
        private static IPPoint IsIPStart(DbPI ip, List<DbPI> ipList)
        {
            // A null ip is reported as Norma.
            if (ip != null)
            {
                // An entry with PI_ID 0, such as a BP whose ID was left at 0, is Start. Example:
                // with IPList IDs [3, 7, 9], the BP is Start, 3 and 7 are Norma and 9 is End.
                if (ip.PI_ID == 0)
                {
                    return IPPoint.Start;
                }
                else if (ipList != null)
                {
                    // The end IP is the last entry by list position, so the sort in GetIPList
                    // decides which IP counts as End.
                    DbPI endIP = Util.Find(ipList, ipList.Count - 1);
                    if ((endIP != null) && (endIP.PI_ID == ip.PI_ID))
                    {
                        return IPPoint.End;
                    }
                }
            }
            return IPPoint.Norma;
        }
        /// <summary>
        /// 要素のStart要素かチェックする
        /// </summary>
        /// <param name="elem">要素情報</param>
        /// <param name="elemPnt">要素端部情報</param>
        /// <param name="gmElemList">要素情報メモリ</param>
        /// <returns>true:Start要素、false:先端のStart要素以外</returns>
        private static bool IsElementStart(DbGmElement elem, DbElementPnt elemPnt, List<DbGmElement> gmElemList)
        {
            if ((elem != null) && (elemPnt != null) && (gmElemList != null))
            {
                // Elements are matched by GmElementID, so an element with an equal ID counts even
                // when it is a different object.
                int index = gmElemList.FindIndex(input => input.GmElementID == elem.GmElementID);
                // Only index 0 qualifies; FindIndex returns -1 when the element is absent, which
                // also fails. Example: rows (E1, 10), (E1, 11), (E2, 12) give true only for (E1,
                // 10).
                if (index == 0)
                {
                    DbGmElement gmElem = Util.Find(gmElemList, index);
                    if (gmElem != null)
                    {
                        return gmElem.StartPntID == elemPnt.ElementPntID;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// [中心線入力項目]ビュー表示データ設定.座標項目
        /// </summary>
        /// <param name="titleName">タイトル名</param>
        /// <param name="coord">座標情報</param>
        /// <param name="listViewDetail">表示情報リスト</param>
        /// <returns>true:正常　false:異常</returns>
        private static bool SetViewInputDetailAddCoord(string titleName, DbCoordBase coord, ref List<BaseViewObject> listViewDetail)
        {
            // An empty title, a missing coordinate or a null list adds nothing and returns false.
            if (!string.IsNullOrEmpty(titleName) && (coord != null) && (listViewDetail != null))
            {
                CoordinateResources resource = new CoordinateResources();
                // Adds a row with the title and the point name, then the coordinate rows that
                // ListTool.AddListVertical2D builds from CoordinateResources.
                ListTool.AddList(titleName, coord.PointCtrl.PointName, ref listViewDetail);
                ListTool.AddListVertical2D(coord.CoordValue, resource, ref listViewDetail);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 座標値を文字列に変換する
        /// </summary>
        /// <param name="coord">座標値</param>
        /// <returns>変換後の文字列</returns>
        private static string ToString2DCoord(Coordinate coord)
        {
            // CoordinateResources decides which coordinate component comes first and which second;
            // the two formatted values are joined by a single space.
            CoordinateResources resource = new CoordinateResources();
            string x = AppResources.ToString(resource.GetCoordinateFirst(coord), false);
            string y = AppResources.ToString(resource.GetCoordinateSecond(coord), false);
            return string.Format("{0} {1}", x, y);
        }
        /// <summary>
        /// 文字列に変換
        /// </summary>
        /// <param name="input">設定値</param>
        /// <returns>文字列</returns>
        private static string ToString(Angle input)
        {
            // Used for the angles shown in detail rows, such as the normalized element tangent
            // angle and the horizontal's tangent angle.
            return AppResources.ToString(input, 1d);
        }
        /// <summary>
        /// 文字列に変換
        /// </summary>
        /// <param name="type">設定値</param>
        /// <returns>文字列</returns>
        private static string ToString(DirectionType? type)
        {
            // A null direction gives empty text. CW gives the clockwise label, and any other value
            // gives the counterclockwise label.
            if (type != null)
            {
                if (type == DirectionType.CW)
                {
                    return Resources.RoadManagerRoad_Clockwise;
                }
                else
                {
                    return Resources.RoadManagerRoad_Counterclockwise;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// 文字列に変換
        /// </summary>
        /// <param name="input">設定値</param>
        /// <returns>文字列</returns>
        private static string ToString(double? input)
        {
            if (input != null)
            {
                // The value is cast to Distance before formatting, so these numbers are shown with
                // distance formatting; null gives empty text.
                return AppResources.ToString((Distance)input.Value, false);
            }
            return string.Empty;
        }

        #region from RoadManagerAddGmElementCalc

        /// <summary>
        /// 座標入力,矢方向距離計算の場合の終点座標リスト取得
        /// </summary>
        /// <returns>IP情報リスト</returns>
        public List<DbPI> GetDataIPCoordIPAngDistList()
        {
            // Reads the stored lists and DataCenter.Horizontal, so SetViewInputElementList must
            // have run first. This call can refill ElemPntList in place through FindBPElemPnt.
            return GetDataIPCoordIPAngDistListMain(DataCenter, DataCenter.Horizontal, GmElemList, ElemPntList, IPList);
        }
        /// <summary>
        /// 矢方向距離座標計算/要素計算の場合の要素情報リスト取得
        /// </summary>
        /// <returns>要素情報リスト</returns>
        public List<ElemData> GetDataBearingDistElementList()
        {
            // Uses the stored lists; a null ElemPntList gives null.
            return GetDataBearingDistElementListMain(DataCenter, GmElemList, ElemPntList);
        }
        #endregion

        #endregion
        #region inner class

        /// <summary>
        /// Position of an IP as IsIPStart classifies it. Norma is the middle case, and both IP
        /// detail layouts handle End the same way as Norma.
        /// </summary>
        private enum IPPoint
        {
            Start = 0,
            Norma,
            End,
        }

        /// <summary>
        /// Pairs one element with one of its end points for the bearing and element layouts. The
        /// properties are settable, so a holder can change the pairing after construction.
        /// </summary>
        public class ElemData
        {
            public ElemData(DbGmElement gmElement, DbElementPnt elemPnt)
            {
                GmElem = gmElement;
                ElemPnt = elemPnt;
            }
            public DbGmElement GmElem
            {
                get;
                set;
            }
            public DbElementPnt ElemPnt
            {
                get;
                set;
            }
        }
        #endregion
        #region inner function

        /// <summary>
        /// Returns null for a null input or for an input of another type, because the as cast
        /// yields null instead of throwing.
        /// </summary>
        internal static RoadPlanCenterLineElementData GetInstance(BaseLogicData input)
        {
            if (input == null)
            {
                return null;
            }

            return input as RoadPlanCenterLineElementData;
        }

        #endregion
    }
}
