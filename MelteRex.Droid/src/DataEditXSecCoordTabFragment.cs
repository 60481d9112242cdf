/*
 * Two-tab coordinate screen that holds the list fragment and the map fragment.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>
	/// タブ画面(座標一覧)
	/// </summary>
	public class DataEditXSecCoordTabFragment : BaseTabFragment
	{
		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);

				var list = new TabContent(typeof(DataEditXSecCoordListFragment), AppResources.CommonItem_List);
				var map = new TabContent(typeof(DataEditXSecCoordMapFragment), AppResources.CommonItem_Map);

				// Insertion order sets tab order: the list is the first tab and the map the
				// second.
				TabContentList.Add(list);
				TabContentList.Add(map);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
