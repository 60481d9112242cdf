/*
 * Builds a settings-style list for the cross section of the road data selected in the logic data.
 * A fixed top row shows the section name, and one row per displayed point shows its signed offset
 * from the centerline and its elevation. GetData reads the selection and clears and refills the
 * list. ReInitializeListView reruns GetData on the current list and stores the list back only when
 * that succeeds. AddListMain gets the displayed points for the section and computes each point's
 * offset with one reused calculator object.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    ///     [データ編集]-[横断道路]-[横断アイテム作成]-[道路リスト] のビューです。
    /// </summary>
    public class DataEditXSecRoadDataManagerResultView : BaseListView
    {
        /// <summary>
        ///     コンストラクタです。
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="data"></param>
        /// <remarks></remarks>
        public DataEditXSecRoadDataManagerResultView(DataCenter dataCenter, BaseLogicData data) : base(dataCenter, data)
        {
            this.Initialize();
        }

        /// <summary>
        ///     初期化を行います。
        /// </summary>
        /// <remarks></remarks>
        private void Initialize()
        {
            // The scrolling list starts empty; its rows are filled later by GetData.
            this.ViewList = new List<BaseViewObject>();

            this.ViewTitle = Properties.Resources.DataEditSubMenuXSection_WLData;
            this.LayoutType = LayoutType.Setting;

            // --- 固定項目 ---
            this.ViewListTop = new List<BaseViewObject>();

            // The section name row lives in ViewListTop, so it stays fixed while the rows below
            // are rebuilt.
            this.ViewXSectionName = new ViewDetail();
            this.ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            this.ViewListTop.Add(this.ViewXSectionName);
        }

        /// <summary>
        ///     断面名を取得します。
        /// </summary>
        /// <value></value>
        /// <remarks></remarks>
        public ViewDetail ViewXSectionName { get; private set; }


        /// <summary>
        ///     データを取得する処理です。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="viewList"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            // Logic data of any other type makes the cast yield null, and the method then returns
            // false.
            DataEditXSecionData logicData = data as DataEditXSecionData;

            if (logicData != null && logicData.SelectedRoadData != null && viewList != null)
            {
                DataCenter dataCenter = logicData.SelectedRoadData.DataCenter;

                XSection xSection = logicData.SelectedRoadData.GetXSection();

                if (xSection != null)
                {
                    // The list is cleared only after a section was found, so a failed lookup
                    // leaves the previous rows in place.
                    viewList.Clear();

                    // 断面名を設定
                    ViewXSectionName.TextData = xSection.Name;

                    // 通過点の設定
                    AddListMain(dataCenter, xSection, ref viewList);

                    // True is returned even when AddListMain adds no rows, for example when no
                    // displayed points exist.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 道路データのViewlistを作成します。
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xSection"></param>
        /// <param name="viewList"></param>
        /// <returns></returns>
        private static bool AddListMain(DataCenter dataCenter, XSection xSection, ref List<BaseViewObject> viewList)
        {
            if (dataCenter != null && xSection != null)
            {
                List<XSecRoadDispData> listXSecRoadDispData = DataEditXSecionData.GetXSecRoadDispData(dataCenter, xSection);

                if (listXSecRoadDispData != null)
                {
                    // River structures flip the sign of the offset. For example, a point 3.5 m
                    // from the centerline shows as -3.5 on a river and as 3.5 otherwise.
                    double leftRightFactor = XSecRoadCadDrawTool.IsStructureTypeRiver(dataCenter) ? -1 : 1;

                    // One calculator is reused for every point; each Calc call overwrites its
                    // FromCenterLine result.
                    XSecRoadViewData calcData = new XSecRoadViewData();

                    foreach (XSecRoadDispData roadDispData in listXSecRoadDispData)
                    {
                        // Points whose offset cannot be calculated are skipped, so there can be
                        // fewer rows than displayed points.
                        if (calcData.Calc(dataCenter, xSection, roadDispData.SurveyCoordinate.Coordinate) == true)
                        {
                            string strLeft = string.Format("{0}:{1}\r\n{2}:{3}",
                                Properties.Resources.RoadRef_Width,
                                AppResources.ToString((Distance)leftRightFactor * calcData.FromCenterLine),
                                Properties.Resources.CommonDetail_Elevation,
                                AppResources.ToString(roadDispData.SurveyCoordinate.Coordinate.Z));

                            ViewDetail viewLeft = new ViewDetail(roadDispData.SurveyCoordinate.PointName, strLeft);
                            // The name and data texts get relative weights of 2 and 4, so the
                            // two-line offset and elevation text gets the larger share of the row.
                            viewLeft.TextMainWeight = 2f;
                            viewLeft.TextDataWeight = 4f;
                            viewList.Add(viewLeft);
                        }
                    }

                    return true;
                }
            }

            // False means there was no data center, no section or no displayed-point list; in that
            // case no rows are added.
            return false;
        }

        /// <summary>
        /// ビューリストを再作成し、作成に成功した場合は、結果をビューリストに再設定する
        /// </summary>
        /// <returns>ビューリストを再設定した場合はtrue、それ以外はfalse</returns>
        public bool ReInitializeListView()
        {
            List<BaseViewObject> viewList = ViewList;
            // GetData clears and refills this same list object in place through the ref parameter.
            // The assignment below stores the result back into the view.
            if(this.GetData(LogicData, ref viewList))
            {
                ViewList = viewList;
                return true;
            }
            return false;
        }
    }
}
