/*
 * Lists the survey rows of the cross section chosen in a DataEditXSecionData, meaning measure
 * points and the poles under them, below a header row naming that section, and lets the user edit
 * or delete them. OnInitialzeView loads ListData from the database for the section and then
 * rebuilds the view rows, with icons marking the last measurement. DeleteData takes the row in
 * SelectedData, checks it against ListData, confirms with the user, deletes a measure point or a
 * pole, then reloads ListData and rebuilds the rows. PopupMenu depends on SelectedData, so it must
 * be set first.
 */
using Android.Graphics.Drawables;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Cad;
using System;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断データ編集画面から横断センター計測データの一覧を管理するクラスです。
    /// </summary>
    public class DataEditXSecRoadDataManagerSurveyView : BaseDataEditXSecListView
    {
        #region Constructor

        public DataEditXSecRoadDataManagerSurveyView(DataCenter dataCenter, DataEditXSecionData dataEditXSecionData)
            : base(dataCenter)
        {
            // The base constructor has already called Initialize through the virtual call before
            // Data is set; Initialize does not use Data.
            Data = dataEditXSecionData;
            Initialize();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            ViewTitle = AppResources.DataEditSubMenuXSection_RoadData;
            //画面ビューのタイッル
            ViewListTop = new List<BaseViewObject>();
            // Header row whose TextData is set to the section name in OnInitialzeView.
            ViewTopitemName = new ViewDetail();
            ViewTopitemName.TextMain = AppResources.CommonRoad_XSectionName;
            ViewListTop.Add(ViewTopitemName);
        }

        /// <summary>
        /// Hides the base PopupMenuItem with one that adds Edit, so the values differ from the base
        /// enum: here Delete is 2, in the base it is 1. Menu handlers for this screen must compare
        /// against this type.
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>
            ///  明細
            /// </summary>
            Detail,
            /// <summary>
            ///  編集
            /// </summary>
            Edit,
            /// <summary>
            ///  削除
            /// </summary>
            Delete,
        }

        #endregion Constructor

        #region  プロパティ

        /// <summary>
        /// Source of the selected road data; each use calls GetXSection again rather than caching
        /// the section.
        /// </summary>
        private DataEditXSecionData Data { get; set; }
        /// <summary>
        /// Rows loaded from the database for the current section. GetViewList, FindXSecRoadDispData
        /// and IsDeletable all read it, so it must be loaded before the list is rebuilt or a delete
        /// is attempted.
        /// </summary>
        private List<XSecRoadDispData> ListData { get; set; }
        public ViewDetail ViewTopitemName { get; private set; }
        #endregion プロパティ

        #region Notification Properties

        /// <summary>
        /// 編集対象データアイテムを設定または取得します。
        /// </summary>
        public ViewObject SelectedData { get; set; }
        #endregion Notification Properties

        #region Public Properties

        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> menu = new List<SelectItemData>();
                SelectItemData.AddMenuItem(AppResources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref menu);
                // Edit appears only when the selected row is a pole; Detail and Delete are offered
                // for every row.
                if (IsEditable(this.SelectedData))
                {
                    SelectItemData.AddMenuItem(AppResources.CommonMenuItem_Edit, PopupMenuItem.Edit, ref menu);
                }
                SelectItemData.AddMenuItem(AppResources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref menu);
                return menu;
            }
        }

        /// <summary>
        /// Ｘセンター情報参照できるか
        /// </summary>
        /// <param name="selectData"></param>
        /// <returns></returns>
        private static bool IsEditable(ViewObject selectData)
        {
            // True only when the selection's data is an XSecRoadDispData that has a pole; a null
            // selection, other data types and measure point rows give false.
            if (selectData != null && selectData.SelectItemData != null && selectData.SelectItemData.Data != null)
            {
                XSecRoadDispData inputData = selectData.SelectItemData.Data as XSecRoadDispData;
                if (inputData != null)
                {
                    return inputData.XRadialMeasurePole != null;
                }
            }
            return false;
        }
        #endregion Public Properties

        public override void OnInitialzeView()
        {
            DataCenter dataCenter = this.DataCenter;
            // The section may be null; the header then shows an empty name.
            XSection xSection = Data.SelectedRoadData.GetXSection();

            this.ViewTopitemName.TextData = xSection != null ? xSection.Name : string.Empty;
            // Reloads rows before ReinitializeListView, which reads ListData.
            ListData = DataEditXSecionData.GetXSecRoadDispData(dataCenter, xSection);
            //画面ビューの更新
            ReinitializeListView();
        }

        protected override bool GetViewList(ref List<BaseViewObject> viewList)
        {
            if (viewList != null)
            {
                XSection xSection = Data.SelectedRoadData.GetXSection();
                // The last measured point is found once, so each row can be compared with it.
                XSecRoadDispData lastPoint = XSecRoadCadDrawTool.FindLastMeasurePoint(ListData); //最終の計測

                foreach (XSecRoadDispData item in ListData)
                {
                    // Rows that produce no view object are skipped and the loop continues.
                    ViewObject viewObject = GetListItem(DataCenter, xSection, item, lastPoint);
                    if (viewObject != null)
                    {
                        viewList.Add(viewObject);
                    }
                }
                return true;
            }
            return false;
        }
        private static ViewObject GetListItem(DataCenter dataCenter, XSection xSection, XSecRoadDispData item, XSecRoadDispData lastPoint)
        {
            // With no DataCenter, section or item, no row is made.
            if (dataCenter != null && xSection != null && item != null)
            {
                ViewObject viewObject = new ViewObject();
                // The XSecRoadDispData is stored as the row data; GetXSecRoadDispData and
                // IsEditable read it back from the selection.
                viewObject.SetData(item, string.Empty);
                viewObject.TextMain = item.SurveyCoordinate.PointName;
                CoordinateResources resource = new CoordinateResources();
                viewObject.TextSub = ListTool.GetStringCoordinate(item.SurveyCoordinate.Coordinate, resource);
                viewObject.ViewControlType = ViewControlType.ListView;

                Drawable image = AppResources.GetImage(Resource.Drawable.PointGreen);

                // Measure point rows are green, except the one whose XRadialMeasurePntID equals
                // the last point's, which is yellow; rows without a measure point get the observe
                // icon. For measure points with IDs 3, 5 and 8 and a last point of 8, only row 8
                // is yellow.
                if (item.XRadialMeasurePnt != null)
                {

                    if (lastPoint != null)
                    {
                        image = (lastPoint.XRadialMeasurePnt.XRadialMeasurePntID == item.XRadialMeasurePnt.XRadialMeasurePntID) //最終の計測時のみ違う色にする
                                ? AppResources.GetImage(Resource.Drawable.PointYellow)
                                : AppResources.GetImage(Resource.Drawable.PointGreen);

                    }
                    else
                    {
                        image = AppResources.GetImage(Resource.Drawable.PointGreen);
                    }

                }
                else
                {
                    image = AppResources.GetImage(Resource.Drawable.Icon_CoordObserve);
                }
                viewObject.Image = image;
                viewObject.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
                return viewObject;
            }
            return null;
        }

        #region Public Method
        /// <summary>
        /// SelectedDataのグリッド行位置から
        /// データを削除(SurveyCoordinate)
        /// </summary>
        /// <returns>データが削除されたかどうかのフラグ</returns>
        public async Task<bool> DeleteData()
        {
            // No selection, or a selection holding another data type, returns false.
            XSecRoadDispData selectedData = GetXSecRoadDispData(SelectedData);
            if (selectedData != null)
            {
                bool result = await DeleteDataModule(selectedData.SurveyCoordinate);
                if (result)
                {
                    XSection xSection = Data.SelectedRoadData.GetXSection();
                    // ListData is reloaded from the database after a delete so the rebuilt rows
                    // and the next lookup no longer include the removed point.
                    ListData = DataEditXSecionData.GetXSecRoadDispData(this.DataCenter, xSection);

                    result = ReinitializeListView();
                }
                return result;
            }
            return false;
        }

        /// <summary>
        /// データを削除(SurveyCoordinate)
        /// </summary>
        /// <param name="coordInput"></param>
        /// <returns></returns>
        private async Task<bool> DeleteDataModule(SurveyCoordinate coordInput)
        {
            if (coordInput != null)
            {
                // Looks up the ListData row that belongs to this coordinate.
                XSecRoadDispData deleteData = FindXSecRoadDispData(ListData, coordInput);

                // A row that fails the check, including one not found in ListData, produces a
                // warning and false without asking the user.
                if (IsDeletable(this.DataCenter, ListData, deleteData))
                {
                    // Declining the question falls through to false.
                    if (await MesBox.ShowQuestionAsync(string.Format(AppResources.CommonMessage_DeleteData, coordInput.PointName)))
                    {
                        // A row with a measure point is deleted as a measure point even if it also
                        // carries a pole; only rows without one take the pole path.
                        if (deleteData.XRadialMeasurePnt != null)
                        {
                            return DeleteMeasureData(this.DataCenter, coordInput);
                        }
                        else if (deleteData.XRadialMeasurePole != null)
                        {
                            return DeletePoleData(this.DataCenter, ListData, deleteData);
                        }
                    }
                }
                else
                {
                    MesBox.ShowWarning(AppResources.SurveyXSectionWidthMessage_NotDeleteRefPoint);
                    return false;
                }
            }
            return false;
        }


        /// <summary>
        /// 選択データのみ取得
        /// </summary>
        /// <returns>選択データ</returns>
        private static XSecRoadDispData FindXSecRoadDispData(List<XSecRoadDispData> listData, SurveyCoordinate coord)
        {
            if (listData != null && coord != null)
            {
                // Measure point rows are searched first, so when a coordinate ID appears in both
                // kinds of row the measure point row is returned.
                List<XSecRoadDispData> listMeasureData = listData.FindAll(input => input.XRadialMeasurePnt != null);
                if (listMeasureData != null)
                {
                    XSecRoadDispData searchedData = listMeasureData.Find(input => input.SurveyCoordinate.CoordID == coord.CoordID);
                    if (searchedData != null)
                    {
                        return searchedData;
                    }
                }

                List<XSecRoadDispData> listPoleData = listData.FindAll(input => input.XRadialMeasurePole != null);
                if (listPoleData != null)
                {
                    XSecRoadDispData searchedData = listPoleData.Find(input => input.SurveyCoordinate.CoordID == coord.CoordID);
                    if (searchedData != null)
                    {
                        return searchedData;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 削除できるデータかどうか
        /// </summary>
        /// <param name="listData"></param>
        /// <returns></returns>
        private static bool IsDeletable(DataCenter dataCenter, List<XSecRoadDispData> listData, XSecRoadDispData deleteData)
        {
            // Decides by row kind: a measure point is deletable only when the database holds no
            // pole under it, and a pole only when its partner slot on the other side has no pole.
            // Any other case, including a null row, gives false.
            if (deleteData != null)
            {
                if (deleteData.XRadialMeasurePnt != null)
                {
                    //　削除するXRadialmeasure配下のポールが残っていたら削除できないメッセージ
                    List<DbXRadialMeasurePole> listDbXRadialMeasurePole = DbXRadialMeasurePole.GetXRadialMeasurePoleListFromDB(dataCenter.DBConnection, deleteData.XRadialMeasurePnt.XRadialMeasurePntID);
                    // Find(0) yields the first pole or null, so any pole at all blocks the delete.
                    DbXRadialMeasurePole data = listDbXRadialMeasurePole.Find(0);
                    return data == null;
                }
                else if (deleteData.XRadialMeasurePole != null)
                {

                    // Locates the pole's position in ListData by pole ID so its neighbour can be
                    // checked.
                    int index = listData.FindIndex(input => input.XRadialMeasurePole != null
                                                 && input.XRadialMeasurePole.XRadialMeasurePoleID == deleteData.XRadialMeasurePole.XRadialMeasurePoleID);

                    XSecRoadDispData selectedData = listData.Find(index);
                    if (selectedData != null)
                    {
                        // Poles sit in A/B pairs: an A side row (not reversed) has its partner at
                        // the next index, a B side row at the previous one. A pole at index 4 that
                        // is not reversed checks index 5; if row 5 still has a pole, the delete is
                        // refused.
                        int otherSideIndex = (!selectedData.IsReverse)
                                                ? index + 1 // A側の場合は次B側
                                                : index - 1; // B側の場合は次A側

                        XSecRoadDispData otherSideData = listData.Find(otherSideIndex);
                        if (otherSideData != null)
                        {
                            // Deletable only when the partner row carries no pole; when no partner
                            // row is found, the method ends with false.
                            return (otherSideData.XRadialMeasurePole != null) ? false : true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 横断計測点を削除
        /// </summary>
        /// <param name="coordInput"></param>
        /// <returns></returns>
        private static bool DeleteMeasureData(DataCenter dataCenter, SurveyCoordinate coordInput)
        {
            if (dataCenter != null && coordInput != null)
            {
                //TSの場合RadialMeasureの取得
                DbTSRawData tsRawData = Util.Find<DbTSRawData>(DbTSRawData.SearchDbByCoordID(dataCenter.DBConnection, coordInput.CoordID), 0);
                if (tsRawData != null)
                {
                    DbXRadialMeasurePnt dbXRadialMeasurePnt = DbXRadialMeasurePnt.SearchDbByTSRawID(dataCenter.DBConnection, tsRawData.TSRawID);
                    if (dbXRadialMeasurePnt != null)
                    {
                        //チェック後に削除
                        XRadialMeasureControl.DeleteFromDBXRadialMeasurePnt(dataCenter, dbXRadialMeasurePnt.XRadialMeasurePntID);
                        //同時刻の計測点が無い場合は計測点は削除する
                        List<XRadialMeasurePnt> listMeasurePnts = XRadialMeasureControl.GetXRadialMeasurePntListFromDB(dataCenter, dbXRadialMeasurePnt.XRadialMeasurePntsID);
                        // The group's points are read after the delete, so an empty result means
                        // the deleted point was the last one and the group is removed as well.
                        XRadialMeasurePnt selectedData = Util.Find<XRadialMeasurePnt>(listMeasurePnts, 0);
                        if (selectedData == null)
                        {
                            XRadialMeasureControl.DeleteFromDBXRadialMeasurePnts(dataCenter, dbXRadialMeasurePnt.XRadialMeasurePntsID);
                        }
                        return true;
                    }
                }

                //GPSの場合RadialMeasureの取得
                DbGPSRawData gpsRawData = Util.Find<DbGPSRawData>(DbGPSRawData.SearchDbByCoordID(dataCenter.DBConnection, coordInput.CoordID), 0);
                if (gpsRawData != null)
                {
                    DbXRadialMeasurePnt dbXRadialMeasurePnt = DbXRadialMeasurePnt.SearchDbByGPSRawID(dataCenter.DBConnection, gpsRawData.GPSRawID);
                    if (dbXRadialMeasurePnt != null)
                    {
                        //チェック後に削除
                        XRadialMeasureControl.DeleteFromDBXRadialMeasurePnt(dataCenter, dbXRadialMeasurePnt.XRadialMeasurePntID);
                        //同時刻の計測点が無い場合は計測点は削除する
                        List<XRadialMeasurePnt> listMeasurePnts = XRadialMeasureControl.GetXRadialMeasurePntListFromDB(dataCenter, dbXRadialMeasurePnt.XRadialMeasurePntsID);
                        // Same group cleanup as in the TS branch.
                        XRadialMeasurePnt DbData = Util.Find<XRadialMeasurePnt>(listMeasurePnts, 0);
                        if (DbData == null)
                        {
                            XRadialMeasureControl.DeleteFromDBXRadialMeasurePnts(dataCenter, dbXRadialMeasurePnt.XRadialMeasurePntsID);
                        }
                        return true;
                    }
                }

                // With no raw record or no linked measure point, nothing is deleted and false is
                // returned.
                return false;
            }
            return false;

        }

        /// <summary>
        /// 横断ポール点を削除
        /// </summary>
        /// <param name="xSecRoadDispData"></param>
        /// <returns></returns>
        private static bool DeletePoleData(DataCenter dataCenter, List<XSecRoadDispData> listData, XSecRoadDispData xSecRoadDispData)
        {
            // After the pole is removed, the remaining poles under the same measure point are
            // recalculated and written back through DataEditXSecRoadDataEditPoleView, using the
            // listData passed in.
            if (dataCenter != null && listData != null && xSecRoadDispData != null && xSecRoadDispData.XRadialMeasurePole != null)
            {
                XRadialMeasurePole xRadialMeasurePole = xSecRoadDispData.XRadialMeasurePole;
                // チェック後に削除               
                XRadialMeasureControl.DeleteFromDBXRadialMeasurePole(dataCenter, xRadialMeasurePole.XRadialMeasurePoleID);

                //１．ポール削除後に残っているポールのポールの補正幅，横断左右置間のステーションオフセット，法線ベクトルを計算しGridに設定する。
                //２．出力値をDB(XRadialMeasurePole)に登録する
                DataEditXSecRoadDataEditPoleView.UpdateToDBXRadialMeasurePnt(dataCenter, listData, xRadialMeasurePole.XRadialMeasurePntID);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 選択データのポールデータのあるポールIDを取得する
        /// </summary>
        /// <returns></returns>
        public int GetXRadialMeasurePoleID()
        {
            // Returns 0 when there is no selection or the selected row has no pole.
            XSecRoadDispData xSecRoadDispData = GetXSecRoadDispData(SelectedData);
            if (xSecRoadDispData != null && xSecRoadDispData.XRadialMeasurePole != null)
            {
                return xSecRoadDispData.XRadialMeasurePole.XRadialMeasurePoleID;
            }
            return 0;
        }
        #endregion Public Method

        #region Private Method
        /// <summary>
        /// SelectedDataからXSecRoadDispDataを抽出する
        /// </summary>
        /// <returns></returns>
        static XSecRoadDispData GetXSecRoadDispData(ViewObject data)
        {
            // Null at any level, or data of another type, yields null.
            if (data != null && data.SelectItemData != null && data.SelectItemData.Data != null)
            {
                return data.SelectItemData.Data as XSecRoadDispData;
            }
            return null;
        }
        #endregion Private Method
    }
}
