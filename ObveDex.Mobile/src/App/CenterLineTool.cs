/*
 * Keeps the working data of one horizontal road alignment (its points, its geometric elements and
 * its intersection points, or IPs) in step with the database while the user adds, edits, inserts
 * or deletes them. The constructor loads the lists for the current Horizontal record through
 * DataCenter. Each public operation copies the instance lists into locals, passes them by ref to a
 * static helper that writes the database, then stores them back and in most cases recomputes the
 * whole line through ElementCalc, BearingDistCalc or IPCalc. The line's HorizontalMethod picks the
 * path: element and bearing-distance modes work on GmElemList and ElemPntList, while the two IP
 * modes work on IPList. The Check methods are meant to run before the change methods; each reports
 * the first problem it finds in a message box and returns false.
 */
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 中心線計算機能
    /// </summary>
    public class CenterLineTool : CenterLineData
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CenterLineTool(DataCenter dataCenter)
        {
            // The data center has to be set before Initialize runs, because loading reads both its
            // connection and its current Horizontal record.
            this.DataCenter = dataCenter;
            Initialize();
        }

        #endregion

        #region 初期化

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            var dataCenter = this.DataCenter;

            // Loading needs a connection and a current Horizontal record. Without either, nothing
            // is cleared or read, and the lists keep whatever values they already had.
            if (dataCenter != null && dataCenter.DBConnection != null && dataCenter.Horizontal != null)
            {
                Clear();

                // ポインティング情報をデータベースから読み込む。
                ElemPntList = DbElementPnt.GetElementPntListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);

                // IPs are sorted by PI_ID, so the list follows the order in which the IP records
                // were stored. InsertIPListMain relies on this: it moves IP contents between
                // records instead of reordering the ids.
                var itemList = DbPI.GetPIListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                if (itemList != null) itemList.Sort(CompareByID);
                // A null result from the database becomes an empty list, so that later Add calls
                // on IPList work without a null check.
                IPList = itemList != null ? itemList : new List<DbPI>();

                // The points loaded above are kept only when no element exists. When elements
                // exist, the points are rebuilt from them below and the loaded list is discarded.
                GmElemList = DbGmElement.GetGmElementListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                // With no stored element, an empty list is used so a start element can be created.
                // Otherwise the points are rebuilt from the elements in cumulative order.
                if (Util.Find(GmElemList, 0) == null)
                {
                    // ポインティング要素情報が存在しない場合は
                    // 起点要素を作成できるようにインスタンスを作る。
                    GmElemList = new List<DbGmElement>();
                }
                else
                {
                    // The elements must be in cumulative order before the points are rebuilt,
                    // because points are collected in element order.
                    GmElemList.Sort(CompareByCumulativeDist);

                    // 中心線要素情報から、点情報を取り直す。
                    List<DbElementPnt> list = null;
                    // list starts as null, so AddSortElementList creates a new list. It fills it
                    // with each element's start point in element order, then the last element's
                    // end point, then any other stored point of this line.
                    AddSortElementList(GmElemList, ref list);
                    ElemPntList = list;
                }

                // 起点のみの場合の補正
                var elemPnt0 = Util.Find(ElemPntList, 0);
                // With no start point, the point list and the working coordinate start empty.
                if (elemPnt0 == null)
                {
                    ElemPntList = new List<DbElementPnt>();
                    TempCoord = new SurveyCoordinate();
                }
                else
                {
                    // The working coordinate starts at the start point, converted into the survey
                    // coordinate form used by the edit screens.
                    TempCoord = CoordinateControl.ConvertToSurveyCoordinate(elemPnt0);
                }
            }
        }

        #endregion

        #region 起点追加（方向角と距離／要素、要素入力時のみ起点追加を許可）

        /// <summary>
        /// 起点追加
        /// </summary>
        /// <param name="coord">１番目の地点情報</param>
        /// <param name="cumulative">起点の累加距離（Input）</param>
        /// <param name="tangentAngle">接線角度（Input）</param>
        /// <param name="length">直接入力時の現在要素の長さ</param>
        public bool AddStartPoint(DbElementPnt editElemPnt, SurveyCoordinate coord, Distance cumulative, Angle tangentAngle, Distance length)
        {
            // The local refers to the same list object as ElemPntList, so in-place changes made by
            // the helper show on the instance at once. The write-back after the call matters when
            // the helper assigns a new list, as InsertElementDataMain does when the list is null.
            var elemPntList = ElemPntList;

            // The current Method decides whether the IP variant or the element variant of the
            // start point logic runs.
            bool ret = AddStartPoint(this.DataCenter, editElemPnt, coord, cumulative, tangentAngle, length, this.Method, ref elemPntList);
            ElemPntList = elemPntList;

            return ret;
        }

        /// <summary>
        /// 起点追加
        /// </summary>
        /// <param name="coord">１番目の地点情報</param>
        /// <param name="cumulative">起点の累加距離（Input）</param>
        /// <param name="tangentAngle">接線角度（Input）</param>
        /// <param name="length">直接入力時の現在要素の長さ</param>
        private static bool AddStartPoint(DataCenter dataCenter, DbElementPnt editElemPnt, SurveyCoordinate coord, Distance cumulative, Angle tangentAngle, Distance length, HorizontalMethod method, ref List<DbElementPnt> elemPntList)
        {
            // Both IP methods go through AddStartPointIP, which also clears the existing road.
            // Every other method, including Element and BearingDist, keeps the existing elements
            // and only adds or edits the start point.
            if (method == HorizontalMethod.IPAngDist || method == HorizontalMethod.IPCoord)
            {
                if (!AddStartPointIP(dataCenter, editElemPnt, coord, cumulative, tangentAngle, length, method, ref elemPntList))
                {
                    return false;
                }
            }
            else
            {
                if (!AddStartPointElem(dataCenter, editElemPnt, coord, cumulative, method, ref elemPntList))
                {
                    return false;
                }
            }

            // The Horizontal record, updated by GetHorizontal with the start station, tangent and
            // method, is saved only after the point itself was stored successfully.
            dataCenter.Horizontal.UpdateToDB(dataCenter.DBConnection);

            return true;
        }

        /// <summary>
        /// 起点追加IP.
        /// </summary>
        /// <param name="coord"></param>
        /// <param name="cumulative"></param>
        /// <param name="tangentAngle"></param>
        /// <param name="length"></param>
        private static bool AddStartPointIP(DataCenter dataCenter,
                                            DbElementPnt editElemPnt,
                                            SurveyCoordinate coord,
                                            Distance cumulative,
                                            Angle tangentAngle,
                                            Distance length,
                                            HorizontalMethod method,
                                            ref List<DbElementPnt> elemPntList)
        {
            // In IPCoord mode, the IPs carry coordinates only, so the start tangent and length are
            // reset to zero.
            tangentAngle = method == HorizontalMethod.IPAngDist ? tangentAngle : (Angle)0;
            length = method == HorizontalMethod.IPAngDist ? length : (Distance)0;

            // Horizontal 情報
            dataCenter.Horizontal = GetHorizontal(dataCenter, coord.PointName, cumulative, tangentAngle, method, dataCenter.Horizontal);

            // Adding a start point in IP mode first clears all elements and every point except the
            // start point.
            if (ClearRoad(dataCenter, ref elemPntList))
            {
                // The new or edited start point is written through the same add-or-update path
                // used for every element point. Because of this, an edit keeps the point's id.
                if (AddElementDataMain(dataCenter, editElemPnt, coord, ref elemPntList))
                {
                    DbPI pi = null;
                    var horizontal = dataCenter.Horizontal;

                    // SetDbPI copies the start length and angle into the Horizontal record's
                    // LengthToIP and TangentAngle. The updated record is then written back to
                    // dataCenter on the next line.
                    SetDbPI(elemPntList, tangentAngle, length, ref horizontal, ref pi);
                    dataCenter.Horizontal = horizontal;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 起点追加エレメント.
        /// </summary>
        /// <param name="coord"></param>
        /// <param name="cumulative"></param>
        private static bool AddStartPointElem(DataCenter dataCenter, 
                                              DbElementPnt editElemPnt,
                                              SurveyCoordinate coord, 
                                              Distance cumulative, 
                                              HorizontalMethod method,
                                              ref List<DbElementPnt> elemPntList)
        {
            // In the element path the start tangent angle is always stored as zero, whatever the
            // caller entered.
            var tangentAngle = (Angle)0;
            dataCenter.Horizontal = GetHorizontal(dataCenter, coord.PointName, cumulative, tangentAngle, method, dataCenter.Horizontal);
            
            if (AddElementDataMain(dataCenter, editElemPnt, coord, ref elemPntList))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the Horizontal record with the start cumulative distance, start station and added
        /// distance, tangent angle and method. A new record is created when none exists yet.
        /// </summary>
        private static DbHorizontal GetHorizontal(DataCenter dataCenter, string pointName, Distance cumulative, Angle tangentAngle, HorizontalMethod method, DbHorizontal horizontal)
        {
            // A missing point name or an empty cumulative distance gives null, and the caller then
            // stores null in Horizontal.
            if (dataCenter != null && !string.IsNullOrEmpty(pointName) && cumulative != Distance.DataEmpty)
            {
                // An existing record is changed in place and keeps its other fields, such as
                // IntervalMain and HorizontalID.
                if (horizontal == null)
                {
                    horizontal = new DbHorizontal();
                }
                horizontal.CumulativeDist = cumulative;
                horizontal.InputStat = InputStat.Undone;
                // ToNumberPoint reads the point name using the point prefix, the main interval and
                // the display style. A non-null result supplies the station number and added
                // distance directly.
                var nums = XSectionControl.ToNumberPoint(pointName, dataCenter.PointPrefixInfo.PrefixNO, horizontal.IntervalMain, dataCenter.PointDspStyle, null, null);
                if (nums == null)
                {
                    // If the point name cannot be parsed into a station, the station is taken from
                    // the cumulative distance. Example: 125.3 with a main interval of 20 gives
                    // station 6 and an added distance of 5.3.
                    var iNO = (int)Math.Floor(horizontal.CumulativeDist / horizontal.IntervalMain);
                    // Math.Floor keeps the added distance non-negative for negative distances too.
                    // Example: -30 with an interval of 20 gives station -2 and an added distance
                    // of -30 + 40 = 10.
                    horizontal.StartStationNO = iNO;
                    // The remainder is rounded by RoundCalc before it is stored as the start added
                    // distance.
                    horizontal.StartAddDist = RoundCalc.Round(horizontal.CumulativeDist - iNO * horizontal.IntervalMain);
                }
                else
                {
                    horizontal.StartStationNO = nums.StationNO;
                    horizontal.StartAddDist = nums.AddDist;
                }

                horizontal.TangentAngle = tangentAngle;

                horizontal.Method = method;

                return horizontal;
            }

            return null;
        }

        /// <summary>
        /// Deletes every stored element of the current line, and every listed point except the
        /// object at index 0, leaving the list with just that point. It returns true whenever
        /// dataCenter is set. If no start point is listed, the point list is left as it is.
        /// </summary>
        public static bool ClearRoad(DataCenter dataCenter, ref List<DbElementPnt> elemPntList)
        {
            if (dataCenter != null)
            {
                //データベースから路線情報を削除する
                DeleteGmElementFromDB(dataCenter);

                //データベースからポインティング情報を削除する
                var list = Util.Find(elemPntList, 0);
                if (list != null)
                {
                    // Only the start point stays; all other points are deleted from the database
                    // and then from the list.
                    foreach (var item in elemPntList)
                    {
                        // The comparison is by reference, so only the very object found at index 0
                        // is kept. Another entry with the same id would still be deleted.
                        if (list != item)
                        {
                            // Each point record is deleted by its ElementPntID through
                            // DeleteElementFromDB, while the loop is still enumerating the list.
                            DeleteElementFromDB(dataCenter, item);
                        }
                    }
                    // The list is cleared only after the loop, because removing entries from a
                    // List while a foreach is enumerating it throws an exception.
                    elemPntList.Clear();
                    elemPntList.Add(list);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds an IP record from the start point's coordinate and point info, with the given
        /// length and angle, and copies both values into Horizontal's LengthToIP and TangentAngle.
        /// It returns false, leaving dbPI untouched, when Horizontal or the start point is missing.
        /// </summary>
        private static bool SetDbPI(List<DbElementPnt> elemPntList, Angle tangentAngle, Distance length, ref DbHorizontal horizontal, ref DbPI dbPI)
        {
            if (horizontal != null)
            {
                var elemPnt = Util.Find(elemPntList, 0);
                if (elemPnt != null)
                {
                    dbPI = new DbPI();
                    //座標値
                    dbPI.CoordValue = elemPnt.CoordValue;
                    //点情報
                    dbPI.PointCtrl = elemPnt.PointCtrl;
                    //要素長
                    dbPI.Distance = length;
                    //IPの交角を求める
                    dbPI.IA = tangentAngle;

                    //総延長を求める
                    horizontal.LengthToIP = dbPI.Distance;
                    //追加IPの交角を求める
                    horizontal.TangentAngle = dbPI.IA;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the cumulative distance and tangent angle on the first element, or on a new element
        /// when the list has none. A new element made here is not added to the list.
        /// </summary>
        private static bool SetDbGmElement(Distance cumulative, Angle tangentAngle, List<DbGmElement> gmElemList, ref DbGmElement gmElem)
        {
            if (gmElemList != null)
            {
                gmElem = Util.Find(gmElemList, 0);
                gmElem = gmElem == null ? new DbGmElement() : gmElem;

                gmElem.CumulativeDist = cumulative;
                gmElem.TangentAngle = tangentAngle;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Validates a start point before AddStartPoint runs: first the coordinate, then the
        /// cumulative distance, which must be entered and lie within -99999.999 to 999999.999, both
        /// ends included. Example: 1000000 fails and shows the range warning.
        /// </summary>
        public bool CheckStartPoint(SurveyCoordinate coord, Distance cumulative)
        {
            if (!StationCoordCheckTool.CheckCoordinate(coord, Properties.Resources.RoadPlanMessage_SelectStartPoint))
            {
                return false;
            }

            // 要素設定画面からの起点追加時
            if (cumulative == Distance.DataEmpty)
            {
                MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_InputCumulative);
                return false;
            }

            // 累加距離チェック
            if (-99999.999 <= cumulative && cumulative <= 999999.999)
            { }
            else
            {
                // The message is formatted with the same two bounds used in the test above, so
                // changing the range means changing both places.
                MesBox.ShowWarning(string.Format(Properties.Resources.CommonMessage_OverRange2 ,-99999.999, 999999.999));
                return false;
            }

            return true;
        }

        #endregion
        #region エレメント情報追加

        /// <summary>
        /// Element kinds the user can pick. Wherever a direction is set in this class, Right maps
        /// to clockwise and Left to counter-clockwise. End matches no shape branch here, so it
        /// builds no shape and passes the shape checks unchecked.
        /// </summary>
        public enum InputElementType
        {
            Line = 0,
            CurveRight = 1,
            CurveLeft = 2,
            ClothoidRight = 3,
            ClothoidLeft = 4,
            End = 5
        }

        /// <summary>
        /// Finds the list row of the point being edited by ElementPntID, so that the duplicate
        /// checks skip that row. With no edit point, index stays -1 and every row is compared.
        /// </summary>
        public bool CheckElementAddData(DbElementPnt editPoint, InputElementType type, SurveyCoordinate coord, Distance r1, Distance a, Distance r2)
        {
            int index = -1;
            if (ElemPntList != null && editPoint != null)
            {
                // Rows are matched by ElementPntID rather than by reference, so a copy of the
                // point also finds its row.
                index = ElemPntList.FindIndex(delegate (DbElementPnt input){
                    return input.ElementPntID == editPoint.ElementPntID;
                });
            }

            return CheckElementInsertDataMain(type, coord, r1, a, r2, index, ElemPntList);
        }

        /// <summary>
        /// Here the caller gives the row index directly, and the row at that index is the one
        /// exempt from the duplicate checks.
        /// </summary>
        public bool CheckElementInsertData(InputElementType type, SurveyCoordinate coord, Distance r1, Distance a, Distance r2, int index)
        {
            return CheckElementInsertDataMain(type, coord, r1, a, r2, index, ElemPntList);
        }

        /// <summary>
        /// Checks one element entry in this order: coordinate validity, a repeated 2D coordinate, a
        /// repeated name, then the shape values for its type. The first failure shows a warning and
        /// returns false. A null coord returns false with no message.
        /// </summary>
        private static bool CheckElementInsertDataMain(InputElementType type, SurveyCoordinate coord, Distance r1, Distance a, Distance r2, int index, List<DbElementPnt> elemPntList)
        {
            if (coord != null)
            {
                // 地点情報
                if (!(StationCoordCheckTool.CheckCoordinate(coord, Properties.Resources.RoadPlanMessage_SelectEndPoint)))
                {
                    return false;
                }

                // 座標値重複チェック
                if (IsExistSameCoordinateValue(coord.Coordinate, elemPntList, index))
                {
                    // Coordinate duplicates are tested before name duplicates, and both give the
                    // same message, so the user is not told which one matched.
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                    return false;
                }

                // 点名重複チェック
                if (IsExistSameName(coord.PointName, elemPntList, index))
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                    return false;
                }

                // 半径計算チェック
                if (type == InputElementType.CurveRight || type == InputElementType.CurveLeft)
                {
                    // A circular curve needs a non-zero radius. Straights skip every shape test.
                    if (r1 == Distance.Zero)
                    {
                        MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_InvalidRadius);
                        return false;
                    }
                }
                else if (type == InputElementType.ClothoidRight || type == InputElementType.ClothoidLeft)
                {
                    // クロソイドパラメータチェック
                    if (a == Distance.Zero)
                    {
                        // A clothoid needs a non-zero parameter before its radii are looked at.
                        MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_InvalidClothoidPrm);
                        return false;
                    }

                    // 半径計算チェック
                    if ((r1 == Distance.Zero) && (r2 == Distance.Zero))
                    {
                        // One of the two clothoid radii may be zero, but not both.
                        MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_InvalidRadius);
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// データベースにエレメント追加情報を登録
        /// </summary>
        /// <param name="type">追加要素タイプ</param>
        /// <param name="coord">座標(座標ID,点名,座標値,Notes,点コード,属性)</param>
        /// <param name="r1">半径1</param>
        /// <param name="a">クロソイドパラメータ</param>
        /// <param name="r2">半径2</param>
        /// <returns></returns>
        public bool AddElementData(DbElementPnt editEndElemPnt, InputElementType type, SurveyCoordinate coord, Distance r1, Distance a, Distance r2)
        {
            // Stores the point first, then builds or updates the element that ends at it. Only
            // after both succeed are the lists published and the whole line recomputed. A null
            // editEndElemPnt appends at the end; a non-null one edits the element whose end point
            // it is.
            var gmList = GmElemList;
            var elemPntList = ElemPntList;

            if (AddElementDataMain(this.DataCenter, editEndElemPnt, coord, ref elemPntList))
            { 
                // Angle and length are passed as empty. In edit mode the element's tangent angle
                // is therefore set to empty, and its length is left to the shape calculation.
                if (SetGmElement(this.DataCenter, editEndElemPnt, elemPntList, type, Angle.DataEmpty, Distance.DataEmpty, r1, a, r2, ref gmList))
                {
                    ElemPntList = elemPntList;
                    GmElemList = gmList;

                    // 中心線要素情報からすべての中心線を計算する
                    return ElementCalc.CalcCenterLine(this);
                }
            }

            return false;
        }

        // クロソイド追加
        internal static bool AddElementDataMain(DataCenter dataCenter, DbElementPnt editEndElemPnt, SurveyCoordinate coord, ref List<DbElementPnt> elemPntList)
        {
            // クロソイド編集の場合は、DBで更新
            if (editEndElemPnt != null)
            {
                // An edit rewrites the existing point record, keeping its id and its position in
                // the list.
                return UpdateElementDataMain(dataCenter, coord, ref editEndElemPnt, ref elemPntList);
            }

            // With a null point the search id is -1, so the point is appended unless a listed
            // point has id -1.
            return InsertElementDataMain(dataCenter, editEndElemPnt, coord, ref elemPntList);
        }

        /// <summary>
        /// Copies the coordinate, name, code and note from coord into the point, writes it to the
        /// database, and puts the object back at the row found by ElementPntID. It returns false if
        /// any input is null or the id is not listed. The database row is written before the list
        /// lookup, so a point missing from the list is still saved.
        /// </summary>
        private static bool UpdateElementDataMain(DataCenter dataCenter,  
                                                SurveyCoordinate coord, 
                                                ref DbElementPnt elemPnt,
                                                ref List<DbElementPnt> elemPntList)
        {
            if (dataCenter != null && coord != null && elemPnt != null && elemPntList != null)
            {
                // The point keeps its id and list row; only its position and descriptive fields
                // change.
                elemPnt.CoordValue = coord.Coordinate;
                // This method sets point type 4 on both edited and inserted points.
                elemPnt.PointType = 4;
                elemPnt.PointCtrl.PointName = coord.PointName;
                elemPnt.PointCtrl.FCode = coord.PointCode;
                elemPnt.Note = coord.Note;
              
                elemPnt.UpdateToDB(dataCenter.DBConnection);


                // リストの更新
                var id = elemPnt.ElementPntID;
                var index = elemPntList.FindIndex(delegate (DbElementPnt input)
                {
                    return input.ElementPntID == id;
                });
                if (index >= 0 && index < elemPntList.Count)
                {
                    elemPntList[index] = elemPnt;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Decides which point record to use (a newly stored one, or an existing point of this line
        /// with the same name) and places it in the list. It replaces the row whose id matches
        /// elemPnt, or appends when elemPnt is null or not listed. It returns false without
        /// touching the list when the connection, Horizontal or coord is missing.
        /// </summary>
        private static bool InsertElementDataMain(DataCenter dataCenter,
                                                DbElementPnt elemPnt,
                                                SurveyCoordinate coord,
                                                ref List<DbElementPnt> elemPntList)
        {
            if (dataCenter != null && dataCenter.DBConnection != null && dataCenter.Horizontal != null && coord != null)
            {
                // The converted point is used only when a new record is stored. If an existing
                // point is found by name, that point takes its place.
                var elem = CoordinateControl.ConvertToElementPnt(coord);

                // A coordinate without an id is stored as a new point, and the id the database
                // assigns is written back into coord.
                if (coord.CoordID == 0)
                {
                    // 座標ＩＤを持たない（インポートしていない座標）
                    // 座標ＩＤは登録していれば持っているはずだから、取得する必要はない

                    //データベースに新規に地点情報を登録する
                    elem.HorizontalID = dataCenter.Horizontal.HorizontalID;
                    elem.PointType = 4;
                    // After this, coord.CoordID is non-zero, so a later call with the same coord
                    // goes through the name search instead of storing a second record.
                    elem.AddToDB(dataCenter.DBConnection);
                    coord.CoordID = elem.ElementPntID;
                }
                else
                {
                    // A coordinate with an id is matched by name within this line. The stored id
                    // is used only when the 2D position is also the same.
                    var searchResultData = Util.Find(DbElementPnt.SearchDbByName(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID, coord.PointName), 0);
                    // Only the first match by name is used. The found record replaces the
                    // converted point even when its position differs; in that case coord keeps its
                    // old id.
                    if (searchResultData != null)
                    {
                        elem = searchResultData;
                        if (RoundCalc.Equals2D(elem.CoordValue, coord.Coordinate))
                        {
                            // coord takes the found record's CoordID here, while the two
                            // new-record branches give it the new ElementPntID.
                            coord.CoordID = elem.CoordID;
                        }
                    }
                    else
                    {
                        // 座標ＩＤを持っていたけど、変更した場合
                        // もしくは取込後設定の挿入で別座標ＩＤの場合

                        // データベースに新規に地点情報を登録する
                        elem.HorizontalID = dataCenter.Horizontal.HorizontalID;
                        elem.PointType = 4;
                        elem.AddToDB(dataCenter.DBConnection);
                        coord.CoordID = elem.ElementPntID;
                    }


                }

                // リストの追加
                if (elemPntList == null)
                {
                    // A null list is replaced by a new one, which is one reason the list is passed
                    // by ref.
                    elemPntList = new List<DbElementPnt>();
                }

                // The search id is the edited point's ElementPntID, or -1 when no point was given.
                int id = elemPnt != null ? elemPnt.ElementPntID : -1;
                var index = elemPntList.FindIndex(delegate (DbElementPnt input)
                {
                    return input.ElementPntID == id;
                });


                // Example: with rows A, B and C and the id matching B at index 1, inserting the
                // new point gives A, new, B, C, and removing index 2 gives A, new, C.
                if (index >= 0)
                {
                    // 編集では終点と始点のCoordIDは同じ座標IDを使っていたため、追加では始点と終点の区別ができるよう、新しいデータを作り直す必要がある
                    elemPntList.Insert(index, elem);    // 中に挿入
                    // The point just built is put in at the found index and the entry that was
                    // there, now pushed to index + 1, is dropped, so it is replaced in place and
                    // the list length does not change.
                    elemPntList.RemoveAt(index + 1);    // index + 1　の終点情報を削除
                }
                else
                {
                    // With no matching row the point goes to the end of the list, which is where
                    // the add branch of SetGmElement looks for it.
                    elemPntList.Add(elem);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Full variant: builds the element, then also corrects angles, adds the length to
        /// Horizontal and saves Horizontal.
        /// </summary>
        private static bool SetGmElement(DataCenter dataCenter, DbElementPnt editEndElemPnt, List<DbElementPnt> elemList, InputElementType type, Angle angle, Distance length, Distance r1, Distance a, Distance r2, ref List<DbGmElement> gmElemList)
        {
            return SetGmElement(dataCenter, editEndElemPnt, elemList, type, angle, length, r1, a, r2, ref gmElemList, true);
        }

        /// <summary>
        /// Builds the geometry element that ends at the last point (add) or at editEndElemPnt
        /// (edit), and sets its shape from type and radii. When mode is true, it lets
        /// ElementCalc.FixGmElement correct the angles and records the new length on Horizontal. It
        /// returns false if an input list is null, no start point is found, no element ends at the
        /// edited point, or the fix fails.
        /// </summary>
        private static bool SetGmElement(DataCenter dataCenter,
                                       DbElementPnt editEndElemPnt,
                                       List<DbElementPnt> elemList,
                                       InputElementType type,
                                       Angle angle, 
                                       Distance length, 
                                       Distance r1, 
                                       Distance a, 
                                       Distance r2, 
                                       ref List<DbGmElement> gmElemList,
                                       bool mode)
        {
            if (dataCenter != null && elemList != null && gmElemList != null)
            {
                var gmElem = (DbGmElement)null;
                var cumulative = Distance.DataEmpty;
                var startElem = (DbElementPnt)null;
                var endElem = (DbElementPnt)null;

                if (editEndElemPnt == null)
                {
                    // 追加の場合
                    gmElem = new DbGmElement();
                    // A new element starts where the last element ends. With no elements yet, it
                    // starts at the line's own start distance.
                    cumulative = GetCenterLineEndDistance(dataCenter, gmElemList);
                    // For an add, the new point is already last in elemList, so the new element
                    // runs from the second-to-last point to the last point.
                    startElem = Util.Find(elemList, elemList.Count - 2);
                    // Example: with points P0, P1 and P2 listed, the new element runs from P1 at
                    // index 1 to P2 at index 2.
                    endElem = Util.Find(elemList, elemList.Count - 1);
                }
                else
                {
                    // 編集の場合は、対象のGmElementから
                    gmElem = gmElemList.Find(delegate (DbGmElement input)
                    {
                        // The element is found through its end point id; Find returns the first
                        // element whose EndPntID matches.
                        return input.EndPntID == editEndElemPnt.ElementPntID;
                    });

                    if (gmElem == null)
                    {
                        return false;
                    }

                    // An edited element keeps its start cumulative distance; only its shape and
                    // angle change.
                    cumulative = gmElem.CumulativeDist;

                    // 先のclothoidからCoord
                    startElem = elemList.Find(delegate (DbElementPnt input)
                    {
                        return input.ElementPntID == gmElem.StartPntID;
                    });
                    endElem = elemList.Find(delegate (DbElementPnt input)
                    {
                        return input.ElementPntID == gmElem.EndPntID;
                    });

                    // The tangent angle is overwritten with the given angle even when that angle
                    // is empty. A given length is applied only to straights and curves, and only
                    // when it is not empty.
                    gmElem.TangentAngle = angle;
                    if (type == InputElementType.Line || type == InputElementType.CurveRight || type == InputElementType.CurveLeft)
                    {
                        if (length != Distance.DataEmpty)
                        {
                            gmElem.Length = length;
                        }
                    }
                }

                var direction = DirectionType.CW;
                var index = elemList.Count;
                if (startElem != null)
                {
                    if (type == InputElementType.Line)
                    {
                        ElementCalc.SetStraightLine(ref gmElem, startElem, cumulative, index);

                        // Only a straight is flagged as having an entered tangent angle; the curve
                        // and clothoid branches clear the flag.
                        gmElem.TangentAngleInputed = true;  // 角度入力フラグ
                    }
                    else if (type == InputElementType.CurveRight || type == InputElementType.CurveLeft)
                    {
                        // A right curve turns clockwise and a left curve counter-clockwise, the
                        // same mapping used for clothoids below.
                        direction = type == InputElementType.CurveRight ? DirectionType.CW : DirectionType.CCW;
                        ElementCalc.SetCurveLine(ref gmElem, startElem, cumulative, direction, r1, index);

                        gmElem.TangentAngleInputed = false; // 角度入力フラグ
                    }
                    else if (type == InputElementType.ClothoidRight || type == InputElementType.ClothoidLeft)
                    {
                        direction = type == InputElementType.ClothoidRight ? DirectionType.CW : DirectionType.CCW;
                        ElementCalc.SetClothoidLine(ref gmElem, startElem, cumulative, direction, r1, a, r2, index);

                        gmElem.TangentAngleInputed = false; // 角度入力フラグ
                    }

                    // When mode is false, the caller only wants the element shape set. The angle
                    // fix, the change to Horizontal.Length and the database update are all
                    // skipped.
                    if (!mode)
                    {
                        return true;
                    }

                    // 角度等の補正を行う
                    var tempTangentAngle = Angle.DataEmpty;

                    // FixGmElement may change gmElem, the element list and the angle through its
                    // ref arguments. tempTangentAngle starts as empty.
                    if (ElementCalc.FixGmElement(dataCenter, startElem, endElem, ref gmElem, ref gmElemList, ref tempTangentAngle))
                    {
                        // After the fix, the first element's tangent angle becomes the line's
                        // start tangent, which keeps Horizontal in step with element 0.
                        var firstElem = Util.Find(gmElemList, 0);
                        if (firstElem != null)
                        {
                            // 先頭要素がある場合のみ接線角度を再反映する
                            dataCenter.Horizontal.TangentAngle = firstElem.TangentAngle;
                        }
                        // The new element's length is added to the line total. For an edit, the
                        // old length is not taken off here.
                        dataCenter.Horizontal.Length += gmElem.Length;

                        // Horizontal is saved with the new tangent and length before true is
                        // returned.
                        dataCenter.Horizontal.UpdateToDB(dataCenter.DBConnection);

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns where the last listed element ends, that is its cumulative distance plus its
        /// length, or the line's start distance when the list is empty. It returns DataEmpty when
        /// dataCenter or the list is null. Example: a last element starting at 120 with length 35.5
        /// gives 155.5.
        /// </summary>
        private static Distance GetCenterLineEndDistance(DataCenter dataCenter, List<DbGmElement> gmElemList)
        {
            var cumulative = Distance.DataEmpty;

            if (dataCenter != null && gmElemList != null)
            {

                if (gmElemList != null)
                {
                    // GmElemList is sorted by cumulative distance on load and after
                    // ShiftGmElement, so the last entry is the element furthest along the line.
                    var gmElem = Util.Find(gmElemList, gmElemList.Count - 1);
                    if (gmElem != null)
                    {
                        cumulative = gmElem.CumulativeDist + gmElem.Length;
                    }
                    else
                    {
                        cumulative = dataCenter.Horizontal.CumulativeDist;
                    }
                }
            }

            return cumulative;
        }

        #endregion

        #region エレメント情報変更・挿入.

        /// <summary>
        /// 挿入時の処理（インポート用）
        /// </summary>
        public bool InsertElementData(DbElementPnt elemPnt, InputElementType type, SurveyCoordinate coord, Distance r1, Distance a, Distance r2, int index)
        {
            // An insert is done as an append followed by a move. The point and element are first
            // created at the end of both lists, then ShiftGmElement moves them to index,
            // recomputes and saves. For this reason no separate recompute call follows here.
            var gmElemList = GmElemList;
            var elemPntList = ElemPntList;

            // elemPnt is the point whose row is replaced, or null, in which case the new point is
            // appended.
            if (InsertElementDataMain(this.DataCenter, elemPnt, coord, ref elemPntList))
            {
                // A non-null elemPnt makes SetGmElement edit the element ending at that point; a
                // null one adds a new element at the end.
                if (SetGmElement(this.DataCenter, elemPnt, elemPntList, type, Angle.DataEmpty, Distance.DataEmpty, r1, a, r2, ref gmElemList))
                {
                    if (ShiftGmElement(this.DataCenter, index, Angle.DataEmpty, Distance.DataEmpty, ref elemPntList, ref gmElemList))
                    {
                        ElemPntList = elemPntList;
                        GmElemList = gmElemList;

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Moves the last point to index and the last element to index - 1, re-links every element
        /// to consecutive points, then recomputes the line by the current method and saves every
        /// element. It returns true only when the recompute reports that it processed the data. For
        /// the IP methods no recompute runs, so the result is false.
        /// </summary>
        private static bool ShiftGmElement(DataCenter dataCenter, int index, Angle angle, Distance length, ref List<DbElementPnt> elemPntList, ref List<DbGmElement> gmElemList)
        {
            // 方向角と距離を選択できるメソッド
            var basicMethod = dataCenter.Horizontal.Method;

            // インポートの場合にポインティングもシフトする注意
            var elem1 = Util.Find(elemPntList, index);
            // The last point is the one InsertElementDataMain has just appended.
            var elem2 = Util.Find(elemPntList, elemPntList.Count - 1);

            if (elem1!= null && elem2 != null)
            {
                // 先頭のものを取出
                elemPntList.Insert(index, elem2);
                // Example: points A, B, C, N with index 1 become A, N, B, C, N after the insert,
                // and A, N, B, C after the last row is removed.
                elemPntList.RemoveAt(elemPntList.Count - 1);
            }
            // ここの時点で、まず並び変えは完了しているので、あとはヘッダピープ等の補正を行う

            // 中ほどに挿入した場合としても考慮
            int prevIndex = index - 1;
            // Element slots sit one below point slots, because element i runs from point i to
            // point i + 1. Putting the new point at index therefore puts its element at index - 1.
            var gmElem1 = Util.Find(gmElemList, prevIndex);
            var gmElem2 = Util.Find(gmElemList, gmElemList.Count - 1);
            if (gmElem1 != null && gmElem2 != null)
            {
                // 先頭のものを取出
                gmElemList.Insert(prevIndex, gmElem2);
                // An entered angle replaces the moved element's tangent; an empty angle keeps the
                // tangent the element was built with.
                if (angle.HasValue == true)
                {
                    gmElem2.TangentAngle = angle;
                }
                // A length of zero or an empty length keeps the length the element was built with.
                if (length.HasValue == true && length != Distance.Zero)
                {
                    gmElem2.Length = length;
                }
                // After the insert the moved element also sits at the end, so removing the last
                // row leaves one copy, at prevIndex.
                gmElemList.RemoveAt(gmElemList.Count - 1);
            }

            // 再計算処理
            for (int i = 0; i < gmElemList.Count; i++)
            {
                var gmElem = Util.Find(gmElemList, i);
                var elemPntStart = Util.Find(elemPntList, i);
                // Element i reads points i and i + 1, so the point list must hold one more entry
                // than the element list. Elements with no matching pair of points are left
                // unchanged.
                var elemPntEnd = Util.Find(elemPntList, i + 1);

                if (gmElem != null && elemPntStart != null && elemPntEnd != null)
                {
                    if (i == 0)
                    {
                        // 先頭要素の場合は、Horizontalの接線角度を再反映する
                        gmElem.TangentAngle = dataCenter.Horizontal.TangentAngle;
                    }
                    // After the reorder, element i is re-linked to points i and i + 1, so the
                    // stored ids follow the new order.
                    gmElem.StartPntID = elemPntStart.ElementPntID;
                    gmElem.EndPntID = elemPntEnd.ElementPntID;
                    if (basicMethod == HorizontalMethod.Element)
                    {
                        // In element mode the lengths are cleared so that CalcCenterLine works
                        // them out again from the re-linked points.
                        gmElem.Length = Distance.DataEmpty;
                    }
                }
            }
            // isProcessed is set by the recompute. It stays false for the IP methods, which this
            // path does not handle.
            bool isProcessed = false;
            if (basicMethod == HorizontalMethod.Element)
            {
                ElementCalc.CalcCenterLine(dataCenter, Angle.DataEmpty, ref elemPntList, ref gmElemList, ref isProcessed);
            }
            else if (basicMethod == HorizontalMethod.BearingDist)
            {
                BearingDistCalc.CalcCenterLine(dataCenter, ref elemPntList, ref gmElemList, ref isProcessed);
            }
            if (isProcessed)
            {
                // エレメント追加・編集処理成功.
                foreach (var gmElem in gmElemList)
                {
                    // The elements are written while still in point order and sorted by cumulative
                    // distance only afterwards, since the sort can change their positions.
                    gmElem.UpdateToDB(dataCenter.DBConnection);
                }

                // Sorting afterwards restores the cumulative-distance order that
                // GetCenterLineEndDistance relies on.
                gmElemList.Sort(CompareByCumulativeDist);

                return true;
            }

            return false;
        }

        /// <summary>
        /// 方向角と距離データを挿入する
        /// </summary>
        public bool InsertBearingData(DbElementPnt elemPnt, InputElementType type, SurveyCoordinate coord, Angle angle, Distance length, Distance r1, Distance a, Distance r2, int index)
        {
            // Same flow as InsertElementData, except that the entered angle and length are applied
            // to the moved element inside ShiftGmElement rather than when the element is first
            // built.
            var gmElemList = GmElemList;
            var elemPntList = ElemPntList;

            if (InsertElementDataMain(this.DataCenter, elemPnt, coord, ref elemPntList))
            {
                if (SetGmElement(this.DataCenter, elemPnt, elemPntList, type, Angle.DataEmpty, Distance.DataEmpty, r1, a, r2, ref gmElemList))
                {
                    if (ShiftGmElement(this.DataCenter, index, angle, length, ref elemPntList, ref gmElemList))
                    {
                        ElemPntList = elemPntList;
                        GmElemList = gmElemList;

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// エレメント情報を削除する
        /// </summary>
        public bool DeleteElementData(DbElementPnt elemPnt)
        {
            // Removes the point and the element that ends at it inside one transaction, then
            // recomputes the line: with ElementCalc in element mode, and with BearingDistCalc in
            // every other mode.
            var gmElemList = GmElemList;
            var elemPntList = ElemPntList;
            var tempGmElem = TempGmElem;

            if (DeleteElementMain(this.DataCenter, elemPnt, ref gmElemList, ref elemPntList, ref tempGmElem))
            {
                GmElemList = gmElemList;
                ElemPntList = elemPntList;
                TempGmElem = tempGmElem;

                if (Method == HorizontalMethod.Element)
                {
                    return ElementCalc.CalcCenterLine(this);
                }

                return BearingDistCalc.CalcCenterLine(this);
            }

            return false;
        }

        private static bool DeleteElementMain(DataCenter dataCenter, DbElementPnt elemPnt, ref List<DbGmElement> gmElemList, ref List<DbElementPnt> elemPntList, ref DbGmElement tempGmElem)
        {
            try
            {
                // The element delete and its re-links run in one transaction, so a failure rolls
                // back every database change made here.
                dataCenter.DBConnection.BeginTransaction();

                // This method returns true whenever no exception is thrown, whatever
                // DeleteElementCore returns.
                DeleteElementCore(dataCenter, elemPnt, ref gmElemList, ref elemPntList, ref tempGmElem);

                dataCenter.DBConnection.CommitTransaction();

                return true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);

                // The error is shown to the user before the transaction is rolled back.
                dataCenter.DBConnection.RollBackTransaction();
            }

            return false;
        }

        /// <summary>
        /// Removes the point at elemIndex together with the element that ends at it, at element row
        /// elemIndex - 1. The element after it is re-linked to start where the removed element
        /// started. Example: with points A, B, C and elements AB and BC, deleting B re-links BC to
        /// start at A and deletes AB and B, leaving A, C and the element AC.
        /// </summary>
        private static bool DeleteElementCore(DataCenter dataCenter, DbElementPnt elemPnt, ref List<DbGmElement> gmElemList, ref List<DbElementPnt> elemPntList, ref DbGmElement tempGmElem)
        {
            if (dataCenter != null && dataCenter.DBConnection != null && elemPnt != null && gmElemList != null)
            {
                var elemIndex = elemPntList.FindIndex(delegate (DbElementPnt input)
                {
                    return input.ElementPntID == elemPnt.ElementPntID;
                });

                // 削除する点を終点とする要素と、次の要素
                int gmIndex = elemIndex - 1;
                var prevGmElem = Util.Find(gmElemList, gmIndex);
                var nextGmElem = Util.Find(gmElemList, gmIndex + 1);

                if (nextGmElem != null)
                {
                    // 次の要素の始点を付け替える
                    nextGmElem.StartPntID = prevGmElem.StartPntID;
                    // The re-linked element is saved right away, inside the caller's transaction.
                    nextGmElem.UpdateToDB(dataCenter.DBConnection);
                }

                if (prevGmElem != null)
                {
                    // The element row is removed from the list only when the computed index is in
                    // range; the database delete does not depend on that.
                    DbGmElement.DeleteFromDB(dataCenter.DBConnection, prevGmElem.GmElementID);
                    if (gmIndex >= 0 && gmIndex < gmElemList.Count)
                    {
                        gmElemList.RemoveAt(gmIndex);
                    }
                }

                // ポインティング情報を削除する
                var delElemPnt = Util.Find(elemPntList, elemIndex);
                if (delElemPnt != null)
                {
                    // The point record is deleted from the database even at index 0; only the list
                    // keeps the start point.
                    DbElementPnt.DeleteFromDB(dataCenter.DBConnection, delElemPnt.ElementPntID, true);
                    // Index 0 is the start point, and it is never removed from the list here.
                    if (elemIndex > 0 && elemIndex < elemPntList.Count)
                    {
                        elemPntList.RemoveAt(elemIndex);
                    }
                }

                return true;
            }

            return false;
        }
        #endregion

        #region 方向角と距離の追加・変更・編集・挿入
        /// <summary>
        /// 方向角と距離挿入前情報チェック
        /// </summary>
        /// <param name="type"></param>
        /// <param name="length"></param>
        /// <param name="r1"></param>
        /// <param name="a"></param>
        /// <param name="r2"></param>
        /// <returns></returns>
        public bool CheckBearingAddData(InputElementType type, Distance length, Distance r1, Distance a, Distance r2)
        {
            return CheckBearingDataMain(type, length, r1, a, r2);
        }

        /// <summary>
        /// Checks the values entered by bearing and distance for one element type. Unlike the
        /// coordinate check, it tests no point or duplicate. A clothoid with a zero parameter shows
        /// an error box, while every other failure shows a warning.
        /// </summary>
        private static bool CheckBearingDataMain(InputElementType type, Distance length, Distance r1, Distance a, Distance r2)
        {
            if (type == InputElementType.Line)
            {
                // A straight or curve entered by bearing and distance must have a positive length.
                if (length <= 0)
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_CheckInputData);
                    return false;
                }
            }
            else if (type == InputElementType.CurveRight || type == InputElementType.CurveLeft)
            {
                if (r1 == Distance.Zero)
                {
                    MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_InvalidRadius);
                    return false;
                }
                // The curve's length is tested after its radius, so a curve with both problems
                // reports only the radius.
                if (length <= 0)
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_CheckInputData);
                    return false;
                }
            }
            else if (type == InputElementType.ClothoidRight || type == InputElementType.ClothoidLeft)
            {
                if (a == Distance.Zero)
                {
                    MesBox.ShowError(Properties.Resources.RoadPlanMessage_InvalidClothoidPrm);
                    return false;
                }

                // 半径計算チェック
                if ((r1 == Distance.Zero) && (r2 == Distance.Zero))
                {
                    MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_InvalidRadius);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 方向角と距離データを追加する（取込後設定挿入用）
        /// </summary>
        /// <param name="editEndElemPnt"></param>
        /// <param name="type"></param>
        /// <param name="coord"></param>
        /// <param name="angle"></param>
        /// <param name="length"></param>
        /// <param name="r1"></param>
        /// <param name="a"></param>
        /// <param name="r2"></param>
        /// <returns></returns>
        public bool AddBearingData(DbElementPnt editEndElemPnt, InputElementType type, SurveyCoordinate coord, Angle angle, Distance length, Distance r1, Distance a, Distance r2)
        {
            // Adds an element entered by bearing and distance, then recomputes the whole line with
            // BearingDistCalc.
            var gmElemList = GmElemList;
            var elemPntList = ElemPntList;

            if (AddElementDataMain(this.DataCenter, editEndElemPnt, coord, ref elemPntList))
            {
                // The point is edited when editEndElemPnt is set, but SetGmElement receives null,
                // so the element is always built as a new last element.
                if (SetGmElement(this.DataCenter, null, elemPntList, type, angle, length, r1, a, r2, ref gmElemList))
                {
                    ElemPntList = elemPntList;
                    GmElemList = gmElemList;

                    // 方向角と距離からリストを再計算する
                    return BearingDistCalc.CalcCenterLine(this);
                }
            }

            return false;
        }

        /// <summary>
        /// 方向角と距離情報を編集する（取込後設定挿入用）
        /// </summary>
        /// <param name="editEndElemPnt"></param>
        /// <param name="type"></param>
        /// <param name="coord"></param>
        /// <param name="angle"></param>
        /// <param name="length"></param>
        /// <param name="r1"></param>
        /// <param name="a"></param>
        /// <param name="r2"></param>
        /// <returns></returns>
        public bool EditBearingData(DbElementPnt editEndElemPnt, InputElementType type, SurveyCoordinate coord, Angle angle, Distance length, Distance r1, Distance a, Distance r2)
        {
            // Edits an element entered by bearing and distance in four steps. First it reads the
            // old end tangent. Then it rebuilds the shape without saving. Next it moves the end
            // point and turns every later element by the change in tangent. Finally it rebuilds
            // with the full fix and saves, then recomputes the line.
            var gmElemList = GmElemList;
            var elemPntList = ElemPntList;

            // 編集先のエレメントから始点を特定
            var roadInfo = (RoadPositionInfo)null;
            // roadInfo holds the end position and tangent computed from the element as it was
            // before this edit.
            if (GetRoadPositionInfo(editEndElemPnt, elemPntList, gmElemList, ref roadInfo))
            {
                // The first pass, with mode false, only rebuilds the element shape. It skips the
                // angle fix and the database write, so the end point can be recomputed from the
                // old tangent before the full pass runs.
                if (SetGmElement(this.DataCenter, editEndElemPnt, elemPntList, type, angle, length, r1, a, r2, ref gmElemList, false))
                {
                    // 編集のため、方向角は既に設定している値から推移で求める必要あり
                    //（参考：AddBearingDataメソッド内の処理）
                    if (UpdateElementDataMain(this.DataCenter, coord, roadInfo.TangentLineAngle, ref editEndElemPnt, ref elemPntList, ref gmElemList))
                    {
                        // The second pass runs the angle fix and the length update on the element,
                        // now linked to the updated point.
                        if (SetGmElement(this.DataCenter, editEndElemPnt, elemPntList, type, angle, length, r1, a, r2, ref gmElemList))
                        {
                            ElemPntList = elemPntList;
                            GmElemList = gmElemList;

                            return BearingDistCalc.CalcCenterLine(this);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 座標位置情報を取得
        /// </summary>
        private static bool GetRoadPositionInfo(DbElementPnt editEndElemPnt, List<DbElementPnt> elemPntList, List<DbGmElement> gmElemList, ref RoadPositionInfo roadInfo)
        {
            // 編集対象エレメント情報（終点情報）から開始点情報を求める
            var elemPntID = editEndElemPnt.ElementPntID;
            // The element ending at the edited point sits one row before it, because element i
            // ends at point i + 1. Example: the point at row 3 ends element 2. A point that is not
            // found gives -1 - 1 = -2, which fails the range test.
            var index = elemPntList.FindIndex(delegate (DbElementPnt input)
            {
                return input.ElementPntID == elemPntID;
            }) - 1;

            if (index >= 0 && index < gmElemList.Count)
            {
                var gmElem = gmElemList[index];

                // 開始点の座標情報、方向角情報を取得する
                roadInfo = CalcEndPoint(gmElem, elemPntList);
                if (roadInfo != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 座標値、点情報の更新（DB、画面リスト）
        /// </summary>
        private static bool UpdateElementDataMain(DataCenter dataCenter,
                                            SurveyCoordinate coord,
                                            Angle orgTangentLineAngle,
                                            ref DbElementPnt elemPnt,
                                            ref List<DbElementPnt> elemPntList,
                                            ref List<DbGmElement> gmElemList)
        {
            // The four-argument overload stores the point and its list row; this overload then
            // works out how far the end tangent turned.
            if (UpdateElementDataMain(dataCenter, coord, ref elemPnt, ref elemPntList))
            {
                // リストの更新
                var id = elemPnt.ElementPntID;
                var beforeElemPntIndex = elemPntList.FindIndex(delegate (DbElementPnt input)
                {
                    return input.ElementPntID == id;
                }) - 1;

                // 編集対象エレメント情報（終点情報）から開始点情報を求める
                //  編集対象のため、編集前終点座標情報を元に、コピーした「接線角度から方向角」を
                //  再算出して再設定する
                if (beforeElemPntIndex >= 0 && beforeElemPntIndex < gmElemList.Count)
                {
                    // Example: if the old end tangent was 30 and the new one is 42, every element
                    // after the edited one has its tangent increased by 12.
                    var gmElem = gmElemList[beforeElemPntIndex];

                    // 開始点の座標情報、方向角情報を取得する
                    var afterRoadInfo = CalcEndPoint(gmElem, elemPntList);

                    // 更新する接線角度を求める
                    var diffTangentAngle = afterRoadInfo.TangentLineAngle - orgTangentLineAngle;

                    // 編集した終点以降の要素（終点）の座標を再計算する
                    CalcElementCoordTangentangle(afterRoadInfo, beforeElemPntIndex + 1, diffTangentAngle, ref gmElemList);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 編集以降の要素（終点）の座標値を再計算する
        ///  接線方向を更新する
        /// </summary>
        private static bool CalcElementCoordTangentangle(RoadPositionInfo roadInfo, int index, Angle diffTangentAngle, ref List<DbGmElement> gmElemList)
        {
            // 編集エレメント以降の変更数は、変更無し対象を除いた数分
            if (index != gmElemList.Count)
            {
                // まず座標は編集した終点座標
                var startCoord = roadInfo.CenterCoord;

                // 方向角は1つ前の要素の、方向角＋「編集前との接線角度差」
                for (int i = index; i < gmElemList.Count; i++) 
                {
                    DbGmElement gmElem = gmElemList[i];

                    // Each element starts where the one before it ended, so startCoord carries the
                    // end of each recalculated element into the next one.
                    startCoord = CalcNextElement(startCoord, diffTangentAngle, ref gmElem).CenterCoord;
                }

                return true;
            }

            // false here only means that the edited element was the last one and nothing needed
            // shifting.
            return false;
        }

        /// <summary>
        /// Turns the element's tangent by the difference, normalizes it, and computes the element's
        /// end from startCoord. The element is changed in place.
        /// </summary>
        private static RoadPositionInfo CalcNextElement(Coordinate startCoord, Angle diffTangentAngle, ref DbGmElement gmElem)
        {
            // A temporary point carries just the start coordinate that
            // BearingDistCalc.CalcNextElement needs; it is never stored.
            DbElementPnt startElemPnt = new DbElementPnt();
            startElemPnt.CoordValue = startCoord;

            // 編集エレメント以降の変更を行うため、「編集前との接線角度差」分　接線角度を差し替え
            gmElem.TangentAngle += diffTangentAngle;
            // Adding the difference can push the angle past a full turn, so it is normalized
            // before the end position is computed.
            gmElem.TangentAngle = Angle.Normalization(gmElem.TangentAngle);

            // 差した接線方向より座標を再計算する
            var roadInfo = BearingDistCalc.CalcNextElement(startElemPnt, gmElem);

            return roadInfo;
        }

        /// <summary>
        /// 方向角と距離から座標を計算する
        /// </summary>
        /// <param name="editGmElem"></param>
        /// <param name="index"></param>
        /// <param name="type"></param>
        /// <param name="angle"></param>
        /// <param name="length"></param>
        /// <param name="r1"></param>
        /// <param name="a"></param>
        /// <param name="r2"></param>
        public RoadPositionInfo CalcBearingData(DbGmElement editGmElem, int index, InputElementType type, Angle angle, Distance length, Distance r1, Distance a, Distance r2)
        {
            // Previews the end point of an element entered by bearing and distance, without saving
            // anything. A new element is shaped from the input, placed after the right element or
            // at the edited element's start, and its end is computed. null is returned when a step
            // fails or the end lies more than 10000 past the line's start distance.
            var gmElem = new DbGmElement();
            
            if (SetGmElement(type, length, r1, a, r2, ref gmElem)) 
            {
                if (GetGmElement(this.DataCenter, editGmElem, index, angle, GmElemList, ElemPntList, ref gmElem))
                {
                    var roadInfo = CalcEndPoint(gmElem, ElemPntList);

                    if (CheckElementLength(this.DataCenter, roadInfo))
                    {
                        return roadInfo;
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// Sets only the shape values and direction on a detached element that has no points yet.
        /// The index argument is always 0 here.
        /// </summary>
        private static bool SetGmElement(InputElementType type, Distance length, Distance r1, Distance a, Distance r2, ref DbGmElement gmElem)
        {
            if (gmElem != null)
            {
                var index = 0;

                // The straight branch leaves TangentAngleInputed as it was, unlike the other two
                // branches.
                if (type == InputElementType.Line)
                {
                    ElementCalc.SetStraightLine(ref gmElem, length, index);
                }
                else if (type == InputElementType.CurveRight || type == InputElementType.CurveLeft)
                {
                    var direction = type == InputElementType.CurveRight ? DirectionType.CW : DirectionType.CCW;

                    gmElem.Direction = direction;

                    ElementCalc.SetCurveLine(ref gmElem, r1, length, index);

                    gmElem.TangentAngleInputed = false; // 角度入力フラグ
                }
                else if (type == InputElementType.ClothoidRight || type == InputElementType.ClothoidLeft)
                {
                    var direction = type == InputElementType.ClothoidRight ? DirectionType.CW : DirectionType.CCW;
                    
                    gmElem.Direction = direction;
                    
                    ElementCalc.SetClothoidLine(ref gmElem, r1, a, r2, index);

                    gmElem.TangentAngleInputed = false; // 角度入力フラグ
                }

                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Decides where the preview element starts. An edit copies the edited element's start
        /// distance and start point. An insert at index starts after the element at index - 2, and
        /// index -1 means after the last element.
        /// </summary>
        private static bool GetGmElement(DataCenter dataCenter, DbGmElement editGmElem, int index, Angle angle, List<DbGmElement> gmElemList, List<DbElementPnt> elemPntList,ref DbGmElement gmElem)
        {
            if (dataCenter != null && gmElem != null && gmElemList != null && elemPntList != null)
            {
                if (editGmElem != null)
                {
                    gmElem.CumulativeDist = editGmElem.CumulativeDist;
                    gmElem.StartPntID = editGmElem.StartPntID;
                    gmElem.TangentAngle = angle;
                }
                else
                {
                    // Example: index 3 starts the new element at the end of element 1.
                    if (index != -1)
                    {
                        // The index counts list rows that include the start point, so index - 2
                        // gives the element just before the insert position. A result below zero
                        // falls through to the start point in SetupGmElementStartItem.
                        SetupGmElementStartItem(dataCenter, index - 2, angle, gmElemList, elemPntList, ref gmElem);
                    }
                    else
                    {
                        // Example: with four elements, the appended element starts at the end of
                        // element 3.
                        SetupGmElementStartItem(dataCenter, gmElemList.Count - 1, angle, gmElemList, elemPntList, ref gmElem);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets start distance, start point id and tangent angle on gmElem, taken from the element
        /// at index or from the line's start when there is none. It returns true whenever
        /// dataCenter is set, even if neither source exists and gmElem is left unchanged.
        /// </summary>
        private static bool SetupGmElementStartItem(DataCenter dataCenter, int index, Angle angle, List<DbGmElement> gmElemList, List<DbElementPnt> elemPntList, ref DbGmElement gmElem)
        {
            if (dataCenter != null)
            {
                var gmElem1 = Util.Find(gmElemList, index);
                if (gmElem1 != null)
                {
                    // Example: element 1 starting at 40 with length 60 makes the new element start
                    // at 100, at element 1's end point.
                    gmElem.CumulativeDist = gmElem1.CumulativeDist + gmElem1.Length;
                    gmElem.StartPntID = gmElem1.EndPntID;
                    gmElem.TangentAngle = angle;
                }
                else
                {
                    // With no element before it, the new element starts at the line's start point
                    // and start distance.
                    var elemPnt1 = Util.Find(elemPntList, 0);
                    if (elemPnt1 != null)
                    {
                        gmElem.CumulativeDist = dataCenter.Horizontal.CumulativeDist;
                        gmElem.StartPntID = elemPnt1.ElementPntID;
                        gmElem.TangentAngle = angle;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 始点から先のエレメント情報より、終点情報を計算する
        /// </summary>
        /// <param name="gmElem"></param>
        /// <returns></returns>
        private static RoadPositionInfo CalcEndPoint(DbGmElement gmElem, List<DbElementPnt> elemPntList)
        {
            // Finds the element's start point by StartPntID and lets BearingDistCalc compute where
            // the element ends. It returns null when the start point is not in the list.
            if (gmElem != null && elemPntList != null)
            {
                var elemPnt = elemPntList.Find(delegate (DbElementPnt input)
                {
                    return input.ElementPntID == gmElem.StartPntID;
                });

                // 始点より次のエレメント情報を作る
                if (elemPnt != null)
                {
                    return BearingDistCalc.CalcNextElement(elemPnt, gmElem);
                }
            }

            return null;
        }

        /// <summary>
        /// エレメント長さのチェック（10キロメートル以内）
        /// </summary>
        /// <param name="roadInfo"></param>
        /// <returns></returns>
        private static bool CheckElementLength(DataCenter dataCenter, RoadPositionInfo roadInfo)
        {
            // Example: a line starting at 500 accepts element ends up to 10500; an end at
            // 10500.001 shows the warning.
            if (dataCenter != null && dataCenter.Horizontal != null && roadInfo != null)
            {
                // The end of the element may lie at most 10000 past the start cumulative distance
                // of the line.
                var maxCumulative = dataCenter.Horizontal.CumulativeDist + 10000; // 10キロメートル以内
                if (roadInfo.CumulativeDist > maxCumulative) // 累加距離で多角的に判定する
                {
                    MesBox.ShowWarning(Properties.Resources.RoadManagerMessage_OverRoadLength);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 挿入用に接線角度を算出
        /// 「方向角」と「接線角度」の二角度がありますが、
        /// 編集コントロールでは「接線角度」を表示しています。
        /// 中心線計算するときは「方向角」が必要なため、
        /// それまで求めた要素の「方向角」は終点座標より求める
        /// </summary>
        public static Angle CalcBearingTangentAngle(DataCenter dataCenter, int index)
        {
            // DB情報として元の角度を取得
            var gmElemList = DbGmElement.GetGmElementListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
            // An index of -1 means the end of the line, so the last stored element is used.
            if (gmElemList != null && index == -1)
            {
                index = gmElemList.Count - 1;
            }

            // The element list is read straight from the database, so it holds what was last
            // saved, not unsaved changes in GmElemList.
            var gmElem = Util.Find(gmElemList, index);
            if (gmElem != null)
            {
                var elemPnt = DbElementPnt.SearchDB(dataCenter.DBConnection, gmElem.EndPntID);

                if (elemPnt != null)
                {
                    // 挿入ポイントから先の接線角度を求める
                    var roadInfo = BearingDistCalc.CalcNextElement(elemPnt, gmElem);

                    if (roadInfo != null)
                    {
                        // The tangent after the element is normalized before it is returned to the
                        // edit control.
                        return Angle.Normalization(roadInfo.TangentLineAngle);
                    }
                }
            }
            else
            {
                // With no element at that index, the line's own tangent angle is returned. This
                // also happens when the list is empty.
                return dataCenter.Horizontal.TangentAngle;
            }

            // DataEmpty means that the element was found but its end point could not be loaded or
            // its end position could not be computed.
            return Angle.DataEmpty;
        }

        #endregion

        #region IPの追加、編集、挿入、削除

        /// <summary>
        /// IP追加の前情報チェック
        /// </summary>
        public bool CheckIPAddData(DbPI pi, SurveyCoordinate coord, Distance a1, Distance radius, Distance a2, HairpinType hairpinType)
        {
            // An IP with PI_ID 0 is new and has no row to exempt, so index stays -1 and every IP
            // is compared.
            int index = -1;
            if (pi != null && pi.PI_ID != 0 && IPList != null)
            {
                index = IPList.FindIndex(delegate (DbPI input)
                {
                    return input.PI_ID == pi.PI_ID;
                });
            }

            return CheckIPInsertDataMain(this.Method, coord, index, a1, radius, a2, hairpinType, ElemPntList, IPList);
        }

        public bool CheckIPInsertData(SurveyCoordinate coord, int index, Distance a1, Distance radius, Distance a2, HairpinType hairpinType)
        {
            return CheckIPInsertDataMain(this.Method, coord, index, a1, radius, a2, hairpinType, ElemPntList, IPList);
        }

        /// <summary>
        /// Checks an IP entry in this order: coordinate validity, that a hairpin has some curve
        /// values, a repeated name among the other IPs and against the start point, and, in IPCoord
        /// mode only, a repeated coordinate among the IPs and against the start point.
        /// </summary>
        private static bool CheckIPInsertDataMain(HorizontalMethod method, SurveyCoordinate coord, int index, Distance a1, Distance radius, Distance a2, HairpinType hairpinType, List<DbElementPnt> elemPntList, List<DbPI> ipList)
        {
            if (coord != null)
            {
                // 地点情報
                if (!(StationCoordCheckTool.CheckCoordinate(coord, Properties.Resources.RoadPlanMessage_SelectIPPoint)))
                {
                    return false;
                }

                // 曲線要素情報
                if (a1 == 0 && radius == 0 && a2 == 0 && hairpinType != HairpinType.None)
                {
                    // A hairpin needs at least one of A1, radius or A2 to be non-zero; with all
                    // three at zero it is refused.
                    MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_InputCurveWhenHairpin);
                    return false;
                }

                // 他のエレメントと点名重複チェック
                if (IsExistSameName(coord.PointName, ipList, index))
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                    return false;
                }

                var elemPnt0 = Util.Find(elemPntList, 0);
                if (elemPnt0 != null)
                {
                    // The start point is not in the IP list, so its name is compared separately,
                    // and it has no exempt row.
                    if (coord.PointName == elemPnt0.PointCtrl.PointName)
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                        return false;
                    }
                }

                // 未知点方式のみ
                if (method == HorizontalMethod.IPCoord)
                {
                    // 座標値重複チェック
                    if (IsExistSameCoordinateValue(coord.Coordinate, ipList, index))
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                        return false;
                    }

                    // 起点座標と同じ場合は、NG
                    if (elemPnt0 != null)
                    {
                        if (RoundCalc.Equals2D(coord.Coordinate, elemPnt0.CoordValue))
                        {
                            MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                            return false;
                        }
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// 選択したエレメントから方向角と距離入力で、以降の座標を求める
        /// </summary>
        public bool AddIPCoordData(DbPI editElemPnt, SurveyCoordinate coord, Distance a1, Distance radius, Distance a2, HairpinType hairpinType)
        {
            // 追加の場合
            // 入力元の要素タイプと　　交角/距離　は　未入力
            InputElementType inputType = InputElementType.Line;
            // Entry by coordinate leaves the intersection angle and distance empty and uses Line
            // as the type, so SetIPPrm keeps the sign of the angle unchanged.
            Angle ia = Angle.DataEmpty;
            Distance ipLength = Distance.DataEmpty;

            return (AddIPAngleData(editElemPnt, coord, a1, radius, a2, hairpinType, inputType, ia, ipLength));
        }

        /// <summary>
        /// 曲線計算式で交角と距離から、以降の座標を求める
        /// </summary>
        public bool AddIPAngleData(DbPI editElemPnt, SurveyCoordinate coord, Distance a1, Distance radius, Distance a2, HairpinType hairpinType, InputElementType inputType, Angle ia, Distance ipLength)
        {
            var ipList = IPList;

            // Only IPList is written back; the points are passed in but not changed here.
            if (AddIPDataMain(this.DataCenter, editElemPnt, coord, a1, radius, a2, hairpinType, inputType, ia, ipLength, ElemPntList, ref ipList))
            {
                IPList = ipList;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses editElemPnt when it is an existing IP (PI_ID not 0), otherwise a new record. It
        /// fills the record from the inputs, then either adds it to the database and the end of the
        /// list, or updates it in the database and in its list row.
        /// </summary>
        private static bool AddIPDataMain(DataCenter dataCenter, DbPI editElemPnt, SurveyCoordinate coord, Distance a1, Distance radius, Distance a2, HairpinType hairpinType, InputElementType inputType, Angle ia, Distance ipLength, List<DbElementPnt> elemPntList, ref List<DbPI> ipList)
        {
            if (dataCenter != null && dataCenter.DBConnection != null && dataCenter.Horizontal != null && coord != null)
            {
                var ip = new DbPI();
                // An edit target with PI_ID 0 is treated as new, and a fresh record is stored
                // instead of it.
                ip = editElemPnt != null && editElemPnt.PI_ID != 0 ? editElemPnt : ip;

                if (ip != null)
                {
                    SetIPPrm(dataCenter.Horizontal, coord, a1, radius, a2, hairpinType, inputType, ia, ipLength, ref ip);

                    if (ip.PI_ID == 0)
                    {
                        ip.AddToDB(dataCenter.DBConnection);
                        // The new IP's id is written back into coord so the caller can refer to
                        // the stored record.
                        coord.CoordID = ip.PI_ID;
                        ipList.Add(ip);
                    }
                    else
                    {
                        var index = ipList.FindIndex(delegate(DbPI input) {
                            return input.PI_ID == ip.PI_ID;
                        });
                        if (index >= 0)
                        {
                            // The edited IP replaces the entry with the same PI_ID at the same
                            // position; the old entry is pushed to index + 1 and removed.
                            ipList.Insert(index, ip);
                            ipList.RemoveAt(index + 1);
                        }
                        // The database row is updated even when the IP is not found in the list.
                        ip.UpdateToDB(dataCenter.DBConnection);
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 選択したエレメントから方向角と距離入力で、以降の座標を求める
        /// </summary>
        public bool InsertIPCoord(SurveyCoordinate coord, Distance a1, Distance radius, Distance a2, HairpinType hairpinType, int index)
        {
            // 入力元の要素タイプと　　交角/距離　は　未入力
            InputElementType inputType = InputElementType.Line;
            Angle ia = Angle.DataEmpty;
            Distance ipLength = Distance.DataEmpty;

            return InsertIPAngle(coord, a1, radius, a2, hairpinType, inputType, ia, ipLength, index);
        }

        /// <summary>
        /// 曲線計算式で交角と距離から、以降の座標を求める
        /// </summary>
        public bool InsertIPAngle(SurveyCoordinate coord, Distance a1, Distance radius, Distance a2, HairpinType hairpinType, InputElementType inputType, Angle ia, Distance ipLength, int index)
        {
            // IPList is replaced here by a list read fresh from the database, so the write-back is
            // what lets the instance see the new order.
            var ipList = IPList;

            if (InsertIPListMain(this.DataCenter, this.Method, coord, a1, radius, a2, hairpinType, inputType, ia, ipLength, index, ElemPntList, ref ipList))
            {
                IPList = ipList;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores the new IP at the end, then moves its contents down by swapping values with each
        /// neighbour in the database, and finally reloads the list sorted by PI_ID. The records
        /// keep their ids and only their contents move, so the PI_ID order becomes the new road
        /// order.
        /// </summary>
        private static bool InsertIPListMain(DataCenter dataCenter, HorizontalMethod method, SurveyCoordinate coord, Distance a1, Distance radius, Distance a2, HairpinType hairpinType, InputElementType inputType, Angle ia, Distance ipLength, int index, List<DbElementPnt> elemPntList, ref List<DbPI> ipList)
        {
            if (dataCenter != null && dataCenter.DBConnection != null && dataCenter.Horizontal != null && coord != null)
            {
                var ip = new DbPI();
                if (ip != null)
                {
                    SetIPPrm(dataCenter.Horizontal, coord, a1, radius, a2, hairpinType, inputType, ia, ipLength, ref ip);

                    ip.AddToDB(dataCenter.DBConnection);
                    coord.CoordID = ip.CoordID;

                    ipList.Add(ip);

                    // データベースに新規に挿入して、他のモノをシフトする
                    int icount = ipList.Count - index;
                    // Example: four IPs plus the new one give a count of 5. With index 2, icount
                    // is 3, so SwapIP runs at rows 4, 3 and 2, and the new data ends in row 1, one
                    // below index.
                    for (int i = 0; i < icount; i++)
                    {
                        int j = ipList.Count - 1 - i;
                        // 1個後ろに移動する
                        SwapIP(dataCenter, j, ref ipList);
                    }

                    // 並び変えたものを、DBからもう一度取得し直す
                    ipList = DbPI.GetPIListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                    // The reloaded list is sorted by PI_ID, the same order the constructor uses
                    // for IPList.
                    ipList.Sort(CompareByID);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies the point data and curve values into cd and sets its IP type and direction from
        /// the hairpin choice. Example: a left clothoid entered with an angle of 35 stores IA as
        /// -35.
        /// </summary>
        private static bool SetIPPrm(DbHorizontal horizontal, SurveyCoordinate coord, Distance a1, Distance radius, Distance a2, HairpinType hairpinType, InputElementType inputType, Angle ia, Distance ipLength, ref DbPI cd)
        {
            if (horizontal != null && coord != null && cd != null)
            {
                cd.CoordValue = coord.Coordinate;
                cd.PointCtrl.PointName = coord.PointName;
                cd.PointCtrl.FCode = coord.PointCode;
                cd.Note = coord.Note;
                cd.A1 = a1;
                cd.A2 = a2;
                cd.R = radius;
                if (hairpinType != HairpinType.None)
                {
                    cd.IPType = IPType.Hairpin;
                    // A hairpin IP gets a turn direction; a normal IP has none.
                    cd.Direction = hairpinType == HairpinType.HairpinLeft ? DirectionType.CCW : DirectionType.CW;
                }
                else
                {
                    cd.IPType = IPType.Normal;
                    cd.Direction = null;
                }

                // HorizontalID
                cd.HorizontalID = horizontal.HorizontalID;
                cd.Distance = ipLength;

                // 開始点情報から、円を求める
                // 円の交差コント座標情報から
                // クロソイド・直線を求める
                var d = 1;      // 右カーブをベースとして
                // Line, End and any other type leave d at 1.
                switch (inputType)
                {
                    case InputElementType.CurveRight:
                    case InputElementType.ClothoidRight:
                        d = 1;
                        break;
                    case InputElementType.CurveLeft:
                    case InputElementType.ClothoidLeft:
                        d = -1;
                        break;
                }
                // A left curve or left spiral stores the intersection angle with a negative sign,
                // and everything else keeps the sign as entered.
                cd.IA = d * ia;
                
                return true;
            }

            return false;
        }


        /// <summary>
        /// Exchanges the contents of rows index and index - 1 while each row keeps its own record
        /// id. Fresh copies are loaded from the database by id, given the other row's values,
        /// saved, and put back into the list.
        /// </summary>
        private static bool SwapIP(DataCenter dataCenter, int index, ref List<DbPI> ipList)
        {
            if (dataCenter != null && dataCenter.DBConnection != null && ipList != null)
            {
                var curDbPI = Util.Find(ipList, index);
                var prevDbPI = Util.Find(ipList, index - 1);

                if (curDbPI != null && prevDbPI != null)
                {
                    // 入れ替える
                    var cp1 = CopyIP(dataCenter, curDbPI, prevDbPI);
                    var cp2 = CopyIP(dataCenter, prevDbPI, curDbPI);

                    cp1.UpdateToDB(dataCenter.DBConnection);
                    cp2.UpdateToDB(dataCenter.DBConnection);

                    // 戻り値リストにも反映しておく。
                    ipList[index] = cp1;
                    ipList[index - 1] = cp2;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the stored record for ip1, loaded by PI_ID, with every field listed below taken
        /// from ip2. The id, HorizontalID and any field not listed keep ip1's stored values. It
        /// returns null when the record is not found.
        /// </summary>
        private static DbPI CopyIP(DataCenter dataCenter, DbPI ip1, DbPI ip2)
        {
            var cp = (DbPI)null;
            if (dataCenter != null && dataCenter.DBConnection != null && ip1 != null && ip2 != null)
            {
                cp = DbPI.SearchDB(dataCenter.DBConnection, ip1.PI_ID);
                if (cp != null)
                {
                    cp.A1 = ip2.A1;
                    cp.A2 = ip2.A2;
                    cp.CoordValue = ip2.CoordValue;
                    cp.DataSource = ip2.DataSource;
                    cp.Direction = ip2.Direction;
                    cp.Distance = ip2.Distance;
                    cp.IA = ip2.IA;
                    cp.IPType = ip2.IPType;
                    cp.Note = ip2.Note;
                    cp.PointCtrl = ip2.PointCtrl;
                    cp.PointType = ip2.PointType;
                    cp.R = ip2.R;
                }
            }

            return cp;
        }

        /// <summary>
        /// IP情報を削除する（取込後設定挿入用）
        /// </summary>
        public async Task<bool> DeleteIPData(DbPI ip)
        {
            // After the delete, the line is rebuilt from the remaining IPs and the derived data is
            // stored again. Both steps run only after the lists are written back, since both
            // receive this instance.
            var elemPntList = ElemPntList;
            var ipList = IPList;

            if (DeleteIPMain(this.DataCenter, ip, ref ipList, ref elemPntList))
            {
                ElemPntList = elemPntList;
                IPList = ipList;

                // IPCalc.CalcCenterLine is awaited, and CreateDataAddToDB runs only when it
                // succeeds.
                if (await IPCalc.CalcCenterLine(this))
                {
                    return IPCalc.CreateDataAddToDB(this);
                }
            }

            return false;
        }

        /// <summary>
        /// IP情報を削除する
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="ip"></param>
        /// <param name="ipList"></param>
        /// <param name="elemPntList"></param>
        /// <returns></returns>
        private static bool DeleteIPMain(DataCenter dataCenter, DbPI ip, ref List<DbPI> ipList, ref List<DbElementPnt> elemPntList)
        {
            if (dataCenter != null && dataCenter.DBConnection != null)
            {
                try
                {
                    // The IP delete runs in one transaction. An exception shows the error, rolls
                    // back and returns false.
                    dataCenter.DBConnection.BeginTransaction();

                    var result = DeleteIPCore(dataCenter, ip, ref ipList, ref elemPntList);

                    dataCenter.DBConnection.CommitTransaction();

                    // DeleteIPCore's result is returned after the commit, so a false result still
                    // commits any deletes that ran.
                    return result;
                }
                catch (Exception ex)
                {
                    MesBox.ShowUnexpected(ex);

                    dataCenter.DBConnection.RollBackTransaction();
                }
            }

            return false;
        }

        /// <summary>
        /// IP情報を削除する
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="ip"></param>
        /// <param name="ipList"></param>
        /// <param name="elemPntList"></param>
        /// <returns></returns>
        private static bool DeleteIPCore(DataCenter dataCenter, DbPI ip, ref List<DbPI> ipList, ref List<DbElementPnt> elemPntList)
        {
            // 中心線要素情報をすべて削除する
            if (dataCenter != null && ip != null && ip.PI_ID > 0)
            {
                // All elements are deleted before the IP, because they are rebuilt from the IP
                // list later.
                if (DeleteGmElementFromDB(dataCenter))
                {
                    // ポインティング情報、)PI情報を削除する
                    //  ポインティング情報は、要素情報から求めているので、PI情報も作り直しが必要なため、IPエレメントはその都度削除する
                    if (ip != null && elemPntList != null)
                    {
                        var elemPnt = elemPntList.Find(delegate (DbElementPnt elem)
                        {
                            // The point that belongs to the IP is found by both its name and its
                            // 2D coordinate.
                            return CompareByCoordPointName(elem, ip);
                        });
                        if (elemPnt != null)
                        {
                            // The matching point is removed from both the database and the list; a
                            // missing point does not stop the IP delete.
                            elemPnt.DeleteFromDB(dataCenter.DBConnection);
                            elemPntList.Remove(elemPnt);
                        }

                        ip.DeleteFromDB(dataCenter.DBConnection);

                        // 戻り値リストからも、IPを削除する
                        int index = ipList.FindIndex(delegate (DbPI input)
                        {
                            return input.PI_ID == ip.PI_ID;
                        });
                        if (index >= 0)
                        {
                            ipList.RemoveAt(index);
                        }
                        // true once the IP record delete ran, even when its row was not found in
                        // the list.
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region 補正機能
        /// <summary>
        /// 追加後の最終判定
        /// リスト上の座標を再チェック
        /// </summary>
        public bool CheckFinalSameNameOrSameCoordinate()
        {
            // 同一点名と同一座標の再チェック
            return (CheckFinalSameNameOrSameCoordinate(Method, ElemPntList, IPList));
        }

        /// <summary>
        /// In element and bearing modes, every point is checked against all the others for a
        /// repeated coordinate or name. In the other modes, the start point is checked against the
        /// IPs and each IP against the others, with coordinates compared only in IPCoord. It stops
        /// at the first duplicate and shows a warning.
        /// </summary>
        private static bool CheckFinalSameNameOrSameCoordinate(HorizontalMethod method, List<DbElementPnt> elemPntList, List<DbPI> ipList)
        {
            int i;
            DbElementPnt elem;
            
            // 要素結果リスト走査
            if (method == HorizontalMethod.BearingDist || method == HorizontalMethod.Element)
            {
                if (elemPntList != null)
                {
                    for (i = 0; i < elemPntList.Count; i++)
                    {
                        elem = elemPntList[i];
                        if (elem != null)
                        {
                            // Passing i as the exempt index skips the point itself, so only a
                            // second point with the same value counts as a duplicate.
                            if (IsExistSameCoordinateValue(elem.CoordValue, elemPntList, i))
                            {
                                MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                                return false;
                            }
                            else if (IsExistSameName(elem.PointCtrl.PointName, elemPntList, i))
                            {
                                MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                                return false;
                            }
                        }
                    }
                }

                return true;
            }

            var elem1 = Util.Find(elemPntList, 0);
            if (elem1 != null && ipList != null)
            {
                // 同一座標との重複は、未知点方式のみ
                if (method == HorizontalMethod.IPCoord && IsExistSameCoordinateValue(elem1.CoordValue, ipList))
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                    return false;
                }

                // 同一点名との重複は、未知点以外
                if (method == HorizontalMethod.IPAngDist || method == HorizontalMethod.IPCoord)
                {
                    if (IsExistSameName(elem1.PointCtrl.PointName, ipList))
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                        return false;
                    }
                }
            }

            if (ipList != null)
            {
                for (i = 0; i < ipList.Count; i++)
                {
                    var coord = Util.Find(ipList, i);
                    if (coord != null)
                    {
                        // 同一座標との重複は、未知点方式のみ
                        if (method == HorizontalMethod.IPCoord && IsExistSameCoordinateValue(coord.CoordValue, ipList, i))
                        {
                            MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                            return false;
                        }

                        // 同一点名との重複は、未知点以外
                        if (method == HorizontalMethod.IPAngDist || method == HorizontalMethod.IPCoord)
                        {
                            if (IsExistSameName(coord.PointCtrl.PointName, ipList, i))
                            {
                                MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// 点名存在チェック
        /// </summary>
        public bool ExistSameName(SurveyCoordinate coord, int index)
        {
            return (ExistSameNameMain(this.Method, coord, index, ElemPntList, IPList));
        }

        /// <summary>
        /// Checks a name and then a coordinate for duplicates, treating index as the row being
        /// edited. It returns true when the entry is acceptable, and false after showing a warning.
        /// In element and bearing modes the name must also not be empty. In the IP modes nothing is
        /// compared when there is no start point.
        /// </summary>
        private static bool ExistSameNameMain(HorizontalMethod method, SurveyCoordinate coord, int index, List<DbElementPnt> elemPntList, List<DbPI> ipList)
        {
            bool ret = false;
            if (coord != null)
            {
                // The start point is read once here and used by both the name check and the
                // coordinate check.
                var elem1 = Util.Find(elemPntList, 0);
                if (method == HorizontalMethod.BearingDist || method == HorizontalMethod.Element)
                {
                    if (string.IsNullOrEmpty(coord.PointName))
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_InputPointName);
                        return false;
                    }
                    ret = IsExistSameName(coord.PointName, elemPntList, index);
                }
                else
                {
                    if (elem1 != null)
                    {
                        // Index 0 is the start point being edited, so a match with its own name is
                        // not a duplicate.
                        if (coord.PointName == elem1.PointCtrl.PointName && index != 0)
                        {
                            // Example: editing the IP at screen row 2 compares its name with the
                            // start point, then with ipList while skipping IP row 1.
                            ret = true;
                        }
                        else
                        {
                            // ipList does not contain the start point, so the row index is one
                            // less than the screen index.
                            ret = IsExistSameName(coord.PointName, ipList, index - 1);
                        }
                    }
                }

                // エラー
                if (ret)
                {
                    // A repeated name gets its own message, separate from the one for a repeated
                    // coordinate.
                    MesBox.ShowWarning(Properties.Resources.DataOperationMessage_FailRecordSameName);
                    return false;
                }

                if (method == HorizontalMethod.BearingDist || method == HorizontalMethod.Element)
                {
                    ret = IsExistSameCoordinateValue(coord.Coordinate, elemPntList, index);
                }
                else if (method == HorizontalMethod.IPCoord)
                {
                    if (elem1 != null)
                    {
                        // The start point may keep its own coordinate while it is being edited at
                        // index 0.
                        if (RoundCalc.Equals2D(coord.Coordinate, elem1.CoordValue) && index != 0)
                        {
                            ret = true;
                        }
                        else
                        {
                            ret = IsExistSameCoordinateValue(coord.Coordinate, ipList, index - 1);
                        }
                    }
                }
                else
                {
                    // In IPAngDist, coordinates follow from angle and distance, so they are not
                    // checked for duplicates.
                    ret = false;
                }

                // 同一座標値としてエラー
                if (ret)
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_AlreadySamePoint);
                    return false;
                }
            }

            // ret is false whenever this line is reached, so true comes back; a null coord also
            // returns true.
            return (!ret);
        }


        /// <summary>
        /// 指定エレメントの削除
        /// </summary>
        public bool DeleteElementFromDB(DbElementPnt el)
        {
            return DeleteElementFromDB(this.DataCenter, el);
        }

        /// <summary>
        /// Deletes one point record by ElementPntID, passing true as the third argument of
        /// DbElementPnt.DeleteFromDB. It returns false when there is no connection or no point.
        /// </summary>
        internal static bool DeleteElementFromDB(DataCenter dataCenter, DbElementPnt el)
        {
            bool ret = false;
            if (dataCenter != null && dataCenter.DBConnection != null && el != null)
            {
                //データベースからポインティング情報を削除する
                ret = DbElementPnt.DeleteFromDB(dataCenter.DBConnection, el.ElementPntID, true);
            }

            return ret;
        }

        /// <summary>
        /// 中心線要素情報をすべて削除する
        /// </summary>
        public bool ClearGmElement()
        {
            return DeleteGmElementFromDB(this.DataCenter);
        }
        /// <summary>
        /// Returns true even when no elements were found to delete.
        /// </summary>
        internal static bool DeleteGmElementFromDB(DataCenter dataCenter)
        {
            bool ret = false;
            if (dataCenter != null && dataCenter.DBConnection != null && dataCenter.Horizontal != null)
            {
                // Elements are read fresh from the database for the current line, so GmElemList
                // itself is neither read nor cleared here.
                var gmElemList = DbGmElement.GetGmElementListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                if (gmElemList != null)
                {
                    foreach (var gmElem in gmElemList)
                    {
                        gmElem.DeleteFromDB(dataCenter.DBConnection);
                    }
                }
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 中心線要素に紐づくポインティング情報を要素リストから求める。
        /// </summary>
        public bool AddSortElementList(List<DbGmElement> gmList, ref List<DbElementPnt> elemList)
        {
            return GetElementPntListFromGmElementList(this.DataCenter, gmList, ref elemList);
        }
        /// <summary>
        /// Rebuilds the point list in road order: each element's start point in list order, then
        /// the last element's end point, then any other stored point of the same line not yet
        /// listed. A given elemList is cleared and reused; a null one is created.
        /// </summary>
        private static bool GetElementPntListFromGmElementList(DataCenter dataCenter, List<DbGmElement> gmList, ref List<DbElementPnt> elemList)
        {
            if (dataCenter != null && gmList != null)
            {
                if (elemList == null)
                {
                    elemList = new List<DbElementPnt>();
                }
                else
                {
                    elemList.Clear();
                }

                foreach (var gm in gmList)
                {
                    // The start point of each element is collected in element order, so the point
                    // list follows the road.
                    var pi = DbElementPnt.SearchDB(dataCenter.DBConnection, gm.StartPntID);

                    // An element whose start point is not found in the database is skipped, so the
                    // list can be shorter than the element count.
                    if (pi != null)
                    {
                        elemList.Add(pi);
                    }
                }

                if (gmList.Count > 0)
                {
                    // 最終要素の終点
                    var gm = Util.Find(gmList, gmList.Count - 1);

                    // The end point is looked up only when its id is not 0 and no collected point
                    // has that id as its CoordID.
                    if (gm != null && gm.EndPntID != 0 && elemList.Find(elem => (elem.CoordID == gm.EndPntID)) == null)
                    {
                        var pi = DbElementPnt.SearchDB(dataCenter.DBConnection, gm.EndPntID);

                        if (pi != null)
                        {
                            elemList.Add(pi);
                        }
                    }

                    // 取込エレメント含む
                    var spEleList = DbElementPnt.GetElementPntListFromDB(dataCenter.DBConnection, gm.HorizontalID);

                    if (spEleList != null)
                    {
                        foreach (var itemSP in spEleList)
                        {
                            // Points are matched by ElementPntID, so a point already collected is
                            // not added twice. The extra points go after the road points, in the
                            // order the database returns them.
                            if (elemList.Find(input => input.ElementPntID == itemSP.ElementPntID) == null)
                            {
                                elemList.Add(itemSP);
                            }
                        }
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 縦断線要素情報の保持
        /// </summary>
        /// <param name="helem">追加縦断線要素情報</param>
        /// <returns></returns>
        public bool AddHelemData(HelemData helem)
        {
            var helemList = HelemList;

            if (AddHelemDataMain(helem, ref helemList))
            {
                HelemList = helemList;

                return true;
            }

            return false;

        }

        /// <summary>
        /// Adds a profile line and handles a name that is already taken. At the same distance
        /// (within 0.001 after rounding) the old entry is replaced, and the new one takes its exact
        /// distance. At a different distance the new one is renamed by appending "-0". Example: an
        /// existing A at 100.0004 and a new A at 100.000 count as the same; a new A at 105 becomes
        /// A-0.
        /// </summary>
        private static bool AddHelemDataMain(HelemData helem, ref List<HelemData> helemList)
        {
            if (helem != null)
            {
                if (helemList == null)
                {
                    helemList = new List<HelemData>();
                }

                // 既に同一名称の縦断線があるかを探す
                var bef = helemList.Find(delegate (HelemData he)
                {
                    // Only the first entry with the same name is compared.
                    return he.Name == helem.Name;
                });
                if (bef != null)
                {
                    // 一致する場合
                    if (Math.Abs((double)RoundEx.Round(bef.CumulativeDist - helem.CumulativeDist, DistanceUnit.Meter, 0.001)) < 0.001)
                    {
                        // 距離が誤差ならば、上書きで削除
                        helem.CumulativeDist = bef.CumulativeDist;
                        helemList.Remove(bef);
                    }
                    else
                    {
                        // 重複ならば、名称を変更する
                        helem.Name = helem.Name + "-0";
                    }
                }

                // 縦断線を追加する
                helemList.Add(helem);

                return true;
            }

            return false;
        }


        #endregion

        #region 内部関数
        private static bool IsExistSameCoordinateValue<T>(Coordinate coord, List<T> list) where T : DbCoordBase
        {
            return (IsExistSameCoordinateValue(coord, list, -1));
        }

        /// <summary>
        /// Positions are compared with RoundCalc.Equals2D, so only the plane position decides a
        /// match.
        /// </summary>
        private static bool IsExistSameCoordinateValue<T>(Coordinate coord, List<T> list, int index) where T : DbCoordBase
        {
            if (list != null)
            {
                // i counts rows so that a match can be compared with the exempt index.
                int i = 0;
                foreach (var icoord in list)
                {
                    if (RoundCalc.Equals2D(coord, icoord.CoordValue))
                    {
                        // The entry at index is the one being edited and is skipped. With index
                        // -1, every entry is compared.
                        if (i == index)
                        {
                            i++;
                            continue;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    i++;
                }
            }
            return false;
        }

        private static bool IsExistSameName<T>(string pointName, List<T> list) where T : DbCoordBase
        {
            return IsExistSameName(pointName, list, -1);
        }
        private static bool IsExistSameName<T>(string pointName, List<T> list, int index) where T : DbCoordBase
        {
            // An empty name never counts as a duplicate.
            if (list != null && !string.IsNullOrEmpty(pointName))
            {
                int i = 0;
                foreach (var icoord in list)
                {
                    // Names are compared with the string == operator, so case and every character
                    // must match exactly.
                    if (icoord.PointCtrl.PointName == pointName)
                    {
                        // The entry at index is the record being edited, so its own name does not
                        // count as a duplicate.
                        if (i == index)
                        {
                            i++;
                            continue;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    i++;
                }
            }
            return false;
        }

        /// <summary>
        /// Orders nulls first, then by cumulative distance, then by GmElementID.
        /// </summary>
        public static int CompareByCumulativeDist(DbGmElement lhs, DbGmElement rhs)
        {
            if (lhs == null)
            {
                if (rhs == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            if (rhs == null)
            {
                return 1;
            }

            if (lhs.CumulativeDist < rhs.CumulativeDist)
            {
                return -1;
            }
            if (lhs.CumulativeDist > rhs.CumulativeDist)
            {
                return 1;
            }

            // When two elements have the same cumulative distance, the id decides the order, so
            // the sort result is repeatable.
            if (lhs.GmElementID < rhs.GmElementID)
            {
                return -1;
            }
            if (lhs.GmElementID > rhs.GmElementID)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Profile lines are sorted by cumulative distance only. Equal distances compare as 0, and
        /// List.Sort is not stable, so such entries may end up in any order.
        /// </summary>
        public static int CompareByCumulativeDist(HelemData lhs, HelemData rhs)
        {
            if (lhs == null)
            {
                if (rhs == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            if (rhs == null)
            {
                return 1;
            }

            if (lhs.CumulativeDist < rhs.CumulativeDist)
            {
                return -1;
            }
            if (lhs.CumulativeDist > rhs.CumulativeDist)
            {
                return 1;
            }

            return 0;
        }


        /// <summary>
        /// Orders non-null IPs by ascending PI_ID, the order used for IPList on load and after an
        /// insert.
        /// </summary>
        public static int CompareByID(DbPI lhs, DbPI rhs)
        {
            if (rhs == null)
            {
                if (rhs == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            if (rhs == null)
            {
                return 1;
            }

            if (lhs.PI_ID < rhs.PI_ID)
            {
                return -1;
            }
            if (lhs.PI_ID > rhs.PI_ID)
            {
                return 1;
            }

            return 0;
        }


        /// <summary>
        /// true only when both records are set and both the point name and the plane position
        /// match.
        /// </summary>
        public static bool CompareByCoordPointName<T1, T2>(T1 elem, T2 data) where T1 : DbCoordBase where T2 : DbCoordBase
        {
            if (elem != null && data != null)
            {
                if (elem.PointCtrl.PointName == data.PointCtrl.PointName)
                {
                    if (RoundCalc.Equals2D(elem.CoordValue, data.CoordValue))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool SetHorizontalStationNo(ref DbHorizontal horizontal)
        {
            // A main interval of zero would make the division fail, so the end station is left
            // unchanged and false is returned.
            if (horizontal != null && horizontal.IntervalMain != 0)
            {
                // Example: Length 250, IntervalMain 20, StartStationNO 6 and StartAddDist 5.3 give
                // EndStationNO 12 + 6 = 18 and EndAddDist 250 + 5.3 - 12 * 20 = 15.3.
                var iStation = (int)Math.Floor((horizontal.Length + horizontal.StartAddDist) / horizontal.IntervalMain) + horizontal.StartStationNO;

                horizontal.EndStationNO = iStation;

                // Example: Length 14.7 with StartAddDist 5.3 and StartStationNO 6 lands exactly on
                // the next station, giving EndStationNO 7 and EndAddDist 0.
                var addDist = horizontal.Length + horizontal.StartAddDist - (iStation - horizontal.StartStationNO) * horizontal.IntervalMain;
                horizontal.EndAddDist = RoundCalc.Round(addDist);

                return true;
            }
            return false;
        }

        #endregion

        #region 内部変数
        /// <summary>
        /// Hairpin choice for an IP. SetIPPrm maps HairpinLeft to counter-clockwise and
        /// HairpinRight to clockwise, and None makes a normal IP with no direction.
        /// </summary>
        public enum HairpinType
        {
            None = 0,
            HairpinRight = 1,
            HairpinLeft = 2
        }
        #endregion
    }
}
