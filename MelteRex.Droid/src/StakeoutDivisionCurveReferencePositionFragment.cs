/*
 * Hosts the curve-division reference point screen, which takes four or more points. It edits
 * GlobalData.StakeoutDivisionLogic, cast to StakeoutDivisionCurveLogic, through a
 * StakeoutDivisionCurveReferencePositionView whose events follow the resume and stop lifecycle.
 * The confirm button awaits the view's DoWork(true) and then opens the division point select tabs.
 * A second, left button is captioned as a confirmation map: it validates the input and opens the
 * curve offset detail tabs using the division logic's own offset logic.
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
	/// <summary>等分割点の曲線分割参照点(4点以上)設定画面のフラグメント</summary>
	public class StakeoutDivisionCurveReferencePositionFragment : BaseReferencePositionFragment
	{
		/// <summary>指定したデータで目標情報を初期化する</summary>
		/// <param name="dataCenter">データセンター</param>
		/// <returns>作成したクラスのインスタンス</returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			// The cast gives null if the stored division logic is not a curve logic, and the view
			// receives that null as is.
			return new StakeoutDivisionCurveReferencePositionView(GlobalData.StakeoutDivisionLogic as StakeoutDivisionCurveLogic);
		}

		/// <summary>フラグメントが表示、使用可能になったときに呼び出される</summary>
		public override void OnStart()
		{
			try
			{
				base.OnStart();

				VisibleButtonOK = true;
				// Of the reference screens shown, only this one shows the left button. Its click
				// is handled by OnButtonLeftClick below.
				VisibleButtonLeft = true;
				ButtonLeftCaption = AppResources.CommonCaption_ConfirmationMap;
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

				if (this.Instance is StakeoutDivisionCurveReferencePositionView view)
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

				if (this.Instance is StakeoutDivisionCurveReferencePositionView view)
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
				Progress.Show(new ThreadStart(DoWork));
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>確定処理を行う</summary>
		private async void DoWork()
		{
			try
			{
				if (this.Instance is StakeoutDivisionCurveReferencePositionView view)
				{
					// DoWork is async void and is passed as a ThreadStart, so the delegate returns
					// to its caller at the first incomplete await. Dismiss and navigation run when
					// the task finishes, and exceptions thrown after the await are still caught by
					// this try block.
					bool result = await view.DoWork(true);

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

		/// <summary>左ボタンクリック時</summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		protected override async void OnButtonLeftClick(object sender, EventArgs e)
		{
			try
			{
				base.OnButtonLeftClick(sender, e);

				if (this.Instance is StakeoutDivisionCurveReferencePositionView view)
				{
					// Nothing changes unless the awaited input check passes.
					if (await view.CheckInputData())
					{
						// オフセット目標ロジックをクリア
						GlobalData.StakeoutOffsetLogic = new StakeoutCurveOffsetLogic(GlobalData.DataCenter);

						// If the stored logic is a StakeoutDivisionCurveLogic, the fresh offset
						// logic just created is replaced by that logic's StakeoutCurveOffsetLogic,
						// and the offset detail tabs open. If the cast gives null, GlobalData
						// keeps the fresh, empty offset logic and the screen stays where it is.
						StakeoutDivisionCurveLogic divisionLogic = GlobalData.StakeoutDivisionLogic as StakeoutDivisionCurveLogic;
						if (divisionLogic != null)
						{
							// オフセット目標ロジックを設定
							GlobalData.StakeoutOffsetLogic = divisionLogic.StakeoutCurveOffsetLogic;
							StartFragmentEx(typeof(StakeoutCurveOffsetDetailTabFragment));
						}
					}
				}
			}
			catch (Exception ex)
			{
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
				StakeoutCurveOffsetReferencePositionView.OptionMenuItem item = new StakeoutCurveOffsetReferencePositionView.OptionMenuItem();
				if (sender.GetMenuItem(out item))
				{
					switch(item)
					{
					case StakeoutCurveOffsetReferencePositionView.OptionMenuItem.StationSetup:				// 基準点設定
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
