/*
 * Cross-section list for data editing. Tapping an item loads that cross-section into the view and
 * opens the data manager tabs. An item's menu offers map, delete and edit. The item menu stores
 * the tapped item in SelectData, and each menu action converts it to an index with
 * GetSelectedIndex over the view's ViewList. Edit opens DataEditXSecRoadXSecManagerEditFragment
 * with the item's XRadialMeasurePntsID. When that screen finishes with ID 1024, OnActivityResult
 * opens the road settings tabs.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class DataEditXSecRoadXSecManagerListFragment : BaseFormCtrlXSectionSelectListFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.DataEditLogic.GetDataEditXSecRoadXSecManagerListView();
        }

        protected override void OnListView_ItemClickXSection(ParcelableData data)
        {
            try
            {
                var view = this.Instance as DataEditXSecRoadXSecManagerListView;
                int index = data.Index;
                // A negative index skips loading, but the data manager tabs still open below.
                if (view != null && index >= 0)
                {
                    view.GetXSecData(index);
                }

                // The stored zoom range for cross-sections is cleared before the tabs open.
                GlobalData.ZoomRangeXSection = null;
                this.StartFragmentEx(typeof(DataEditXSecRoadDataManagerTabFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Unlike the base version, this shows the view's fixed PopupMenu for every item and never
        /// runs a single entry directly.
        /// </summary>
        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
                this.SelectData = CustomFragmentAdapter.GetItem(this.ListView, sender);

                var popup = new CustomPopupMenu(this.Activity, sender);
                popup.Show(SetPopupMenuClick(this.Instance.PopupMenu));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                // The base handler runs first; the menu item is then read as this view's own
                // PopupMenuItem type.
                base.OnPopupMenu_ItemClick(sender, e);

                DataEditXSecRoadXSecManagerListView.PopupMenuItem item = default(DataEditXSecRoadXSecManagerListView.PopupMenuItem);
                // Item execute
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    switch (item)
                    {
                        case DataEditXSecRoadXSecManagerListView.PopupMenuItem.Map:
                            this.ItemMenuClick_Map(this, EventArgs.Empty);
                            break;

                        case DataEditXSecRoadXSecManagerListView.PopupMenuItem.Delete:
                            this.ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;

                        case DataEditXSecRoadXSecManagerListView.PopupMenuItem.EditXSec:
                            this.ItemMenuClick_EditXSec(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void ItemMenuClick_Map(object sender, EventArgs e)
        {
            try
            {
                var instance = this.Instance as DataEditXSecRoadXSecManagerListView;
                if (this.SelectData != null && instance != null)
                {
                    // The index both loads the cross-section into the view and is sent as
                    // ParcelableData.Index to the map fragment.
                    int index = GetSelectedIndex(this.SelectData, instance.ViewList);
                    instance.GetXSecData(index);

                    ParcelableData data = new ParcelableData();
                    data.Index = index;
                    this.StartFragmentEx(typeof(DataEditXSecRoadXSecMapFragment), data);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                int index = GetSelectedIndex(this.SelectData, this.Instance.ViewList);
                var instance = this.Instance as DataEditXSecRoadXSecManagerListView;
                if (this.SelectData != null && instance != null)
                {
                    // Delete is awaited. The list is rebuilt and the controls redrawn only when it
                    // returns true.
                    var result = await instance.Delete(index);
                    if (result)
                    {
                        instance.ReInitializeListView();
                        ReinitializeControls(instance);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void ItemMenuClick_EditXSec(object sender, EventArgs e)
        {
            try
            {
                var instance = this.Instance as DataEditXSecRoadXSecManagerListView;
                if (this.SelectData != null && instance != null)
                {
                    int index = GetSelectedIndex(this.SelectData, instance.ViewList);
                    var data = Util.Find<BaseViewObject>(instance.ViewList, index);
                    // All three checks must pass before the item's data is read as
                    // XRadialMeasurePnts.
                    if (data != null
                        && data.SelectItemData != null
                        && data.SelectItemData.Data != null)
                    {
                        var setdata = data.SelectItemData.Data as XRadialMeasurePnts;

                        ParcelableData sendData = new ParcelableData();
                        // Its XRadialMeasurePntsID becomes ParcelableData.ID, which the edit
                        // fragment copies into its view.
                        sendData.ID = setdata.XRadialMeasurePntsID;

                        this.StartFragmentEx(typeof(DataEditXSecRoadXSecManagerEditFragment), sendData);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnActivityResult(ResultData data)
        {
            try
            {
                // The base applies the result to the list and redraws first; the check for 1024
                // comes after.
                base.OnActivityResult(data);
                ParcelableData getdata = GetResultExtraEx(data);
                // Road settings open only on an Ok result whose data carries ID 1024, the value
                // set by the edit fragment's else branch.
                if ((int)data.Result == (int)Result.Ok && getdata != null)
                {
                    if (getdata.ID == 1024)
                    {
                        StartFragmentEx(typeof(SurveyXSectionRoadSettingsTabFragment));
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
