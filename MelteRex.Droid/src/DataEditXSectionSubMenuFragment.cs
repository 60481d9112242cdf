/*
 * Submenu that maps a tapped list row to one of three screens: coordinate data, road data, or
 * cross-section width data.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>
	/// サブメニュー画面
	/// </summary>
	public class DataEditXSectionSubMenuFragment : BaseFragment
	{
		/// <summary>
		/// ビューインスタンスの作成
		/// </summary>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new DataEditXSectionSubMenuView();
		}

		/// <summary>
		/// ListView 詳細 クリック時の処理
		/// </summary>
		protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				var obj = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
				// The starting value is needed because the argument is passed by ref. When
				// GetMenuItem returns false, the method leaves before the switch.
				var item = DataEditXSectionSubMenuView.MenuItem.XSEC_CoordData;
				if (!SelectItemData.GetMenuItem(obj, ref item))
				{
					return;
				}

				switch (item)
				{
					case DataEditXSectionSubMenuView.MenuItem.XSEC_CoordData:
						StartFragmentEx(typeof(DataEditXSecCoordTabFragment));
						break;
					case DataEditXSectionSubMenuView.MenuItem.XSEC_RoadData:
						StartFragmentEx(typeof(DataEditXSecRoadXSecManagerListFragment));
						break;
					case DataEditXSectionSubMenuView.MenuItem.XSEC_WLData:
						// A new SurveyXSectionEditLogic replaces the shared one on each visit. It
						// is set to the View display type, and its management flag is reset before
						// the width screen opens.
						GlobalData.SurveyXSectionEditLogic = new SurveyXSectionEditLogic(GlobalData.DataCenter);
						GlobalData.SurveyXSectionEditLogic.XSectionDisplayType = SurveyXSectionEditLogic.SurveyXSectionDisplayType.View;
						GlobalData.SurveyXSectionEditLogic.XSecManageData.Flag = false;		/* フラグ初期化 */
						StartFragmentEx(typeof(DataEditXSecWidthXSecManagerFragment));
						break;
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
