/*
 * Builds the two-tab screen for choosing a division point, with a list tab and a map tab. It sets
 * the title to the coordinate selection caption each time it resumes.
 */
using System;

using Android.Views;
using Android.Support.V4.Widget;
using Android.Support.V4.App;
using Android.Support.Design.Widget;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>等分割点一覧画面/地図画面フラグメント</summary>
	public class StakeoutDivisionPointSelectTabFragment : BaseTabFragment
	{
		/// <summary>フラグメントの起動時に呼び出される</summary>
		/// <param name="savedInstanceState">前回終了時に保存したデータ</param>
		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);

				TabContent tabListContent = new TabContent(typeof(StakeoutDivisionPointSelectListFragment), AppResources.CommonItem_List);
				TabContent tabMapContent = new TabContent(typeof(StakeoutDivisionPointSelectMapFragment), AppResources.CommonItem_Map);

				// Tabs are added in this order, so the list comes first and the map second. Both
				// the list and map fragments lead to the same measurement step.
				TabContentList.Add(tabListContent);
				TabContentList.Add(tabMapContent);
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

				SetTitle(AppResources.CommonMenuItem_CoordSelect);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
