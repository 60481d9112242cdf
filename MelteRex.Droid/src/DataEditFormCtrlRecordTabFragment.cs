/*
 * Sets up a two-tab container: the record-entry fragment is the first tab and the detail fragment
 * the second. On every resume the selection goes back to the first tab.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>
	/// タブ画面(入力)
	/// </summary>
	public class DataEditFormCtrlRecordTabFragment : BaseTabFragment
	{
		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);

				var input = new TabContent(typeof(DataEditFormCtrlRecordFragment), AppResources.CommonItem_Input);
				var detail = new TabContent(typeof(DataEditFormCtrlDetailFragment), AppResources.CommonItem_Detail);

				// Tabs take their positions in insertion order, so input is index 0 and detail is
				// index 1. The CurrentTab = 0 in OnResume relies on this order.
				TabContentList.Add(input);
				TabContentList.Add(detail);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 再開
		/// </summary>
		public override void OnResume()
		{
			try
			{
				base.OnResume();

				//タブ初期表示位置（入力）   
				CurrentTab = 0;
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
