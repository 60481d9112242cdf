/*
 * Builds the selectable list of survey points for a coordinate selection screen from a
 * CoordinateControlList, which is either the data center's own list or one loaded from the control
 * job's database. ReinitializeListView drives the work: GetSortItemData reads the stored sort and
 * filter settings, and GetViewListMain gathers each enabled point category into CoordinateAllList
 * entries. It then applies the data-source, sort, name/code and distance filters, runs the
 * overridable sort hook, and converts each entry to a ViewObject through the overridable
 * conversion method. The result replaces the contents of ViewList, which GetDefaultIndex scans for
 * a given coordinate ID so that entry can be highlighted and stored in Index. Derived classes
 * supply the subtitle text through ToStringCoordinate and may replace the sorting, conversion and
 * icon steps.
 */
namespace ObveDex.Mobile.App
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.DBManager;
    using static ObveDex.Mobile.App.CoordinateControl;

    /// <summary>
    /// Coordinates list view
    /// </summary>
    public abstract class BaseCoordSelectListView : BaseReferencePositionView
    {

        /// <summary>
        /// データの柔軟処理に使用するデリゲート
        /// </summary>
        /// <param name="item">項目</param>
        /// <param name="prm">座標単位</param>
        /// <returns>データ</returns>
        private delegate ViewObject CoordinateToListHandler(CoordinateAllList item, CoordinateResources prm);

        /// <summary>
        /// リストの並び替えに使用するデリゲート
        /// </summary>
        /// <param name="sortItem">並び替え情報</param>
        /// <param name="searchPointType">検索ポインタの種類</param>
        /// <param name="list">対象リスト</param>
        /// <returns>データ</returns>
        private delegate List<CoordinateAllList> SortListHandler(SortItemData sortItem, CoordSelectModule.Type searchPointType, List<CoordinateAllList> list);

        /// <summary>
        /// Gets or sets a value indicating whether gets or sets IsUseSearchFilter
        /// </summary>
        protected bool IsUseSearchFilter { get; set; } = true;

        /// <summary>
        /// Gets or sets ImageIconTool
        /// </summary>
        protected ImageIconTool ImageIconTool { get; set; }

        /// <summary>
        /// Gets ListAll
        /// </summary>
        public List<CoordinateAllList> ListAll { get; private set; }

        /// <summary>
        /// Gets or sets SearchPointType
        /// </summary>
        public CoordSelectModule.Type SearchPointType { get; set; }

        /// <summary>
        /// Gets or sets CoordID
        /// </summary>
        public int CoordID { get; set; }

        /// <summary>
        /// Gets index
        /// </summary>
        public int Index { get; private set; }

        #region 使用連想対象の定義

        /// <summary>
        /// 使用利用対象
        /// </summary>
        public class CoordData
        {
            /// <summary>
            /// Initializes a new instance of the CoordData class.
            /// </summary>
            public CoordData()
            {
                // CoordID starts at -1 until a caller assigns one, and SurveyCoordinate stays null
                // until set.
                this.CoordID = -1;
            }

            /// <summary>
            /// Gets or sets SurveyCoordinate
            /// </summary>
            public SurveyCoordinate SurveyCoordinate { get; set; }

            /// <summary>
            /// Gets or sets CoordID
            /// </summary>
            public int CoordID { get; set; }
        }

        /// <summary>
        /// 座標点リストの要素
        /// </summary>
        public class CoordinateAllList
        {
            /// <summary>
            /// Initializes a new instance of the CoordinateAllList class.
            /// </summary>
            public CoordinateAllList()
            {
            }

            /// <summary>
            /// Gets or sets CoordBase
            /// </summary>
            public DbCoordBase CoordBase { get; set; }

            /// <summary>
            /// Gets or sets PointType
            /// </summary>
            public int PointType { get; set; }

            /// <summary>
            /// Gets or sets PointTypeT
            /// </summary>
            public int PointTypeT { get; set; }

            /// <summary>
            /// Gets or sets DataSource
            /// </summary>
            public DataSource DataSource { get; set; }

            /// <summary>
            /// Gets or sets CumulativeDist
            /// </summary>
            public Distance CumulativeDist { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether Checked
            /// </summary>
            public bool Checked { get; set; }
        }
        #endregion

        /// <summary>
        /// オプションメニュー項目
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// ステーション設定
            /// </summary>
            StationSetup,

            /// <summary>
            /// 設定
            /// </summary>
            Settings,

            /// <summary>
            /// 作成
            /// </summary>
            New,

            /// <summary>
            /// 削除
            /// </summary>
            Delete,

            /// <summary>
            /// コントロールジョブの変更
            /// </summary>
            ControlJob,
            /// <summary>
            /// These aliases share numeric values with the members above: Add equals StationSetup,
            /// Save equals New, and Search and Sort both equal Settings. A switch over this enum
            /// therefore cannot list an alias and its base member as separate cases.
            /// </summary>
            Add = StationSetup,
            Search = Settings,
            Save = New,
            Sort = Settings,
        }

        /// <summary>
        /// ポップアップメニュー項目
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>
            /// 作成
            /// </summary>
            New,

            /// <summary>
            /// 詳細
            /// </summary>
            Detail,

            /// <summary>
            /// 修正
            /// </summary>
            Edit,

            /// <summary>
            /// 削除
            /// </summary>
            Delete,
        }

        /// <summary>
        /// 座標点リストを返す
        /// </summary>
        /// <param name="item">選択アイテム</param>
        /// <param name="prm">リソース</param>
        /// <returns>候補文字列</returns>
        protected abstract string ToStringCoordinate(CoordinateAllList item, CoordinateResources prm);

        /// <summary>
        /// Initializes a new instance of the BaseCoordSelectListView class.
        /// </summary>
        private BaseCoordSelectListView()
        {
        }

        /// <summary>
        /// Initializes a new instance of the BaseCoordSelectListView class.
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        public BaseCoordSelectListView(DataCenter dataCenter)
        {
            // Initialize creates the empty ListAll and ViewList first, so later list rebuilds and
            // index lookups find non-null lists. DataCenter may still be null after this, and in
            // that case ReinitializeListView returns false without touching the list.
            this.Initialize();
            this.DataCenter = dataCenter;
        }

        #region 変数初期化

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            this.ListAll = new List<CoordinateAllList>();
            this.ViewList = new List<BaseViewObject>();

            this.LayoutType = LayoutType.Normal;
            // AllPoint is the default search type. Until a caller changes it, the option menu may
            // offer the control job item and intersection points are left out of the list.
            this.SearchPointType = CoordSelectModule.Type.AllPoint;

            this.ViewTitle = Properties.Resources.CommonMenuItem_CoordSelect;
            // The station setup option is off by default; OptionMenuDatas checks this flag each
            // time it is read.
            this.UseStationSetupOptionMenu = false;
            this.ImageIconTool = new ImageIconTool();
        }
        #endregion

        /// <summary>
        /// Gets or sets データセンター
        /// </summary>
        public DataCenter DataCenter { get; set; }

        /// <summary>
        /// オプションメニュー項目定義
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // The menu list is rebuilt on every read, so changes to UseStationSetupOptionMenu,
                // SearchPointType or the data center's control job state show up the next time the
                // menu is requested.
                var list = new List<SelectItemData>();

                if (this.UseStationSetupOptionMenu)
                {
                    SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.MainMenu_StationSetup, OptionMenuItem.StationSetup, ref list);
                }

                SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.CommonCaption_New, OptionMenuItem.New, ref list);
                // The sort entry is registered under OptionMenuItem.Settings, which has the same
                // value as the Sort alias, so handlers that compare against either name match it.
                SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.CommonCaption_Sort, OptionMenuItem.Settings, ref list);

                // Control JobはAllPointのとき
                if (this.SearchPointType == CoordSelectModule.Type.AllPoint)
                {
                    // DataCenter is dereferenced here whenever SearchPointType is AllPoint, so
                    // reading this property with a null DataCenter in that mode throws
                    // NullReferenceException.
                    if (this.DataCenter.IsSettedControlJob)
                    {
                        SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.CommonMenuItem_ReferenceJob, OptionMenuItem.ControlJob, ref list);
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// ステーション設定メニューを使用するかどうかの設定
        /// </summary>
        public bool UseStationSetupOptionMenu { get; set; }

        /// <summary>
        /// 削除機能をサポートするかどうかの設定
        /// </summary>
        public bool UseSelectDelete { get; set; }

        /// <summary>
        /// Gets PopupMenu
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                var list = new List<SelectItemData>();

                // Only the Detail entry is offered; the New, Edit and Delete members of
                // PopupMenuItem are not added to this menu.
                SelectItemData.AddMenuItem<PopupMenuItem>(Properties.Resources.CommonMenuItem_Detail, BaseCoordSelectListView.PopupMenuItem.Detail, ref list);

                return list;
            }
        }

        /// <summary>
        /// 起動
        /// </summary>
        public override void OnInitialzeView()
        {
            // CoordID is copied once so the rebuild and the index lookup use the same ID. The list
            // is rebuilt first because GetDefaultIndex searches the freshly filled ViewList.
            int id = this.CoordID;
            this.ReinitializeListView(id);
            this.GetDefaultIndex(id);
            // Index is -1 when the ID is not among the displayed entries, for example when a
            // filter removed that point or the rebuild produced no list.
            this.Index = this.GetDefaultIndex(id);
        }

        /// <summary>
        /// 既定IDを取得する
        /// </summary>
        /// <param name="coordID">座標ID</param>
        /// <returns>検索結果</returns>
        public int GetDefaultIndex(int coordID)
        {
            // The search goes by position: each entry's attached data is cast back to
            // CoordinateAllList and its CoordBase.CoordID is compared. The first match wins, so
            // with duplicate IDs the earliest position is returned. Entries whose data is not a
            // CoordinateAllList are skipped.
            if (this.ViewList != null)
            {
                for (int i = 0; i < this.ViewList.Count; i++)
                {
                    var data = Util.Find(this.ViewList, i);
                    if (data != null)
                    {
                        var tmp = data.SelectItemData.Data as CoordinateAllList;
                        if (tmp != null)
                        {
                            if (tmp.CoordBase.CoordID == coordID)
                            {
                                return i;
                            }
                        }
                    }
                }
            }

            // -1 covers a null ViewList, an empty list and an ID with no match.
            return -1;
        }

        /// <summary>
        /// 表リストの更新を再初期化する
        /// </summary>
        /// <returns>処理結果</returns>
        public bool ReinitializeListView()
        {
            // Passes 0 as the ID to highlight, so an entry whose CoordID is 0 would be highlighted
            // as well.
            return this.ReinitializeListView(0);
        }

        /// <summary>
        /// 表リストの更新を再初期化する
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>処理結果</returns>
        public bool ReinitializeListView(int id)
        {
            // Without a DataCenter the list is left untouched and false is returned.
            if (this.DataCenter != null)
            {
                // 参照点並べ替え情報
                var sortItem = GetSortItemData(this.DataCenter, this.SearchPointType);

                if (this.ViewList != null)
                {
                    // The old entries are cleared before the new list is built. If the build
                    // yields null, for instance when every point is filtered out, ViewList stays
                    // empty and the method returns false.
                    this.ViewList.Clear();
                }

                // The instance methods are passed as delegates, so derived-class overrides of
                // CoordinateListAllToViewObject and OnSortDBCoordinateAllList take effect inside
                // the static pipeline.
                var tmpList = GetViewListMain(this.DataCenter, sortItem, this.SearchPointType, this.CoordinateListAllToViewObject, this.OnSortDBCoordinateAllList, this.IsUseSearchFilter);

                if (tmpList != null && this.ViewList != null)
                {
                    this.ViewList.AddRange(tmpList);
                    // A property cannot be passed by ref, so a local copy is used. The copy refers
                    // to the same list object, so the icons set by OnAddIcon land in ViewList.
                    var viewList = this.ViewList;
                    this.OnAddIcon(ref viewList);

                    // 前回編集対象が存在すれば、対象項目の背景色を設定
                    var n = this.GetDefaultIndex(id);
                    // n is a ViewList index but is applied to tmpList. Both indexes match because
                    // ViewList was just cleared and then filled with exactly tmpList's items in
                    // the same order. The null check skips the highlight when Find yields no item.
                    var tmp = Util.Find(tmpList, n);
                    if (tmp != null)
                    {
                        tmp.BackColor = Color.LightBlue;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 表示リストで使用するデータベースから全データをリストで取得する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="searchPointType">検索ポインタの種類</param>
        /// <returns>処理結果</returns>
        internal static SortItemData GetSortItemData(DataCenter dataCenter, CoordSelectModule.Type searchPointType)
        {
            // 並び替え要素の今回分を処理
            SortItemData sortItem = new SortItemData();
            // The three reads fill one SortItemData: first the point categories and filters that
            // apply for the given search type, then the sort order, then the sort type, the last
            // of which uses the data center.
            sortItem.ReadSortAttribute(searchPointType);

            // 並び替え順序の今回分を処理
            sortItem.ReadSortOrder();

            // 並び替え方法の今回分を処理
            sortItem.ReadSortType(dataCenter);
            return sortItem;
        }

        /// <summary>
        /// 表示リストで使用するデータベースから全データをリストで取得する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="sortItem">並べ対象</param>
        /// <param name="searchPointType">検索ポインタの種類</param>
        /// <param name="function">処理デリゲイト</param>
        /// <param name="sortFunction">並び替えのハンドル(null許容)</param>
        /// <param name="isUseSearchFilter">UI上フィルターを使用するかの判定</param>
        /// <returns>処理結果</returns>
        private static List<BaseViewObject> GetViewListMain(DataCenter dataCenter, SortItemData sortItem, CoordSelectModule.Type searchPointType, CoordinateToListHandler function, SortListHandler sortFunction, bool isUseSearchFilter)
        {
            // 座標点一覧を作る
            if (searchPointType == CoordSelectModule.Type.AllPointControl)
            {
                // For AllPointControl the points come from a list built on the control job's
                // database connection instead of the data center's own list. A null connection
                // yields a null list, and the second overload then returns null.
                return GetViewListMain(GetControlJobCoordinateControlList(dataCenter.ControlJobDBConnection), sortItem, searchPointType, function, sortFunction, isUseSearchFilter);
            }

            return GetViewListMain(dataCenter.CoordinateControlList, sortItem, searchPointType, function, sortFunction, isUseSearchFilter);
        }

        /// <summary>
        /// （ジョブ設定の場合）参照点ジョブからの参照点リストを取得する
        /// </summary>
        /// <param name="searchDBConnection">探索先の参照点ジョブのDBコネクション</param>
        /// <returns>制御点リスト</returns>
        private static CoordinateControlList GetControlJobCoordinateControlList(DBConnection searchDBConnection)
        {
            // コントロールジョブの場合
            if (searchDBConnection != null)
            {
                // A new CoordinateControlList is created and loaded on every call, so each rebuild
                // of a control job list reads from that connection again.
                CoordinateControlList coordinateControlList = new CoordinateControlList();
                coordinateControlList.InitialCoordinate(searchDBConnection, null, false);

                return coordinateControlList;
            }

            return null;
        }

        /// <summary>
        /// 表示リストで使用するデータベースから全データをリストで取得する
        /// </summary>
        /// <param name="coordinateControlList">制御点リスト</param>
        /// <param name="sortItem">並び替え情報</param>
        /// <param name="searchPointType">検索ポインタの種類</param>
        /// <param name="function">処理デリゲイト</param>
        /// <param name="sortFunction">並び替えのハンドル(null許容)</param>
        /// <param name="isUseSearchFilter">UI上フィルターを使用するかの判定</param>
        /// <returns>処理結果</returns>
        private static List<BaseViewObject> GetViewListMain(CoordinateControlList coordinateControlList, SortItemData sortItem, CoordSelectModule.Type searchPointType, CoordinateToListHandler function, SortListHandler sortFunction, bool isUseSearchFilter)
        {
            // Both inputs must be present; otherwise null is returned, which ReinitializeListView
            // treats the same as an empty result.
            if ((coordinateControlList != null) && (sortItem != null))
            {
                // Categories are appended in a fixed order: CC, SS, UDF, BM, CP, EM, then
                // intermediate and intersection points. The user sees this order when
                // isUseSearchFilter is false and the sort hook returns the list unchanged.
                var listAll = new List<CoordinateAllList>();

                // CC
                if (sortItem.UseCC)
                {
                    AddAllList(coordinateControlList.ListCC, ref listAll);
                }

                // SS
                if (AppPackageTool.CheckPackage(AppPackage.TSBasic) && AppPackageTool.CheckPackage(AppPackage.GNSSBasic))
                {
                    // TS・GNSS両方のパッケージがある場合はデータソースでフィルターする
                    if (sortItem.UseSS || sortItem.UseSS_GNSS)
                    {
                        AddAllList(coordinateControlList.ListSS, ref listAll);
                         // FilterListSS runs over the whole list gathered so far. With only one of
                         // the two SS options on, it also removes CC entries whose DataSource
                         // matches the excluded source.
                         FilterListSS(sortItem.UseSS, sortItem.UseSS_GNSS, ref listAll);
                    }
                }
                else
                {
                    // Without both packages the GNSS variant of the SS option is ignored, and all
                    // SS points are added unfiltered when UseSS is set.
                    if (sortItem.UseSS)
                    {
                        AddAllList(coordinateControlList.ListSS, ref listAll);
                    }
                }

                // UDF
                if (sortItem.UseUDF)
                {
                    AddAllList(coordinateControlList.ListUDF, ref listAll);
                }

                // BM
                if (sortItem.UseBM)
                {
                    // Benchmarks get PointType.BenchMark as their display type. CC, SS and UDF
                    // points instead pass their stored type through ConvertPointType.
                    AddAllList_BecchMarkPoint(coordinateControlList.ListBM, ref listAll);
                }

                // CP
                if (AppPackageTool.CheckPackage(AppPackage.GNSS_Ledger))
                {
                    // GNSS=>Normal
                    if (sortItem.UseCP || sortItem.UseCP_GNSS)
                    {
                        // Control points keep their own PointType as PointTypeT, which is the
                        // value the CP filter below tests.
                        AddAllList_ControlPoint(coordinateControlList.ListCP, ref listAll);
                        // The filter runs over every entry gathered so far; with only the GNSS
                        // option on it removes just the known points whose PointTypeT is not 8193.
                        FilterListCP(sortItem.UseCP, sortItem.UseCP_GNSS, ref listAll);
                    }
                }
                else
                {
                    // 地籍以外はCPオプションのみ
                    if (sortItem.UseCP)
                    {
                        // Without the GNSS_Ledger package only UseCP is consulted, and no
                        // data-source filtering is done on control points.
                        AddAllList_ControlPoint(coordinateControlList.ListCP, ref listAll);
                    }
                }

                // EM
                if (sortItem.UseEM)
                {
                    AddAllList_ElementPoint(coordinateControlList.ListEM, ref listAll);
                    // Intermediate points are added together with element points under the same EM
                    // option. Each of them carries its cumulative distance, which the distance
                    // sort compares.
                    AddAllList_IntermediatePoint(coordinateControlList.ListMid, ref listAll);

                    // 全点検索以外のときのみ交点はリストに追加
                    if (searchPointType != CoordSelectModule.Type.AllPoint)
                    {
                        // Intersection points get no cumulative distance and keep
                        // Distance.DataEmpty.
                        AddAllList_IntersectionPoint(coordinateControlList.ListIP, ref listAll);
                    }
                }

                // When isUseSearchFilter is false, the sort, the name/code filter and the range
                // filter are all skipped. The category selection and the SS and CP data-source
                // filters above still apply.
                if (isUseSearchFilter)
                {
                    // ソートを行う
                    Sort(sortItem, searchPointType, ref listAll);

                    // PointName or Code 比較
                    if (sortItem.UsePointName || sortItem.UseCode)
                    {
                        // CheckUseData removes entries in place, and the range filter copies the
                        // survivors in order, so the order set by Sort carries through both
                        // filters.
                        CheckUseData(sortItem, ref listAll);
                    }

                    // 候補と設定点の逆距離算出
                    if (sortItem.UseSearchRange)
                    {
                        // The range filter returns a new list rather than editing in place, which
                        // is why the result is reassigned.
                        listAll = ChooseHorizontalDistance(sortItem, listAll);
                    }
                }

                // リストに設定対象がなければ処理終了
                if (listAll.Count == 0)
                {
                    // An empty result is reported as null rather than as an empty list, which
                    // makes ReinitializeListView return false.
                    return null;
                }

                // 表示内容に柔軟性を算出する
                if (sortFunction != null)
                {
                    // The hook runs after filtering, so a derived class sees only surviving
                    // entries and may reorder, drop or replace them. The base implementation
                    // returns the list unchanged.
                    listAll = sortFunction(sortItem, searchPointType, listAll);
                }

                // One CoordinateResources instance is shared by every conversion in this pass.
                CoordinateResources prm = new CoordinateResources();
                var listMain = new List<BaseViewObject>();

                // データを参照ビューに格納する
                foreach (CoordinateAllList data in listAll)
                {
                    if (function != null)
                    {
                        var item = function(data, prm);

                        // Entries for which the converter returns null are dropped, so the view
                        // list can be shorter than listAll.
                        if (item != null)
                        {
                            listMain.Add(item);
                        }
                    }
                }

                return listMain;
            }
            else
            {
                return null;
            }
        }


        #region DBから取得したデータリストをDBの座標情報ごとに表示リストへ追加する

        /// <summary>
        /// 全データから制御点リストを表示リストに追加する
        /// </summary>
        /// <param name="coordList">座標リスト</param>
        /// <param name="data">追加先のデータリスト</param>
        private static void AddAllList_ControlPoint(List<DbControlPoint> coordList, ref List<CoordinateAllList> data)
        {
            // A null source list adds nothing. Each point is passed with its own PointType as the
            // display type.
            if (coordList != null)
            {
                foreach (DbControlPoint coord in coordList)
                {
                    AddToListAll(coord, coord.PointType, ref data);
                }
            }
        }

        /// <summary>
        /// 全データから基準点リストを表示リストに追加する
        /// </summary>
        /// <param name="coordList">座標リスト</param>
        /// <param name="data">追加先のデータリスト</param>
        private static void AddAllList_BecchMarkPoint(List<DbBenchMark> coordList, ref List<CoordinateAllList> data)
        {
            if (coordList != null)
            {
                foreach (DbBenchMark coord in coordList)
                {
                    AddToListAll(coord, PointType.BenchMark, ref data);
                }
            }
        }

        /// <summary>
        /// 全データから要素点リストを表示リストに追加する
        /// </summary>
        /// <param name="coordList">座標リスト</param>
        /// <param name="data">追加先のデータリスト</param>
        private static void AddAllList_ElementPoint(List<DbElementPnt> coordList, ref List<CoordinateAllList> data)
        {
            if (coordList != null)
            {
                for (int i = 0; i < coordList.Count; i++)
                {
                    AddToListAll(coordList[i], PointType.ElementPoint, ref data);
                    // This relies on AddToListAll having just appended the entry for coordList[i],
                    // so the last item in data is that entry. The cumulative distance replaces the
                    // DataEmpty default.
                    data[data.Count - 1].CumulativeDist = coordList[i]._CumulativeDist;
                }
            }
        }

        /// <summary>
        /// 全データから要素点リストを表示リストに追加する
        /// </summary>
        /// <param name="coordList">座標リスト</param>
        /// <param name="data">追加先のデータリスト</param>
        private static void AddAllList_IntermediatePoint(List<DbIntermediatePnt> coordList, ref List<CoordinateAllList> data)
        {
            if (coordList != null)
            {
                for (int i = 0; i < coordList.Count; i++)
                {
                    AddToListAll(coordList[i], PointType.Intermediate, ref data);
                    // Works as for element points, but the distance is read from the
                    // CumulativeDist property.
                    data[data.Count - 1].CumulativeDist = coordList[i].CumulativeDist;
                }
            }
        }

        /// <summary>
        /// 全データから要素点リストを表示リストに追加する
        /// </summary>
        /// <param name="coordList">座標リスト</param>
        /// <param name="data">追加先のデータリスト</param>
        private static void AddAllList(List<DbCoordinate> coordList, ref List<CoordinateAllList> data)
        {
            if (coordList != null)
            {
                foreach (DbCoordinate coord in coordList)
                {
                    // ConvertPointType maps the stored PointType to the value kept in PointTypeT.
                    // That value later picks the icon and is tested by the CP filter.
                    int pointTypeT = CoordinateControl.ConvertPointType(coord.PointType);
                    AddToListAll(coord, pointTypeT, ref data);
                }
            }
        }

        /// <summary>
        /// 全データから交点リストを表示リストに追加する
        /// </summary>
        /// <param name="coordList">座標リスト</param>
        /// <param name="data">追加先のデータリスト</param>
        private static void AddAllList_IntersectionPoint(List<DbPI> coordList, ref List<CoordinateAllList> data)
        {
            if (coordList != null)
            {
                foreach (DbPI coord in coordList)
                {
                    AddToListAll(coord, PointType.IntersectionPoint, ref data);
                }
            }
        }

        /// <summary>
        /// データを業務用参照リストに格納する
        /// </summary>
        /// <param name="coord">座標データ</param>
        /// <param name="pointTypeT">点の型</param>
        /// <param name="data">参照するリスト</param>
        private static void AddToListAll(DbCoordBase coord, int pointTypeT, ref List<CoordinateAllList> data)
        {
            // Null coordinates are skipped. data is passed by ref so that a null list can be
            // replaced by a new one that the caller then sees.
            if (coord != null)
            {
                if (data == null)
                {
                    data = new List<CoordinateAllList>();
                }

                CoordinateAllList member = new CoordinateAllList();
                member.CoordBase = coord;
                member.PointType = coord.PointType;
                member.PointTypeT = pointTypeT;
                member.DataSource = coord.DataSource;
                // CumulativeDist starts as Distance.DataEmpty; only element and intermediate
                // points get a real value afterwards.
                member.CumulativeDist = Distance.DataEmpty;

                data.Add(member);
            }
        }
        #endregion

        /// <summary>
        /// 比較対象リストを整理する
        /// </summary>
        /// <param name="sortItem">並び替え情報</param>
        /// <param name="listAll">チェック対象リスト</param>
        private static void CheckUseData(SortItemData sortItem, ref List<CoordinateAllList> listAll)
        {
            // The loop walks from the end so that RemoveAt does not shift entries that are yet to
            // be checked.
            if (listAll.Count > 0)
            {
                // リストの大きさからデータを削除する
                for (int i = listAll.Count - 1; i >= 0; --i)
                {
                    // 1。 データ参照
                    CoordinateAllList data = listAll[i];
                    bool pointNameResult = false;
                    // With both filters on, an entry must pass both: for name "A" and code "K",
                    // point A1 with code k stays and A1 with code X goes. With one filter on, the
                    // unused result stays false, so the entry survives only if the enabled check
                    // passes.
                    bool codeResult = false;

                    // 2。 比較対象の個数別
                    if (sortItem.UsePointName && sortItem.UseCode)
                    {
                        // 両方比較対象
                        // PointName比較
                        pointNameResult = CheckUsePointName(data, sortItem);

                        // Code比較
                        codeResult = CheckUseCode(data, sortItem);

                        // どちらかの結果がダメならデータは削除対象
                        if (!(pointNameResult && codeResult))
                        {
                            listAll.RemoveAt(i);
                        }
                    }
                    else
                    {
                        // どちらか片方のみ
                        // 候補リストの整理方法
                        if (sortItem.UsePointName)
                        {
                            // PintName比較
                            pointNameResult = CheckUsePointName(data, sortItem);
                        }

                        if (sortItem.UseCode)
                        {
                            // Code比較
                            codeResult = CheckUseCode(data, sortItem);
                        }

                        // 比較結果がダメならデータは削除対象
                        if ((!pointNameResult) && (!codeResult))
                        {
                            listAll.RemoveAt(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// PointName比較
        /// </summary>
        /// <param name="data">チェック対象</param>
        /// <param name="sortItem">比較用のデータ</param>
        /// <returns>トランザクションの評価を返します</returns>
        private static bool CheckUsePointName(CoordinateAllList data, SortItemData sortItem)
        {
            // PointNameが指定なしならOK
            string targetPointName = sortItem.PointName;

            // A blank search name matches every point, so enabling the name filter without text
            // removes nothing.
            if (string.IsNullOrEmpty(targetPointName))
            {
                return true;
            }

            // 参照ポイント
            string pointName = data.CoordBase.PointCtrl.PointName.ToUpper();

            // 検索対象
            targetPointName = targetPointName.ToUpper();

            // 先頭から比較
            if (pointName.IndexOf(targetPointName) != 0)
            {
                // The match is a case-insensitive prefix test: the search text must be found at
                // index 0, so "ab" keeps "AB12" but drops "XAB1". PointCtrl and its PointName must
                // be non-null, since ToUpper is called on the name.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Code比較
        /// </summary>
        /// <param name="data">チェック対象</param>
        /// <param name="sortItem">比較用のデータ</param>
        /// <returns>トランザクションの評価を返します</returns>
        private static bool CheckUseCode(CoordinateAllList data, SortItemData sortItem)
        {
            // Codeが指定なしならOK
            string targetFCode = sortItem.Code;

            // A blank search code matches every point.
            if (string.IsNullOrEmpty(targetFCode))
            {
                return true;
            }

            // 参照ポイント
            string fCode = data.CoordBase.PointCtrl.FCode;
            if (string.IsNullOrEmpty(fCode))
            {
                // Once a search code is given, a point with no code fails.
                return false;
            }

            fCode = fCode.ToUpper();

            // 検索対象
            targetFCode = targetFCode.ToUpper();

            // 完全一致で比較
            if (targetFCode != fCode)
            {
                // Unlike the name check, this is a whole-string match after uppercasing, so "K1"
                // matches "k1" but not "K10".
                return false;
            }

            return true;
        }

        /// <summary>
        /// 平面直角距離比較
        /// </summary>
        /// <param name="sortItem">実際に並び替え方法を使用する</param>
        /// <param name="data">比較対象リスト</param>
        /// <returns>処理結果</returns>
        private static List<CoordinateAllList> ChooseHorizontalDistance(SortItemData sortItem, List<CoordinateAllList> data)
        {
            if (sortItem == null)
            {
                return data;
            }

            // The range filter returns the input list unchanged when there is no reference point,
            // the reference point is empty, or no range is set.
            if ((sortItem.SearchRefCoord == null) || sortItem.SearchRefCoord.IsEmpty() || (sortItem.SearchRange == Distance.DataEmpty))
            {
                return data;
            }

            var outputList = new List<CoordinateAllList>();

            Coordinate refCoord = sortItem.SearchRefCoord.Coordinate;

            // 距離
            Distance refDistance = sortItem.SearchRange;

            // 最大距離以下かいなか
            foreach (CoordinateAllList tmp in data)
            {
                // 比較対象
                SurveyCoordinate coord = CoordinateControl.ConvertToSurveyCoordinate(tmp.CoordBase);

                // 2D計算チェック
                if (coord.IsExist2D())
                {
                    // 二点間の平面距離
                    if (refCoord.CalcHorizontalDistance(coord.Coordinate) <= refDistance)
                    {
                        // A point is kept when its horizontal distance to the reference point is
                        // within the range, boundary included: with a range of 50, a point 50 away
                        // stays and one 50.01 away goes. Points without 2D coordinates are
                        // dropped.
                        outputList.Add(tmp);
                    }
                }
            }

            // The output keeps the input order, so the earlier sort still holds.
            return outputList;
        }

        /// <summary>
        /// ソートを行う
        /// </summary>
        /// <param name="sortItem">並べ対象</param>
        /// <param name="searchPointType">検索ポインタの種類</param>
        /// <param name="data">今回のデータ</param>
        private static void Sort(SortItemData sortItem, CoordSelectModule.Type searchPointType, ref List<CoordinateAllList> data)
        {
            // There are three orderings. A distance sort on AllPoint lists compares cumulative
            // distance, a distance sort on other lists uses the database CoordID, and any other
            // sort type compares point names.
            if (sortItem.SortType == Sort_Type.Distance)
            {
                // 追加データソート
                if (searchPointType == CoordSelectModule.Type.AllPoint)
                {
                    // List.Sort is not stable, so entries with equal keys, such as all points
                    // whose CumulativeDist is DataEmpty, may come out in any order relative to
                    // each other.
                    data.Sort((x, y) =>
                    {
                        if (sortItem.SortOrder == Sort_Order.New)
                        {
                            // With Sort_Order.New the distance sort is ascending, smallest
                            // cumulative distance first. The ID sort with the same setting is
                            // descending, highest CoordID first, and the name sort is ascending.
                            return CompareDistance(x.CumulativeDist, y.CumulativeDist);
                        }
                        else
                        {
                            return CompareDistance(y.CumulativeDist, x.CumulativeDist);
                        }
                    });
                }
                else
                {
                    // データベースID順
                    data.Sort((x, y) =>
                    {
                        if (sortItem.SortOrder == Sort_Order.New)
                        {
                            return y.CoordBase.CoordID.CompareTo(x.CoordBase.CoordID);
                        }
                        else
                        {
                            return x.CoordBase.CoordID.CompareTo(y.CoordBase.CoordID);
                        }
                    });
                }
            }
            else
            {
                // 座標アルファベット順
                data.Sort((x, y) =>
                {
                    if (sortItem.SortOrder == Sort_Order.New)
                    {
                        // string.CompareTo compares using the current culture, and a null
                        // PointName on the left side throws here.
                        return x.CoordBase.PointCtrl.PointName.CompareTo(y.CoordBase.PointCtrl.PointName);
                    }
                    else
                    {
                        return y.CoordBase.PointCtrl.PointName.CompareTo(x.CoordBase.PointCtrl.PointName);
                    }
                });
            }
        }

        /// <summary>
        /// 距離同士を比較する
        /// </summary>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <returns>比較結果(-1,0,1)</returns>
        private static int CompareDistance(Distance a, Distance b)
        {
            // Relies on the Distance type's == and > operators. For example, a=3 and b=5 fails
            // both tests and yields -1, so a sorts before b in the ascending case.
            if (a == b)
            {
                return 0;
            }

            if (a > b)
            {
                return 1;
            }

            return -1;
        }

        /// <summary>
        /// データタイプでSS点をフィルターする
        /// </summary>
        /// <param name="useSS">使用の判定</param>
        /// <param name="useSS_GNSS">使用の判定</param>
        /// <param name="coordList">フィルタリング対象</param>
        private static void FilterListSS(bool useSS, bool useSS_GNSS, ref List<CoordinateAllList> coordList)
        {
            // フィルター処理が不要
            if ((useSS & useSS_GNSS) || ((!useSS) && (!useSS_GNSS)))
            {
                // With both options on, every source is kept. Both options off cannot come from
                // GetViewListMain, which calls this only when at least one is set.
                return;
            }

            if (useSS)
            {
                // GNSS 以外が対象
                coordList.RemoveAll(input => input.DataSource == DataSource.Gnss);
                // SS only: entries from GNSS are removed and every other source stays.
                return;
            }

            // GNSS only: only Measure entries are removed, so an entry with a third source
            // survives both single-option cases.
            if (useSS_GNSS)
            {
                // Measure 以外が対象
                coordList.RemoveAll(input => input.DataSource == DataSource.Measure);
            }
        }


        /// <summary>
        /// データタイプでCP点をフィルターする
        /// </summary>
        /// <param name="useCP">使用の判定</param>
        /// <param name="useCP_GNSS">使用の判定</param>
        /// <param name="coordList">フィルタリング対象</param>
        private static void FilterListCP(bool useCP, bool useCP_GNSS, ref List<CoordinateAllList> coordList)
        {
            // フィルター処理が不要
            if ((useCP & useCP_GNSS) || ((!useCP) && (!useCP_GNSS)))
            {
                // Same rules as FilterListSS, but keyed on PointTypeT instead of DataSource.
                return;
            }

            if (useCP)
            {
                // 8193以外が対象
                coordList.RemoveAll(input => input.PointTypeT == 8193);
                // With UseCP alone, every entry whose PointTypeT is 8193 is removed whatever its
                // class, whereas the GNSS-only case below touches control points only.
                return;
            }

            if (useCP_GNSS)
            {
                // 8193のみが対象
                coordList.RemoveAll(input => (input.CoordBase is DbControlPoint) && (input.PointTypeT != 8193));
            }
        }

        /// <summary>
        /// （仮想関数）リスト要素ごとのソートを行う
        /// </summary>
        /// <param name="sortItem">選択した並び替え方法</param>
        /// <param name="searchPointType">検索ポインタの種類</param>
        /// <param name="list">今回のリスト</param>
        /// <returns>ソート結果</returns>
        protected virtual List<CoordinateAllList> OnSortDBCoordinateAllList(SortItemData sortItem, CoordSelectModule.Type searchPointType, List<CoordinateAllList> list)
        {
            // Returning the same list keeps the order produced by the filters. Overrides can
            // return a different list, which GetViewListMain then converts.
            return list;
        }

        /// <summary>
        /// （仮想関数）CoordinateViewObjectを表示アイテムに変換する
        /// </summary>
        /// <param name="item">選択アイテム</param>
        /// <param name="prm">リソース</param>
        /// <returns>表件用文字列オブジェクト</returns>
        protected virtual ViewObject CoordinateListAllToViewObject(CoordinateAllList item, CoordinateResources prm)
        {
            ViewObject data = null;
            // A null item yields null, which GetViewListMain skips.
            if (item != null)
            {
                data = new ViewObject();

                // データが設定されているときだけ設定する
                data.SetData(item, string.Empty);
                // CoordBase and its PointCtrl must be non-null here.
                data.TextMain = item.CoordBase.PointCtrl.PointName;
                // The subtitle comes from the derived class's ToStringCoordinate, using the
                // resources object shared for this pass.
                data.TextSub = this.ToStringCoordinate(item, prm);

                // リスト用のアイコン定義
                data.ViewControlType = ViewControlType.ListView;

                // The icon is chosen from PointTypeT, the converted type, not from the stored
                // PointType.
                data.Image = this.ImageIconTool.GetIconByPiontType(item.PointTypeT);
            }

            return data;
        }

        /// <summary>
        /// （仮想関数）アイコン追加処理を行う
        /// </summary>
        /// <param name="list">アイコン情報を追加する表示リスト</param>
        protected virtual void OnAddIcon(ref List<BaseViewObject> list)
        {
            // Every item gets the same menu image, and a null list is ignored.
            if (list != null)
            {
                foreach (BaseViewObject item in list)
                {
                    item.ImageItemMenu = this.ImageIconTool.ImageIconMore;
                }
            }
        }


        /// <summary>
        /// 座標系文字列を取得する
        /// </summary>
        /// <param name="item">選択アイテム</param>
        /// <param name="prm">単位を設定したリソース</param>
        /// <returns>設定文字列</returns>
        protected static string GetStringCoordinate(CoordinateAllList item, CoordinateResources prm)
        {
            // Hands the stored coordinate value and the unit resources to ListTool, which builds
            // the text.
            return ListTool.GetStringCoordinate(item.CoordBase.CoordValue, prm);
        }

        /// <summary>
        /// リストに表示する文字列を作成する
        /// </summary>
        /// <param name="item">表示要素</param>
        /// <returns>表示文字列</returns>
        public static string GetStringPointType(DbCoordBase item)
        {
            // The result is the coordinate type caption, a colon, then the type label. For a null
            // or unlisted point it is the caption followed by just the colon.
            return Properties.Resources.CommonCoordType + ":" + SetPiontType(item);
        }

        /// <summary>
        /// 点の型を設定する
        /// </summary>
        /// <param name="coord">座標情報</param>
        /// <returns>点の型を表す文字列</returns>
        private static string SetPiontType(DbCoordBase coord)
        {
            if (coord == null)
            {
                return string.Empty;
            }

            // This switch reads the stored PointType, not PointTypeT, so the display types
            // assigned in AddToListAll do not affect the label.
            switch (coord.PointType)
            {
                case PointType.ControlPoint:            // 0x00000001:単一地圏
                    {
                        return Properties.Resources.CommonCoordType_CP;
                    }

                case PointType.BenchMark:                // 0x00000002:単一地図(水準)
                    {
                        return Properties.Resources.CommonCoordType_BM;
                    }

                case PointType.ElementPoint:            // 0x00000004:要素地図
                case PointType.Intermediate:            // 0x00000010:要素地図中途点
                    {
                        return Properties.Resources.CommonCoordType_EM;
                    }

                case PointType.IntersectionPoint:        // 0x00000008:交差点地図
                    {
                        return Properties.Resources.JobManagerPointPrefix_IP;
                    }

                case PointType.TotalSurveyStation:        // 0x00000020:Total Station
                    {
                        // Station and GNSS labels are built by CoordDetailTool from the base label
                        // together with the point's DataSource.
                        return CoordDetailTool.GetPointTypeString(Properties.Resources.CommonCoordType_SS, coord.DataSource);
                    }

                case PointType.Gnss:                    // 0x00000040:GNSS
                    {
                        return CoordDetailTool.GetPointTypeString(Properties.Resources.CommonCoordType_SO, coord.DataSource);
                    }

                case PointType.ComputationalCoordinate:// 0x00000100:計算座標
                    {
                        return Properties.Resources.CommonCoordType_CC;
                    }

                case PointType.UnknownPoint:            // 0x00000000:未知
                    {
                        return Properties.Resources.CommonCoordType_UDF;
                    }
            }


            // Point types not listed above yield an empty label.
            return string.Empty;
        }

        /// <summary>
        /// リストを追加する
        /// </summary>
        /// <param name="list">追加対象のリスト</param>
        public void AddList(List<CoordinateAllList> list)
        {
            var viewlist = this.ViewList;
            // AddListMain does not reassign the ref argument, so ViewList itself is cleared and
            // refilled; the bool result is not used here.
            this.AddListMain(list, ref viewlist);
        }


        /// <summary>
        /// リストを追加する
        /// </summary>
        /// <param name="list">追加対象のリスト</param>
        /// <param name="viewList">出力先のビューリスト</param>
        /// <returns>処理結果</returns>
        private bool AddListMain(List<CoordinateAllList> list, ref List<BaseViewObject> viewList)
        {
            // Unlike ReinitializeListView, no filters, sort hook or icons are applied: the
            // existing contents are cleared and each given entry is converted in order. A null
            // list or view list leaves everything unchanged and returns false.
            if ((list != null) && (viewList != null))
            {
                CoordinateResources prm = new CoordinateResources();

                viewList.Clear();

                // データを参照ビューに格納する
                foreach (CoordinateAllList data in list)
                {
                    viewList.Add(this.CoordinateListAllToViewObject(data, prm));
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 削除可能な座標が存在するかを確認する
        /// </summary>
        /// <returns>処理結果</returns>
        public bool CheckDeletableCoordinate()
        {
            // 削除対象が存在するかしないか
            if (this.DataCenter.SetDeleteCoordList())
            {
                // SetDeleteCoordList on the data center decides whether anything is deletable.
                // When it reports false, the user sees a warning and false is returned.
                return true;
            }
            else
            {
                MesBox.ShowWarning(Properties.Resources.DataOperationMessage_NoDeletableData);
                return false;
            }
        }

        /// <summary>
        /// Data retune
        /// </summary>
        public override void OnGetViewData()
        {
        }
    }
}
