/*
 * Lists the stored cross-section measure points, sorted by cumulative distance, and lets the user
 * map, edit or delete them. GetData rebuilds the rows and, alongside them, XSectionList with the
 * section computed at each point's distance. Because of that, a row index picks the matching
 * section in GetXSecData and Delete. CalcXSection finds the centerline position at a distance from
 * the alignment data and builds a section only when an as-built result exists there.
 * GetXSecRoadData wraps a chosen section as user-selected road data.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    ///     [データ編集]-[横断道路]-[横断道路管理]-[リスト(3次元, 新設, 改良)], 
    ///     [データ編集]-[横断道路]- [横断アイテム作成]-[横断道路選択]　のビューです。
    /// </summary>
    public class DataEditXSecRoadXSecManagerListView : BaseRoadPlanListView
    {
        /// <summary>
        ///     コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="data">データ</param>
        /// <remarks></remarks>
        public DataEditXSecRoadXSecManagerListView(DataCenter dataCenter, BaseLogicData data) : base(dataCenter, data)
        {
            ViewTitle = Properties.Resources.RoadManagerXSection_Select;
        }

        /// <summary>
        ///     XSectionのリスト.
        /// </summary>
        /// <returns></returns>
        private List<XSection> XSectionList { get; set; }

        /// <summary>
        ///     ポップアップメニュー項目の一覧を取得します。
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                // Menu entries are added in the order map, edit, delete.
                List<SelectItemData> popupMenu = new List<SelectItemData>();

                // マップ表示
                SelectItemData.AddMenuItem(Properties.Resources.DataEditXSecWidth_MenuItemDrawing, PopupMenuItem.Map, ref popupMenu);

                // 横断道路編集
                SelectItemData.AddMenuItem(Properties.Resources.DataEditXSecWidth_MenuItemEditXSection, PopupMenuItem.EditXSec, ref popupMenu);

                // 削除
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref popupMenu);

                return popupMenu;
            }
        }


        /// <summary>
        /// 横断道路の取得に使用する「横断」を取得する
        /// </summary>
        /// <returns></returns>
        public XSection XSection
        {
            get
            {
                // Returns the user section of the selected road data, or null when the logic data
                // is of another type or nothing is selected.
                var logicData = LogicData as DataEditXSecionData;
                if (logicData != null && logicData.SelectedRoadData != null)
                {
                    return logicData.SelectedRoadData.UserXSection;
                }
                return null;
            }
        }

        /// <summary>
        ///     データを取得する処理です.
        /// </summary>
        /// <param name="data">ロジック.</param>
        /// <param name="viewList">要素リスト.</param>
        /// <returns></returns>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            DataEditXSecionData logicData = DataEditXSecionData.GetInstance(data);

            if (logicData != null && viewList != null)
            {
                // The list is cleared up front, so on failure the view is left with no rows.
                viewList.Clear();

                List<XSection> xSectionList = new List<XSection>();
                // The section list is replaced on every call, even when the call fails, so stale
                // sections never outlive a rebuild.
                bool ret = SetViewXSectionListFromControl(DataCenter, ref viewList, ref xSectionList);
                this.XSectionList = xSectionList;

                return ret;
            }

            return false;
        }

        /// <summary>
        ///     ビューとXSectionのリストをコントロールのものに合わせる
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="viewList"></param>
        /// <param name="xSectionList"></param>
        /// <returns></returns>
        private static bool SetViewXSectionListFromControl(DataCenter dataCenter, ref List<BaseViewObject> viewList, ref List<XSection> xSectionList)
        {
            if (dataCenter != null && viewList != null)
            {
                List<XRadialMeasurePnts> listPnts = null;
                // GetDataMain fills both lists in the same sorted order; this method then turns
                // each point into a row.
                GetDataMain(dataCenter, ref listPnts, ref xSectionList);

                if (listPnts != null)
                {
                    viewList.Clear();
                    foreach (XRadialMeasurePnts pnt in listPnts)
                    {
                        // Rows are appended in the same order as the sections, which keeps the row
                        // index and the section index aligned.
                        viewList.Add(AddListMain(pnt));
                    }
                    return true;
                }
            }
            return false;
        }

        private static ViewDetail AddListMain(XRadialMeasurePnts xRadialMeasurePnts)
        {
            if (xRadialMeasurePnts != null)
            {
                ViewDetail viewDetail = new ViewDetail();
                viewDetail.IsGoneImageLeftList = false;
                viewDetail.TextMain = xRadialMeasurePnts.Name;
                // The record itself is attached to the row as its data.
                viewDetail.SetData(xRadialMeasurePnts, string.Empty);
                string sCumulativeDist = AppResources.ToString(xRadialMeasurePnts.CumulativeDist);
                viewDetail.TextSub = string.Format("{0}:{1}",
                        Properties.Resources.CommonRoad_Cumulative, sCumulativeDist);
                viewDetail.ViewControlType = ViewControlType.ListView;

                // Every row uses the same leading icon and the same more-menu icon.
                viewDetail.Image = AppResources.GetImage(Resource.Drawable.ChangedPoint);
                viewDetail.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);

                return viewDetail;
            }
            return null;
        }

        /// <summary>
        ///  コントロールとデータベースに要素リストを取り合わせるための
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        internal static List<XSection> GetXSectionListFromControl(DataCenter dataCenter)
        {
            List<XRadialMeasurePnts> listPnts = null;
            List<XSection> listXSection = null;
            // Passing null makes GetDataMain create the section list.
            GetDataMain(dataCenter, ref listPnts, ref listXSection);
            if (listXSection != null)
            {
                // Points whose section could not be calculated are dropped here. The result
                // therefore does not line up with row indexes and should not be indexed by row.
                listXSection.RemoveAll(x => x == null);
            }

            return listXSection;
        }

        /// <summary>
        ///     XRadialMeasureCOntrolの複製
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="listPnts"></param>
        /// <param name="listXSection"></param>
        /// <returns></returns>
        private static bool GetDataMain(DataCenter dataCenter, ref List<XRadialMeasurePnts> listPnts, ref List<XSection> listXSection)
        {
            if (dataCenter != null)
            {
                listPnts = XRadialMeasureControl.GetXRadialMeasurePntsListFromDB(dataCenter);
                if (listPnts != null)
                {
                    // Points are sorted in ascending order of cumulative distance before the
                    // sections are calculated, so both lists share that order.
                    listPnts.Sort((x, y) => SortCumulativeDist(x, y));

                    // A list passed in by the caller is appended to, not replaced.
                    if (listXSection == null)
                    {
                        listXSection = new List<XSection>();
                    }

                    foreach (XRadialMeasurePnts pnt in listPnts)
                    {
                        // A point whose section cannot be calculated keeps a null entry in the
                        // section list, so the row index and the section index stay matched.
                        XSection xSection = CalcXSection(dataCenter, pnt.CumulativeDist);
                        listXSection.Add(xSection);
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///     CumulativeのデータをソートするためのComparisonメソッド (昇順にする)
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int SortCumulativeDist(XRadialMeasurePnts x, XRadialMeasurePnts y)
        {
            // Returns a negative, zero or positive value, as List.Sort expects. The rounding rule
            // of RoundCalc applies.
            return RoundCalc.Compare(x.CumulativeDist, y.CumulativeDist);
        }

        /// <summary>
        ///     BaseXSectionConfirmationView    CalcXSectionを複製
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="cumulativeDist"></param>
        /// <returns></returns>
        internal static XSection CalcXSection(DataCenter dataCenter, Distance cumulativeDist)
        {
            // Vertical grade points are passed only when a vertical alignment with a nonzero ID is
            // set; otherwise null is passed.
            List<ObveDex.Mobile.DBManager.DbPVIPnt> pviPntList = null;
            if (dataCenter.Vertical.VerticalID != 0)
            {
                pviPntList = dataCenter.PVIPntList;
            }

            // The data center must not be null, because it is dereferenced without a check. A
            // coordinate list with no entries in ListGM yields no section.
            CoordinateControlList clist = dataCenter.CoordinateControlList;
            if (clist.ListGM == null || clist.ListGM.Count == 0)
            {
                return null;
            }

            // The zero offset asks for the point on the centerline at the given cumulative
            // distance.
            Calculation.RoadPositionInfo info = Calculation.RoadCalculator.CalcCoordinate(cumulativeDist, (Distance)0d, clist.ListEM,
            clist.ListGM,
            pviPntList, dataCenter.AlignmentValid, false);

            if (info != null)
            {
                // A section is built only when an as-built result exists at that centerline
                // coordinate. Otherwise null is returned.
                if (RoadCalc.CalcAsBuilt(dataCenter, info.CenterCoord) != null)
                {
                    XSection xSection = new XSection();
                    XSectionControlEx.CalcXSection(dataCenter, cumulativeDist, xSection, dataCenter.XSectType);

                    return xSection;
                }
            }
            return null;
        }

        /// <summary>
        /// 横断道路のデータを取得する為の同メソッドを呼ぶ
        /// </summary>
        /// <param name="index"></param>
        public void GetXSecData(int index)
        {
            DataEditXSecionData logicData = LogicData as DataEditXSecionData;
            // The index refers to the row position, which matches the section list because null
            // entries are kept in it.
            XSection xSection = Util.Find(XSectionList, index);
            // When no section is found at the index, or the logic data is of another type, the
            // current selection is left unchanged.
            if (xSection != null && logicData != null)
            {
                logicData.SelectedRoadData = GetXSecRoadData(DataCenter, xSection);
            }
        }

        /// <summary>
        ///     削除を行います。
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public async Task<bool> Delete(int index)
        {
            XSection xSection = Util.Find(XSectionList, index);
            if (xSection != null)
            {
                // Nothing is deleted unless the user confirms the question, which names the
                // section.
                if (await MesBox.ShowQuestionAsync(string.Format(Mobile.App.Properties.Resources.CommonMessage_DeleteData, xSection.Name)) == true)
                {
                    List<XRadialMeasurePnts> pntList = XRadialMeasureControl.GetXRadialMeasurePntsListFromDB(DataCenter);
                    if (pntList != null)
                    {
                        // 削除
                        List<XRadialMeasurePnts> findPntList = pntList.FindAll(input => RoundCalc.Compare(input.CumulativeDist, xSection.CumulativDist) == 0);
                        if (findPntList != null)
                        {
                            foreach (XRadialMeasurePnts point in findPntList)
                            {
                                XRadialMeasureControl.DeleteFromDBXRadialMeasurePnts(DataCenter, point.XRadialMeasurePntsID);
                            }
                        }
                        // True is returned once the record list was read, even if no record
                        // matched.
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// ビューリストを再作成し、作成に成功した場合は、結果をビューリストに再設定する
        /// </summary>
        /// <returns>ビューリストを再設定した場合はtrue、それ以外はfalse</returns>
        public bool ReInitializeListView()
        {
            List<BaseViewObject> viewList = ViewList;
            // GetData refills this same list object through the ref parameter. It is stored back
            // only on success.
            if (GetData(LogicData, ref viewList))
            {
                ViewList = viewList;
                return true;
            }
            return false;
        }

        /// <summary>
        ///     BaseXSecRoadListView GetXSecRoadDataを複製
        /// </summary>
        /// <returns></returns>
        internal static XSecRoadData GetXSecRoadData(DataCenter dataCenter, XSection xSection)
        {
            if (dataCenter != null && xSection != null)
            {
                // IsUserXSection is set so that the road data carries the supplied section as a
                // user-chosen one.
                XSecRoadData xSecRoadData = new XSecRoadData(dataCenter);

                // 横断を決める
                xSecRoadData.UserXSection = new XSection();
                xSecRoadData.UserXSection = xSection;
                xSecRoadData.IsUserXSection = true;

                return xSecRoadData;
            }

            return null;
        }

        /// <summary>
        ///     ポップアップメニュー項目の列挙型です。
        /// </summary>
        /// <remarks></remarks>
        public enum PopupMenuItem
        {
            /// <summary>
            /// マップ
            /// </summary>
            Map,

            /// <summary>
            /// 削除
            /// </summary>
            Delete,

            /// <summary>
            /// 編集
            /// </summary>
            EditXSec,
            /// <summary>
            /// Edit is an alias with the same value as EditXSec (2), so either name matches the
            /// edit entry.
            /// </summary>
            Edit = EditXSec,
        }
    }
}
