/*
 * Wires the observation-data editing screens and the coordinate editing screens into Android
 * activities and fragments, while the data work is left to view objects and to the shared
 * GlobalData.DataEditLogic. DataEditSubMenuActivity prepares that logic and opens a submenu. From
 * the submenu, basic measurements are reached either through a station list followed by a
 * per-station measurement list, or through a single GNSS list. CoordEditActivity opens a two-tab
 * list and map screen. Screens pass values forward in a ParcelableData whose ID, Int, CoordID and
 * Index fields mean different things for each target screen, and list screens rebuild and redraw
 * after a child screen returns or a delete succeeds.
 */
using System;

using Android.App;
using Android.Database;
using Android.OS;
using Android.Views;
using Android.Widget;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// Lists the basic measurements of one station, reached from the station list's ListMeasure
    /// action, and routes plain taps and popup menu choices to the detail, delete and edit actions
    /// for the selected measurement.
    /// </summary>
    public class DataEditBasicMeasureListTSFragment : BaseRoadPlanListFragment
    {
        /// <summary>
        /// Station whose measurements are listed. It is copied from the incoming ParcelableData.ID
        /// in OnCreateInstance and forwarded later as ParcelableData.Int when the edit screen
        /// opens; it stays 0 if no incoming data was found.
        /// </summary>
        int StationID
        {
            get;
            set;
        }

        /// <summary>
        ///     表示するViewのインスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">アプリケーション データセンター。</param>
        /// <returns>表示するViewのインスタンス。null ならば、表示する情報無し。</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // State引継情報
            ParcelableData = GetParcelableExtra();
            // Without incoming data there is no station to list, so null is returned, meaning
            // nothing to display.
            if (ParcelableData != null)
            {
                // The ID is stored before the view is built so that ItemMenuClick_Edit can forward
                // the same station to the edit screen.
                StationID = ParcelableData.ID;
                return GlobalData.DataEditLogic.GetDataEditBasicMeasureListView(StationID);
            }

            return null;
        }

        /// <summary>
        ///     リストアイテム選択イベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // 対象データ取得
                SelectData = CustomFragmentAdapter.GetItem(sender, e);

                // A plain tap behaves like the Detail menu choice. SelectData has to be assigned
                // on the line above first because ItemMenuClick_Detail reads it and does nothing
                // while it is null.
                ItemMenuClick_Detail(sender, e);
            }
            catch (Exception ex)
            {
                // As in every handler here, an exception is shown to the user by
                // MesBox.ShowUnexpected instead of propagating out of the event.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     リストビューの長押し選択イベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            // choice item no
            // メニュータップでのイベントの場合はここに来る

            try
            {
                // The base handler runs before the chosen menu item is decoded and dispatched
                // below.
                base.OnPopupMenu_ItemClick(sender, e);

                // The 0 assigned here is overwritten through the out argument. The switch runs
                // only when GetMenuItem returns true, and a value other than Detail, Delete or
                // Edit leads to no action.
                DataEditBasicMeasureListTSView.PopupMenuItem menuItem = 0;
                
                if (sender.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                        case DataEditBasicMeasureListTSView.PopupMenuItem.Detail:
                            ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;

                        case DataEditBasicMeasureListTSView.PopupMenuItem.Delete:
                            ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;

                        case DataEditBasicMeasureListTSView.PopupMenuItem.Edit:
                            ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     フラグメント戻り時に処理を行います。
        /// </summary>
        /// <param name="data">データ。</param>
        public override void OnActivityResult(ResultData data)
        {
            try
            {
                base.OnActivityResult(data);

                // After a child screen returns, the list data is rebuilt with ReInitializeListView
                // before ReinitializeControls redraws from Instance, so changes made in the detail
                // or edit screen appear. If Instance is not this view type, nothing is refreshed.
                DataEditBasicMeasureListTSView view = Instance as DataEditBasicMeasureListTSView;
                if (view != null)
                {
                    // 再初期化
                    view.ReInitializeListView();

                    // 再描画
                    ReinitializeControls(Instance);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        // LW3Droid_PuckLite_DataEditTS_F
        /// <summary>
        ///     詳細メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        void ItemMenuClick_Detail(object sender, EventArgs e)
        {
            try
            {
                if (SelectData != null && Instance != null)
                {
                    // The detail screen receives the selected row's position within
                    // Instance.ViewList in ParcelableData.Index, not a database ID.
                    int selectedIndex = GetSelectedIndex(SelectData, Instance.ViewList);

                    ParcelableData data = new ParcelableData();
                    data.Index = selectedIndex;

                    // Both the TS and GNSS lists open the same DataEditBasicMeasureDetailFragment
                    // with only this index set.
                    StartFragment(typeof(DataEditBasicMeasureDetailFragment), data);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     削除メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                DataEditBasicMeasureListTSView view = Instance as DataEditBasicMeasureListTSView;
                if (SelectData != null && view != null)
                {
                    // The row payload must be a BasicMeasureLap; any other payload type turns the
                    // delete into a no-op.
                    DataEditBasicMeasureData.BasicMeasureLap measureData =
                        SelectData.SelectItemData.Data as DataEditBasicMeasureData.BasicMeasureLap;

                    if (measureData != null)
                    {
                        // The view's Delete is awaited with the point ID, the TS raw ID and the
                        // GPS raw ID, in that order, and reports success as a bool.
                        bool ret = await view.Delete(
                            measureData.BasicMsrPntID,
                            measureData.TSRawID,
                            measureData.GPSRawID);
                        // The list is rebuilt and redrawn only when the delete succeeded; on false
                        // the displayed list is left unchanged.
                        if (ret)
                        {
                            // 再初期化
                            view.ReInitializeListView();

                            // 再描画
                            ReinitializeControls(Instance);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     変更メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                if (SelectData != null && Instance != null)
                {
                    // Editing needs the BasicMeasureLap payload of the selected row; for any other
                    // payload type nothing happens.
                    DataEditBasicMeasureData.BasicMeasureLap measureData =
                        SelectData.SelectItemData.Data as DataEditBasicMeasureData.BasicMeasureLap;
                    if (measureData != null)
                    {
                        ParcelableData parcelableData = new ParcelableData();
                        parcelableData.ID = measureData.BasicMsrPntID;
                        parcelableData.Int = this.StationID;
                        // TSRawID is nullable and null becomes 0. For example, TSRawID 15 gives
                        // CoordID 15, and a missing TS record gives CoordID 0. The edit screen
                        // reads ID, Int and CoordID back as basic measure ID, station ID and TS
                        // raw ID. Index is not set here, so this path does not supply a GPS raw
                        // ID.
                        parcelableData.CoordID = measureData.TSRawID == null ? 0 : (int)measureData.TSRawID;                        

                        // This is the same edit fragment the GNSS list opens, so the field
                        // meanings above must stay in step with
                        // DataEditBasicMeasureEditFragment.OnGetParcelableData.
                        StartFragment(typeof(DataEditBasicMeasureEditFragment), parcelableData);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// Lists basic measurements for GNSS without a station step. The view is obtained with no
    /// station argument, and the handlers follow the same pattern as the TS list, including the
    /// refresh after a return or a delete.
    /// </summary>
    public class DataEditBasicMeasureListGNSSFragment : BaseRoadPlanListFragment
    {
        /// <summary>
        ///     表示するViewのインスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">アプリケーション データセンター。</param>
        /// <returns>表示するViewのインスタンス。null ならば、表示する情報無し。</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // No incoming ParcelableData is read here, so this screen can be started with no data,
            // as the submenu does.
            return GlobalData.DataEditLogic.GetDataEditBasicMeasureListGNSSView();
        }

        /// <summary>
        ///     リストアイテム選択イベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {

                // 対象データ取得
                SelectData = CustomFragmentAdapter.GetItem(sender, e);

                // A plain tap opens the detail screen for the tapped row, as in the TS list.
                ItemMenuClick_Detail(sender,e);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     リストビューの長押し選択イベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            // choice item no
            // メニュータップでのイベントの場合はここに来る

            try
            {
                base.OnPopupMenu_ItemClick(sender, e);

                // The 0 is overwritten through the out argument. The switch only runs when
                // GetMenuItem recognises the sender.
                DataEditBasicMeasureListGNSSView.PopupMenuItem menuItem = 0;
                if (sender.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                        case DataEditBasicMeasureListGNSSView.PopupMenuItem.Detail:
                            ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;

                        case DataEditBasicMeasureListGNSSView.PopupMenuItem.Delete:
                            ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;

                        case DataEditBasicMeasureListGNSSView.PopupMenuItem.Edit:
                            ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     フラグメント戻り時に処理を行います。
        /// </summary>
        /// <param name="data">データ。</param>
        public override void OnActivityResult(ResultData data)
        {
            try
            {
                base.OnActivityResult(data);

                // Rebuild first, then redraw, so a record changed or removed in a child screen
                // shows correctly when this list comes back.
                DataEditBasicMeasureListGNSSView view = Instance as DataEditBasicMeasureListGNSSView;
                if (view != null)
                {
                    // 再初期化
                    view.ReInitializeListView();

                    // 再描画
                    ReinitializeControls(Instance);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        // LW3Droid_PuckLite_DataEditGNSS_F
        /// <summary>
        ///     詳細メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        void ItemMenuClick_Detail(object sender, EventArgs e)
        {
            try
            {
                if (SelectData != null && Instance != null)
                {
                    // The position within Instance.ViewList is passed as Index; the detail screen
                    // receives no record IDs.
                    int selectedIndex = GetSelectedIndex(SelectData, Instance.ViewList);

                    ParcelableData data = new ParcelableData();
                    data.Index = selectedIndex;

                    StartFragment(typeof(DataEditBasicMeasureDetailFragment), data);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     削除メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                DataEditBasicMeasureListGNSSView view = Instance as DataEditBasicMeasureListGNSSView;
                if (SelectData != null && view != null)
                {
                    DataEditBasicMeasureData.BasicMeasureLap measureData =
                        SelectData.SelectItemData.Data as DataEditBasicMeasureData.BasicMeasureLap;

                    if (measureData != null)
                    {
                        // This call passes GPSRawID second and TSRawID third, the reverse of the
                        // argument order in the TS list's call, to the GNSS view's Delete.
                        bool ret = await view.Delete(
                            measureData.BasicMsrPntID,
                            measureData.GPSRawID,
                            measureData.TSRawID);
                        // Only a successful delete triggers the rebuild and redraw.
                        if (ret)
                        {
                            // 再初期化
                            view.ReInitializeListView();

                            // 再描画
                            ReinitializeControls(Instance);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     変更メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                if (SelectData != null && Instance != null)
                {
                    DataEditBasicMeasureData.BasicMeasureLap measureData =
                        SelectData.SelectItemData.Data as DataEditBasicMeasureData.BasicMeasureLap;
                    if (measureData != null)
                    {
                        // Int is not set here, so the edit screen gets no station ID from this
                        // path.
                        ParcelableData parcelableData = new ParcelableData();
                        parcelableData.ID = measureData.BasicMsrPntID;
                        // CoordID carries the TS raw ID and Index carries the GPS raw ID, each 0
                        // when null. For example, GPSRawID 7 with TSRawID null gives Index 7 and
                        // CoordID 0.
                        parcelableData.CoordID = measureData.TSRawID == null ? 0 : (int)measureData.TSRawID;
                        parcelableData.Index = measureData.GPSRawID == null ? 0 : (int)measureData.GPSRawID;

                        StartFragment(typeof(DataEditBasicMeasureEditFragment), parcelableData);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }


    /// <summary>
    /// Lists stations for the TS path. A tap opens the station's measurement list, and the popup
    /// menu adds station detail, edit and delete.
    /// </summary>
    public class DataEditBasicMeasureStationListFragment : BaseRoadPlanListFragment
    {
        /// <summary>
        ///     表示するViewのインスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">アプリケーション データセンター。</param>
        /// <returns>表示するViewのインスタンス。null ならば、表示する情報無し。</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The station list needs no incoming data and is built from GlobalData.DataEditLogic.
            return GlobalData.DataEditLogic.GetDataEditBasicMeasureStationListView();
        }

        /// <summary>
        ///     リストアイテム選択イベントハンドラです。
        //      リスト一番上の枠をタップした場合認識されない
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // リストがタップ位置を検出した時の処理
            // デフォルトは詳細
            try
            {
                // 対象データ取得
                SelectData = CustomFragmentAdapter.GetItem(sender, e);

                // A plain tap defaults to ListMeasure rather than detail, so tapping a station
                // drills into its measurements.
                ItemMenuClick_ListMeasure(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     リストビューの長押し選択イベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            // choice item no
            // メニュータップでのイベントの場合はここに来る

            try
            {
                base.OnPopupMenu_ItemClick(sender, e);

                // DetailStation is only the initial value; GetMenuItem overwrites it through the
                // out argument, and unknown items lead to no action.
                DataEditBasicMeasureStationListView.PopupMenuItem menuItem =
                    DataEditBasicMeasureStationListView.PopupMenuItem.DetailStation;

                if (sender.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                        case DataEditBasicMeasureStationListView.PopupMenuItem.ListMeasure:
                            ItemMenuClick_ListMeasure(this, EventArgs.Empty);
                            break;

                        case DataEditBasicMeasureStationListView.PopupMenuItem.DetailStation:
                            ItemMenuClick_DetailStation(this, EventArgs.Empty);
                            break;

                        case DataEditBasicMeasureStationListView.PopupMenuItem.EditStation:
                            ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;

                        case DataEditBasicMeasureStationListView.PopupMenuItem.DeleteStation:
                            ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     フラグメント戻り時に処理を行います。
        /// </summary>
        /// <param name="data">データ。</param>
        public override void OnActivityResult(ResultData data)
        {
            try
            {
                base.OnActivityResult(data);

                DataEditBasicMeasureStationListView view = Instance as DataEditBasicMeasureStationListView;
                if (view != null)
                {
                    // 再初期化
                    view.ReInitializeListView();

                    // 再描画
                    ReinitializeControls(Instance);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }



        // LW3Droid_PuckLite_DataEdit
        /// <summary>
        ///     リスト（測定データ）メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        void ItemMenuClick_ListMeasure(object sender, EventArgs e)
        {
            try
            {
                if (SelectData != null)
                {
                    // The row payload must be a DbStation. Its StationID is sent as
                    // ParcelableData.ID, which DataEditBasicMeasureListTSFragment reads as its
                    // StationID.
                    DbStation station = SelectData.SelectItemData.Data as DbStation;
                    if (station != null)
                    {
                        ParcelableData data = new ParcelableData();
                        data.ID = station.StationID;

                        StartFragment(typeof(DataEditBasicMeasureListTSFragment), data);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     詳細（ＢＭ情報）メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        void ItemMenuClick_DetailStation(object sender, EventArgs e)
        {
            try
            {
                if (SelectData != null && Instance != null)
                {
                    // Station detail, like measurement detail, receives only the row position in
                    // Index.
                    int selectedIndex = GetSelectedIndex(SelectData, Instance.ViewList);

                    ParcelableData data = new ParcelableData();
                    data.Index = selectedIndex;

                    StartFragment(typeof(DataEditBasicMeasureStationDetailFragment), data);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     変更（ＢＭ情報）メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                if (SelectData != null)
                {
                    // Editing a station sends only its StationID in ParcelableData.ID, which
                    // DataEditBasicMeasureStationEditFragment passes to its view's Initialize.
                    DbStation station = SelectData.SelectItemData.Data as DbStation;
                    if (station != null)
                    {
                        ParcelableData data = new ParcelableData();
                        data.ID = station.StationID;

                        StartFragment(typeof(DataEditBasicMeasureStationEditFragment), data);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        
        // LW3Droid_PuckLite_DataEditStation_F
        /// <summary>
        ///     削除（ＢＭ情報）メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                DataEditBasicMeasureStationListView view = Instance as DataEditBasicMeasureStationListView;
                if (SelectData != null && view != null)
                {
                    DbStation station = SelectData.SelectItemData.Data as DbStation;
                    if (station != null)
                    {
                        // Stations are deleted by StationID alone. The list is rebuilt and redrawn
                        // only when the awaited result is true.
                        bool ret = await view.Delete(station.StationID);
                        if (ret)
                        {
                            // 再初期化
                            view.ReInitializeListView();

                            // 再描画
                            ReinitializeControls(Instance);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }



    /// <summary>
    /// Edit form for one basic measurement. It loads the record from IDs in the incoming data,
    /// shows a Record button that saves through the view, and can fetch a code from
    /// UtilityRegCodeFragment.
    /// </summary>
    public class DataEditBasicMeasureEditFragment : BaseFragment
    {
        /// <summary>
        ///     表示するViewのインスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">アプリケーション データセンター。</param>
        /// <returns>表示するViewのインスタンス。null ならば、表示する情報無し。</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new DataEditBasicMeasureEditView(GlobalData.DataCenter);
        }

        /// <summary>
        ///     Stateパラメータ受け取り後に処理を行います。
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                base.OnGetParcelableData();

                // All four IDs start at 0, so Initialize still runs, with zeros, when no incoming
                // data is found.
                int basicMeasureID = 0;
                int stationID = 0;
                int tsRawID = 0;
                int gpsRawID = 0;
                // 画面間引継ぎデータ取得
                ParcelableData = GetParcelableExtra();
                if (ParcelableData != null)
                {
                    // The mapping matches the senders: Int is the station, ID the basic measure
                    // point, CoordID the TS raw ID and Index the GPS raw ID. A sender that leaves
                    // a field unset yields that field's value as it was constructed.
                    stationID = ParcelableData.Int;
                    basicMeasureID = ParcelableData.ID;
                    tsRawID = ParcelableData.CoordID;
                    gpsRawID = ParcelableData.Index;
                }
                 
                DataEditBasicMeasureEditView view = Instance as DataEditBasicMeasureEditView;
                if( view != null )
                {
                    // Initialize runs only when Instance is a DataEditBasicMeasureEditView;
                    // otherwise the form is left as it was created.
                    view.Initialize(stationID, basicMeasureID,tsRawID,gpsRawID);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     フラグメント開始後に処理を行います。
        /// </summary>
        public override void OnStart()
        {
            try
            {
                // The base start runs first, and then the OK button is made visible and given the
                // Record caption.
                base.OnStart();

                // 決定ボタンの表示設定
                VisibleButtonOK = true;

                // 保存ボタンの名称設定
                ButtonOKCaption = AppResources.CommonCaption_Record;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     決定ボタンのクリックイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                DataEditBasicMeasureEditView view = Instance as DataEditBasicMeasureEditView;
                // When DoWork returns false, the form stays open so the user can correct it. When
                // it returns true, the fragment finishes and passes back the same ParcelableData
                // it received.
                if (view != null && view.DoWork())
                {
                    // フラグメント終了
                    Finish(ParcelableData);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     リストアイテムのメニュー選択イベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
                // Any item-menu action on this form opens UtilityRegCodeFragment. Its result
                // returns through OnActivityResult below.
                base.OnListView_ItemMenuClick(sender, e);

                // ビューモード
                StartFragment(typeof(UtilityRegCodeFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     フラグメント戻り時に処理を行います。
        /// </summary>
        /// <param name="data">データ。</param>
        public override void OnActivityResult(ResultData data)
        {
            try
            {
                base.OnActivityResult(data);

                DataEditBasicMeasureEditView view = Instance as DataEditBasicMeasureEditView;
                if (view != null)
                {
                    // 取得データから取得
                    ParcelableData ret = GetResultExtra(data);
                    // Only a non-empty String in the returned data replaces the code item, so a
                    // return with no data or an empty string keeps the current code.
                    if (ret != null && !string.IsNullOrEmpty(ret.String))
                    {
                        view.ViewCode.Item = ret.String;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// Edit form for a station. It is initialised with the station ID from the incoming data and
    /// saves asynchronously when Record is pressed.
    /// </summary>
    public class DataEditBasicMeasureStationEditFragment : BaseFragment
    {
        // -----------------------------------------------
        // インスタンスメソッド
        // -----------------------------------------------
        /// <summary>
        ///     表示するViewのインスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">アプリケーション データセンター。</param>
        /// <returns>表示するViewのインスタンス。null ならば、表示する情報無し。</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new DataEditBasicMeasureStationEditView(dataCenter);
        }

        /// <summary>
        ///     Stateパラメータ受け取り後に処理を行います。
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                DataEditBasicMeasureStationEditView view = Instance as DataEditBasicMeasureStationEditView;
                ParcelableData = GetParcelableExtra();
                // Initialize requires both the incoming data and a view of the expected type; if
                // either is missing, the form is not initialised.
                if (ParcelableData != null && view != null)
                {
                    view.Initialize(ParcelableData.ID);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     フラグメント開始後に処理を行います。
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // 決定ボタンの表示設定
                VisibleButtonOK = true;

                // 保存ボタンの名称設定
                ButtonOKCaption = AppResources.CommonCaption_Record;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     決定ボタンのクリックイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                DataEditBasicMeasureStationEditView view = Instance as DataEditBasicMeasureStationEditView;
                // The && short-circuits, so DoWork is awaited only when the view exists. The
                // fragment finishes only if the save reports true.
                bool ret = view != null && await view.DoWork();
                if (ret)
                {
                    // フラグメント終了
                    Finish(ParcelableData);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }



    /// <summary>
    /// Entry activity for coordinate editing. It shows the coordinate title and opens the two-tab
    /// screen.
    /// </summary>
    [Activity]
    public class CoordEditActivity : BaseActivity
    {
        /// <summary>
        ///     アプリケーションタイトルを取得します。
        /// </summary>
        public override string ApplicationTitle
        {
            get { return AppResources.MainMenu_Job_Coordinate; }
        }

        /// <summary>
        ///     アクティビティ生成時の処理を行います。
        /// </summary>
        /// <param name="bundle">バンドル。</param>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                // The bundle is passed to StartFragment along with the tab fragment type, so the
                // fragment start can see the saved state on a restore.
                base.OnCreate(bundle);

                // 初画面をLW3Droid_PuckLiteへ変更
                StartFragment(bundle, typeof(CoordEditTabFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// Builds the coordinate editing tabs.
    /// </summary>
    public class CoordEditTabFragment : BaseTabFragment
    {
        /// <summary>
        ///     フラグメントの生成時の処理を行います。
        /// </summary>
        /// <param name="savedInstanceState">バンドル。</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // リスト画面
                TabContent tab1 = new TabContent(typeof(CoordEditListFragment), AppResources.CommonItem_List);
                // マップ画面
                TabContent tab2 = new TabContent(typeof(CoordEditMapFragment), AppResources.CommonItem_Map);

                // タブコンテントリストに追加
                TabContentList.Add(tab1);
                // The list tab is added before the map tab, which fixes their order.
                TabContentList.Add(tab2);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// Coordinate list tab. Actions come only from the options menu and the popup menu, because a
    /// plain tap on a row does nothing.
    /// </summary>
    public class CoordEditListFragment : BaseCoordSelectListFragment
    {
        /// <summary>
        ///     表示するViewのインスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">アプリケーション データセンター。</param>
        /// <returns>表示するViewのインスタンス。null ならば、表示する情報無し。</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordEditListView(dataCenter);
        }

        /// <summary>
        ///     リストアイテム選択イベントハンドラです。
        //      リスト一番上の枠をタップした場合認識されない
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // リストがタップ位置を検出した時の処理
        }

        /// <summary>
        ///     オプションメニュー選択イベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                // New is only the initial value; the out argument replaces it before the switch.
                BaseCoordSelectListView.OptionMenuItem menuItem = BaseCoordSelectListView.OptionMenuItem.New;

                if (sender.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                        case BaseCoordSelectListView.OptionMenuItem.New:
                            ItemMenuClick_New(this, EventArgs.Empty);
                            break;

                        // The options-menu Delete starts the bulk delete flow, while the
                        // popup-menu Delete below removes only the selected coordinate.
                        case BaseCoordSelectListView.OptionMenuItem.Delete:
                            ItemSubMenuClick_Delete(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     ポップアップメニュー選択イベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);

                BaseCoordSelectListView.PopupMenuItem menuItem = BaseCoordSelectListView.PopupMenuItem.New;

                if (sender.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                        case BaseCoordSelectListView.PopupMenuItem.New:
                            ItemMenuClick_New(this, EventArgs.Empty);
                            break;

                        case BaseCoordSelectListView.PopupMenuItem.Detail:
                            // New and Detail use ItemMenuClick_New and ItemMenuClick_Detail, which
                            // are not defined in this class.
                            ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;

                        case BaseCoordSelectListView.PopupMenuItem.Delete:
                            // 個別削除
                            ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;

                        case BaseCoordSelectListView.PopupMenuItem.Edit:
                            // 個別編集
                            ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        // LW3Droid_PuckLite_CoordEdit_F
        /// <summary>
        ///     変更メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                // The selected coordinate is taken from SelectData. It is edited only if the
                // view's IsEditData accepts it; otherwise nothing opens.
                SurveyCoordinate selectItem = GetSurveyCoordinate(this.SelectData);

                // 変更可能か確認
                CoordEditListView view = Instance as CoordEditListView;
                if ( view != null && view.IsEditData(selectItem))
                {
                    // 対象データ設定
                    SetSurveyCoordinateToGlobalData(selectItem);

                    // The coordinate is placed into global data first, and then
                    // CoordInputEditFragment is started without a ParcelableData argument.
                    StartFragmentEx(typeof(CoordInputEditFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Deletes the selected coordinate after the view's DeleteData completes. The comparison
        /// with true means that both false and null skip the redraw.
        /// </summary>
        async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                SurveyCoordinate selectItem = GetSurveyCoordinate(this.SelectData);

                // 個別削除処理
                CoordEditListView view = Instance as CoordEditListView;
                if (view != null)
                {
                    // 画面のチェック
                    bool? deleteOK = await view.DeleteData(selectItem);
                    if (deleteOK == true)
                    {
                        // 再描画
                        ReinitializeControls(this.Instance);
                        // After ReinitializeControls rebuilds from the view, UpdateDisplay runs so
                        // the list shows the deletion.
                        UpdateDisplay();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     一括削除メニュー選択操作を行います。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected void ItemSubMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                CoordEditListView view = Instance as CoordEditListView;

                // 削除可能か確認
                if (view != null && view.CheckDeletableCoordinate())
                {
                    // The bulk delete tab opens only when CheckDeletableCoordinate returns true;
                    // otherwise nothing is started.
                    StartFragmentEx(typeof(CoordDeleteTabFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// Map tab of the coordinate editing screen, using an EditCoordSelectMapView.
    /// </summary>
    public class CoordEditMapFragment : CoordSelectMapFragment
    {
        /// <summary>
        ///     表示するViewのインスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">アプリケーション データセンター。</param>
        /// <returns>表示するViewのインスタンス。null ならば、表示する情報無し。</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new EditCoordSelectMapView(dataCenter);
        }
        /// <summary>
        /// This override has an empty body, so clicks on CAD entities produce no action in this map
        /// tab.
        /// </summary>
        protected override void OnCadControlEntityClicked(System.Collections.Generic.List<ObveDex.Mobile.Cad.CadEntity> entList, ObveDex.Mobile.Cad.MouseEventArgs me)
        {
            // なし
        }
    }

    /// <summary>
    /// Detail screen for one coordinate, built from GlobalData.DataEditCoordDetailLogic instead of
    /// the data center.
    /// </summary>
    public class CoordEditDetailFragment : BaseDetailFragment
    {
        /// <summary>
        ///     表示するViewのインスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">アプリケーション データセンター。</param>
        /// <returns>表示するViewのインスタンス。null ならば、表示する情報無し。</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordEditDetailView(GlobalData.DataEditCoordDetailLogic);
        }

        /// <summary>
        ///     フラグメント開始後に処理を行います。
        /// </summary>
        public override void OnStart()
        {
            try
            {
                // The base start runs first. OnVisibleButton then sets which buttons are shown.
                base.OnStart();
                // ビューからボタン制御有効化メソッドを呼び出し
                OnVisibleButton();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// Entry activity for observation-data editing. It makes sure the shared DataEditLogic exists
    /// before any editing fragment uses it.
    /// </summary>
    [Activity]
    public class DataEditSubMenuActivity : BaseActivity
    {
        /// <summary>
        ///     アプリケーションタイトルを取得します。
        /// </summary>
        public override string ApplicationTitle
        {
            get { return AppResources.MainMenu_Job_ObservationData; }
        }

        /// <summary>
        ///     アクティビティ生成時の処理を行います。
        /// </summary>
        /// <param name="bundle">バンドル。</param>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                // 初画面をLW3Droid_PuckLiteへ変更
                if (bundle == null || GlobalData.DataEditLogic == null)
                {
                    // The shared logic is created and initialised on a fresh start, when bundle is
                    // null, or when it is missing on a restore. A restored activity whose logic
                    // still exists keeps that instance, so the list screens that call
                    // GlobalData.DataEditLogic work on the same data.
                    GlobalData.DataEditLogic = new DataEditLogic(
                        GlobalData.DataCenter);
                    GlobalData.DataEditLogic.Initialize();
                }
                // The submenu is started after the logic is ready, because the screens it leads to
                // get their views from GlobalData.DataEditLogic.
                StartFragment(bundle, typeof(DataEditSubMenuFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// Observation-data submenu that starts the editing flow chosen from its list.
    /// </summary>
    public class DataEditSubMenuFragment : BaseFragment
    {
        /// <summary>
        ///     表示するViewのインスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">アプリケーション データセンター。</param>
        /// <returns>表示するViewのインスタンス。null ならば、表示する情報無し。</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new DataEditSubMenuView();
        }

        /// <summary>
        ///     リストアイテム選択イベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベントのデータ。</param>
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The tapped row is read as a ViewDetail, and its menu item decides which screen
                // opens next.
                ViewDetail selectItem = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                // 遷移先フラグメントの制御
                DataEditSubMenuView.MenuItem selectMenuItem = DataEditSubMenuView.MenuItem.BasicMeasure;
                // BasicMeasure is only the initial value. Nothing opens unless GetMenuItem returns
                // true.
                if (selectItem.GetMenuItem(out selectMenuItem))
                {
                    switch (selectMenuItem)
                    {
                        case DataEditSubMenuView.MenuItem.BasicMeasure:
                            // The connected instrument type selects the path. A non-GNSS
                            // instrument goes through the station list, and a GNSS instrument goes
                            // straight to the GNSS measurement list.
                            if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                            {
                                // 基本測定→LW3Droid_PuckLite_DataEditStation_F
                                // TS
                                StartFragment(typeof(DataEditBasicMeasureStationListFragment));
                            }
                            else
                            {
                                // 基本測定→LW3Droid_PuckLite_DataEditGNSS_F
                                // GNSS
                                StartFragment(typeof(DataEditBasicMeasureListGNSSFragment));
                            }
                            break;

                        // XSection opens the cross-section editing submenu.
                        case DataEditSubMenuView.MenuItem.XSection:   // 横断測量 -> 無
                                                                      // 道路設計 -> DataEditXSectionSubMenu_F
                            StartFragment(typeof(DataEditXSectionSubMenuFragment));
                            break;

                        // FormControl opens its own editing submenu.
                        case DataEditSubMenuView.MenuItem.FormControl:
                            // 法線管理 -> termDataEditFormCtrlSubMenu_F
                            StartFragment(typeof(DataEditFormCtrlSubMenuFragment));
                            break;

                        // CogoPoint is recognised but opens nothing.
                        case DataEditSubMenuView.MenuItem.CogoPoint:   // Cogo計算 -> 無
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
