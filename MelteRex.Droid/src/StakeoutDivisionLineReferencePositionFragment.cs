/*
 * Hosts the straight-line division reference point screen, which takes two points. It edits
 * GlobalData.StakeoutDivisionLogic, cast to StakeoutDivisionLineLogic, through a
 * StakeoutDivisionLineReferencePositionView. View events are attached in OnResume and removed in
 * OnStop. Confirming calls the view's DoWork(true) directly in the click, with no progress dialog,
 * and opens the division point select tabs when it returns true.
 */
using System;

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
	/// <summary>等分割点の直線分割参照点(2点)設定画面のフラグメント</summary>
	public class StakeoutDivisionLineReferencePositionFragment : BaseReferencePositionFragment
	{
		/// <summary>指定したデータで目標情報を初期化する</summary>
		/// <param name="dataCenter">データセンター</param>
		/// <returns>作成したクラスのインスタンス</returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			// The cast gives null if the submenu built a different division logic type, and the
			// view receives that null unchanged.
			return new StakeoutDivisionLineReferencePositionView(GlobalData.StakeoutDivisionLogic as StakeoutDivisionLineLogic);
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

				if (this.Instance is StakeoutDivisionLineReferencePositionView view)
				{
					// This runs only for a matching Instance. UnSetEvent in OnStop is its
					// counterpart on each stop.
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

				if (this.Instance is StakeoutDivisionLineReferencePositionView view)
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

				if (this.Instance is StakeoutDivisionLineReferencePositionView view)
				{
					// The confirm work runs synchronously inside the click handler. A false result
					// keeps the user on this screen, and an exception is shown by the catch below
					// and also prevents navigation.
					if (view.DoWork(true))
					{
						StartFragmentEx(typeof(StakeoutDivisionPointSelectTabFragment));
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
				StakeoutDivisionLineReferencePositionView.OptionMenuItem item = new StakeoutDivisionLineReferencePositionView.OptionMenuItem();
				if (sender.GetMenuItem(out item))
				{
					// Only StationSetup opens another activity. Other items are left to whatever
					// the base handler already did.
					switch(item)
					{
					case StakeoutDivisionLineReferencePositionView.OptionMenuItem.StationSetup:				// 基準点設定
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
