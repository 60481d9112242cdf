/*
 * Map counterpart of the coordinate point selection. Points are checked by tapping entities on the
 * CAD map or by Select all and Deselect all. Each change is followed by rebuilding the controls,
 * pushing the view's checked list into GlobalData.DataEditCoordDetailLogic and redrawing. OnResume
 * feeds the shared CoordList back into the view when it has a first element, and OK runs the
 * view's DoWork under a progress dialog, closing the fragment when it returns true.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	public class StakeoutCoordPointSOSelectMapFragment : CoordSelectMapFragment
	{
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutCoordPointSOSelectMapView(dataCenter);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Before the tap is applied, the CAD control's current viewport is saved in
        /// GlobalData.ZoomRange, so the zoom at the time of the tap is kept in shared state whether
        /// or not the selection changes.
        /// </summary>
        protected override void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                base.OnCadControlEntitySelected(entList, me);

                var instance = Instance as StakeoutCoordPointSOSelectMapView;
                if (instance != null)
                {
                    var cad = GetCadControl(this.CadControlImageView, instance.CadControlType);
                    GlobalData.ZoomRange = cad.GetCurrentViewport();

                    // A false result from SetEntitySelected skips the refresh, leaving the
                    // controls and the shared checked list as they were.
                    if (instance.SetEntitySelected(entList, me))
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
       
        public override void OnResume()
        {
            try
            {
                base.OnResume();

                var editCoord = GlobalData.DataEditCoordDetailLogic.CoordList;
                var instance = Instance as StakeoutCoordPointSOSelectMapView;
                // Only the view's checks are replaced here, with no control rebuild, and only when
                // Util.Find returns an element for index 0 of the shared list.
                if ((Util.Find<ObveDex.Mobile.DBManager.DbCheckCoordinate>(editCoord, 0) != null) && (instance != null))
                {
                    instance.SetCheckList(editCoord);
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

                var instance = Instance as StakeoutCoordPointSOSelectMapView;
                // SelectAll is only the initial ref value; the switch runs only when GetMenuItem
                // returns true.
                var menu = StakeoutCoordPointSOSelectMapView.OptionMenuItem.SelectAll;
                if (SelectItemData.GetMenuItem<StakeoutCoordPointSOSelectMapView.OptionMenuItem>
                    (sender, ref menu))
                {
                    switch (menu)
                    {
                        case StakeoutCoordPointSOSelectMapView.OptionMenuItem.SelectAll:
                            {
                                instance.ChangeCheckAll(true);
                                UpdateDisplay(instance);
                                break;
                            }
                        case StakeoutCoordPointSOSelectMapView.OptionMenuItem.DeselectAll:
                            {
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
        /// Common refresh after a change in checks: controls first, then the shared checked list,
        /// then the redraw.
        /// </summary>
        private void UpdateDisplay(StakeoutCoordPointSOSelectMapView instance)
        {
            ReinitializeControls(instance);
            GlobalData.DataEditCoordDetailLogic.SetList(instance.GetCheckList());
            UpdateDisplay();
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // A fresh dialog is made for each click; DoWork is handed to Show as a
                // ThreadStart, and its finally block dismisses the dialog and clears Progress.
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

                var instance = Instance as StakeoutCoordPointSOSelectMapView;
                // The fragment closes only when the view's DoWork returns true.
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
                // Dismissed on success, on a false result and on an exception alike.
                Progress.Dismiss();
                Progress = null;
            }
        }

    }
}
