/*
 * Hosts the circle-division reference point screen, which takes three points. It wraps
 * GlobalData.StakeoutDivisionLogic, cast to StakeoutDivisionCircleLogic, in a
 * StakeoutDivisionCircleReferencePositionView, and it attaches the view's events on resume and
 * detaches them on stop. Confirming runs the view's DoWork(true) behind a progress dialog and, on
 * success, opens the division point select tabs. The option menu can open the station setup
 * activity.
 */
using System;
using System.Threading;

using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>等分割点の円分割参照点(3点)設定画面のフラグメント</summary>
	public class StakeoutDivisionCircleReferencePositionFragment : BaseReferencePositionFragment
	{
		/// <summary>指定したデータで目標情報を初期化する</summary>
		/// <param name="dataCenter">データセンター</param>
		/// <returns>作成したクラスのインスタンス</returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			// The as cast gives null unless the submenu created a StakeoutDivisionCircleLogic for
			// this route, and that null is passed on to the view unchanged.
			return new StakeoutDivisionCircleReferencePositionView(GlobalData.StakeoutDivisionLogic as StakeoutDivisionCircleLogic);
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

				if (this.Instance is StakeoutDivisionCircleReferencePositionView view)
				{
					// This runs only when Instance is this view type. UnSetEvent in OnStop is the
					// matching step.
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

				if (this.Instance is StakeoutDivisionCircleReferencePositionView view)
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
				// Show receives DoWork as a ThreadStart, so the confirmation is started through
				// the progress dialog rather than called here.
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
				if (this.Instance is StakeoutDivisionCircleReferencePositionView view)
				{
					bool result = view.DoWork(true);

					// The dialog is dismissed before navigation for both results. The catch block
					// dismisses it too, so an exception in DoWork does not leave it up. Unlike the
					// corner screen, no ParcelableData is passed to the next fragment.
					Progress.Dismiss();

					if (result)
					{
						StartFragmentEx(typeof(StakeoutDivisionPointSelectTabFragment));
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
				StakeoutDivisionCircleReferencePositionView.OptionMenuItem item = new StakeoutDivisionCircleReferencePositionView.OptionMenuItem();
				if (sender.GetMenuItem(out item))
				{
					// Only StationSetup is acted on. Any other item falls to the empty default
					// after the base handler has already seen it.
					switch(item)
					{
					case StakeoutDivisionCircleReferencePositionView.OptionMenuItem.StationSetup:				// 基準点設定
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
