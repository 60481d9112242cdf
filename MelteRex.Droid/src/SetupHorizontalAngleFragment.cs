/*
 * Sets the instrument's horizontal angle in one of two ways: choosing the SetHA0 menu item, or
 * changing the input field on the view. Each runs its worker on a thread behind a progress dialog
 * and returns to SurveyBasicMeasureTSFragment when the view reports success. While the page is
 * resumed it subscribes OnAngleChanged to the shared TSControl, and it unsubscribes on pause. Both
 * times it writes the control back into GlobalData.
 */
using System;
using System.Threading;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using System.Threading.Tasks;
using Android.Widget;

namespace MelteRex.Droid
{
    public class SetupHorizontalAngleFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            SetupHorizontalAngleView view = new SetupHorizontalAngleView(GlobalData.DataCenter);
            // The input field's change event is what triggers setting an entered angle; there is
            // no separate button for it.
            view.ViewInputHA.SelectedChanged += OnInputHAChanged;

            return view;
        }

        protected override async void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                ViewDetail currentItem = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                // The initial value is a placeholder; it is used only after GetMenuItem succeeds
                // and sets it through out.
                SetupHorizontalAngleView.MenuItem menuID = SetupHorizontalAngleView.MenuItem.SetHA0;
                if (currentItem != null && currentItem.GetMenuItem<SetupHorizontalAngleView.MenuItem>(out menuID) == true)
                {
                    if (menuID == SetupHorizontalAngleView.MenuItem.SetHA0)
                    {
                        // Nothing happens when the connection check fails; no dialog is shown from
                        // here.
                        if (await CheckConnected() == true)
                        {
                            Progress = new CustomProgressDialog(Activity);
                            Progress.Message = AppResources.CommonMessage_ProgressDoing;
                            // DoWork_SetHA0 runs through the progress dialog's thread start and
                            // must dismiss the dialog itself.
                            Progress.Show(new ThreadStart(DoWork_SetHA0));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private async Task<bool> CheckConnected()
        {
            DebugPrmIO prm = new DebugPrmIO();
            prm.Read();

            // The connection is checked only when the debug communication way is PC. For any other
            // way the || short-circuits and the method returns true without awaiting
            // CheckConnectedTS.
            return (prm.CommWay != DebugWay.PC) || (await GlobalData.CheckConnectedTS() == true);
        }

        private async void DoWork_SetHA0()
        {
            try
            {
                SetupHorizontalAngleView currentView = Instance as SetupHorizontalAngleView;
                if (await currentView.SetHA0() == true)
                {
                    // After the zero angle is set, the stored station is written as -1 with false
                    // and the HA offset is written as empty.
                    JobReturnPrmIO.WriteStation(-1, false);
                    JobReturnPrmIO.WriteHAOffset(Angle.DataEmpty);
                    
                    BackToFragment(typeof(SurveyBasicMeasureTSFragment));
                }

                // The dialog is dismissed whether or not SetHA0 succeeded; the catch dismisses it
                // too when anything throws.
                Progress.Dismiss();
            }
            catch (Exception ex)
            {
                Progress.Dismiss();
                MesBox.ShowUnexpected(ex);
            }
        }

        private void OnInputHAChanged(object sender, EventArgs e)
		{
			try
			{
                // Each change of the input field creates a new progress dialog and assigns it to
                // the shared Progress field.
                Progress = new CustomProgressDialog(Activity);
                Progress.Message = AppResources.CommonMessage_ProgressDoing;
                Progress.Show(new ThreadStart(DoWork_SetHAInput));
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

        private async void DoWork_SetHAInput()
        {
            try
            {
                SetupHorizontalAngleView currentView = Instance as SetupHorizontalAngleView;
                // A failed SetHAInput keeps the user on this page; the dialog is still dismissed.
                if (currentView != null && await currentView.SetHAInput() == true)
                {
                    BackToFragment(typeof(SurveyBasicMeasureTSFragment));
                }

                Progress.Dismiss();
            }
            catch (Exception ex)
            {
                Progress.Dismiss();
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnResume()
		{
			try
			{
				base.OnResume();

                TSControl tsControl = GlobalData.TSControl;
                SetupHorizontalAngleView currentView = Instance as SetupHorizontalAngleView;
                if (tsControl != null && currentView != null)
                {
                    // The control is passed by ref and then written back, so whatever instance the
                    // view leaves in the variable becomes the shared one.
                    currentView.AddTSControl(OnAngleChanged, ref tsControl);
                    GlobalData.TSControl = tsControl;
                }
			}
			catch(Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		public override void OnPause()
		{
			try
			{
				base.OnPause();
                
                TSControl tsControl = GlobalData.TSControl;
                SetupHorizontalAngleView currentView = Instance as SetupHorizontalAngleView;
                if (tsControl != null && currentView != null)
                {
                    // Mirrors OnResume so angle events stop reaching this page while it is paused;
                    // the ref result is stored back the same way.
                    currentView.RemoveTSControl(OnAngleChanged, ref tsControl);
                    GlobalData.TSControl = tsControl;
                }
			}
			catch(Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		private void OnAngleChanged(object sender, EventArgs e)
		{
			try
			{
				SetupHorizontalAngleView currentView = Instance as SetupHorizontalAngleView;
				if (currentView != null)
				{
					// The view updates its angle first, then Invalidate redraws the page with the
					// new value.
					currentView.OnAngleChanged();
					Invalidate();
				}
			}
			catch(Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
