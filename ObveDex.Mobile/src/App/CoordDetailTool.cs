/*
 * Builds the rows of a coordinate detail list from a view object whose selection data is a
 * CoordinateAllList. SetViewCoordDetail clears the list and appends, in this order: the point name
 * and 3D coordinate; rows chosen by point type (type label, control point or benchmark class,
 * observation date and time); then the attribute code and note. SetViewSOCoordDetail runs the same
 * steps and then appends stakeout rows: the difference between two coordinates plus the design or
 * recorded coordinate, found through DbSoCoordItemInfo in either direction. Every helper appends
 * to the shared ref list, so rows appear in call order; the only instance state is the DataCenter
 * used for database lookups.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標データ詳細情報ツールクラス
    /// </summary>
    public class CoordDetailTool
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        public CoordDetailTool(DataCenter dataCenter)
        {
            this.DataCenter = dataCenter;
        }
        /// <summary>
        /// データセンター
        /// </summary>
        private DataCenter DataCenter { get; set; }
        /// <summary>
        /// 座標データ詳細情報のリスト生成
        /// </summary>
        /// <param name="input">リスト検索データ</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        /// <returns>処理結果(true=正常終了,false=異常終了)</returns>
        public bool SetViewCoordDetail(BaseViewObject input, ref List<BaseViewObject> listViewDetail)
        {
            // GetInstance yields null unless the selection data is a CoordinateAllList; in that
            // case nothing is added and false is returned.
            BaseCoordSelectListView.CoordinateAllList inputItem = GetInstance(input);

            if (inputItem != null && listViewDetail != null)
            {
                // リストビューのデータ初期化
                listViewDetail.Clear();

                // コンポーネントデータ(座標データ)取得
                SetListView_Coordinate(inputItem, ref listViewDetail);

                // コンポーネントデータ(種類)の座標取得
                SetListView_ByPiontType(this.DataCenter, inputItem, ref listViewDetail);

                // コンポーネントデータ(コード&ノート)の座標取得
                SetListView_CodeNote(inputItem, ref listViewDetail);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 座標データ詳細情報のリスト生成(杭打ち結果対応)
        /// </summary>
        /// <param name="input">リスト検索データ</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        /// <returns>処理結果(true=正常終了,false=異常終了)</returns>
        public bool SetViewSOCoordDetail(BaseViewObject input, ref List<BaseViewObject> listViewDetail)
        {
            // The plain detail rows come first, and the stakeout rows are appended after them even
            // when this first step returned false.
            bool retResult = SetViewCoordDetail(input, ref listViewDetail);

            BaseCoordSelectListView.CoordinateAllList inputItem = GetInstance(input);

            // 設計コードを取得して、違いの座標、指定座標、座標記録を含む情報を追加する
            bool retResult2 = SetListView_SOCoord(this.DataCenter, inputItem, ref listViewDetail);
            // True only when the plain rows, the instance lookup and the stakeout step all
            // succeeded. The stakeout step itself returns false for a null item or list.
            return (retResult && inputItem != null && retResult2);
        }
        /// <summary>
        /// 内部変数へインスタンスを取得する
        /// </summary>
        /// <param name="input">リスト検索データ</param>
        /// <returns>取得したインスタンス</returns>
        private static BaseCoordSelectListView.CoordinateAllList GetInstance(BaseViewObject input)
        {
            // Each link of the chain is null-checked before the cast, so a view object without
            // selection data yields null instead of throwing.
            if (input != null && input.SelectItemData != null && input.SelectItemData.Data != null)
            {
                return input.SelectItemData.Data as BaseCoordSelectListView.CoordinateAllList;
            }
            return null;
        }
        /// <summary>
        /// コンポーネントデータ(座標データ)のリスト生成
        /// </summary>
        /// <param name="data">メニュー一覧データ</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        /// <returns>処理結果(true=正常終了,false=異常終了)</returns>
        private static bool SetListView_Coordinate(BaseCoordSelectListView.CoordinateAllList data, ref List<BaseViewObject> listViewDetail)
        {

            if (data != null && listViewDetail != null)
            {
                // データ取得
                DbCoordBase coord = data.CoordBase;

                // The coordinate is converted to a SurveyCoordinate for display. The point name
                // row is added before the vertical 3D coordinate rows, which take their units from
                // a default CoordinateResources.
                SurveyCoordinate surveyCoord = CoordinateControl.ConvertToSurveyCoordinate(coord);

                ListTool.AddList(Properties.Resources.CommonDetail_PointName, coord.PointCtrl.PointName, ref listViewDetail);

                CoordinateResources prmUnit = new CoordinateResources();
                ListTool.AddListVertical3D(surveyCoord, prmUnit, ref listViewDetail);

                return true;
            }
            return false;
        }
        /// <summary>
        /// コンポーネントデータ(コード&ノート)のリスト生成
        /// </summary>
        /// <param name="data">メニュー一覧データ</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        /// <returns>処理結果(true=正常終了,false=異常終了)</returns>
        private static bool SetListView_CodeNote(BaseCoordSelectListView.CoordinateAllList data, ref List<BaseViewObject> listViewDetail)
        {
            // 存在チェック
            if (data != null && listViewDetail != null)
            {
                // The import/export settings are read on every call. DspCode decides whether the
                // attribute code row appears, while the note row is always added.
                InportExportPrmIO xml = new InportExportPrmIO();
                xml.Read();

                if (xml.DspCode)
                {
                    // 設計コードのみ表示する場合、処理継続
                    ListTool.AddList(Properties.Resources.CommonDetail_Attribute, data.CoordBase.PointCtrl.FCode, ref listViewDetail);
                }

                // データ取得
                ListTool.AddList(Properties.Resources.CommonDetail_Note, data.CoordBase.Note, ref listViewDetail);

                return true;
            }
            return false;
        }
        /// <summary>
        /// コンポーネントデータの座標(選択座標、設計座標、座標記録)のリスト生成
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="data">メニュー一覧データ</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        /// <returns>処理結果(true=正常終了,false=異常終了)</returns>
        private static bool SetListView_SOCoord(DataCenter dataCenter, BaseCoordSelectListView.CoordinateAllList data, ref List<BaseViewObject> listViewDetail)
        {
            // 存在チェック
            if (dataCenter != null && data != null && listViewDetail != null)
            {
                // コンポーネントデータを取得する
                DbSoCoordItemInfo soInfo = DbSoCoordItemInfo.SearchDB(dataCenter.DBConnection, data.CoordBase.CoordID);
                // First the coordinate itself is looked up as a stakeout record by its CoordID. If
                // one exists, this coordinate is the staked-out point, and the design coordinate
                // is reached through the record's SO_ID.
                if (soInfo != null)
                {
                    // 杭打ち計測から杭打ちした場合(選択座標を求めるには、コンポーネントDBから取得する必要有り)
                    SetListView_SOCoordSelectCoordBase(dataCenter, soInfo, data.CoordBase, ref listViewDetail);
                }
                else
                {
                    // 計測から杭打ちした場合(選択座標を求めるには、SO_IDからコンポーネントDBで座標を特定して、取得する必要有り)
                    List<DbSoCoordItemInfo> items = DbSoCoordItemInfo.SearchDbBySO_ID(dataCenter.DBConnection, data.CoordBase.CoordID);
                    // Otherwise, records whose SO_ID points at this coordinate are searched, and
                    // only the first one is used. If none is found, no rows are added.
                    soInfo = Util.Find(items, 0);
                    if (soInfo != null)
                    {
                        SetListView_SOCoordSelectCoordMeasure(dataCenter, soInfo, data.CoordBase, ref listViewDetail);
                    }
                }
                // True is returned whenever the inputs are non-null, whether or not any stakeout
                // rows were added.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 選択座標(杭打ちのCoordBase取得専用)、設計座標、座標記録を含む情報を追加する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="soInfo">杭打ち情報データ</param>
        /// <param name="dbCoordBase">選択座標(CoordBaseデータ)</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        private static void SetListView_SOCoordSelectCoordBase(DataCenter dataCenter, DbSoCoordItemInfo soInfo,
            DbCoordBase dbCoordBase, ref List<BaseViewObject> listViewDetail)
        {
            CoordinateResources prmUnit = new CoordinateResources();

            // 杭打ち情報データから、設計座標を取得する
            if (soInfo.SO_ID.HasValue)
            {
                // SO_ID names the design coordinate. Without an SO_ID, or when no coordinate has
                // that ID, placeholder difference rows filled with Distance.DataEmpty are shown
                // instead.
                DbCoordinate dbCoordSO = DbCoordinate.SearchDB(dataCenter.DBConnection, soInfo.SO_ID.Value);
                if (dbCoordSO != null)
                {
                    if (dbCoordSO != null)
                    {
                        // 計算結果を表示
                        CoordSOInfo coordSOInfo = new CoordSOInfo(soInfo);
                        SurveyCoordinate viewCoordBase = CoordinateControl.ConvertToSurveyCoordinate(dbCoordBase);
                        SurveyCoordinate viewCoordSetOut = CoordinateControl.ConvertToSurveyCoordinate(dbCoordSO);
                        // The selected coordinate is passed as the base and the design coordinate
                        // as the measure, so the difference shown is design minus selected.
                        SetListView_StakeoutDiff(prmUnit, coordSOInfo, viewCoordBase, viewCoordSetOut, ref listViewDetail);

                        // After the difference, a measured stakeout shows the design coordinate
                        // again. When recorded, it appears with its point name plus type, code and
                        // note rows. When not recorded, it appears only as a measured coordinate,
                        // without the name. An unmeasured stakeout shows only the difference.
                        if (coordSOInfo.Measured)
                        {
                            if (coordSOInfo.Recorded)
                            {
                                // 座標記録を表示
                                SetListView_StakeoutCoord(prmUnit, Properties.Resources.DataEditFormCtrlList_CoordRecord, viewCoordSetOut, true, ref listViewDetail);

                                // 追記
                                SetListView_StakeoutCoordEx(dataCenter, viewCoordSetOut, ref listViewDetail);
                            }
                            else
                            {
                                // 測定座標を表示
                                SetListView_StakeoutCoord(prmUnit, Properties.Resources.CommonDetail_MeasureCoord, viewCoordSetOut, false, ref listViewDetail);
                            }
                        }
                    }
                }
                else
                {
                    SetListView_StakeoutDiffEmpty(prmUnit, ref listViewDetail);
                }
            }
            else
            {
                SetListView_StakeoutDiffEmpty(prmUnit, ref listViewDetail);
            }
        }
        /// <summary>
        /// 選択座標(測定座標)、設計座標、座標記録を含む情報を追加する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="soInfo">杭打ち情報データ</param>
        /// <param name="dbCoordMeasure">選択座標(CoordBaseデータ)</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        private static void SetListView_SOCoordSelectCoordMeasure(DataCenter dataCenter, DbSoCoordItemInfo soInfo,
            DbCoordBase dbCoordMeasure, ref List<BaseViewObject> listViewDetail)
        {
            CoordinateResources prmUnit = new CoordinateResources();

            // 杭打ち情報データから、設計座標を取得する
            if (soInfo.SO_ID.HasValue)
            {
                // Here the record's own CoordID is the base coordinate and the selected coordinate
                // is the measured one, so the difference is selected minus base. Nothing is added
                // when SO_ID has no value or the base coordinate is not found.
                DbCoordinate coordCoord = DbCoordinate.SearchDB(dataCenter.DBConnection, soInfo.CoordID);
                if (coordCoord != null)
                {
                    // 計算結果を表示
                    CoordSOInfo coordSOInfo = new CoordSOInfo(soInfo);
                    SurveyCoordinate viewCoordBase = CoordinateControl.ConvertToSurveyCoordinate(coordCoord);
                    SurveyCoordinate viewCoordMeasure = CoordinateControl.ConvertToSurveyCoordinate(dbCoordMeasure);
                    SetListView_StakeoutDiff(prmUnit, coordSOInfo, viewCoordBase, viewCoordMeasure, ref listViewDetail);
                    // The base coordinate is listed with its point name under a fixed title,
                    // followed by its type, code and note rows.
                    SetListView_StakeoutCoord(prmUnit, "基準座標", viewCoordBase, true, ref listViewDetail);

                    // 追記
                    SetListView_StakeoutCoordEx(dataCenter, viewCoordBase, ref listViewDetail);
                }
            }
        }
        /// <summary>
        /// 座標記録と指定座標の差を追加する
        /// </summary>
        /// <param name="prm">単位無し情報</param>
        /// <param name="coordSOInfo">杭打ち情報のビューデータ</param>
        /// <param name="coordBase">基準座標</param>
        /// <param name="coordMeasure">座標記録</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        private static void SetListView_StakeoutDiff(CoordinateResources prm, CoordSOInfo coordSOInfo,
            SurveyCoordinate coordBase, SurveyCoordinate coordMeasure, ref List<BaseViewObject> listViewDetail)
        {
            // Subtracts coordBase from coordMeasure per component. For example, measure (100.000,
            // 200.000, 10.000) against base (99.950, 200.020, 10.005) gives (0.050, -0.020,
            // -0.005). A header row with an empty value comes before the three difference rows,
            // and a blank row follows them as a separator.
            Coordinate coordDiff = RoundCalc.Subtract(coordMeasure.Coordinate, coordBase.Coordinate);
            ListTool.AddList(Properties.Resources.StakeoutResult_DiffCoord, string.Empty, ref listViewDetail);
            ListTool.AddListVerticalDiff3D(coordDiff, prm, ref listViewDetail);
            ListTool.AddList(string.Empty, string.Empty, ref listViewDetail);
        }
        /// <summary>
        /// 定座標のない場合の違いの座標と指定座標を追加する
        /// </summary>
        /// <param name="prm">単位無し情報</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        private static void SetListView_StakeoutDiffEmpty(CoordinateResources prm, ref List<BaseViewObject> listViewDetail)
        {
            // Adds the same header and difference rows as SetListView_StakeoutDiff, but every
            // component is Distance.DataEmpty and no blank separator row follows.
            Coordinate coordDiff = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
            ListTool.AddList(Properties.Resources.StakeoutResult_DiffCoord, string.Empty, ref listViewDetail);
            ListTool.AddListVerticalDiff3D(coordDiff, prm, ref listViewDetail);
        }
        /// <summary>
        /// 座標(後は指定座標、又は座標記録)の項目を追加する
        /// </summary>
        /// <param name="prm">単位無し情報</param>
        /// <param name="title">タイトル</param>
        /// <param name="coord">座標データ</param>
        /// <param name="mode">モード(false=地上座標、true=基準座標)</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        private static void SetListView_StakeoutCoord(CoordinateResources prm, string title, SurveyCoordinate coord, bool mode, ref List<BaseViewObject> listViewDetail)
        {
            // The title is wrapped by Util.AddBrackets. With mode true, a point name row is added
            // before the coordinate rows; with false, it is left out.
            ListTool.AddList(Util.AddBrackets(title), string.Empty, ref listViewDetail);
            if (mode)
            {
                ListTool.AddList(Properties.Resources.CommonDetail_PointName, coord.PointName, ref listViewDetail);
            }
            ListTool.AddListVertical3D(coord, prm, ref listViewDetail);
        }
        /// <summary>
        /// 座標(後は指定座標、又は座標記録)の項目を追加する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="coord">座標データ</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        private static void SetListView_StakeoutCoordEx(DataCenter dataCenter, SurveyCoordinate coord, ref List<BaseViewObject> listViewDetail)
        {
            // CoordBaseデータ
            DbCoordinate dbCoordinate = new DbCoordinate();
            // Only the ID and point name of the coordinate are carried into a new DbCoordinate.
            // The type rows then query the database by that ID, while the code and note are read
            // from this new object.
            dbCoordinate.CoordID = coord.CoordID;
            dbCoordinate.PointCtrl.PointName = coord.PointName;

            BaseCoordSelectListView.CoordinateAllList item = new BaseCoordSelectListView.CoordinateAllList();
            item.CoordBase = dbCoordinate;
            item.DataSource = (DataSource)coord.DataSource;
            item.PointType = coord.Type;

            SetListView_ByPiontType(dataCenter, item, ref listViewDetail);
            SetListView_CodeNote(item, ref listViewDetail);
        }
        /// <summary>
        /// 座標データの座標種類の文字列取得
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="item">座標データ一覧の座標データ</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        /// <returns>処理結果</returns>
        internal static bool SetListView_ByPiontType(
            DataCenter dataCenter, BaseCoordSelectListView.CoordinateAllList item, ref List<BaseViewObject> listViewDetail)
        {
            // The two type values read here go into ConvertPointType in the order (PointType,
            // PointTypeT). The result picks one helper, and that helper's return value becomes
            // this method's result. An unlisted category returns false and adds no rows.
            int intPointTypeT = item.PointType; // 選択戻し座標の座標種類
            int coordID = item.CoordBase.CoordID;
            int intPointType = item.PointTypeT; // 選択戻し座標の座標種類

            switch (CoordinateControl.ConvertPointType(intPointTypeT, intPointType))
            {
                case CoordinateControl.PointType.ControlPoint: // 既知点
                    return SetListView_ControlPoint(dataCenter, coordID, ref listViewDetail);

                case CoordinateControl.PointType.BenchMarkPoint: // 後視点
                    return SetListView_BenchMarkPoint(dataCenter, coordID, ref listViewDetail);

                // Element and ElementEdit share the same helper, which adds a single type row and
                // needs no database lookup.
                case CoordinateControl.PointType.Element:        // 要素    // EMはここ!
                case CoordinateControl.PointType.ElementEdit:    // 要素編集
                    return SetListView_Road(ref listViewDetail);

                case CoordinateControl.PointType.RoadIP:         // 要素(IP)
                    return SetListView_RoadIP(ref listViewDetail);

                case CoordinateControl.PointType.MeasurePoint:   // 計測点
                    // Measure and stakeout points also pass the data source, so their type label
                    // can carry a TS or GNSS suffix.
                    return SetListView_MeasurePoint(dataCenter, coordID, intPointTypeT, item.DataSource, ref listViewDetail);

                case CoordinateControl.PointType.StakeoutPoint:  // 杭打ち点
                    return SetListView_StakeoutPoint(dataCenter, coordID, intPointTypeT, item.DataSource, ref listViewDetail);

                case CoordinateControl.PointType.CalculatedPoint: // 計算点
                    return SetListView_CalculatedPoint(dataCenter, coordID, intPointTypeT, ref listViewDetail);

                case CoordinateControl.PointType.Undefined:      // 不明
                    return SetListView_Undefined(dataCenter, coordID, intPointTypeT, ref listViewDetail);

                default:                            // その他
                    return false;
            }
        }
        // --------------------------
        //     座標のクラス別の処理
        // --------------------------
        private static bool SetListView_ControlPoint(DataCenter dataCenter, int coordID, ref List<BaseViewObject> listViewDetail)
        {
            // CheckInstance requires a DataCenter, a positive coordID and a list. With an ID of 0,
            // nothing is added and false is returned.
            if (CheckInstance(dataCenter, coordID, listViewDetail))
            {
                // アイコン
                AppResources.GetImage(Resource.Drawable.Icon_CoordBase);

                // 座標種別
                ListTool.AddList(Properties.Resources.CommonCoordType, Properties.Resources.CommonCoordType_CP, ref listViewDetail);

                // 既知点クラス
                DbControlPoint dbControlPoint = DbControlPoint.SearchDB(dataCenter.DBConnection, coordID);
                // The type row has already been added at this point. True is returned only when a
                // control point record exists for the ID and its class name row is appended.
                if (dbControlPoint != null)
                {
                    ListTool.AddList(Properties.Resources.CommonCoordType_CP, dbControlPoint.ClassName, ref listViewDetail);
                    return true;
                }
            }
            return false;
        }
        private static bool SetListView_BenchMarkPoint(DataCenter dataCenter, int coordID, ref List<BaseViewObject> listViewDetail)
        {
            if (CheckInstance(dataCenter, coordID, listViewDetail))
            {
                // アイコン
                AppResources.GetImage(Resource.Drawable.Icon_CoordBM);

                // 座標種別
                ListTool.AddList(Properties.Resources.CommonCoordType, Properties.Resources.CommonCoordType_BM, ref listViewDetail);

                // 後視点クラス
                DbBenchMark dbBenchMark = DbBenchMark.SearchDB(dataCenter.DBConnection, coordID);
                // As with control points, true requires a benchmark record for the ID, and the
                // type row stays even when none exists.
                if (dbBenchMark != null)
                {
                    ListTool.AddList(Properties.Resources.CommonCoordType_BM, dbBenchMark.ClassName, ref listViewDetail);
                    return true;
                }
            }
            return false;
        }
        private static bool SetListView_Road(ref List<BaseViewObject> listViewDetail)
        {
            // Needs only the list, so this row is added even for IDs that would fail
            // CheckInstance.
            if (listViewDetail != null)
            {
                // アイコン
                AppResources.GetImage(Resource.Drawable.Icon_CoordPrime);

                // 座標種別
                ListTool.AddList(Properties.Resources.CommonCoordType, Properties.Resources.CommonCoordType_EM, ref listViewDetail);
                return true;
            }
            return false;
        }
        private static bool SetListView_RoadIP(ref List<BaseViewObject> listViewDetail)
        {
            if (listViewDetail != null)
            {
                // アイコン
                AppResources.GetImage(Resource.Drawable.Icon_CoordPrime);

                // 座標種別
                ListTool.AddList(Properties.Resources.CommonCoordType, Properties.Resources.JobManagerPointPrefix_IP, ref listViewDetail);
            }
            return false;            
        }
        private static bool SetListView_MeasurePoint(DataCenter dataCenter, int coordID, int pointType,
            DataSource dataSource, ref List<BaseViewObject> listViewDetail)
        {
            if (CheckInstance(dataCenter, coordID, listViewDetail))
            {
                // アイコン
                AppResources.GetImage(Resource.Drawable.Icon_CoordObserve);

                // 座標種別
                ListTool.AddList(Properties.Resources.CommonCoordType,
                    GetPointTypeString(Properties.Resources.CommonCoordType_SS, dataSource), ref listViewDetail);

                // 既知点クラス等
                AddListClasName(dataCenter, coordID, pointType, ref listViewDetail);

                // 計測情報
                bool retResult = AddListMeasureData(dataCenter, coordID, ref listViewDetail);
                // The class name result is ignored. The method's result is whether a TS or GPS
                // observation was found for the ID.
                return retResult;
            }
            return false;
        }
        private static bool SetListView_StakeoutPoint(DataCenter dataCenter, int coordID, int pointType,
            DataSource dataSource, ref List<BaseViewObject> listViewDetail)
        {
            if (CheckInstance(dataCenter, coordID, listViewDetail))
            {
                // アイコン
                AppResources.GetImage(Resource.Drawable.Icon_CoordSO);

                // 座標種別
                ListTool.AddList(Properties.Resources.CommonCoordType,
                    GetPointTypeString(Properties.Resources.CommonCoordType_SO, dataSource), ref listViewDetail);

                // 既知点クラス等
                AddListClasName(dataCenter, coordID, pointType, ref listViewDetail);

                // 計測情報
                return AddListMeasureData(dataCenter, coordID, ref listViewDetail);
            }
            return false;
        }

        internal static string GetPointTypeString(
            string pointTypeStr, DataSource dataSource)
        {
            // Measure data gets a (TS) suffix and Gnss data a (GNSS) suffix, so a label X becomes
            // X(TS) or X(GNSS). Any other source keeps the label unchanged.
            if (dataSource == DataSource.Measure)
            {
                return string.Format("{0}({1})", pointTypeStr, "TS");
            }
            else if (dataSource == DataSource.Gnss)
            {
                return string.Format("{0}({1})", pointTypeStr, "GNSS");
            }
            else
            {
                return pointTypeStr;
            }
        }
        private static bool SetListView_CalculatedPoint(DataCenter dataCenter, int coordID, int pointType, ref List<BaseViewObject> listViewDetail)
        {
            // Calculated and undefined points add the type row and then, through AddListClasName,
            // a class row if their type marks them as a control point or benchmark. Their result
            // is that of AddListClasName.
            if (CheckInstance(dataCenter, coordID, listViewDetail))
            {
                // アイコン
                AppResources.GetImage(Resource.Drawable.Icon_CoordCalc);

                // 座標種別
                ListTool.AddList(Properties.Resources.CommonCoordType, Properties.Resources.CommonCoordType_CC, ref listViewDetail);

                // 既知点クラス
                return AddListClasName(dataCenter, coordID, pointType, ref listViewDetail);
            }
            return false;
        }
        private static bool SetListView_Undefined(DataCenter dataCenter, int coordID, int pointType, ref List<BaseViewObject> listViewDetail)
        {
            if (CheckInstance(dataCenter, coordID, listViewDetail))
            {
                // アイコン
                AppResources.GetImage(Resource.Drawable.Icon_CoordUndefined);

                // 座標種別
                ListTool.AddList(Properties.Resources.CommonCoordType, Properties.Resources.CommonCoordType_UDF, ref listViewDetail);

                // 既知点クラス
                return AddListClasName(dataCenter, coordID, pointType, ref listViewDetail);
            }
            return false;
        }
        // -----------------------
        //     汎用的な処理
        // -----------------------
        /// <summary>
        /// クラス別に追加する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="coordID">座標ID</param>
        /// <param name="pointType">ポイントタイプ</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        /// <returns>処理結果</returns>
        private static bool AddListClasName(DataCenter dataCenter, int coordID, int pointType, ref List<BaseViewObject> listViewDetail)
        {
            if (CheckInstance(dataCenter, coordID, listViewDetail))
            {
                // Control point is checked first. When it matches and a record exists, its class
                // row is added and the benchmark check is skipped. A control point match without a
                // record falls through to the benchmark check.
                if (CoordinateControl.CheckPointTypeT(pointType, CoordinateControl.PointType.ControlPoint))
                {
                    // 既知点クラス
                    DbControlPoint dbControlPoint = DbControlPoint.SearchDB(dataCenter.DBConnection, coordID);
                    if (dbControlPoint != null)
                    {
                        ListTool.AddList(Properties.Resources.CommonCoordType_CP, dbControlPoint.ClassName, ref listViewDetail);
                        return true;
                    }
                }
                if (CoordinateControl.CheckPointTypeT(pointType, CoordinateControl.PointType.BenchMarkPoint))
                {
                    // 後視点クラス
                    DbBenchMark dbBenchMark = DbBenchMark.SearchDB(dataCenter.DBConnection, coordID);
                    if (dbBenchMark != null)
                    {
                        ListTool.AddList(Properties.Resources.CommonCoordType_BM, dbBenchMark.ClassName, ref listViewDetail);
                        return true;
                    }
                }
            }
            // Returns false when neither type matches or no record exists, even though callers may
            // already have added a type row.
            return false;
        }

        /// <summary>
        /// 計測者、計測モード、計測日時を追加する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="coordID">座標ID</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        /// <returns>処理結果</returns>
        private static bool AddListMeasureData(DataCenter dataCenter, int coordID, ref List<BaseViewObject> listViewDetail)
        {
            if (CheckInstance(dataCenter, coordID, listViewDetail))
            {
                // TS観測
                List<DbTSRawData> dbTSRawData = DbTSRawData.SearchDbByCoordID(dataCenter.DBConnection, coordID);
                // TS observations take priority. When any exist, the first record's MsrDate gives
                // the date and time rows through AppResources formatting, and GPS data is not
                // queried.
                if (dbTSRawData != null && dbTSRawData.Count > 0)
                {
                    // 観測日付
                    ListTool.AddList(Properties.Resources.CommonDetail_MeasureDate, AppResources.ToStringDate(dbTSRawData[0].MsrDate), ref listViewDetail);
                    // 観測時刻
                    ListTool.AddList(Properties.Resources.CommonDetail_MeasureTime, AppResources.ToStringTime(dbTSRawData[0].MsrDate), ref listViewDetail);
                    return true;
                }

                // GPS観測                
                List<DbGPSRawData> dbGPSRawData = DbGPSRawData.SearchDbByCoordID(dataCenter.DBConnection, coordID);
                // Otherwise the first GPS record is used, formatted with DateTime's short date and
                // long time strings, which follow the current culture.
                if (dbGPSRawData != null && dbGPSRawData.Count > 0)
                {
                    // 観測日付
                    ListTool.AddList(Properties.Resources.CommonDetail_MeasureDate, dbGPSRawData[0].MsrDate.ToShortDateString(), ref listViewDetail);
                    // 観測時刻
                    ListTool.AddList(Properties.Resources.CommonDetail_MeasureTime, dbGPSRawData[0].MsrDate.ToLongTimeString(), ref listViewDetail);
                    return true;
                }
            }
            return false;
        }

        // -----------------------
        //     add/checkビュー
        // -----------------------

        /// <summary>
        /// checkメソッド
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="coordID">座標ID</param>
        /// <param name="listViewDetail">リストビューデータ</param>
        /// <returns>処理結果</returns>
        private static bool CheckInstance(DataCenter dataCenter, int coordID, List<BaseViewObject> listViewDetail)
        {
            // coordID must be above 0, so 0 and negative IDs are treated as absent.
            return (dataCenter != null && coordID > 0 && listViewDetail != null);
        }
    }
}
