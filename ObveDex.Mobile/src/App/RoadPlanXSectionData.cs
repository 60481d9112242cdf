/*
 * Builds the row lists for the cross-section management screens from the cross-section data held
 * by the shared DataCenter. Each public Set… method passes its inputs to a private static builder.
 * The builder takes either every section or only those collected from the observation screen,
 * filters them by search range, structure attribute bits or measured state, and turns each kept
 * section into a ViewDetail through the AddListCallBack delegate. The all-sections and
 * from-observation paths also store the kept XSectionData in XSectionList in the same order as the
 * rows, so a row position picks out its item. Separate methods build the segment table of one
 * section's composed points and the details of its center and reference point.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断管理画面（データ)
    /// </summary>
    public class RoadPlanXSectionData : BaseLogicData
	{
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">共有データ</param>
        public RoadPlanXSectionData(DataCenter dataCenter) : base(dataCenter)
        {
            // Starts at -1, outside the range of any list position.
            Index = -1;
        }

        /// <summary>
        /// インデックス
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 横断追加リスト
        /// </summary>
        public List<XSectionData> XSectionList { get; set; }
        /// <summary>
        /// 観測画面から取得された横断リスト
        /// </summary>
        public List<XSectionData> XSectionFromControlList { get; set; }

        /// <summary>
        /// 横断リストを設定する
        /// </summary>
        /// <param name="listViewDetail">表示用情報</param>
        /// <returns>判定結果</returns>
        public bool SetViewXSectionListAll(ref List<BaseViewObject> listViewDetail)
        {
            // A property cannot be passed by ref, so a local copy is used; the builder may replace
            // a null list with a new one, and the result is written back to XSectionList.
            List<XSectionData> xSectionDataList = XSectionList;
            bool ret = SetViewXSectionListAll(DataCenter, AddListCallBack, ref listViewDetail, ref xSectionDataList);
            XSectionList = xSectionDataList;
            return ret;
        }

        /// <summary>
        /// 横断リストを設定する
        /// </summary>
        /// <param name="dataCenter">共有データ</param>
        /// <param name="function"></param>
        /// <param name="viewList">表示用リスト</param>
        /// <param name="xSectionDataList">横断データリスト</param>
        /// <returns>判定結果</returns>
        private static bool SetViewXSectionListAll(DataCenter dataCenter, XSectionDataToListHandler function, ref List<BaseViewObject> viewList, ref List<XSectionData> xSectionDataList)
        {
            // Stops before touching anything when the DataCenter, its RoadCadControl, the full
            // section list or the target list is missing, so both the view list and XSectionList
            // keep their previous contents.
            if (!CheckInstance(dataCenter, viewList))
            {
                return false;
            }

            List<DbXSectionFormData> xSectionIdList = GetXSectionList(dataCenter);

            List<XSectionData> xsd = dataCenter.RoadCadControl.XSectionDataAll;

            if (xsd != null && viewList != null)
            {
                // Both lists are cleared and refilled together, so viewList[n] and
                // xSectionDataList[n] refer to the same section.
                viewList.Clear();
                if (xSectionDataList == null)
                {
                    xSectionDataList = new List<XSectionData>();
                }
                xSectionDataList.Clear();

                // The stored sort settings are read only for the search-range filter; the order of
                // xsd is kept as it is.
                SortItemData sortData = new SortItemData();
                sortData.ReadSortType(dataCenter);

                foreach (XSectionData item in xsd)
                {
                    // The range filter applies only when it is switched on and a reference
                    // coordinate exists; otherwise every section passes this step.
                    if (sortData.UseSearchRange && sortData.SearchRefCoord != null)
                    {
                        if (!CheckHorizontalDistance(sortData.SearchRefCoord.Coordinate, item.XSection.CenterCoordinate, sortData.SearchRange))
                        {
                            continue;
                        }
                    }
                    // The callback returns null when the item or its XSection is null, and such
                    // items are skipped.
                    ViewDetail addViewObject = function(item);
                    if (addViewObject == null)
                    {
                        continue;
                    }
                    // A section whose XSectionID appears in the form-data list gets the
                    // ChangedPoint image and the others get no image. When the form-data list is
                    // null, no section is marked.
                    bool isFlag = IsOnXSectionFormData(item, xSectionIdList);
                    var img1 = isFlag ? AppResources.GetImage(Resource.Drawable.ChangedPoint) : null;
                    addViewObject.Image = img1;
                    addViewObject.IsGoneIcon = false;
                    addViewObject.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);

                    // Only sections that reach this point are added, so a skipped section leaves
                    // no gap in either list.
                    viewList.Add(addViewObject);
                    xSectionDataList.Add(item);
                }

                // Returns true even when every section was filtered out and both lists are empty.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 住民中心情報を取得する
        /// </summary>
        /// <param name="dataCenter">共有データ</param>
        /// <returns></returns>
        private static List<DbXSectionFormData> GetXSectionList(DataCenter dataCenter)
        {
            // Without a current horizontal there is no form-data list, so IsOnXSectionFormData
            // returns false for every section.
            if (dataCenter != null && dataCenter.Horizontal != null)
            {
                // This can write to the database: XSectionDataEditDB inserts DbXSections and
                // DbXSectType records when none exist, and it updates dataCenter.XSectType.
                return XSectionDataEditDB.GetListDbXSectionFormData(dataCenter);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 住民中心設定判定
        /// </summary>
        /// <param name="xSectionData">横断データ</param>
        /// <param name="listData">住民中心情報リスト</param>
        /// <returns></returns>
        private static bool IsOnXSectionFormData(XSectionData xSectionData, List<DbXSectionFormData> listData)
        {
            // A missing link in the chain (the section, its XSection or its DbXSection) or a
            // missing list counts as unmarked.
            if (xSectionData == null || xSectionData.XSection == null || xSectionData.XSection.DbXSection == null || listData == null)
            {
                return false;
            }
            // Linear search that stops at the first matching XSectionID, so duplicate IDs in
            // listData change nothing.
            foreach (DbXSectionFormData item in listData)
            {
                if (item.XSectionID == xSectionData.XSection.DbXSection.XSectionID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 横距離チェック
        /// </summary>
        /// <param name="baseCoord">基準座標</param>
        /// <param name="val">判定する座標</param>
        /// <param name="range">距離</param>
        /// <returns></returns>
        private static bool CheckHorizontalDistance(Coordinate baseCoord, Coordinate val, Distance range)
        {
            // The caller has already checked UseSearchRange, so an empty range excludes every
            // section instead of turning the filter off.
            if (range == Distance.DataEmpty)
            {
                return false;
            }

            // A point without 2D coordinates on either side is excluded.
            if (!baseCoord.IsExist2D() || !val.IsExist2D())
            {
                return false;
            }
            // The bound is inclusive: with a range of 10.0, a section 10.0 away from the reference
            // passes and one 10.001 away does not.
            return (double)baseCoord.CalcHorizontalDistance(val) <= (double)range;
        }

        /// <summary>
        /// CallBack関数
        /// </summary>
        /// <param name="xSectionData"></param>
        /// <returns></returns>
        private ViewDetail AddListCallBack(XSectionData xSectionData)
        {
            // The job type is read on every call, so rows built after a job change follow the new
            // type; only TSForm2006 jobs get the build-form name line.
            bool isTsForm = DataCenter.JobInfo.JobType == JobType.TSForm2006;
            return AddListMain(xSectionData, isTsForm);
        }

        /// <summary>
        /// 表示用情報の作成
        /// </summary>
        /// <param name="xSectionData">横断構成点情報（測点における構成点情報）</param>
        /// <param name="mode">モード(trueの場合：構造物名を表示、falseの場合：累加距離のみ表示)</param>
        /// <returns>表示用情報</returns>
        private static ViewDetail AddListMain(XSectionData xSectionData, bool mode)
        {
            // Returns null for a missing section, and SetViewXSectionListAll skips it.
            if (xSectionData == null || xSectionData.XSection == null)
            {
                return null;
            }
            string strA1 = xSectionData.XSection.Name;
            string strB = xSectionData.BuildFormName;
            string strC = AppResources.ToString(xSectionData.XSection.CumulativDist);

            ViewDetail listWk = new ViewDetail();
            listWk.IsGoneImageLeftList = false;
            listWk.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);

            listWk.TextMain = strA1;
            listWk.SetData(xSectionData, String.Empty);
            // In TSForm2006 mode the subtitle has two lines, "<build form
            // label>:<name>\r\n<cumulative label>:<distance>"; otherwise it has only the
            // cumulative line.
            if (mode)
            {
                listWk.TextSub = string.Format("{0}:{1}\r\n{2}:{3}",
                    Properties.Resources.RoadManagerXSection_BuildForm,
                    strB,
                    Properties.Resources.CommonRoad_Cumulative,
                    strC);
            }
            else
            {
                listWk.TextSub = string.Format("{0}:{1}",
                    Properties.Resources.CommonRoad_Cumulative,
                    strC);
            }
            listWk.ViewControlType = ViewControlType.ListView;

            return listWk;
        }

        /// <summary>
        /// データのチェック
        /// </summary>
        /// <param name="dataCenter">共有データ</param>
        /// <param name="viewList">表示用リスト</param>
        /// <returns></returns>
        private static bool CheckInstance(DataCenter dataCenter, List<BaseViewObject> viewList)
        {
            // Rejects a missing DataCenter, RoadCadControl, full section list XSectionDataAll or
            // target view list; any one of these being null gives false.
            if (dataCenter == null)
            {
                return false;
            }
            if (dataCenter.RoadCadControl == null)
            {
                return false;
            }
            if (dataCenter.RoadCadControl.XSectionDataAll == null)
            {
                return false;
            }
            if (viewList == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 横断リストを設定する
        /// </summary>
        /// <param name="listViewDetail"></param>
        /// <returns></returns>
        public bool SetViewXSectionListControl(ref List<BaseViewObject> listViewDetail)
        {
            // Fills only the view list; XSectionList is not changed on this path.
            return SetViewXSectionListControl(DataCenter, AddListCallBack, ref listViewDetail);
        }

        /// <summary>
        /// 横断リストを設定する
        /// </summary>
        /// <param name="dataCenter">共有データ</param>
        /// <param name="function"></param>
        /// <param name="viewList">表示用リスト</param>
        /// <returns>判定結果</returns>
        private static bool SetViewXSectionListControl(DataCenter dataCenter, XSectionDataToListHandler function, ref List<BaseViewObject> viewList)
        {
            if (!CheckInstance(dataCenter, viewList))
            {
                return false;
            }

            // Unlike SetViewXSectionListAll, this path applies no search-range filter and sets no
            // marker image.
            List<XSectionData> xsd = dataCenter.RoadCadControl.XSectionDataAll;

            viewList.Clear();
            foreach (XSectionData item in xsd)
            {
                // 構造物タイプ判定
                if (!IsUseTheBuildForm(item.XSection, item.BuildForm))
                {
                    continue;
                }

                // The callback's row is added as returned.
                viewList.Add(function(item));
            }

            return true;
        }

        /// <summary>
        /// 構造物のタイプを判定
        /// </summary>
        /// <param name="xSection">横断データ</param>
        /// <param name="buildForm">横断構成点</param>
        /// <returns>判定したタイプ</returns>
        private static bool IsUseTheBuildForm(XSection xSection, List<DbBuildForm> buildForm)
        {
            // A missing section or a missing build-form list means the section is not used.
            if (xSection == null || buildForm == null)
            {
                return false;
            }

            // The mask 7 keeps the low three attribute bits. The result is false when the first
            // build form has none of them set and the section's low three bits equal exactly 4.
            // For example, form attributes 8 (8 & 7 = 0) with section attributes 12 (12 & 7 = 4)
            // give false, while section attributes 13 (13 & 7 = 5) give true.
            const int flag = 7;
            if (buildForm == null || buildForm.Count == 0)
            {
                return false;
            }
            // Only buildForm[0] is examined; the other forms in the list do not affect the result.
            if ((buildForm[0].Attributes & flag) == 0
                && (xSection.DbXSection.Attributes & flag) == 4)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 観測画面から取得された横断リストを設定
        /// </summary>
        /// <param name="checkUnMeasured">未観測を表示</param>
        /// <param name="checkMeasured">観測済みを表示</param>
        /// <param name="listViewDetail">表示用情報</param>
        public bool SetViewXSectionListFromControl(bool checkUnMeasured, bool checkMeasured, ref List<BaseViewObject> listViewDetail)
        {
            // On success the same list becomes both XSectionFromControlList and XSectionList, so
            // row positions index into XSectionList as on the all-sections path. On failure both
            // properties keep their previous lists.
            List<XSectionData> xSectionDataList = XSectionFromControlList;
            if (SetViewXSectionListFromControl(DataCenter, AddListCallBack, checkUnMeasured, checkMeasured, ref listViewDetail, ref xSectionDataList))
            {
                XSectionFromControlList = xSectionDataList;
                XSectionList = xSectionDataList;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 横断リストを設定する（観測で観測した横断点のみを対象）
        /// </summary>
        /// <param name="dataCenter">共有データ</param>
        /// <param name="function"></param>
        /// <param name="checkUnMeasured">未観測を表示</param>
        /// <param name="checkMeasured">観測済みを表示</param>
        /// <param name="viewList">表示用リスト</param>
        /// <param name="xSectionDataList">横断測点データリスト</param>
        /// <returns>判定結果</returns>
        private static bool SetViewXSectionListFromControl(DataCenter dataCenter, XSectionDataToListHandler function, bool checkUnMeasured, bool checkMeasured, ref List<BaseViewObject> viewList, ref List<XSectionData> xSectionDataList)
        {
            if (!CheckInstance(dataCenter, viewList))
            {
                return false;
            }

            // The source is the section list gathered from the observation screen, not the full
            // list checked by CheckInstance.
            List<XSectionData> xsd = dataCenter.RoadCadControl.XSectionDataCtrl;

            viewList.Clear();
            if (xSectionDataList == null)
            {
                xSectionDataList = new List<XSectionData>();
            }
            xSectionDataList.Clear();

            foreach (XSectionData item in xsd)
            {
                // 構造物タイプ判定
                if (!IsUseTheBuildForm(item.XSection, item.BuildForm))
                {
                    continue;
                }

                // The build-form filter runs first and the measured-state filter second; a section
                // must pass both to be listed.
                if (IsAddFormControl(item, checkUnMeasured, checkMeasured))
                {
                    viewList.Add(function(item));
                    // Added in step with viewList so the row positions stay aligned.
                    xSectionDataList.Add(item);
                }
            }

            return true;
        }

        /// <summary>
        /// 表示可能かの判定
        /// </summary>
        /// <param name="xSectionData">横断データ</param>
        /// <param name="checkUnMeasured">未観測を表示</param>
        /// <param name="checkMeasured">観測済みを表示</param>
        /// <returns>判定結果</returns>
        private static bool IsAddFormControl(XSectionData xSectionData, bool checkUnMeasured, bool checkMeasured)
        {
            // With both check boxes off, nothing is listed.
            if (xSectionData != null && (checkUnMeasured || checkMeasured))
            {
                XSection xSection = xSectionData.XSection;
                if (xSection != null)
                {
                    // A section with no unmeasured points counts as measured and needs
                    // checkMeasured; one with any unmeasured point needs checkUnMeasured. With
                    // both flags set, every section that has an XSection passes.
                    if (!XSectionControl.CheckExistUnMeasuredPoint(xSection))
                    {
                        if (checkMeasured)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (checkUnMeasured)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 設定対象の横断の構造物リストビューに表示
        /// </summary>
        /// <param name="item">横断データ</param>
        /// <param name="listViewDetail">表示用リスト</param>
        /// <returns>判定結果</returns>
        public bool SetViewXSectionDetailItem(XSectionData item, ref List<BaseViewObject> listViewDetail)
        {
            // Leaves the list untouched when the section or its XSection is missing, and still
            // reports true.
            if (item != null && item.XSection != null)
            {
                SetListView(item.XSection.ComposedPoints, item.XSection.BuildForm, IsStructureTypeRiver, ref listViewDetail);
            }
            return true;
        }

        /// <summary>
        /// 構造物タイプが河川かを取得する
        /// </summary>
        protected bool IsStructureTypeRiver
        {
            get
            {
                // River and PaviorRiver structures switch the segment table into river mode, which
                // walks the points from the other end; every other structure type uses standard
                // mode.
                switch (DataCenter.JobInfo.StructureType)
                {
                    case StructureType.River:
                    case StructureType.PaviorRiver:
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// リストビューの設定
        /// </summary>
        /// <param name="composedPoints">構成点リスト</param>
        /// <param name="buildForms">道路構造データ</param>
        /// <param name="isRever">河川モードフラグ(true:河川モード, false:標準)</param>
        /// <param name="listViewDetail">表示用情報</param>
        /// <returns>判定結果</returns>
        private static bool SetListView(List<ComposedPoint> composedPoints, List<DbBuildForm> buildForms, bool isRever, ref List<BaseViewObject> listViewDetail)
        {
            if (!CheckInstance(composedPoints, buildForms, listViewDetail))
            {
                return false;
            }

            // One pass runs per build form; each form's rows follow the previous form's rows, and
            // its numbering restarts at zero.
            listViewDetail.Clear();
            // 構造物Indexの指定による順番の変更
            for (int bfIndex = 0; bfIndex < buildForms.Count; bfIndex++)
            {
                // Util.Find looks up the build form for position bfIndex; a null result skips that
                // position.
                DbBuildForm buildFormItem = Util.Find(buildForms, bfIndex);
                if (buildFormItem == null)
                {
                    continue;
                }

                // Collects the composed points that belong to this build form, in their order
                // within composedPoints.
                var lists = composedPoints.FindAll(
                    delegate (ComposedPoint cp)
                    {
                        return cp.BuildFormID == buildFormItem.BuildFormID;
                    }
                    );
                if (lists == null)
                {
                    continue;
                }

                // The center is located within this subset only; a negative index means no center,
                // and the whole form is skipped.
                int cpIndex = XSectionControl.FindCenterIndex(lists);

                if (cpIndex < 0)
                {
                    continue;
                }

                int lineNo = 0;

                // bfIndex is passed on so that, when there is more than one build form, the row
                // labels carry the form number as a prefix.
                SetListViewMain(lists, buildForms, bfIndex, lineNo, cpIndex, isRever, ref listViewDetail);
            }

            return true;
        }

        /// <summary>
        /// リストビューの設定(メイン処理)
        /// </summary>
        /// <param name="composedPoints">構成点リスト</param>
        /// <param name="buildForms">道路構造データ</param>
        /// <param name="buildFormIndex">Indexのカウンター</param>
        /// <param name="lineNo">表示用No.インデックス</param>
        /// <param name="centerIndex">センター用インデックス</param>
        /// <param name="isRever">河川モードフラグ(true:河川モード, false:標準)</param>
        /// <param name="listViewDetail">表示用情報</param>
        /// <returns>判定結果</returns>
        private static bool SetListViewMain(List<ComposedPoint> composedPoints, List<DbBuildForm> buildForms, int buildFormIndex, int lineNo, int centerIndex, bool isRever, ref List<BaseViewObject> listViewDetail)
        {
            if (!CheckInstance(composedPoints, buildForms, listViewDetail))
            {
                return false;
            }

            // Each iteration gives at most one row: the segment from a base point nearer the
            // center to an end point further out. With the index rules below exactly one step
            // falls outside the list, so n points give at most n - 1 rows.
            for (int i = 0; i < composedPoints.Count; i++)
            {
                // 河川はListの方向を一度逆にしておく
                int targetIndx = (isRever) ?
                    composedPoints.Count - 1 - i :
                    i;

                double baseSeaLevel = 0;
                double baseCLOffset = 0;

                // Standard example with 5 points and center 2: i = 0 gives base 1 and end 0; i = 1
                // gives 2→1; i = 2 gives 2→3; i = 3 gives 3→4; i = 4 gives end 5, which is
                // skipped.
                int index = GetIndex(targetIndx, centerIndex, isRever, false);
                if (0 <= index && index < composedPoints.Count)
                {
                    // The base point's CLLength goes into baseSeaLevel and its Height into
                    // baseCLOffset. AddList's parameter order crosses them back, so base1 receives
                    // the point's own CLLength and Height.
                    baseSeaLevel = (double)composedPoints[index].CLLength;
                    baseCLOffset = (double)composedPoints[index].Height;
                }
                index = GetIndex(targetIndx, centerIndex, isRever, true);
                if (0 <= index && index < composedPoints.Count)
                {
                    // The end point's offset relative to the center point decides the side in
                    // ToStringMain. For example, a center offset of 0 and an end offset of -3.5
                    // give -3.5, which is a left row in standard mode and a right row in river
                    // mode.
                    Distance bc = composedPoints[centerIndex].ComposedPnt.CLOffset;
                    Distance dc = composedPoints[index].ComposedPnt.CLOffset;
                    dc = dc - bc;
                    int arrLength = composedPoints.Count;

                    AddList(
                        ToString(buildForms.Count, buildFormIndex, dc, lineNo, centerIndex, arrLength, isRever),
                        (Distance)baseCLOffset,
                        (Distance)baseSeaLevel,
                        composedPoints[index].ComposedPnt,
                        ref listViewDetail);
                    // lineNo advances for every valid end point, even when AddList drops the row,
                    // so it counts this form's segments from 0.
                    lineNo++;
                }
            }

            return true;
        }

        /// <summary>
        /// インデックスの取得
        /// </summary>
        /// <param name="i">カウンター</param>
        /// <param name="centerIndex">センター用インデックス</param>
        /// <param name="isRever">河川モードフラグ(true:河川モード, false:標準)</param>
        /// <param name="mode">モード(true：次へ、false：前へ)</param>
        /// <returns>Index</returns>
        private static int GetIndex(int i, int centerIndex, bool isRever, bool mode)
        {
            // Chooses the standard or river index rule; mode false gives the base point and mode
            // true gives the end point.
            return (isRever) ? GetIndexRever(i, centerIndex, mode) : GetIndedRoad(i, centerIndex, mode);
        }

        /// <summary>
        /// インデックスの取得処理
        /// </summary>
        /// <param name="i">カウンター</param>
        /// <param name="centerIndex">センター用インデックス</param>
        /// <param name="mode">モード(true：次へ、false：前へ)</param>
        /// <returns></returns>
        // 標準の場合
        private static int GetIndedRoad(int i, int centerIndex, bool mode)
        {
            if (!mode)
            {
                // Below the center (i < centerIndex) the base is the next point inward, i + 1;
                // from the center outward the base is i itself.
                return (centerIndex > i) ? i + 1 : i;
            }
            else
            {
                // The end point is i below the center and i + 1 from the center on, so for i =
                // centerIndex the row runs from the center to centerIndex + 1.
                return (centerIndex > i) ? i : i + 1;
            }
        }

        /// <summary>
        /// インデックスの取得処理 (河川モード)
        /// </summary>
        /// <param name="i">カウンター</param>
        /// <param name="centerIndex">センター用インデックス</param>
        /// <param name="mode">モード(true：次へ、false：前へ)</param>
        /// <returns></returns>
        private static int GetIndexRever(int i, int centerIndex, bool mode)
        {
            if (!mode)
            {
                // River mirror of the standard rule: above the center the base is i - 1, and at or
                // below it the base is i.
                return (centerIndex < i) ? i - 1 : i;
            }
            else
            {
                // The end point is i above the center and i - 1 at or below it, so i = 0 gives -1
                // and the caller skips it. Example with 5 points and center 2, visited as 4, 3, 2,
                // 1, 0: the rows are 3→4, 2→3, 2→1 and 1→0, then nothing.
                return (centerIndex < i) ? i : i - 1;
            }
        }

        /// <summary>
        /// 表示用の文字列取得
        /// </summary>
        /// <param name="buildFormCount">ビルドフォームの数</param>
        /// <param name="buildFormIndex">ビルドフォームのインデックス</param>
        /// <param name="clLength">中心線からの水平距離</param>
        /// <param name="lineNo">表示用No.インデックス</param>
        /// <param name="centerIndex">中心インデックス</param>
        /// <param name="arrLength">配列の数</param>
        /// <param name="isRever">河川モードフラグ(true:河川モード, false:標準)</param>
        /// <returns>表示用の文字列</returns>
        private static string ToString(int  buildFormCount, int buildFormIndex, Distance clLength, int lineNo, int centerIndex, int arrLength, bool isRever)
        {
            string dispHeader = string.Empty;
            int dispIndex = 0;
            ToStringMain(clLength, lineNo, centerIndex, arrLength, isRever, ref dispHeader, ref dispIndex);
            // With one build form the label is the header plus the number, such as header + "2".
            // With several forms the form's one-based position is added, so the second form's
            // first row reads header + "2-1".
            if (buildFormCount <= 1)
            {
                return dispHeader + dispIndex.ToString();
            }
            else // 2個以上の場合
            {
                return dispHeader + string.Format("{0}-{1}", buildFormIndex + 1, dispIndex);
            }
        }

        /// <summary>
        /// 表示文字列取得
        /// </summary>
        /// <param name="clLength">clLengthの距離</param>
        /// <param name="lineNo">表示No.</param>
        /// <param name="centerIndex">中心用のインデックス</param>
        /// <param name="arrLength">配列の数</param>
        /// <param name="isRever">河川モードフラグ(true:河川モード, false:標準)</param>
        /// <param name="dispHeader">表示用ヘッダ情報</param>
        /// <param name="dispIndex">表示用インデックス</param>
        private static void ToStringMain(Distance clLength, int lineNo, int centerIndex, int arrLength, bool isRever, ref string dispHeader, ref int dispIndex)
        {
            if (isRever)
            {
                // revNum counts the points past the center at the high-index end, which river mode
                // lists first. With 5 points and center 2, revNum = 2, so rows 0 and 1 (offsets >=
                // 0) read Left 2 and Left 1, and rows 2 and 3 (negative offsets) read Right 1 and
                // Right 2.
                int revNum = arrLength - centerIndex - 1;

                // A zero offset counts as left here, as it does in standard mode.
                if ((double)clLength >= 0)
                {
                    dispHeader = Properties.Resources.ListView_Left;
                    dispIndex = revNum - lineNo;
                }
                else
                {
                    dispHeader = Properties.Resources.ListView_Right;
                    dispIndex = lineNo - revNum + 1;
                }
            }
            else
            {
                // Standard example with 5 points and center 2: rows 0 and 1 (offsets <= 0) read
                // Left 2 and Left 1, and rows 2 and 3 (positive offsets) read Right 1 and Right 2,
                // so the numbers grow outward from the center on both sides.
                if ((double)clLength > 0)
                {
                    dispHeader = Properties.Resources.ListView_Right;
                    dispIndex = lineNo - centerIndex + 1;
                }
                else
                {
                    dispHeader = Properties.Resources.ListView_Left;
                    dispIndex = centerIndex - lineNo;
                }
            }
        }

        /// <summary>
        /// 次へ・前へのインデックスの取得
        /// </summary>
        /// <param name="isRever">河川モードフラグ(true:河川モード, false:標準)</param>
        /// <param name="i">カウンター</param>
        /// <returns></returns>
        private static int GetNextindex(bool isRever, int i)
        {
            return (!isRever) ? i + 1 : i - 1;
        }

        /// <summary>
        /// リストビューに表示する文字列の取得
        /// </summary>
        /// <param name="lineNo">表示No.</param>
        /// <param name="baseSeaLevel">基準の相対標高</param>
        /// <param name="baseCLOffset">基準の中心線からの水平距離</param>
        /// <param name="composedPoints">横断構成点</param>
        /// <param name="listViewDetail">リストビューに表示する用</param>
        private static void AddList(string lineNo, Distance baseSeaLevel, Distance baseCLOffset, DbComposedPnt composedPoints, ref List<BaseViewObject> listViewDetail)
        {
            // base1 is a bare point that holds only the base CLLength and Height; the end point is
            // built from the stored composed point.
            ComposedPoint base1 = new ComposedPoint();
            base1.CLLength = baseCLOffset;
            base1.Height = baseSeaLevel;

            ComposedPoint composedPoint = new ComposedPoint(composedPoints);

            // A null line result drops the row without notice, even though the caller still
            // advances lineNo for it.
            XSectionLineInfo line = XSectionCadControl.CalcXSectionLineInfo(base1, composedPoint);
            if (line == null)
            {
                return;
            }

            XSectionLineInfoEx lineEx = new XSectionLineInfoEx(line);

            ViewDetail listWk = new ViewDetail();
            listWk.TextMain = lineNo.ToString();
            listWk.TextMainWeight = 1f;
            listWk.TextDataWeight = 3f;
            // Every field ends with a line break except the width, which closes the text; a field
            // whose data is null disappears from the text.
            string xlength = AddString(Properties.Resources.RoadManagerXSection_Length, lineEx.LengthStr);
            string height = AddString(Properties.Resources.CommonRoad_RelativeHeight, lineEx.HeightStr);
            string slope = AddString(Properties.Resources.CommonRoad_Slope, lineEx.SlopeStr);
            string slopeRadio = AddString(Properties.Resources.CommonRoad_SlopeRatio, lineEx.SlopeRatioStr);
            string width = AddString(Properties.Resources.CommonRoad_HD_XSectionItem, lineEx.LineWidthStr, false);
            listWk.TextData = xlength + height + slope + slopeRadio + width;

            listViewDetail.Add(listWk);
        }

        /// <summary>
        /// 表示文字列の作成
        /// </summary>
        /// <param name="strTitle">表示する文字列</param>
        /// <param name="strData">表示する文字列の値</param>
        /// <returns>表示文字列</returns>
        private static string AddString(string strTitle, string strData)
        {
            // By default a trailing line break is added.
            return AddString(strTitle, strData, true);
        }

        /// <summary>
        /// 表示文字列の作成
        /// </summary>
        /// <param name="strTitle">表示する文字列</param>
        /// <param name="strData">表示する文字列の値</param>
        /// <param name="isCRLF">改行の有無</param>
        /// <returns>表示文字列</returns>
        private static string AddString(string strTitle, string strData, bool isCRLF)
        {
            // A null title or null data gives an empty string, so the field is left out instead of
            // showing a bare label. The replacement below acts on every occurrence, so "-Infinity"
            // becomes "-∞".
            if (strTitle != null && strData != null)
            {
                // offsetが[Infinity]だった場合["∞"]に置換する

                string data = string.Format("{0}:{1}", strTitle, strData.Replace("Infinity", "∞"));
                if (isCRLF)
                {
                    data += "\r\n";
                }
                return data;
            }

            return string.Empty;
        }

        /// <summary>
        /// データのチェック
        /// </summary>
        /// <param name="composedPoints">横断構成点</param>
        /// <param name="buildForms">構造物</param>
        /// <param name="listViewDetail">表示用情報</param>
        /// <returns>判定結果</returns>
        private static bool CheckInstance(List<ComposedPoint> composedPoints, List<DbBuildForm> buildForms, List<BaseViewObject> listViewDetail)
        {
            // True only when all three are present.
            return composedPoints != null && buildForms != null && listViewDetail != null;
        }

        /// <summary>
        /// 横断設定画面に表示する情報を取得する
        /// </summary>
        /// <param name="item">横断情報</param>
        /// <param name="listViewDetail">表示用情報</param>
        /// <returns>判定結果</returns>
        public bool SetViewXSectionDetailInfo(XSectionData item, ref List<BaseViewObject> listViewDetail)
        {
            // item must not be null because its XSection is read here; a missing XSection makes
            // the builder return false.
            return SetListViewXSecInfoMain(DataCenter, item.XSection, ref listViewDetail);
        }

        /// <summary>
        /// 横断情報の設定
        /// </summary>
        /// <param name="dataCenter">共有データ</param>
        /// <param name="xSection">横断データ</param>
        /// <param name="listViewDetail">表示用リスト</param>
        private static bool SetListViewXSecInfoMain(DataCenter dataCenter, XSection xSection, ref List<BaseViewObject> listViewDetail)
        {
            if (dataCenter == null || xSection == null || listViewDetail == null)
            {
                return false;
            }

            // Rows come in this order: CL, FH and cumulative distance, then, only when the
            // alignment is not valid, the direction angle and the reference-point block.
            listViewDetail.Clear();
            listViewDetail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerXSection_CL,
                    AppResources.ToString(xSection.CenterComposedPoint.CLLength))
                );
            // FH is the center point's Height minus the center coordinate's Z, with an empty Z
            // taken as 0. For example, Height 12.5 and Z 10.0 give 2.5, and with no Z the row
            // shows 12.5.
            Distance baseSeaLevel = xSection.CenterCoordinate.Z;
            if (baseSeaLevel == Distance.DataEmpty)
            {
                baseSeaLevel = (Distance)0d;
            }
            listViewDetail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerXSection_FH,
                    AppResources.ToString(xSection.CenterComposedPoint.Height - baseSeaLevel))
                );
            listViewDetail.Add(
                new ViewDetail(
                    Properties.Resources.CommonRoad_Cumulative,
                    xSection.CumulativDist)
                );
            // The direction-angle and reference-point rows appear only when
            // dataCenter.AlignmentValid is false.
            if (!dataCenter.AlignmentValid)
            {
                // 方向角が情報取得されない（未設定）場合はリストビューに表示しない
                if (xSection.DirectionAngle.HasValue)
                {
                    listViewDetail.Add(
                        new ViewDetail(
                            Properties.Resources.RoadManagerXSection_DirectionAngle,
                            xSection.DirectionAngle.Value)
                        );
                }
            }
            if (!dataCenter.AlignmentValid)
            {
                // ID未設定（方向角参照点が設定されていない）の場合はDBを検索しない
                if (xSection.TargetPntID.HasValue)
                {
                    // 参照点の取得
                    DbXSectionRefPnt dbTargetPnt = DbXSectionRefPnt.SearchDB(
                        dataCenter.DBConnection, xSection.TargetPntID.Value);
                    // A missing reference-point record adds nothing, not even the blank separator
                    // row.
                    if (dbTargetPnt != null)
                    {
                        // 方向角出力の追加
                        listViewDetail.Add(
                            new ViewDetail(string.Empty, string.Empty));
                        listViewDetail.Add(
                            new ViewDetail(Properties.Resources.RoadManagerXSection_DirectionAngleRefPtTitle, string.Empty));
                        // ポイント名
                        listViewDetail.Add(
                            new ViewDetail(
                                Properties.Resources.CommonDetail_PointName,
                                dbTargetPnt.PointCtrl.PointName)
                            );
                        // 座標値
                        CoordinateResources xsTrgtResource = new CoordinateResources();
                        // ListTool appends the coordinate rows after the point name, using the
                        // labels from CoordinateResources.
                        ListTool.AddListVertical3D(dbTargetPnt.CoordValue, xsTrgtResource, ref listViewDetail);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// インスタンスを取得する
        /// </summary>
        /// <param name="input">input</param>
        /// <returns>インスタンス</returns>
        public static RoadPlanXSectionData GetInstance(BaseLogicData input)
        {
            // Returns null both for null input and for input of another BaseLogicData type.
            if (input == null)
            {
                return null;
            }
            return input as RoadPlanXSectionData;
        }

        /// <summary>
        /// 横断位置を取得する
        /// </summary>
        /// <param name="dataCenter">共有データ</param>
        /// <param name="xSectionData">横断データ</param>
        /// <returns>横断データ</returns>
        public static XSection GetXSection(DataCenter dataCenter, XSectionData xSectionData)
        {
            XSection xSection = null;
            // Returns null when either argument is missing; otherwise SetSelectedXSectionData
            // fills xSection from the section's XSectionID and build forms.
            if (dataCenter != null && xSectionData != null)
            {
                XSection xSectionLine = xSectionData.XSection;
                XSectionControlEx.SetSelectedXSectionData(dataCenter, ref xSection, xSectionLine.DbXSection.XSectionID, xSectionLine.BuildForm);
            }
            return xSection;
        }

        /// <summary>
        /// 横断リストを設定する
        /// </summary>
        /// <returns>判定結果</returns>
        public bool SetXSectionListAll()
        {
            // This view list only satisfies CheckInstance and is then discarded, so only
            // XSectionList is refreshed, with the same filters as SetViewXSectionListAll.
            List<BaseViewObject> listViewDetail = new List<BaseViewObject>();

            List<XSectionData> xSectionDataList = XSectionList;
            bool ret = SetViewXSectionListAll(DataCenter, AddListCallBack, ref listViewDetail, ref xSectionDataList);
            XSectionList = xSectionDataList;
            return ret;
        }

        /// <summary>
        /// 横断データから表示用情報を作成する
        /// </summary>
        /// <param name="xSectionData">横断データ</param>
        /// <returns>表示用情報</returns>
        private delegate ViewDetail XSectionDataToListHandler(XSectionData xSectionData);
    }
}
