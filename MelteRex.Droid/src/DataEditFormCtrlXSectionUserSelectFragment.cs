/*
 * Shows the user's cross-section measure points as a list with a popup menu on each row. Opening
 * the menu stores the tapped row in SelectData, and the Detail, Edit and Delete handlers later
 * read that stored row. Detail and Edit write the chosen item into the shared
 * DataEditLogic.FormCtrlData before opening the next screen. Delete asks the view to remove the
 * item's measure point and rebuilds the list when that succeeds.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>
	/// フォーム機能 観測機能
	/// </summary>
	public class DataEditFormCtrlXSectionUserSelectFragment : BaseFragment
	{
		/// <summary>
		/// コンテキストメニュー処理用データ保持
		/// </summary>
		private ViewDetail SelectData { get; set; }

		/// <summary>
		/// ビューインスタンスの作成
		/// </summary>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return GlobalData.DataEditLogic.GetDataEditFormCtrlUserXSectionView();
		}

		/// <summary>
		/// ListView コンテキストメニュー選択時の処理
		/// </summary>
		protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
		{
			try
			{
				/* 選択item一時保存 */
				var obj = CustomFragmentAdapter.GetItem(ListView, sender);
				// The as-cast leaves SelectData null when the tapped item is not a ViewDetail. The
				// menu handlers below read this value after the menu closes, so it is stored
				// before the menu is shown.
				SelectData = obj as ViewDetail;

				var menu = new CustomPopupMenu(Activity, sender);
				menu.Show(SetPopupMenuClick(Instance.PopupMenu));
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
				DataEditFormCtrlXSectionUserSelectView.PopupMenuItem item = 0;
				// When the sender cannot be resolved to a menu item, the stored row is cleared and
				// no action runs.
				if (!SelectItemData.GetMenuItem(sender, ref item))
				{
					SelectData = null;
					return;
				}

				// Any enum value without a case here does nothing.
				switch (item)
				{
					case DataEditFormCtrlXSectionUserSelectView.PopupMenuItem.Detail:
						ItemMenuClick_Detail(this, EventArgs.Empty);
						break;
					case DataEditFormCtrlXSectionUserSelectView.PopupMenuItem.Edit:
						ItemMenuClick_Edit(this, EventArgs.Empty);
						break;
					case DataEditFormCtrlXSectionUserSelectView.PopupMenuItem.Delete:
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
		/// PopupMenu 詳細クリック時の処理
		/// </summary>
		private void ItemMenuClick_Detail(object sender, EventArgs e)
		{
			try
			{
				var instance = Instance as DataEditFormCtrlXSectionUserSelectView;
				var item = SelectData.SelectItemData.Data as DataEditFormCtrlUserXSectionItemData;
				if (instance != null && item != null)
				{
					/* フォームコントロールデータ編集 更新 */
					GlobalData.DataEditLogic.FormCtrlData = instance.SetDetail(GlobalData.DataEditLogic.FormCtrlData, item);

					/* 詳細画面起動 */
					StartFragment(typeof(DataEditFormCtrlDetailFragment));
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
				var instance = Instance as DataEditFormCtrlXSectionUserSelectView;
				var item = SelectData.SelectItemData.Data as DataEditFormCtrlUserXSectionItemData;
				if (item == null || instance == null)
				{
					return;
				}

				// The view and its controls are rebuilt only when DeleteMsrPoint returns true; on
				// false the list stays as it is.
				if (await instance.DeleteMsrPoint(item.FormControlMeasurePoint))
				{
					/* 一覧再描画 */
					instance.OnInitialzeView();
					// This runs after the view's own OnInitialzeView, so the controls are rebuilt
					// from the refreshed view.
					ReinitializeControls(Instance);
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
				var instance = Instance as DataEditFormCtrlXSectionUserSelectView;
				var item = SelectData.SelectItemData.Data as DataEditFormCtrlUserXSectionItemData;
				var logic = GlobalData.DataEditLogic;
				if (item == null || instance == null)
				{
					return;
				}

				// SetDetail returns a FormCtrlData that replaces the shared one. The item's
				// measure point is then copied onto it, so FormCtrlData carries this item's point
				// when the next screen starts.
				logic.FormCtrlData = instance.SetDetail(GlobalData.DataEditLogic.FormCtrlData, item);
				logic.FormCtrlData.FormControlMeasurePoint = item.FormControlMeasurePoint;

				/* ユーザ入力（現用）画面起動 */
				StartFragment(typeof(DataEditFormCtrlUserRecordTabFragment));
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
