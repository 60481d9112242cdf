/*
 * Map tab for cross-section road data. Its popup menu offers Edit and Delete for the item the view
 * holds in SelectedData. Edit opens the pole editing screen with that item's XRadialMeasurePoleID.
 * Delete calls GetCurrentViewport, asks the view to delete by the same ID, and calls ZoomWindow
 * when deletion succeeds.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	public class DataEditXSecRoadDataManagerMapFragment : BaseXSecRoadMapFragment
	{
		/// <summary>
		/// ビューインスタンスの作成
		/// </summary>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			return GlobalData.DataEditLogic.GetDataEditXSecRoadDataManagerMapView();
		}

		/// <summary>
		/// PopupMenu メニュー選択時の処理
		/// </summary>
		protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
		{
			try
			{
				base.OnPopupMenu_ItemClick(sender, e);
				BaseXSecRoadMapView.PopupMenuItem item = 0;
				// Unlike the list screens, nothing is cleared here, because the selection is kept
				// on the view.
				if (!SelectItemData.GetMenuItem(sender, ref item))
				{
					return;
				}

				switch (item)
				{
					case BaseXSecRoadMapView.PopupMenuItem.Edit:
						ItemMenuClick_Edit(this, EventArgs.Empty);
						break;
					case BaseXSecRoadMapView.PopupMenuItem.Delete:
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
				var instance = Instance as DataEditXSecRoadDataManagerMapView;
				if (instance != null)
				{
					// GetCurrentViewport is called before the awaited delete, and ZoomWindow is
					// called only after a true result.
					GetCurrentViewport();

					if (await instance.Delete(instance.SelectedData.XRadialMeasurePoleID) == true)
					{
						ZoomWindow();
					}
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
				var instance = Instance as DataEditXSecRoadDataManagerMapView;
				if (instance != null)
				{
					var data = new ParcelableData();
					// The pole ID is the only data passed to the edit screen.
					data.ID = instance.SelectedData.XRadialMeasurePoleID;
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
