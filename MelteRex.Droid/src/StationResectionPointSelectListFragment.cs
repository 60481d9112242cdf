/*
 * This list screen selects the points used for a resection, with state kept in
 * GlobalData.StationResectionPointLogicData. Each resume rebuilds the list and sets OK from the
 * view's IsCalc. Tapping a row toggles its check and re-evaluates OK. OK runs the view's DoWork
 * and opens the results screen, while Add opens coordinate selection. A row's item menu stores
 * that row in Data and shows a popup; the Detail, Delete and Re-measure handlers all act on that
 * stored row.
 */
using Android.Content;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class StationResectionPointSelectListFragment : BaseReferencePositionFragment
    {
        #region メソッド
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationResectionPointSelectListView(GlobalData.StationResectionPointLogicData);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
                // OK starts disabled and is set from IsCalc once OnResume runs.
                EnabledButtonOK = false;
                VisibleButtonCenter = true;
                ButtonCenterCaption = AppResources.CommonCaption_Add;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                var view = Instance as StationResectionPointSelectListView;
                if (view != null)
                {
                    // The list is rebuilt before the controls are reinitialized and before IsCalc
                    // is read, so all three reflect entries added or changed on other screens.
                    view.ReinitializeListView();
                    ReinitializeControls(Instance);
                    EnabledButtonOK = view.IsCalc;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// [OK]ボタン押しイベント n回点追加
        /// </summary>
        protected override void OnButtonOKClick(Object sender, EventArgs e)
        {
            try
            {
                var view = Instance as StationResectionPointSelectListView;
                // When DoWork returns false, this screen stays open.
                if ((view != null) && view.DoWork())
                {
                    StartFragmentEx(typeof(StationResectionPointResultsFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// [追加]ボタン押しイベント 座標を指定する
        /// </summary>
        protected override void OnButtonCenterClick(Object senter, EventArgs e)
        {
            try
            {
                var parcelabaleData = new ParcelableData();
                // The coordinate selection screen gets a different Int depending on IsFormCtrl,
                // the flag given to the logic data when the station submenu created it.
                parcelabaleData.Int = GlobalData.StationResectionPointLogicData.IsFormCtrl ? 4 : 1;
                StartFragmentEx(typeof(StationResectionPointCoordSelectFragment), parcelabaleData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnOptionsItemSelected(Object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);
                BaseStationResectionPointView.OptionMenuItem selectType = 0;
                // Only Settings is handled; any other item, or a failed GetMenuItem, does nothing
                // after the base handler.
                if (sender.GetMenuItem(out selectType))
                {
                    switch (selectType)
                    {
                        case BaseStationResectionPointView.OptionMenuItem.Settings: //設置
                            StartFragmentEx(typeof(StationResectionPointSettingsFragment));
                            break;
                        default:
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
        /// Holds the row whose item menu was opened last; the popup handlers read it later, and it
        /// is only replaced when another row's menu opens.
        /// </summary>
        private ViewObject Data { get; set; }
        #endregion
        #region イベント
        /// <summary>
        /// リストアイテム押しイベント
        /// </summary>
        protected override void OnListView_ItemMenuClick(Object sender, EventArgs e)
        {
            try
            {
                // Stored before the popup is shown, so the later popup click acts on this row.
                Data = CustomFragmentAdapter.GetItem(ListView, sender) as ViewObject;
                var popUp = new CustomPopupMenu(Activity, sender);
                popUp.Show(SetPopupMenuClick(Instance.PopupMenu));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnPopupMenu_ItemClick(Object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);
                BaseStationResectionPointView.PopupMenuItem selectMenu = 0;
                if (sender.GetMenuItem(out selectMenu))
                {
                    switch (selectMenu)
                    {
                        case BaseStationResectionPointView.PopupMenuItem.Detail:
                            ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;
                        case BaseStationResectionPointView.PopupMenuItem.Delete:
                            ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;
                        case BaseStationResectionPointView.PopupMenuItem.ReMeasure:
                            ItemMenuClick_ReMeasure(this, EventArgs.Empty);
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void ItemMenuClick_Detail(Object sender, EventArgs e)
        {
            try
            {
                var parcelable = new ParcelableData();
                // FindIndex compares each entry to the row's ResectionArray with ==; when none
                // matches, -1 is passed on as the index unchanged.
                parcelable.Index = GlobalData.StationResectionPointLogicData.ResectionArray.FindIndex(input => input == (Data.SelectItemData.Data as ResectionArray));
                StartFragmentEx(typeof(StationResectionPointDetailFragment), parcelable);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Async void, so the awaited Delete and the refresh run inside this try block and any
        /// failure is shown by its catch.
        /// </summary>
        private async void ItemMenuClick_Delete(Object sender, EventArgs e)
        {
            try
            {
                var view = Instance as StationResectionPointSelectListView;
                if ((Data != null) && (view != null))
                {
                    // Only a true result refreshes the controls, the OK state and the display.
                    if (await view.Delete(Data))
                    {
                        ReinitializeControls(Instance);
                        EnabledButtonOK = view.IsCalc;
                        UpdateDisplay();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        private void ItemMenuClick_ReMeasure(Object sender, EventArgs e)
        {
            try
            {
                var view = Instance as StationResectionPointSelectListView;
                if ((Data != null) && (view != null))
                {
                    var index = view.GetDataIndex(Data);
                    // A -1 index means the row was not found in the view's data, and no screen
                    // opens.
                    if (index != -1)
                    {
                        var parcelableData = new ParcelableData();
                        // The Index passed here makes the measure screen's OK call Edit on this
                        // entry instead of Add.
                        parcelableData.String = GetType().ToString();
                        parcelableData.Index = index;
                        // The row's coordinate is put on the shared logic data before the measure
                        // screen opens.
                        GlobalData.StationResectionPointLogicData.CoordResection = (Data.SelectItemData.Data as ResectionArray).Coord;
                        StartFragmentEx(typeof(StationResectioPointMeasureFragment), parcelableData);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnListView_ItemClick(Object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var view = Instance as StationResectionPointSelectListView;
                var data = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
                if ((data != null) && (view != null))
                {
                    // The check is toggled first, so IsCalc below is read after the change.
                    view.ChangeCheckedState(data);
                    ReinitializeControls(Instance);
                    UpdateDisplay();
                    EnabledButtonOK = view.IsCalc;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
