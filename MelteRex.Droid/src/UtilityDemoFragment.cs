/*
 * Hosts a UtilityDemoView built on the shared TSControl and runs its Demo behind a progress dialog
 * when OK is pressed. The dialog's cancel button asks the view to stop the demo. When Demo
 * completes, the dialog is dismissed and the module finishes.
 */
using System;
using Android.OS;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;


namespace MelteRex.Droid
{
	public class UtilityDemoFragment : BaseDependOnOSFragment
	{
		private UtilityDemoView Instance { get; set; }

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			try
			{
				// The view is created once and kept, so a recreated Android view wraps the same
				// UtilityDemoView and its state.
				if (Instance == null)
				{
					Instance = new UtilityDemoView(GlobalData.TSControl);
				}

				if (Instance != null)
				{
					return InitializeControls(inflater, container, Instance);
				}
			}
			catch (Exception ex)
			{
				ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
			}
			return null;
		}

		public override void OnStart()
		{
			base.OnStart();

			this.VisibleButtonOK = true;
		}

		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			this.VisibleButtonOK = false;

			Progress = new CustomProgressDialog(Activity, "", cancelEvent);
			Progress.Message = ObveDex.Mobile.App.AppResources.CommonMessage_ProgressDoing;
			Progress.Show(DoDemo);

			this.VisibleButtonOK = true;
		}

		private async void DoDemo()
		{
			await Instance.Demo();

			// OnPause may already have dismissed the dialog and cleared Progress. In that case
			// this block is skipped, but FinishModule still runs.
			if (Progress != null && Progress.IsShowing)
			{
				Progress.Dismiss();
				Progress = null;
			}

			this.FinishModule();
		}

		private void cancelEvent(object sender, Android.Content.DialogClickEventArgs e)
		{
			Instance.DemoStop();
		}

		public override void OnPause()
		{
			base.OnPause();

			// Setting Progress to null here is what makes DoDemo skip its own dismiss if the demo
			// finishes after the pause.
			if (Progress != null && Progress.IsShowing)
			{
				Progress.Dismiss();
				Progress = null;
			}
		}
	}
}
