/*
 * Lets the user check stakeout coordinate points in a list and confirm the checked set. Every
 * change to the checks, whether by a row tap or by Select all and Deselect all, goes through the
 * view first. The controls are then rebuilt, and the view's checked list is pushed into the shared
 * GlobalData.DataEditCoordDetailLogic. OnResume reads that object's CoordList back into the view
 * when the list has a first element. The row popup offers Detail and Delete, and OK runs the
 * view's DoWork under a progress dialog, closing the fragment when it succeeds.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	public class StakeoutCoordPointSOSelectListFragment : BaseCoordSelectListFragment
	{
        /// <summary>
        /// Builds the list view model; the handlers below cast Instance back to
        /// StakeoutCoordPointSOSelectListView to reach its check and delete operations.
        /// </summary>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutCoordPointSOSelectListView(dataCenter);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                
                // The OK button is what confirms the checked points; see OnButtonOKClick.
                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var instance = Instance as StakeoutCoordPointSOSelectListView;
                // The clicked row is resolved through the adapter; a row whose item is not a
                // ViewObject gives null and the tap is ignored.
                var data = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
                if ((data != null) && (instance != null))
                {
                    // A tap toggles only this row's check, then the helper brings the controls and
                    // the shared checked list in line with the new state.
                    instance.ChangeCheckedState(data);
                    UpdateDisplay(instance);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Common refresh after any change in checks, used by row taps, Select all and Deselect
        /// all: controls are rebuilt first, then the shared edit logic gets the view's checked
        /// list, then the display is redrawn.
        /// </summary>
        private void UpdateDisplay(StakeoutCoordPointSOSelectListView instance)
        {
            ReinitializeControls(instance);
            GlobalData.DataEditCoordDetailLogic.SetList(instance.GetCheckList());
            UpdateDisplay();
        }

        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
                var instance = Instance as StakeoutCoordPointSOSelectListView;
                if (instance != null)
                {
                    // Records the row the menu was opened for, on both the view and the fragment,
                    // before the popup appears, so the following menu action has a current row.
                    instance.SelectedData = this.SelectData = CustomFragmentAdapter.GetItem(ListView, sender) as ViewObject;

                    CustomPopupMenu popup = new CustomPopupMenu(this.Activity, sender);
                    // The popup's entries come from the view's PopupMenu, and SetPopupMenuClick
                    // wires their click handling.
                    popup.Show(SetPopupMenuClick(instance.PopupMenu));
                }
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
                base.OnPopupMenu_ItemClick(sender, e);

                // Detail is only the initial value for the ref argument; the switch runs only when
                // GetMenuItem returns true.
                var menu = StakeoutCoordPointSOSelectListView.PopupMenuItem.Detail;
                if (SelectItemData.GetMenuItem<StakeoutCoordPointSOSelectListView.PopupMenuItem>
                    (sender, ref menu))
                {
                    switch (menu)
                    {
                        case StakeoutCoordPointSOSelectListView.PopupMenuItem.Detail:
                            {
                                this.ItemMenuClick_Detail(this, EventArgs.Empty);
                                break;
                            }
                        case StakeoutCoordPointSOSelectListView.PopupMenuItem.Delete:
                            {
                                this.ItemMenuClick_Delete(this, EventArgs.Empty);
                                break;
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
        /// async void so it can serve as a menu handler. Nothing is refreshed unless the awaited
        /// DeleteData returns true; then controls, the shared checked list and the display are
        /// refreshed in the same order as the UpdateDisplay helper.
        /// </summary>
        async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                var instance = Instance as StakeoutCoordPointSOSelectListView;
                if (instance != null)
                {
                    if (await instance.DeleteData())
                    {
                        ReinitializeControls(Instance);
                        GlobalData.DataEditCoordDetailLogic.SetList(instance.GetCheckList());
                        UpdateDisplay();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                var instance = Instance as StakeoutCoordPointSOSelectListView;
                // SelectAll is only the initial ref value; the chosen item is acted on only when
                // GetMenuItem returns true.
                var menu = StakeoutCoordPointSOSelectListView.OptionMenuItem.SelectAll;
                if (SelectItemData.GetMenuItem<StakeoutCoordPointSOSelectListView.OptionMenuItem>
                    (sender, ref menu))
                {
                    switch (menu)
                    {
                        case StakeoutCoordPointSOSelectListView.OptionMenuItem.SelectAll:
                            {
                                // Checks every row, then the helper refreshes controls and copies
                                // the now-full checked list into the shared edit logic.
                                instance.ChangeCheckAll(true);
                                UpdateDisplay(instance);
                                break;
                            }
                        case StakeoutCoordPointSOSelectListView.OptionMenuItem.DeselectAll:
                            {
                                // Clears every check, so the shared list receives the view's empty
                                // checked state.
                                instance.ChangeCheckAll(false);
                                UpdateDisplay(instance);
                                break;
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
        /// Overrides the base hook so that coordinate detail opens StakeoutCoordPointDetailFragment
        /// with the given data.
        /// </summary>
        protected override void StartCoordEditDetailFragment(ParcelableData data)
        {
            this.StartFragmentEx(typeof(StakeoutCoordPointDetailFragment), data);
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();

                // Checks are restored from the shared coordinate list only when Util.Find returns
                // an element for index 0; when it returns null, the view keeps its current checks
                // and controls are not rebuilt.
                var editCoord = GlobalData.DataEditCoordDetailLogic.CoordList;
                var instance = Instance as StakeoutCoordPointSOSelectListView;
                if ((Util.Find<ObveDex.Mobile.DBManager.DbCheckCoordinate>(editCoord, 0) != null) && (instance != null))
                {
                    instance.SetCheckList(editCoord);
                    ReinitializeControls(Instance);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // A new progress dialog is made for each click, and DoWork is handed to its Show
                // as a ThreadStart. DoWork's finally block dismisses the dialog and clears
                // Progress.
                this.Progress = new CustomProgressDialog(this.Activity);
                this.Progress.Message = AppResources.CommonMessage_ProgressDoing;
                Progress.Show(new System.Threading.ThreadStart(this.DoWork));
            }
            catch (System.Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        private void DoWork()
        {
            try
            {
                var instance = Instance as StakeoutCoordPointSOSelectListView;
                // The fragment closes only when the view's DoWork returns true; on false, the user
                // stays on the list.
                if ((instance != null) && (instance.DoWork()))
                {
                    this.FinishFragmentEx();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            finally
            {
                // Runs on success, on a false result and on an exception alike, so the dialog is
                // always dismissed and the next OK builds a fresh one.
                Progress.Dismiss();
                Progress = null;
            }
        }
	}
}
