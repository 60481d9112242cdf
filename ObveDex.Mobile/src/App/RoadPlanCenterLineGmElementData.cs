/*
 * Supplies the centerline element list and per-element detail rows for the road plan screens.
 * SetViewElementList loads the alignment's elements from the database and keeps them in
 * GmElemList. The detail and map views later index into GmElemList, after recovering this object
 * through GetInstance. SetViewElementDetail builds a label/value list for one element. It starts
 * with five common rows from SetElementCommon and adds rows by line type: length for a straight;
 * direction, radius and length for a curve; direction, start and end radius, parameter and length
 * for a clothoid. ElemData pairs an element with an optional point so a list row can carry both.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路CenterLine要素の編集クラス
    /// </summary>
    public class RoadPlanCenterLineGmElementData : BaseLogicData
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RoadPlanCenterLineGmElementData(DataCenter dataCenter)
            : base(dataCenter)
        {
        }
        #endregion

        #region プロパティ
        /// <summary>要素リスト</summary>
        public List<DbGmElement> GmElemList { get; private set; }
        #endregion

        #region メソッド
        /// <summary>
        /// 要素一覧表示用View設定
        /// </summary>
        /// <param name="listViewDetail">表示格納用</param>
        /// <returns>true:Success,false:Failure</returns>
        public bool SetViewElementList(ref List<BaseViewObject> listViewDetail)
        {
            // GmElemList is replaced on each call. It must be filled here before the detail or map
            // views ask for an element by index.
            GmElemList = GetGmElementList(DataCenter);
            // A null list here, meaning no elements remain after filtering, makes the result false
            // and leaves the output untouched.
            return SetViewElementListMain(this.DataCenter, GmElemList, ref listViewDetail);
        }

        /// <summary>
        /// 要素一覧表示用View設定
        /// </summary>
        /// <param name="dataCenter">設計値</param>
        /// <param name="list">リスト</param>
        /// <param name="listViewDetail">表示格納用</param>
        /// <returns>true:Success,false:Failure</returns>
        private static bool SetViewElementListMain(DataCenter dataCenter, List<DbGmElement> list, ref List<BaseViewObject> listViewDetail)
        {
            if (dataCenter != null && list != null && listViewDetail != null)
            {
                // The output is cleared only after the null checks pass, so a failed call keeps
                // the previous rows.
                listViewDetail.Clear();

                foreach (var item in list)
                {
                    // The main text is the line type caption and the sub text is the element's
                    // name.
                    var textMain = ToString(item);
                    var textSub = item.ElementName;

                    var vgce = new ViewGmElemList(item, textMain, textSub);
                    listViewDetail.Add(vgce);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 要素詳細情報表示用View設定
        /// </summary>
        /// <param name="elem">要素</param>
        /// <param name="listViewDetail">表示格納用</param>
        /// <returns>true:Success,false:Failure</returns>
        public bool SetViewElementDetail(DbGmElement elem, ref List<BaseViewObject> listViewDetail)
        {
            return SetViewElementDetailMain(this.DataCenter, elem, ref listViewDetail);
        }

        /// <summary>
        /// 要素詳細情報表示用View設定
        /// </summary>
        /// <param name="dataCenter">設計基本設定</param>
        /// <param name="elem">要素</param>
        /// <param name="listViewDetail">表示格納用</param>
        /// <returns>true:Success,false:Failure</returns>
        private static bool SetViewElementDetailMain(DataCenter dataCenter, DbGmElement elem, ref List<BaseViewObject> listViewDetail)
        {
            if (dataCenter != null && elem != null && listViewDetail != null)
            {
                // The list is cleared before the type switch, so an unknown line type leaves it
                // empty and returns false.
                listViewDetail.Clear();

                switch (elem.LineType)
                {
                    case LineElementType.StraightLine:
                        {
                            // The common rows come first in each case, so the type-specific rows
                            // always follow type, name, start, end and reference IP.
                            SetElementCommon(dataCenter, elem, ref listViewDetail);

                            var vd = new ViewDetail(Resources.RoadManagerRoad_LineLength, elem.Length);
                            listViewDetail.Add(vd);
                        }
                        return true;
                    case LineElementType.CurveLine:
                        {
                            SetElementCommon(dataCenter, elem, ref listViewDetail);

                            var vdDirect = new ViewDetail(Resources.RoadManagerRoad_Direct, GetDirectionText(elem));
                            listViewDetail.Add(vdDirect);

                            var vdR = new ViewDetail(Resources.CommonRoad_Radius, elem.R1);
                            listViewDetail.Add(vdR);

                            var vd = new ViewDetail(Resources.RoadManagerRoad_CurveLength, elem.Length);
                            listViewDetail.Add(vd);
                        }
                        return true;
                    case LineElementType.ClothoidCurveLine:
                        {
                            SetElementCommon(dataCenter, elem, ref listViewDetail);

                            var vdDirect = new ViewDetail(Resources.RoadManagerRoad_Direct, GetDirectionText(elem));
                            listViewDetail.Add(vdDirect);

                            var vdStartRadius = new ViewDetail(Resources.RoadManagerRoad_StartRadius, elem.R1);
                            listViewDetail.Add(vdStartRadius);

                            var vdEndRadius = new ViewDetail(Resources.RoadManagerRoad_EndRadius, elem.R2);
                            listViewDetail.Add(vdEndRadius);

                            // The clothoid parameter is read from the nullable A value and shown
                            // as a Distance.
                            var vdClothoid = new ViewDetail(Resources.RoadManagerRoad_ClothoidParameter, (Distance)elem.A.Value);
                            listViewDetail.Add(vdClothoid);

                            var vd = new ViewDetail(Resources.RoadManagerRoad_CurveLength, elem.Length);
                            listViewDetail.Add(vd);
                        }
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 文字列変換(要素種別)
        /// List側でも使用
        /// </summary>
        /// <param name="elem">要素クラス</param>
        /// <returns>変換結果</returns>
        internal static string ToString(DbGmElement elem)
        {
            if (elem != null)
            {
                // Any line type other than the three handled returns an empty caption. So does a
                // null element.
                switch (elem.LineType)
                {
                    case LineElementType.StraightLine:
                        return Resources.RoadManagerRoad_Line;
                    case LineElementType.CurveLine:
                        return Resources.RoadManagerRoad_Curve;
                    case LineElementType.ClothoidCurveLine:
                        return Resources.RoadManagerRoad_Clothoid;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 共通項目設定
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="elem">道路要素</param>
        /// <param name="listViewDetail">表示格納用</param>
        /// <returns>true:成功, false:失敗</returns>
        private static bool SetElementCommon(DataCenter dataCenter, DbGmElement elem, ref List<BaseViewObject> listViewDetail)
        {
            if (dataCenter != null && elem != null)
            {
                // The start and end element points are looked up by ID. A point that is not found
                // yields an empty name, not an error.
                var startElem = DbElementPnt.SearchDB(dataCenter.DBConnection, elem.StartPntID);
                var startPrim = startElem != null ? startElem.PointCtrl.PointName : string.Empty;

                var endElem = DbElementPnt.SearchDB(dataCenter.DBConnection, elem.EndPntID);
                var endPrim = endElem != null ? endElem.PointCtrl.PointName : string.Empty;

                // A missing PI reference is searched as ID 0. No match gives an empty reference
                // name.
                var PI_ID = !elem.PI_ID.HasValue ? 0 : elem.PI_ID.Value;
                var ip = DbPI.SearchDB(dataCenter.DBConnection, PI_ID);
                var refName = ip != null ? ip.PointCtrl.PointName : string.Empty;

                // Because the list is passed by ref, a null list is replaced with a new one, and
                // the caller sees the new list.
                if (listViewDetail == null)
                {
                    listViewDetail = new List<BaseViewObject>();
                }

                var vdType = new ViewDetail(Resources.RoadManagerRoad_Type, ToString(elem));
                listViewDetail.Add(vdType);

                var vdName = new ViewDetail(Resources.RoadManagerRoad_ElementName, elem.ElementName);
                listViewDetail.Add(vdName);

                var vdStart = new ViewDetail(Resources.RoadManagerRoad_StartPrimePoint, startPrim);
                listViewDetail.Add(vdStart);

                var vdEnd = new ViewDetail(Resources.RoadManagerRoad_EndPrimePoint, endPrim);
                listViewDetail.Add(vdEnd);

                var vdRefIP = new ViewDetail(Resources.RoadManagerRoad_RefIP, refName);
                listViewDetail.Add(vdRefIP);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 曲がり方向表示
        /// </summary>
        /// <param name="elem">道路要素</param>
        /// <returns>種別（文字列）</returns>
        private static string GetDirectionText(DbGmElement elem)
        {
            if (elem != null && elem.LineType != LineElementType.StraightLine)
            {
                // Any direction other than CCW is shown as clockwise. Straight lines and null
                // elements get an empty string.
                if (elem.Direction == DirectionType.CCW)
                    return Resources.RoadManagerRoad_Counterclockwise;
                else
                    return Resources.RoadManagerRoad_Clockwise;
            }
            return string.Empty;
        }

        /// <summary>
        /// 道路要素リストを取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns>道路要素リスト</returns>
        internal static List<DbGmElement> GetGmElementList(DataCenter dataCenter)
        {
            List<DbGmElement> gmElementList = null;

            if (dataCenter != null && dataCenter.Horizontal != null)
            {
                var ret = DbGmElement.GetGmElementListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                if (ret != null)
                {
                    // The elements are sorted in place by cumulative distance, so list indexes
                    // follow the order along the road.
                    ret.Sort(CenterLineTool.CompareByCumulativeDist);

                    foreach (var item in ret)
                    {
                        // Elements shorter than 1e-07 in absolute length are dropped. Example:
                        // lengths 0, 50, 5e-08 and 30 keep only the 50 and 30 elements.
                        if (Math.Abs(item.Length) < 1e-07)
                        {
                            continue;
                        }
                        if (gmElementList == null)
                        {
                            gmElementList = new List<DbGmElement>();
                        }
                        gmElementList.Add(item);
                    }
                }
            }
            // Returns null, not an empty list, when nothing is loaded or every element was
            // filtered out.
            return gmElementList;
        }

        /// <summary>
        /// 指定されたものをそのまま返します
        /// </summary>
        /// <param name="input">渡されたクラスもどき</param>
        /// <returns>入力をそのまま返します。</returns>
        internal static RoadPlanCenterLineGmElementData GetInstance(BaseLogicData input)
        {
            if (input == null)
            {
                return null;
            }

            // The "as" cast gives null for any BaseLogicData that is not this type. Callers
            // therefore only need one null check.
            return input as RoadPlanCenterLineGmElementData;
        }
        #endregion

        #region クラス
        /// <summary>
        /// 要素データクラス
        /// </summary>
        public class ElemData
        {
            #region コンストラクタ
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="gmElement">道路要素</param>
            /// <param name="elemPnt">点</param>
            public ElemData(DbGmElement gmElement, DbElementPnt elemPnt)
            {
                // The point may be null; the single-element list rows pass null here.
                GmElem = gmElement;
                ElemPnt = elemPnt;
            }
            #endregion

            #region プロパティ
            /// <summary>
            /// 道路要素データ
            /// </summary>
            public DbGmElement GmElem { get; set; }

            /// <summary>
            /// 道路要素に紐づく点
            /// </summary>
            public DbElementPnt ElemPnt { get; set; }
            #endregion
        }
        #endregion
    }
}
