/*
 * Survey tab for cross-section road data, listing items with a popup menu on each row. The tapped
 * row is stored on the view's SelectedData rather than on the fragment, and Detail, Edit and
 * Delete all act through that view. Detail passes the row's index in the view list to the detail
 * screen. Edit passes the pole ID the view returns. Delete lets the view remove its selection,
 * then rebuilds the controls and refreshes the display on success.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	public class DataEditXSecRoadDataManagerSurveyFragment : BaseFragment
	{
		/// <summary>
		/// ビューインスタンスの作成
		/// </summary>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{

			return GlobalData.DataEditLogic.GetDataEditXSecRoadDataManagerSurveyView();
		}

		/// <summary>
		/// ListView コンテキストメニュー選択時の処理
		/// </summary>
		protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
		{
			try
			{
				var instance = Instance as DataEditXSecRoadDataManagerSurveyView;
				if (instance != null)
				{
					// The row is stored even when the cast gives null; Detail and Edit then do
					// nothing because they check SelectedData.
					instance.SelectedData = CustomFragmentAdapter.GetItem(ListView, sender) as ViewObject;
					var menu = new CustomPopupMenu(Activity, sender);
					menu.Show(SetPopupMenuClick(instance.PopupMenu));
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// PopupMenu メニュー選択時の処理
		/// </summary>
		protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
		{
			try
			{
				base.OnPopupMenu_ItemClick(sender, e);
				DataEditXSecRoadDataManagerSurveyView.PopupMenuItem item = 0;
				// An unresolved menu item returns without touching SelectedData, so the last
				// tapped row stays on the view.
				if (!SelectItemData.GetMenuItem(sender, ref item))
				{
					return;
				}

				switch (item)
				{
					case DataEditXSecRoadDataManagerSurveyView.PopupMenuItem.Detail:
						ItemMenuClick_Detail(this, EventArgs.Empty);
						break;
					case DataEditXSecRoadDataManagerSurveyView.PopupMenuItem.Edit:
						ItemMenuClick_Edit(this, EventArgs.Empty);
						break;
					case DataEditXSecRoadDataManagerSurveyView.PopupMenuItem.Delete:
						ItemMenuClick_Delete(this, EventArgs.Empty);
						break;
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// PopupMenu 削除クリック時の処理
		/// </summary>
		private async void ItemMenuClick_Delete(object sender, EventArgs e)
		{
			try
			{
				var instance = Instance as DataEditXSecRoadDataManagerSurveyView;
				if (instance == null)
				{
					return;
				}
				// DeleteData takes no argument, so the view decides what is removed. Controls are
				// rebuilt only on a true result.
				if (await instance.DeleteData() == true)
				{
					ReinitializeControls(Instance);
					UpdateDisplay();
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// PopupMenu 詳細クリック時の処理
		/// </summary>
		protected void ItemMenuClick_Detail(object sender, EventArgs e)
		{
			try
			{
				var instance = Instance as DataEditXSecRoadDataManagerSurveyView;
				if (instance != null	&& instance.SelectedData != null)
				{
					/* タップされたインデックスの取得 */
					var index = GetSelectedIndex(instance.SelectedData, Instance.ViewList);

					/* 入力画面に渡すデータをセットする */
					var data = new ParcelableData();
					// The detail screen receives the row's position in ViewList, as found by
					// GetSelectedIndex.
					data.Index = index;

					/* 画面の開始 */
					StartFragmentEx(typeof(DataEditXSecRoadDataEditDetailFragment), data);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// PopupMenu 編集クリック時の処理
		/// </summary>
		private void ItemMenuClick_Edit(object sender, EventArgs e)
		{
			try
			{
				var instance = Instance as DataEditXSecRoadDataManagerSurveyView;
				if (instance != null && instance.SelectedData != null)
				{
					var data = new ParcelableData();
					// The ID comes from the view rather than from the row object, and it is the
					// only value passed to the pole editing screen.
					data.ID = instance.GetXRadialMeasurePoleID();

					StartFragmentEx(typeof(DataEditXSecRoadDataEditPoleFragment), data);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
