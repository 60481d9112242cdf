/*
 * Starts coordinate stakeout. Each time the activity is created, it builds a fresh StakeoutLogic
 * on the shared DataCenter, sets the logic's back page to the coordinate point select tab, and
 * opens that tab. The submenu fragment maps a clicked list item to a menu value. Only Current
 * navigates, to the same point select tab; Destination and any other value do nothing.
 */
using System;
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// StakeoutCoordActivityのアクティビティ
	/// </summary>
	[Activity]
	public class StakeoutCoordActivity : BaseActivity
	{
		#region "base"

		/// <summary>
		/// アプリケーションのタイトル
		/// </summary>
		public override string ApplicationTitle
		{
			get
			{
				return AppResources.MainMenu_Stakeout_Coord;
			}
		}

		/// <summary>
		/// 画面を作成したとき
		/// </summary>
		/// <param name="bundle"></param>
		protected override void OnCreate(Bundle bundle)
		{
			try
			{
                base.OnCreate(bundle);

                // ロジッククラスをインスタンス化する
                GlobalData.StakeoutLogic = new StakeoutLogic(GlobalData.DataCenter);
                GlobalData.StakeoutLogic.BackPageType = typeof(StakeoutCoordPointSelectTabFragment);

                this.StartFragment(bundle, typeof(StakeoutCoordPointSelectTabFragment));
            }
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		#endregion
	}

	/// <summary>
	/// StakeoutCoordSubMenuのフラグメント
	/// </summary>
	public class StakeoutCoordSubMenuFragment : BaseFragment
	{
		#region "base"

		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
		{
			return new StakeoutCoordSubMenuView();
		}

		/// <summary>
		/// リストがクリックされたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			try
			{
				var selectItemData = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

				if (selectItemData != null)
				{
					if (this.Instance != null)
					{
						// The item data is cast straight to the menu enum; data of another type
						// throws and is reported by the catch as an unexpected error.
						var id = (StakeoutCoordSubMenuView.MenuItem)selectItemData.SelectItemData.Data;
						switch (id)
                        {
                            case StakeoutCoordSubMenuView.MenuItem.Current:
                                this.StartFragment(typeof(StakeoutCoordPointSelectTabFragment));
                                break;
                            // Destination falls through to default, so choosing it has no effect.
                            case StakeoutCoordSubMenuView.MenuItem.Destination:
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
