/*
 * Straight-line division submenu that decides how the two reference coordinates are taken. Each
 * item clears the division logic created by StakeoutDivisionSubMenuFragment, stores the chosen
 * SelectWayCoord, and opens the line reference position screen.
 */
using System;

using Fragment = Android.Support.V4.App.Fragment;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>等分割点サブメニュー（直線）フラグメント</summary>
	public class StakeoutDivisionSubMenuLineFragment : BaseFragment
	{
		/// <summary>指定したデータで目標情報を初期化する</summary>
		/// <param name="dataCenter">データセンター</param>
		/// <returns>作成したクラスのインスタンス</returns>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new StakeoutDivisionSubMenuLineView();
		}

		/// <summary>メニューアイテムの選択時に呼び出される</summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			try
			{
				// The tapped row is read as a ViewDetail, and the switch runs only if that row
				// yields a menu item.
				ViewDetail item = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
				StakeoutDivisionSubMenuLineView.MenuItem menuItem = new StakeoutDivisionSubMenuLineView.MenuItem();

				//　メニュー項目取得
				if (item.GetMenuItem(out menuItem))
				{
					switch (menuItem)
					{
					case StakeoutDivisionSubMenuLineView.MenuItem.Wld:			// 世界座標
						// The logic must already exist here, since Clear is called on it without a
						// null check.
						GlobalData.StakeoutDivisionLogic.Clear();
						// SelectFromDB makes isNormal false on the select screens.
						GlobalData.StakeoutDivisionLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
						StartFragmentEx(typeof(StakeoutDivisionLineReferencePositionFragment));
						break;

					case StakeoutDivisionSubMenuLineView.MenuItem.Local:		// 線形座標
						GlobalData.StakeoutDivisionLogic.Clear();
						// Survey makes isNormal true on the select screens.
						GlobalData.StakeoutDivisionLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.Survey;

						StartFragmentEx(typeof(StakeoutDivisionLineReferencePositionFragment));
						break;

					// Items other than Wld and Local leave the logic unchanged and stay on this
					// menu.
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
