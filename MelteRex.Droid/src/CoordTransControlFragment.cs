/*
 * A coordinate-transformation screen that lists control points and copies them into the database
 * when OK is pressed. Before copying, it checks each point for a name clash through the view's
 * FindSameNameCoord and prompts the user to rename any clashing point. The OK handler and the
 * rename dialog's handlers share Index, IsEnd and IsCancel: the OK loop opens the dialog and
 * waits, and the dialog buttons set the flags that let it continue or stop. A point's detail view
 * is opened by finding that point's position in the global control list.
 */
using System;
using System.Threading.Tasks;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.Common.TransCoord;

namespace MelteRex.Droid
{
	public class CoordTransControlFragment : BaseReferencePositionFragment
    {
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter) {
			return new CoordTransControlPointListView(GlobalData.DataCenter);
		}

		/// <summary>
		/// OK is always visible, but it is enabled only when the control data reports
		/// IsSettingDone. When the instance is not a CoordTransControlPointListView, OK keeps its
		/// previous enabled state.
		/// </summary>
		public override void OnStart() {
			try {
				base.OnStart();
				this.VisibleButtonOK = true;
				var control = this.Instance as CoordTransControlPointListView;
				if (control != null)
					this.EnabledButtonOK = control.TransCoordControlData.IsSettingDone;
			} catch (Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}

		/// <summary>
		/// Position in TransCoordControlData.CoordList of the point being checked.
		/// dialog_ButtonOKClick reads it to know which point to rename.
		/// </summary>
		int Index { get; set; }
		/// <summary>
		/// Cleared before each point. The dialog handlers set it, which releases the wait loop in
		/// OnButtonOKClick.
		/// </summary>
		bool IsEnd { get; set; }
		/// <summary>
		/// Set only by the Cancel button. It tells the OK loop to stop without writing anything to
		/// the database.
		/// </summary>
		bool IsCancel { get; set; }

		/// <summary>
		/// Runs in two passes after the user confirms the overwrite. The first pass resolves name
		/// clashes one point at a time. The second pass adds every point and then calls CopyToDB.
		/// For example, with three points where only the second clashes, the dialog opens once and
		/// the loop waits there until the point is renamed or the user cancels.
		/// </summary>
		protected override async void OnButtonOKClick(object sender, EventArgs e) {
			try {
				var result = await MesBox.ShowQuestionAsync("変換パラメータをコピーします。現在の設定は上書きされますが、よろしいですか？");
				if( !result )
					return;

				var control = this.Instance as CoordTransControlPointListView;
				if (control == null)
					return;

				var dialog = new CustomInputDialog(this.Activity);
				dialog.Title = AppResources.CommonItem_PointName;
				// One dialog and one pair of handlers serve every clashing point in this run.
				// SetData refills the dialog for each point.
				dialog.ButtonOKClick += this.dialog_ButtonOKClick;
				dialog.ButtonCancelClick += this.dialog_ButtonCacelClick;

				var dataCenter = GlobalData.DataCenter;
				var transCoordControlData = dataCenter.TransCoordControlData;
				this.Index = 0;
				while (this.Index < transCoordControlData.CoordList.Count) {
					this.IsEnd = false;
					this.IsCancel = false;

					var coord = transCoordControlData.CoordList[this.Index].Kwn;
					// A true result means the point needs renaming before the loop can move past
					// it.
					result = await control.FindSameNameCoord(coord, this.Index);
					if (result) {
						dialog.SetData(coord.PointName, 1, 32, typeof(string));
						dialog.Show();

						// Polls every 500 ms on a pool thread, so the UI thread stays free to
						// process the dialog's button clicks.
						while (this.IsEnd == false) {
							await Task.Run(() => {
								System.Threading.Thread.Sleep(500);
							});
						}

						// Refreshes the list so it shows the new name before the loop goes on to
						// the next point.
						control.ReinitializeListView();
						this.ReinitializeControls(this.Instance);

						//----”キャンセル”の場合----
						if (this.IsCancel)
							return;
					}

					// The loop only gets here after a point is resolved, because cancelling
					// returns earlier.
					this.Index++;
				}

				this.Index = 0;
				// Runs only when no clash was cancelled, so all points, including renamed ones,
				// are written together.
				for (; this.Index < transCoordControlData.CoordList.Count; this.Index++) {
					control.AddToDB(transCoordControlData.CoordList[this.Index].Kwn);
				}
				control.CopyToDB();
				MesBox.ShowToast("変換パラメータを設定しました。", Sound.CommonSound.Fail);
				this.Activity.Finish();
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Writes the entered text into the current point's name and checks it again. The dialog
		/// closes and the wait ends only when the new name no longer clashes. Otherwise the dialog
		/// stays open for another try.
		/// </summary>
		private async void dialog_ButtonOKClick(object sender, EventArgs e) {
			try {
				var control = this.Instance as CoordTransControlPointListView;
				var dialog = sender as CustomInputDialog;
				if (control != null && dialog != null) {
					var coord = GlobalData.DataCenter.TransCoordControlData.CoordList[this.Index].Kwn;
					coord.PointName = dialog.Text;
					var result = await control.FindSameNameCoord(coord, this.Index);
					if (result == false) {
						dialog.Dismiss();
						this.IsEnd = true;
					}
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Sets both flags so the waiting loop exits and then returns before any database write.
		/// </summary>
		private void dialog_ButtonCacelClick(object sender, EventArgs e) {
			try {
				this.IsCancel = true;
				this.IsEnd = true;
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// The list item whose menu was opened last. ItemMenuClick_Detail reads it later.
		/// </summary>
		private ViewObject Data { get; set; }

		protected override void OnListView_ItemMenuClick(object sender, EventArgs e) {
			try {
				this.Data = CustomFragmentAdapter.GetItem(this.ListView, sender) as ViewObject;
				var popupMenu = new CustomPopupMenu(this.Activity, sender);
				popupMenu.Show(this.SetPopupMenuClick(this.Instance.PopupMenu));
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		protected override void OnPopupMenu_ItemClick(object sender, EventArgs e) {
			try {
				base.OnPopupMenu_ItemClick(sender, e);

				// Delete is only the starting value for the ref lookup. Detail is the only choice
				// this screen acts on.
				var data = BaseCoordTransPointView.PopupMenuItem.Delete;
				if (SelectItemData.GetMenuItem(sender, ref data)) {
					switch (data) {
						case BaseCoordTransPointView.PopupMenuItem.Detail: this.ItemMenuClick_Detail(this, EventArgs.Empty); break;
					}
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		private void ItemMenuClick_Detail(object sender, EventArgs e) {
			try {
				var parm = new ParcelableData();
                var dataCenter = GlobalData.DataCenter;
				// Matches the selected KnownCoord by reference in the global control list.
				// FindIndex returns -1 when there is no match.
				parm.Index = dataCenter.TransCoordControlData.CoordList.FindIndex(input => input == (this.Data.SelectItemData.Data as KnownCoord));
				this.StartFragmentEx(typeof(CoordTransControlDetailFragment), parm);
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
