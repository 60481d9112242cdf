/*
 * Lists stored coordinates, with a popup menu on each row. Opening the menu keeps the tapped row
 * in SelectData. Detail opens the detail screen with that row's index in the view list. Delete
 * converts the row to a SurveyCoordinate and asks the view to delete it; on success it rebuilds
 * the controls and refreshes the display.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.DBManager;

namespace MelteRex.Droid
{
	/// <summary>
	/// タブ画面(座標一覧)『一覧』
	/// </summary>
	public class DataEditXSecCoordListFragment : BaseFragment
	{
		/* メニュー用データ */
		protected ViewObject SelectData{ get; set; }

		/// <summary>
		/// ビューインスタンスの作成
		/// </summary>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new DataEditXSecCoordListView(GlobalData.DataCenter);
		}

		/// <summary>
		/// ListView コンテキストメニュー選択時の処理
		/// </summary>
		protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
		{
			try
			{
				var instance = Instance;
				// Without a view there is no popup menu to show, so the handler stops before any
				// selection is stored.
				if (instance == null)
				{
					return;
				}

				/* 選択item一時保存 */
				var obj = CustomFragmentAdapter.GetItem(ListView, sender);
				SelectData = obj as ViewObject;

				var menu = new CustomPopupMenu(Activity, sender);
				menu.Show(SetPopupMenuClick(instance.PopupMenu));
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
				BaseDataEditXSecListView.PopupMenuItem item = 0;
				if (!SelectItemData.GetMenuItem(sender, ref item))
				{
					// An unresolved menu item clears the stored row, and no action runs.
					SelectData = null;
					return;
				}

				switch (item)
				{
					case BaseDataEditXSecListView.PopupMenuItem.Detail:
						ItemMenuClick_Detail(this, EventArgs.Empty);
						break;
					case BaseDataEditXSecListView.PopupMenuItem.Delete:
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
				var instance = Instance as DataEditXSecCoordListView;
				var coord = GetSurveyCoordinate(SelectData);

				// Both must be non-null. coord is null when no row is stored or when the row's
				// data is not a DbCoordinate.
				if (instance != null && coord != null)
				{
					// Controls are rebuilt and the display refreshed only when DeleteData returns
					// true.
					if (await instance.DeleteData(coord) == true)
					{
						ReinitializeControls(instance);
						UpdateDisplay();
					}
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
				if (SelectData != null && Instance != null)
				{
					/* タップされたインデックスの取得 */
					var index = GetSelectedIndex(SelectData, Instance.ViewList);

					/* 入力画面に渡すデータをセットする */
					var data = new ParcelableData();
					// The detail screen receives the row's position, not the row object, through
					// ParcelableData.
					data.Index = index;

					/* 画面の開始 */
					StartFragmentEx(typeof(DataEditXSecCoordDetailFragment), data);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// ViewObject から、SurveyCoordinate 取得.
		/// </summary>
		protected SurveyCoordinate GetSurveyCoordinate(ViewObject data)
		{
			// Returns null for a null row or for row data that is not a DbCoordinate; only a
			// DbCoordinate reaches the converter.
			if (data != null)
			{
				var coord = data.SelectItemData.Data as DbCoordinate;
				if (coord != null)
				{
					return CoordinateControl.ConvertToSurveyCoordinate(coord);
				}
			}
			return null;
		}
	}
}
