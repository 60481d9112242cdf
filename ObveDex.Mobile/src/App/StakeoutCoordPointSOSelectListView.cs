/*
 * Lists coordinates for stakeout selection and keeps each row's check state and icon in step with
 * the stakeout records held in SoCoordItemInfoList. OnInitialzeView loads those records. Rows
 * built by CoordinateListAllToViewObject, and later changes from ChangeCheckedState,
 * ChangeCheckAll and SetCheckList, all go through ChangeCheckedStateMain. That method sets the
 * row's CoordinateAllList.Checked, writes it back into SelectItemData.Data and picks the icon from
 * GetIconID. Check changes stay in the view rows until DoWork splits the rows into checked and
 * unchecked lists and writes them to the database. DeleteData asks for confirmation, removes the
 * selected row's stakeout record, reloads the records and resets that row.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 杭出し点座標から選択（SO用）
    /// </summary>
    public class StakeoutCoordPointSOSelectListView : BaseCoordSelectListView
    {
        #region PopupMenuItem

        /// <summary>
        /// ポップアップメニューItemの定義
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary> Detail </summary>
            Detail,
            /// <summary> Delete </summary>
            Delete
        }
        #endregion
        #region OptionMenuItem

        /// <summary>
        /// オプションメニュー Itemの定義
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary> CheckAll オン </summary>
            CheckAllON = 10,

            /// <summary> CheckAll オフ </summary>
            CheckAllOFF,
            // Names the Android screens use.
            SelectAll = CheckAllON,
            /// <summary>
            /// SelectAll has the value 10 and DeselectAll the value 11, the same as CheckAllON and
            /// CheckAllOFF, so a menu id compares equal under either name.
            /// </summary>
            DeselectAll = CheckAllOFF,
        }
        #endregion

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="dataCenter">このビューのDataCenter情報</param>
        public StakeoutCoordPointSOSelectListView(DataCenter dataCenter)
            : base(dataCenter)
        {
        }

        /// <summary>
        /// これから対象とする杭打ちDBの情報
        /// </summary>
        private List<ObveDex.Mobile.DBManager.DbSoCoordItemInfo> SoCoordItemInfoList
        {
            get;
            set;
        }

        /// <summary>
        /// チェック状態が変わったItem
        /// </summary>
        private ObveDex.Mobile.DBManager.DbCheckCoordinate CheckChangedItem
        {
            // Assigned by ChangeCheckedState with the row's new state, and by DeleteData with the
            // row's state from before the deletion.
            get;
            set;
        }

        /// <summary>
        /// 抜粋条件
        /// </summary>
        private Use_StakeoutType UseStakeoutType
        {
            // Because this is always All, every Checked/Measured branch of GetIconID finds a
            // matching case for this view, so its icon never falls back to the default through an
            // unhandled filter type.
            get
            {
                //常設定をすべて表示
                return Use_StakeoutType.All;
            }
        }

        /// 選択Item
        public ViewObject SelectedData
        {
            // PopupMenu and DeleteData act on this row. DeleteData dereferences
            // SelectedData.SelectItemData without a null check, so both must be set before it is
            // called.
            get;
            set;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // The records are loaded before the base initialization runs. Any call the base makes
            // into the overrides below, which all read SoCoordItemInfoList, then finds the list
            // filled. A null key fetches every record.
            this.SoCoordItemInfoList =
                ObveDex.Mobile.DBManager.DbSoCoordItemInfo.SearchDB(DataCenter.DBConnection, null);

            base.OnInitialzeView();

            // Only the list is shown in this view; the CAD map control is hidden.
            MapInfo.VisibleCadControl = false;
        }

        /// <summary>
        /// 表示対象フィルター抽出
        /// </summary>
        /// <param name="sortItem">sortItem</param>
        /// <param name="searchPointType">searchPointType</param>
        /// <param name="list">抽出対象</param>
        /// <returns>抽出結果</returns>
        protected override List<CoordinateAllList> OnSortDBCoordinateAllList(SortItemData sortItem, CoordSelectModule.Type searchPointType,
            List<CoordinateAllList> list)
        {
            // searchPointType is not passed on. Filtering and sorting use the fixed All type and
            // the records loaded at initialization.
            var ret = StakeoutCoordPointSelectListView.SortDBCoordinateAllList(sortItem, UseStakeoutType, SoCoordItemInfoList, list);

            return ret;
        }

        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="coordData">coordData</param>
        /// <param name="prm">prm</param>
        /// <returns>変換結果</returns>
        protected override ViewObject CoordinateListAllToViewObject(CoordinateAllList coordData, CoordinateResources prm)
        {
            var model = base.CoordinateListAllToViewObject(coordData, prm);

            // When the base returns null, that null is returned unchanged and no check state is
            // applied.
            if (model != null)
            {
                var viewList = SoCoordItemInfoList;
                if (viewList != null)
                {
                    // The stakeout record is matched by CoordID. If no record matches, or no
                    // records were loaded, the row is given null info, which leaves it unchecked
                    // with the CheckOff icon.
                    var coord = viewList.Find((input) => (input.CoordID == coordData.CoordBase.CoordID));

                    var soInfo = new CoordSOInfo(coord);
                    if (coord != null)
                    {
                        // A matching record's stored Checked flag decides whether the row starts
                        // checked, and its Measured and Recorded flags decide the icon colour.
                        ChangeCheckedStateMain(UseStakeoutType, soInfo, ref coordData, ref model);
                    }
                    else
                    {
                        ChangeCheckedStateMain(UseStakeoutType, null, ref coordData, ref model);
                    }
                }
                else
                {
                    ChangeCheckedStateMain(UseStakeoutType, null, ref coordData, ref model);
                }
            }

            return model;
        }

        /// <summary>
        /// 文字列化
        /// </summary>
        /// <param name="coordData">coordData</param>
        /// <param name="prm">prm</param>
        /// <returns>文字列</returns>
        protected override string ToStringCoordinate(CoordinateAllList coordData, CoordinateResources prm)
        {
            // The sub text comes from the shared stakeout list formatter, fed with the records
            // currently loaded. After DeleteData reloads them, the text changes for the deleted
            // coordinate.
            return StakeoutCoordPointSelectListView.ToStringCoordinate(SoCoordItemInfoList, coordData, prm, true);
        }

        /// ポップアップメニューItem
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                var ret = new List<SelectItemData>();

                // Detail is always offered; Delete is added below only when it applies.
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref ret);

                var viewList = ViewList;
                // The check list is rebuilt from the view rows every time this property is read.
                var coordList = CreateCheckList(viewList);
                var deleteItem = IsDeletable(DataCenter, SelectedData, coordList);
                // Delete appears only when the selected coordinate is among the view rows and
                // still has a stakeout record in the database.
                if (deleteItem != null)
                {
                    SelectItemData.AddMenuItem(Properties.Resources.StakeoutCoordListMenuItem_Delete, PopupMenuItem.Delete, ref ret);
                }

                return ret;
            }
        }

        /// <summary>
        /// Returns the database record for the selected row's CoordID, or null in four cases: no
        /// selection, a null list (no row carries coordinates), an ID that is not in the list, or
        /// no stored record. PopupMenu uses the result only as a yes/no test.
        /// </summary>
        private static ObveDex.Mobile.DBManager.DbSoCoordItemInfo IsDeletable(DataCenter dataCenter,
            ViewObject selectedData, List<ObveDex.Mobile.DBManager.DbCheckCoordinate> coordinateDeletelList)
        {
            CoordinateAllList selectedItem = ConvertToCoordinateAllList(selectedData);
            if (coordinateDeletelList != null && selectedItem != null)
            {
                var surveyingLogItem = coordinateDeletelList.Find((input) => (input.CoordID == selectedItem.CoordBase.CoordID));
                if (surveyingLogItem != null)
                {
                    return ObveDex.Mobile.DBManager.DbSoCoordItemInfo.SearchDB(dataCenter.DBConnection, surveyingLogItem.CoordID);
                }
            }

            return null;
        }

        /// <summary>
        /// オプションメニューItem
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                var ret = new List<SelectItemData>();

                // The Sort item takes its id from the base class's OptionMenuItem.Settings, while
                // the two check items use this class's values 10 and 11.
                SelectItemData.AddMenuItem(Properties.Resources.CommonCaption_Sort, BaseCoordSelectListView.OptionMenuItem.Settings, ref ret); //Sort

                SelectItemData.AddMenuItem(Properties.Resources.CommonCaption_CheckAllON, OptionMenuItem.CheckAllON, ref ret);

                SelectItemData.AddMenuItem(Properties.Resources.CommonCaption_CheckAllOFF, OptionMenuItem.CheckAllOFF, ref ret);

                return ret;
            }
        }

        /// <summary>
        /// チェック状態を変更する
        /// </summary>
        /// <param name="data">ViewObject</param>
        /// <returns>成功時true</returns>
        public bool ChangeCheckedState(ViewObject data)
        {
            var coordData = ConvertToCoordinateAllList(data);
            if (coordData != null)
            {
                // This toggles the row by passing the inverse of its current flag. Example: an
                // unchecked row with an unmeasured record whose CoordID is above 0 becomes checked
                // with the CheckOn_Red icon.
                var coordSOInfo = ConvertToCoordSOInfo(SoCoordItemInfoList, !coordData.Checked, coordData.CoordBase.CoordID);

                ChangeCheckedStateMain(UseStakeoutType, coordSOInfo, ref coordData, ref data);

                // This is captured after the change, so it holds the new check state.
                CheckChangedItem = ConvertToDbCheckCoordinate(coordData);

                return true;
            }

            // Returns false when data has no CoordinateAllList attached, and the row is left
            // untouched.
            return false;
        }

        /// <summary>
        /// Applies a check state to one row. The row's Checked takes coordSOInfo.Checked, or false
        /// when coordSOInfo is null. The updated CoordinateAllList is stored back on the row and
        /// the icon is replaced. The ref parameters are not reassigned here, so callers' variables
        /// keep the same objects.
        /// </summary>
        private static void ChangeCheckedStateMain(
            Use_StakeoutType type,
            CoordSOInfo coordSOInfo, ref CoordinateAllList coordData, ref ViewObject data)
        {
            var iconId = GetIconID(type, coordSOInfo);

            // When either the row or its coordinates are null, nothing is changed. The computed
            // icon is then discarded.
            if (data != null && coordData != null)
            {
                if (coordSOInfo != null)
                {
                    coordData.Checked = coordSOInfo.Checked;
                }
                else
                {
                    coordData.Checked = false;
                }

                if (data.SelectItemData != null)
                {
                    // The data is written back so that later calls to ConvertToCoordinateAllList,
                    // CreateCheckList and GetCoordList read the updated flag.
                    data.SelectItemData.Data = coordData;
                }

                data.Image = AppResources.GetImage(iconId);
            }
        }

        /// <summary>
        /// Returns null when the row, its SelectItemData or its Data is missing, or when Data is
        /// not a CoordinateAllList.
        /// </summary>
        private static CoordinateAllList ConvertToCoordinateAllList(BaseViewObject input)
        {
            if (input != null && input.SelectItemData != null && input.SelectItemData.Data != null)
            {
                return input.SelectItemData.Data as CoordinateAllList;
            }

            return null;
        }

        /// <summary>
        /// 一括設定
        /// </summary>
        /// <param name="flag">true かつ false</param>
        public void ChangeCheckAll(bool flag)
        {
            // With no view list this does nothing. Otherwise each row carrying coordinates is
            // forced to the given flag.
            var viewList = ViewList;

            if (viewList != null)
            {
                for (var i = 0; i < viewList.Count; i++)
                {
                    var model = viewList.Find(i);

                    var coordData = ConvertToCoordinateAllList(model);

                    if (coordData != null)
                    {
                        var soInfo = ConvertToCoordSOInfo(SoCoordItemInfoList, !coordData.Checked, coordData.CoordBase.CoordID);

                        // ConvertToCoordSOInfo never returns null, so the check value it was given
                        // can be overwritten here directly. The value passed in has no effect.
                        soInfo.Checked = flag;

                        // A row that is not a ViewObject gives null here, and
                        // ChangeCheckedStateMain then leaves that row unchanged.
                        var m = model as ViewObject;
                        ChangeCheckedStateMain(UseStakeoutType, soInfo, ref coordData, ref m);
                    }
                }
            }
        }

        /// <summary>
        /// チェックリストを取得する
        /// </summary>
        /// <returns>チェック</returns>
        public List<ObveDex.Mobile.DBManager.DbCheckCoordinate> GetCheckList()
        {
            // Returns one entry per row that carries coordinates, in view order, or null when
            // there are none.
            return CreateCheckList(ViewList);
        }

        /// <summary>
        /// Applies stored check flags to the rows whose CoordID appears in coordList. Other rows
        /// keep their current state, and nothing happens when either list is null.
        /// </summary>
        public void SetCheckList(List<ObveDex.Mobile.DBManager.DbCheckCoordinate> coordList)
        {
            var viewList = ViewList;

            if (viewList != null && coordList != null)
            {
                for (var i = 0; i < viewList.Count; i++)
                {
                    var model = viewList.Find(i);

                    var coordData = ConvertToCoordinateAllList(model);

                    if (coordData != null)
                    {
                        // If coordList holds the same CoordID more than once, only the first entry
                        // is used.
                        var check = coordList.Find((input) => input.CoordID == coordData.CoordBase.CoordID);
                        if (check != null)
                        {
                            var soInfo = ConvertToCoordSOInfo(SoCoordItemInfoList, check.IsChecked, coordData.CoordBase.CoordID);

                            var m = model as ViewObject;
                            ChangeCheckedStateMain(UseStakeoutType, soInfo, ref coordData, ref m);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the info that ChangeCheckedStateMain applies. With a matching record it carries
        /// that record's data and the given flag. Otherwise it is a blank info with only Checked
        /// set. Either way the result is never null.
        /// </summary>
        private static CoordSOInfo ConvertToCoordSOInfo(List<ObveDex.Mobile.DBManager.DbSoCoordItemInfo> soCoordItemInfoList,
            bool check, int coordID)
        {
            if (soCoordItemInfoList != null)
            {
                var item = soCoordItemInfoList.Find((input) => (input.CoordID == coordID));
                if (item != null)
                {
                    return new CoordSOInfo(item) { Checked = check };
                }
            }

            return new CoordSOInfo() { Checked = check };
        }

        /// <summary>
        /// データ削除
        /// </summary>
        /// <returns>削除した場合 true</returns>
        public async Task<bool> DeleteData()
        {
            var dataCenter = DataCenter;
            // SelectedData must carry a CoordinateAllList. Any other Data type makes selectedItem
            // null, and the method returns false.
            var selectedItem = SelectedData.SelectItemData.Data as CoordinateAllList;

            var viewList = ViewList;

            if (viewList != null && selectedItem != null)
            {
                for (var i = 0; i < viewList.Count; i++)
                {
                    var item = viewList.Find(i);

                    var coordData = ConvertToCoordinateAllList(item);

                    if (coordData != null)
                    {
                        // The view row matching the selection by CoordID is located so that this
                        // row object, not only the selection, gets the reset state and new text.
                        if (selectedItem.CoordBase.CoordID == coordData.CoordBase.CoordID)
                        {
                            // A fresh database query decides whether anything is deleted. With no
                            // stored record, the method returns false without asking the user.
                            var sItem = ObveDex.Mobile.DBManager.DbSoCoordItemInfo.SearchDB(dataCenter.DBConnection, selectedItem.CoordBase.CoordID);
                            if (sItem != null)
                            {
                                // Measured records get a different confirmation message from
                                // records that are not yet measured.
                                var str = sItem.Measured ?
                                    Properties.Resources.StakeoutCoordListMessage_DeleteMeasuredItem :
                                    Properties.Resources.StakeoutCoordListMessage_DeleteItem;
                                var ret = await MesBox.ShowQuestionAsync(str);

                                if (ret)
                                {
                                    // 測量済かつ未記録の場合は対象の測点データをまず削除
                                    var soItem = SoCoordItemInfoList.Find((input) => (input.CoordID == selectedItem.CoordBase.CoordID));
                                    // The cached record is consulted here. A measured but
                                    // unrecorded entry with an SO_ID has its measured coordinate
                                    // deleted before the stakeout record itself.
                                    if (soItem != null && soItem.SO_ID.HasValue)
                                    {
                                        var soInfo = new CoordSOInfo(soItem);
                                        if (soInfo.Measured && !soInfo.Recorded)
                                        {
                                            CoordinateControl.DeleteCoordinate(DataCenter, soItem.SO_ID.Value);
                                        }
                                    }

                                    ObveDex.Mobile.DBManager.DbSoCoordItemInfo.DeleteFromDB(dataCenter.DBConnection, selectedItem.CoordBase.CoordID);

                                    // The list is reloaded so that the formatter and later lookups
                                    // no longer see the deleted record.
                                    SoCoordItemInfoList = ObveDex.Mobile.DBManager.DbSoCoordItemInfo.SearchDB(DataCenter.DBConnection, null);

                                    // This is captured before the reset below, so it keeps the
                                    // check state the row had before the deletion.
                                    CheckChangedItem = ConvertToDbCheckCoordinate(coordData);

                                    var model = item as ViewObject;
                                    // Null info makes the row unchecked with the CheckOff icon.
                                    ChangeCheckedStateMain(UseStakeoutType, null, ref coordData, ref model);

                                    // 座標の数値が変更になったためサブ座標を再セット
                                    var coordResource = new CoordinateResources();
                                    // The sub text is rebuilt because ToStringCoordinate now reads
                                    // the reloaded records.
                                    model.TextSub = ToStringCoordinate(coordData, coordResource);

                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            // Reached when the user declines, when no row matches the selection, when no record is
            // stored, or when there is no view list.
            return false;
        }

        /// <summary>
        /// Snapshots every row that carries coordinates, checked or not. It returns null rather
        /// than an empty list when no row qualifies.
        /// </summary>
        private static List<ObveDex.Mobile.DBManager.DbCheckCoordinate> CreateCheckList(List<BaseViewObject> viewList)
        {
            List<ObveDex.Mobile.DBManager.DbCheckCoordinate> coordList = null;

            if (viewList != null)
            {
                foreach (var model in viewList)
                {
                    var coordData = ConvertToCoordinateAllList(model);
                    if (coordData != null)
                    {
                        if (coordList == null)
                        {
                            coordList = new List<ObveDex.Mobile.DBManager.DbCheckCoordinate>();
                        }

                        var check = ConvertToDbCheckCoordinate(coordData);
                        coordList.Add(check);
                    }
                }
            }

            return coordList;
        }

        private static ObveDex.Mobile.DBManager.DbCheckCoordinate ConvertToDbCheckCoordinate(CoordinateAllList coordData)
        {
            // Only CoordID, CoordValue and the current Checked flag are copied into the snapshot.
            var check = new ObveDex.Mobile.DBManager.DbCheckCoordinate(
                new ObveDex.Mobile.DBManager.DbCoordinate()
                {
                    CoordID = coordData.CoordBase.CoordID,
                    CoordValue = coordData.CoordBase.CoordValue
                });
            check.IsChecked = coordData.Checked;

            return check;
        }

        /// <summary>
        /// 結果送信に行きます
        /// </summary>
        /// <returns>成功時 true</returns>
        public bool DoWork()
        {
            // Two passes over the same rows give disjoint lists, so a row lands in exactly one of
            // them. Either list is null when it would be empty.
            var onList = GetCoordList(true, ViewList);
            var offList = GetCoordList(false, ViewList);

            return DoWork(DataCenter, onList, offList);
        }

        /// <summary>
        /// Collects rows whose Checked equals checkStatus, in view order. It returns null when none
        /// match, despite the local name offcoordList.
        /// </summary>
        private static List<ObveDex.Mobile.DBManager.DbCheckCoordinate> GetCoordList(bool checkStatus,
            List<BaseViewObject> viewList)
        {
            List<ObveDex.Mobile.DBManager.DbCheckCoordinate> offcoordList = null;

            if (viewList != null)
            {
                foreach (var model in viewList)
                {
                    var coordData = ConvertToCoordinateAllList(model);
                    if (coordData != null)
                    {
                        if (coordData.Checked == checkStatus)
                        {
                            if (offcoordList == null)
                            {
                                offcoordList = new List<ObveDex.Mobile.DBManager.DbCheckCoordinate>();
                            }

                            var check = ConvertToDbCheckCoordinate(coordData);
                            offcoordList.Add(check);
                        }
                    }
                }
            }

            return offcoordList;
        }

        internal static bool DoWork(DataCenter dataCenter,
            List<ObveDex.Mobile.DBManager.DbCheckCoordinate> onList,
            List<ObveDex.Mobile.DBManager.DbCheckCoordinate> offList)
        {
            // Records are re-read from the database instead of using the view's cached list.
            var soCoordItemInfoList = ObveDex.Mobile.DBManager.DbSoCoordItemInfo.SearchDB(dataCenter.DBConnection, null);

            // 選択したアイテムをONにする
            if (onList != null)
            {
                foreach (var item in onList)
                {
                    if (soCoordItemInfoList != null)
                    {
                        // A checked coordinate that already has a record is updated in place. One
                        // without a record gets a new record through CoordSOInfo.CreateSOInfo,
                        // which also happens when no records exist at all.
                        var check = soCoordItemInfoList.Find((input) => (input.CoordID == item.CoordID));
                        if (check != null)
                        {
                            check.Checked = true;
                            check.UpdateToDB(dataCenter.DBConnection);
                        }
                        else
                        {
                            CoordSOInfo.CreateSOInfo(dataCenter, item.CoordID);
                        }
                    }
                    else
                    {
                        CoordSOInfo.CreateSOInfo(dataCenter, item.CoordID);
                    }
                }
            }

            // 選択から外れたアイテムがOFFにする
            if (offList != null)
            {
                foreach (var item in offList)
                {
                    if (soCoordItemInfoList != null)
                    {
                        // An unchecked coordinate with no record is skipped, so no record is
                        // created for it.
                        var check = soCoordItemInfoList.Find((input) => (input.CoordID == item.CoordID));
                        if (check != null)
                        {
                            check.Checked = false;
                            check.UpdateToDB(dataCenter.DBConnection);
                        }
                    }
                }
            }

            // The result is true whatever the lists contained.
            return true;
        }

        /// <summary>
        /// Wraps a single entry in a one-element list; null input gives null.
        /// </summary>
        internal static List<ObveDex.Mobile.DBManager.DbCheckCoordinate> GetCheckList(ObveDex.Mobile.DBManager.DbCheckCoordinate input)
        {
            if (input != null)
            {
                return new List<ObveDex.Mobile.DBManager.DbCheckCoordinate>() { input };
            }

            return null;
        }

        /// <summary>
        /// アイコンのIDを取得する
        /// </summary>
        /// <param name="type">抜粋条件</param>
        /// <param name="coordSOInfo">coordSOInfo</param>
        /// <returns>アイコンのＩＤ</returns>
        internal static int GetIconID(Use_StakeoutType type, CoordSOInfo coordSOInfo)
        {
            // CheckOff is the default. It is kept for null info and for any filter type not listed
            // in the matching switch, e.g. a checked, measured record under
            // StakeoutPointNotMeasured.
            var iconId = Resource.Drawable.CheckOff;

            if (coordSOInfo == null)
            {
                iconId = Resource.Drawable.CheckOff;
            }
            else if (coordSOInfo.Checked)
            {
                if (coordSOInfo.Measured)
                {
                    switch (type)
                    {
                        case Use_StakeoutType.All:
                        case Use_StakeoutType.StakeoutPointAll:
                        case Use_StakeoutType.StakeoutPointMeasured:
                            // Checked and measured: Recorded gives CheckOn_Yellow, otherwise
                            // CheckOn_Green.
                            iconId = coordSOInfo.Recorded ? Resource.Drawable.CheckOn_Yellow : Resource.Drawable.CheckOn_Green;
                            break;
                    }
                }
                else
                {
                    switch (type)
                    {
                        case Use_StakeoutType.All:
                        case Use_StakeoutType.StakeoutPointAll:
                        case Use_StakeoutType.StakeoutPointNotMeasured:
                            // Checked but unmeasured: the red icon needs a CoordID above 0,
                            // otherwise plain CheckOn is shown.
                            iconId = coordSOInfo.CoordID > 0 ? Resource.Drawable.CheckOn_Red : Resource.Drawable.CheckOn; 
                            break;
                    }
                }
            }
            else
            {
                // The unchecked branches mirror the checked ones with the CheckOff icon variants.
                if (coordSOInfo.Measured)
                {
                    switch (type)
                    {
                        case Use_StakeoutType.All:
                        case Use_StakeoutType.StakeoutPointAll:
                        case Use_StakeoutType.StakeoutPointMeasured:
                            iconId = coordSOInfo.Recorded ? Resource.Drawable.CheckOff_Yellow : Resource.Drawable.CheckOff_Green;
                            break;
                    }
                }
                else
                {

                    switch (type)
                    {
                        case Use_StakeoutType.All:
                        case Use_StakeoutType.StakeoutPointAll:
                        case Use_StakeoutType.StakeoutPointNotMeasured:
                            iconId = coordSOInfo.CoordID > 0 ? Resource.Drawable.CheckOff_Red : Resource.Drawable.CheckOff;
                            break;
                    }
                }
            }

            return iconId;
        }

    }
}
