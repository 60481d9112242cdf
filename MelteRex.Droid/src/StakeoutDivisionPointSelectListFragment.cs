/*
 * Lists the equal-division points for selection. Its view is built from the shared data center and
 * division logic. Tapping a row stores that row's StakeoutInfo in GlobalData.StakeoutLogic,
 * records the tab fragment as the page to return to, and opens measurement.
 */
using System;

using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>等分割点一覧画面のフラグメント</summary>
	public class StakeoutDivisionPointSelectListFragment : BaseCoordSelectListFragment
	{
		/// <summary>指定したデータで目標情報を初期化する</summary>
		/// <param name="dataCenter">データセンター</param>
		/// <returns>作成したクラスのインスタンス</returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			return new StakeoutDivisionPointSelectListView(GlobalData.DataCenter, GlobalData.StakeoutDivisionLogic);
		}

		/// <summary>一覧アイテムの選択時に呼び出される</summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		/// <remarks>リストの行がタップされた時に呼び出される</remarks>
		protected override async void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				ObveDex.Mobile.Common.ViewObject item = CustomFragmentAdapter.GetItem(sender, e) as ObveDex.Mobile.Common.ViewObject;
				StakeoutInfo stakeoutInfo = null;

				// 選択行の目標情報が取得できるか確認
				if (e != null)
				{
					// The selected index is recorded before the row's data is checked. It
					// therefore changes even when the row holds no StakeoutInfo or the coordinate
					// check later fails.
					GlobalData.StakeoutLogic.SelectIndex = e.Position;
					stakeoutInfo = item.SelectItemData.Data as StakeoutInfo;
				}

				// Nothing is stored or opened unless the row carries a StakeoutInfo whose target
				// passes StakeoutTools.CheckSelectCoord for the current station.
				if (stakeoutInfo != null && StakeoutTools.CheckSelectCoord(stakeoutInfo.TargetCoordinate, GlobalData.DataCenter.CurrentStation))
				{
					// 目標情報を保持
					GlobalData.StakeoutLogic.StakeoutInfo = stakeoutInfo;

					GlobalData.StakeoutLogic.BackPageType = typeof(StakeoutDivisionPointSelectTabFragment);

					// isNormal is true only when the submenu chose the local coordinate route
					// (Survey).
					bool isNormal = GlobalData.StakeoutDivisionLogic.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey;

					// Both the standard and the GNSS measure fragment types are passed, along with
					// isNormal and false.
					await StartFragmentMeaasureEx(typeof(StakeoutMeasureFragment), typeof(StakeoutMeasureGNSSFragment), isNormal, false);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
