/*
 * Runs the list screen for cross-section width survey data. The view comes from the shared data
 * edit logic, and a row's menu button opens a popup built from that view's menu. The chosen entry
 * is routed to detail, edit or delete. Detail and edit open further screens with the selected
 * index or pole keys, while delete goes through the view and the shared edit data. When a child
 * screen returns OK or a delete succeeds, the list, then the display, then the controls are
 * rebuilt so they show the changed data.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// Each handler wraps its body in try/catch and reports any exception through
    /// MesBox.ShowUnexpected instead of letting it propagate.
    /// </summary>
    public class DataEditXSecWidthDataManagerSurveyFragment : BaseRoadPlanListFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // Returns the survey view held by the shared data edit logic; the dataCenter argument
            // is not used.
            return GlobalData.DataEditLogic.GetDataEditXSecWidthDataManagerSurveyView();
        }

        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
                var view = this.Instance;
                if (view != null)
                {
                    // The tapped row is kept so the popup actions that follow work on that row.
                    this.SelectData = CustomFragmentAdapter.GetItem(this.ListView, sender) as ViewObject;
                    var popupMenu = new CustomPopupMenu(this.Activity, sender);
                    // The popup's entries come from the view's PopupMenu; a tap on one of them is
                    // handled by OnPopupMenu_ItemClick below.
                    popupMenu.Show(SetPopupMenuClick(view.PopupMenu));
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);
                // Detail is only the starting value passed by ref; if GetMenuItem returns false,
                // no branch runs, so it does not act as a default action.
                var menuItem = DataEditXSecWidthDataManagerSurveyView.PopupMenuItem.Detail;
                if (SelectItemData.GetMenuItem<DataEditXSecWidthDataManagerSurveyView.PopupMenuItem>(sender, ref menuItem))
                {
                    switch (menuItem)
                    {
                        case DataEditXSecWidthDataManagerSurveyView.PopupMenuItem.Detail:
                            ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;
                        case DataEditXSecWidthDataManagerSurveyView.PopupMenuItem.Edit:
                            ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;
                        case DataEditXSecWidthDataManagerSurveyView.PopupMenuItem.Delete:
                            ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        /// <summary>
        /// 結果取得
        /// </summary>
        /// <param name="data">リクエストコード、ResultCode を含むフラグメントで受け取る結果</param>
        public override void OnActivityResult(ResultData data)
        {
            try
            {
                // The base handler runs first; the refresh below is added on top of it.
                base.OnActivityResult(data);
                var view = Instance as DataEditXSecWidthDataManagerSurveyView;
                // The list and display are rebuilt only when the opened screen reports OK; a
                // cancel leaves them as they are.
                if (view != null && data.Result == Android.App.Result.Ok)
                {
                    view.ReInitializeListView();
                    UpdateDisplay();
                    ReinitializeControls(view);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        private void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                // Unlike Detail, this does not check SelectData or Instance for null first.
                int index = GetSelectedIndex(this.SelectData, this.Instance.ViewList);
                // Reads the shared edit data directly; the index found above picks the entry from
                // its full list.
                var editData = GlobalData.DataEditLogic.XSecEditData;
                // A null result means no matching entry, and then no screen opens.
                var data = Util.Find(editData.ListAllData, index);
                if (data != null)
                {
                    // Line entries are edited as measured points by list index. Every other type
                    // is edited as a pole, identified by its tape offset and point IDs.
                    if (data.AllDataType == AllDataType.Line)
                    {
                        ParcelableData parameter = new ParcelableData();
                        parameter.Index = index;
                        StartFragmentEx(typeof(DataEditXSecWidthDataEditPntFragment), parameter);
                    }
                    else
                    {
                        ParcelableData parameter = new ParcelableData();
                        // The pole screen gets the tape offset ID as Int, the measured point ID as
                        // ID, and a text form of that pole built by ToStringPole from the full
                        // list.
                        parameter.Int = data.XMeasureTapeOffset.XSTapeOffsetID;
                        parameter.ID = data.XMeasureTapeOffset.XMeasurePntID;
                        parameter.String = XSecWidthEditData.ToStringPole(editData.ListAllData, data.XMeasureTapeOffset.XSTapeOffsetID);
                        StartFragmentEx(typeof(DataEditXSecWidthDataEditPoleFragment), parameter);
                    }
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        private async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                // Finds the index the same way as Edit, before the null checks on the view and
                // edit data.
                int index = GetSelectedIndex(this.SelectData, this.Instance.ViewList);
                var editData = GlobalData.DataEditLogic.XSecEditData;
                var view = Instance as DataEditXSecWidthDataManagerSurveyView;
                // If either the view or the shared edit data is missing, nothing is deleted and
                // the list stays as it is.
                if (view != null && editData != null)
                {
                    // The list is rebuilt only when the view reports the delete went through, for
                    // example after the user confirms it.
                    if (await view.Delete(index, editData.XMeasurePnts))
                    {
                        view.ReInitializeListView();
                        UpdateDisplay();
                        ReinitializeControls(view);
                    }
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        private void ItemMenuClick_Detail(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectData != null && this.Instance != null)
                {
                    // Maps the remembered row back to its position in the view's list; the detail
                    // screen receives only that index.
                    int index = GetSelectedIndex(this.SelectData, this.Instance.ViewList);
                    ParcelableData parameter = new ParcelableData();
                    parameter.Index = index;
                    StartFragmentEx(typeof(DataEditXSecWidthDataEditDetailFragment), parameter);
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }
    }
}
