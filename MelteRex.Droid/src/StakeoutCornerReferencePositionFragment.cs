/*
 * Hosts the corner-method reference point screen. It builds a StakeoutCornerReferencePositionView
 * over the shared GlobalData.StakeoutCornerLogic, shows the confirm button, and runs the view's
 * DoWork behind a progress dialog. On success it opens StakeoutCornerPointSelectTabFragment with
 * this fragment's ParcelableData. View events are attached in OnResume and detached in OnStop. The
 * lifecycle, click and work handlers report exceptions through MesBox.ShowUnexpected rather than
 * letting them escape.
 */
using System;
using System.Threading;

using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V7.Widget;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>コーナー法基準点取得画面のフラグメント</summary>
	public class StakeoutCornerReferencePositionFragment : BaseReferencePositionFragment
	{
		/// <summary>指定したデータで目標情報を初期化する</summary>
		/// <param name="dataCenter">データセンター</param>
		/// <returns>作成したクラスのインスタンス</returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			// The dataCenter argument is not used here. The view reads the corner logic from
			// GlobalData, so the screen edits whatever corner logic GlobalData holds when this
			// instance is created.
			return new StakeoutCornerReferencePositionView(GlobalData.StakeoutCornerLogic);
		}

		/// <summary>フラグメントが表示、使用可能になったときに呼び出される</summary>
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

		/// <summary>再開時に呼び出される</summary>
		public override void OnResume()
		{
			try
			{
				base.OnResume();

				// The pattern check skips both steps when Instance is null or is another view
				// type. SetEvent runs before ReinitializeControls, and UnSetEvent in OnStop is its
				// counterpart.
				if (this.Instance is StakeoutCornerReferencePositionView view)
				{
					view.SetEvent();

					ReinitializeControls(view);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>停止前に呼び出される</summary>
		public override void OnStop()
		{
			try
			{
				base.OnStop();

				if (this.Instance is StakeoutCornerReferencePositionView view)
				{
					view.UnSetEvent();
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>確定ボタンクリック時</summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				base.OnButtonOKClick(sender, e);

				Progress = new CustomProgressDialog(this.Activity);
				Progress.Message = AppResources.CommonMessage_ProgressCreating;
				// DoWork is handed to the dialog's Show as a ThreadStart, so the confirm work is
				// started through the dialog rather than called directly in this click handler.
				Progress.Show(new ThreadStart(DoWork));
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>確定処理を行う</summary>
		private void DoWork()
		{
			try
			{
				if (this.Instance is StakeoutCornerReferencePositionView view)
				{
					bool result = view.DoWork();

					// The dialog is dismissed before navigating, whether or not DoWork succeeded,
					// and a false result leaves the user on this screen. The catch block also
					// dismisses it, so an exception in DoWork does not leave the dialog showing.
					Progress.Dismiss();

					if (result)
					{
						StartFragmentEx(typeof(StakeoutCornerPointSelectTabFragment), this.ParcelableData);
					}
				}
			}
			catch (Exception ex)
			{
				Progress.Dismiss();
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>オプションメニュー選択時</summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		protected override void OnOptionsItemSelected(object sender, EventArgs e)
		{
			try
			{
				BaseView v = this.Instance;
				
				base.OnOptionsItemSelected(sender, e);

				// メニュー選択処理
				StakeoutCornerReferencePositionView.OptionMenuItem item = new StakeoutCornerReferencePositionView.OptionMenuItem();
				if (sender.GetMenuItem(out item))
				{
					switch(item)
					{
					case StakeoutCornerReferencePositionView.OptionMenuItem.StationSetup:				// 基準点設定
						ActivityParents.StartActivityModule(typeof(StationSetupActivity));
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
	}
}
