/*
 * Turns a tap on a list row into that row's position in the view's list. It then hands the
 * position to the subclass through OnListView_ItemClickXSection, and any exception is shown as an
 * unexpected-error message.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid {
	/// <summary>
	/// 横断線作成選択画面基本リストフラグメント
	/// </summary>
	public abstract class BaseFormCtrlXSectionSelectListFragment : BaseRoadPlanListFragment {

//------------------------------------------------------------------------------
//  override メソッド
//------------------------------------------------------------------------------
		protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e) {
			try {
				SelectData = CustomFragmentAdapter.GetItem(sender, e);
				if(null != SelectData) {
					// Only the index reaches the subclass, wrapped in a new ParcelableData; a tap
					// that resolves to no item does nothing.
					int idx = GetSelectedIndex(SelectData, Instance.ViewList);
					ParcelableData data = new ParcelableData();
					data.Index = idx;
					OnListView_ItemClickXSection(data);
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		protected abstract void OnListView_ItemClickXSection(ParcelableData data);
	}
}
