/*
 * Shows the angle-distance stakeout parameter screen and hands its result to the measure screen.
 * When OK is pressed, the view's DoWork runs against the total station control. If it succeeds,
 * the view's StakeoutInfo is copied into the shared StakeoutLogic, this fragment is recorded as
 * the back page, and the measure fragment opens. The check-connection menu item first confirms a
 * connection, then runs DoWork under a progress dialog. That DoWork sets HA0 through the view and,
 * on success, clears the stored station setup and HA offset and reinitializes the view and its
 * controls.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>
	/// StakeoutAngleDistancePrmのフラグメント
	/// </summary>
	public class StakeoutAngleDistancePrmFragment : BaseFragment
	{
		#region "base"

		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
		{
			// The view is built on the shared GlobalData.StakeoutAngleDistanceLogic, so the
			// parameter state lives in that logic object, not in this fragment.
			return new ObveDex.Mobile.App.StakeoutAngleDistancePrmView(GlobalData.StakeoutAngleDistanceLogic);
		}

		/// <summary>
		/// 開始したとき
		/// </summary>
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
		/// OKボタンがクリックされたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				base.OnButtonOKClick(sender, e);

				var instance = this.Instance as ObveDex.Mobile.App.StakeoutAngleDistancePrmView;
				if (instance != null)
				{
					// Only a true result moves on; on false the screen stays as it is and nothing
					// is stored.
					if (instance.DoWork(GlobalData.TSControl))
					{
						GlobalData.StakeoutLogic.StakeoutInfo = instance.StakeoutInfo;

						// The back page is set before the navigation so the measure screen has it
						// when it opens.
						GlobalData.StakeoutLogic.BackPageType = typeof(StakeoutAngleDistancePrmFragment);
						this.StartFragmentEx(typeof(StakeoutMeasureFragment));
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		#endregion

		#region "Check"
		/// <summary>
		/// Check Connected
		/// </summary>
		/// <returns></returns>
		private async System.Threading.Tasks.Task<bool> CheckConnected()
		{
			var debugPrmIO = new DebugPrmIO();
			debugPrmIO.Read();

			// Short-circuits: any debug communication way other than Invalid counts as connected,
			// and the instrument check is not awaited.
			return (debugPrmIO.CommWay != DebugWay.Invalid) || await GlobalData.CheckConnectedTS();
		}
		#endregion

		#region "DoWork"
		/// <summary>
		/// DoWork
		/// </summary>
		private async void DoWork()
		{
			try
			{
				var instance = this.Instance as ObveDex.Mobile.App.StakeoutAngleDistancePrmView;

				if (await instance.SetHA0(GlobalData.DataCenter, GlobalData.TSControl))
				{
					// 設置情報をクリアする
					JobReturnPrmIO.WriteStation(-1, false);
                    JobReturnPrmIO.WriteHAOffset(Angle.DataEmpty);
			
					instance.OnInitialzeView();

					this.ReinitializeControls(this.Instance);
				}
				// Runs whether SetHA0 returned true or false; the catch block also dismisses the
				// dialog so it never stays open after an exception.
				Progress.Dismiss();
			}
			catch (Exception ex)
			{
				Progress.Dismiss();
				MesBox.ShowUnexpected(ex);
			}
		}
        protected override async void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                var instance = this.Instance as ObveDex.Mobile.App.StakeoutAngleDistancePrmView;

                base.OnOptionsItemSelected(sender, e);

                // The starting value only fills the ref argument; whether it is used depends on
                // what GetMenuItem returns.
                ObveDex.Mobile.App.StakeoutAngleDistancePrmView.OptionMenuItem id = ObveDex.Mobile.App.StakeoutAngleDistancePrmView.OptionMenuItem.CheckConnection;
                if (!SelectItemData.GetMenuItem(sender, ref id))
                {
                    return;
                }
                // Every menu item except CheckConnection is ignored here after the base handler
                // has run.
                if (id != StakeoutAngleDistancePrmView.OptionMenuItem.CheckConnection)
                {
                    return;
                }

                if (!await this.CheckConnected())
                {
                    return;
                }

                // Progress is shared with the private DoWork, which dismisses it, so it must be
                // assigned before Show starts that work.
                Progress = new CustomProgressDialog(this.Activity);
                Progress.Message = AppResources.CommonMessage_ProgressDoing;
                Progress.Show(this.DoWork);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
