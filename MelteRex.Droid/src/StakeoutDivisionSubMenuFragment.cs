/*
 * Top division submenu that starts a new division session for the chosen shape. Each of its three
 * items replaces both GlobalData.StakeoutDivisionLogic and GlobalData.StakeoutLogic with new
 * objects over the shared data center, which drops any previous session. It then opens the
 * matching shape submenu.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using Fragment = Android.Support.V4.App.Fragment;

namespace MelteRex.Droid
{
	/// <summary> 等分割点サブメニューフラグメント</summary>
	public class StakeoutDivisionSubMenuFragment : BaseFragment
	{
		/// <summary>指定したデータで目標情報を初期化する</summary>
		/// <param name="dataCenter">データセンター</param>
		/// <returns>作成したクラスのインスタンス</returns>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new StakeoutDivisionSubMenuView();
		}

		/// <summary>メニューアイテムの選択時に呼び出される</summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			try
			{
				ViewDetail item = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
				StakeoutDivisionSubMenuView.MenuItem menuItem = new StakeoutDivisionSubMenuView.MenuItem();

				// メニュー項目取得
				if (item.GetMenuItem(out menuItem))
				{
					switch (menuItem)
					{
					case StakeoutDivisionSubMenuView.MenuItem.Line:		// 直線
						// ロジックを作成
						GlobalData.StakeoutDivisionLogic = new StakeoutDivisionLineLogic(GlobalData.DataCenter);
						// StakeoutLogic is renewed too, so a StakeoutInfo or BackPageType from an
						// earlier selection does not carry over into the new session.
						GlobalData.StakeoutLogic = new StakeoutLogic(GlobalData.DataCenter);
						StartFragmentEx(typeof(StakeoutDivisionSubMenuLineFragment));
						break;

					case StakeoutDivisionSubMenuView.MenuItem.Circle:		// 円
						// ロジックを作成
						GlobalData.StakeoutDivisionLogic = new StakeoutDivisionCircleLogic(GlobalData.DataCenter);
						GlobalData.StakeoutLogic = new StakeoutLogic(GlobalData.DataCenter);
						StartFragmentEx(typeof(StakeoutDivisionSubMenuCircleFragment));
						break;

					case StakeoutDivisionSubMenuView.MenuItem.Curve:		// 曲線
						// ロジックを作成
						GlobalData.StakeoutDivisionLogic = new StakeoutDivisionCurveLogic(GlobalData.DataCenter);
						GlobalData.StakeoutLogic = new StakeoutLogic(GlobalData.DataCenter);
						StartFragmentEx(typeof(StakeoutDivisionSubMenuCurveFragment));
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
