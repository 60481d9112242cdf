/*
 * Tabbed screen hosting the cross-section selection list and map fragments, each labelled from
 * AppResources. The list tab is added before the map tab.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
namespace MelteRex.Droid {
	public class CommonXSectionSelectTabFragment : BaseTabFragment {
		#region method
		public override void OnCreate(Bundle savedInstanceState) {
			try {
				base.OnCreate(savedInstanceState);
				TabContent tabLogicList = new TabContent( typeof(CommonXSectionSelectListFragment), AppResources.CommonItem_List );
				TabContent tabLogicMap = new TabContent( typeof(CommonXSectionSelectMapFragment), AppResources.CommonItem_Map );

				TabContentList.Add(tabLogicList);
				TabContentList.Add(tabLogicMap);
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		#endregion
	}
}
