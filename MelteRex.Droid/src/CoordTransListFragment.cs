/*
 * The list tab for coordinate transformation points. Each time the screen resumes, it
 * recalculates, refreshes the list and enables OK according to the view's IsCalc. Add opens the
 * coordinate selection screen. Tapping an item toggles its checked state. An item's popup menu
 * leads to the detail, remeasure, delete or height-conversion actions. The chosen item and its
 * index are stored when the menu opens, and the menu actions read them afterwards.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.Common.TransCoord;

namespace MelteRex.Droid
{
	public class CoordTransListFragment : BaseReferencePositionFragment
    {
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter) {
			return new CoordTransPointListView(GlobalData.DataCenter);
		}

		public override void OnStart() {
			try {
				base.OnStart();
				this.VisibleButtonOK = true;
				// OK starts disabled here and is enabled in OnResume and after edits, once IsCalc
				// is true.
				this.EnabledButtonOK = false;
				this.VisibleButtonCenter = true;
				this.ButtonCenterCaption = AppResources.CommonCaption_Add;
			} catch (Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}

		/// <summary>
		/// Recalculates on every resume, so points added or remeasured on other screens show up and
		/// decide whether OK is enabled.
		/// </summary>
		public override void OnResume() {
			try {
				base.OnResume();
				
				var control = this.Instance as CoordTransPointListView;
				if( control != null ) {
					control.DoCalc();
					control.ReinitializeListView();
					ReinitializeControls(this.Instance);
					this.EnabledButtonOK = control.IsCalc;
				}
			} catch (Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}

		/// <summary>
		/// When the view is missing, result stays false and nothing happens. The toast and
		/// FinishModule run only when DoWork returns true.
		/// </summary>
		protected override async void OnButtonOKClick(object sender, EventArgs e) {
			try {
				var control = this.Instance as CoordTransPointListView;
				var result = control != null;
				if( result )
					result = await control.DoWork();

				if (result) {
					MesBox.ShowToast("変換パラメータを設定しました。", Sound.CommonSound.Fail);
					FinishModule();
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		protected override void OnButtonCenterClick(object senter, EventArgs e) {
			try {
				var parm = new ParcelableData();
				// Passes 1 in Int to CoordTransCoordSelectFragment.
				parm.Int = 1;
				this.StartFragmentEx(typeof(CoordTransCoordSelectFragment), parm);
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		private ViewObject Data { get; set; }

		/// <summary>
		/// Stores the item and tells the view its index before the menu appears, because the menu
		/// actions run later and depend on both.
		/// </summary>
		protected override void OnListView_ItemMenuClick(object sender, EventArgs e) {
			try {
				this.Data = CustomFragmentAdapter.GetItem(this.ListView, sender) as ViewObject;
				var index = CustomFragmentAdapter.GetItemIndex(this.ListView, sender);
				var popupMenu = new CustomPopupMenu(this.Activity, sender);
				var item = this.Instance as CoordTransPointListView;
				if( item != null )
					item.SetIndex(index);
				popupMenu.Show(this.SetPopupMenuClick(this.Instance.PopupMenu));
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		protected override void OnPopupMenu_ItemClick(object sender, EventArgs e) {
			try {
				base.OnPopupMenu_ItemClick(sender, e);

				// Delete is only the starting value for GetMenuItem. Each of the four choices goes
				// to its own handler.
				var data = BaseCoordTransPointView.PopupMenuItem.Delete;
				if (SelectItemData.GetMenuItem(sender, ref data)) {
					switch (data) {
						case BaseCoordTransPointView.PopupMenuItem.Detail: this.ItemMenuClick_Detail(this, EventArgs.Empty); break;
						case BaseCoordTransPointView.PopupMenuItem.Remeasure : this.ItemMenuClick_Remeasure(this, EventArgs.Empty); break;
						case BaseCoordTransPointView.PopupMenuItem.Delete : this.ItemMenuClick_Delete(this, EventArgs.Empty); break;
						case BaseCoordTransPointView.PopupMenuItem.HeightConvert : this.ItemMenuClick_HConvert(this, EventArgs.Empty); break;
					}
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Builds a new DataEditCoordDetailLogic over TransCoordData.CoordList before opening the
		/// setting screen. CoordTransPointConvertSettingFragment reads
		/// GlobalData.DataEditCoordDetailLogic when it creates its view.
		/// </summary>
		private void ItemMenuClick_Detail(object sender, EventArgs e) {
			try {
				GlobalData.DataEditCoordDetailLogic = new DataEditCoordDetailLogic(GlobalData.DataCenter);
				GlobalData.DataEditCoordDetailLogic.SetList(GlobalData.DataCenter.TransCoordData.CoordList);

				var parm = new ParcelableData();
				parm.Index = GlobalData.DataCenter.TransCoordData.CoordList.FindIndex(input => input == (this.Data.SelectItemData.Data as KnownCoord));
				this.StartFragmentEx(typeof(CoordTransPointConvertSettingFragment), parm);
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Finds the selected point, puts its Kwn coordinate into global data for the measurement
		/// screen, and then awaits the measure fragment.
		/// </summary>
		private async void ItemMenuClick_Remeasure(object sender, EventArgs e) {
			try {
				var parm = new ParcelableData();
				List<KnownCoord> list = GlobalData.DataCenter.TransCoordData.CoordList;
				parm.Index = list.FindIndex(input => input == (this.Data.SelectItemData.Data as KnownCoord));
				if( parm.Index < list.Count ) {
					var surveyCoordinate = list[parm.Index].Kwn;
					this.SetSurveyCoordinateToGlobalData(surveyCoordinate);
					await this.StartFragmentMeasureEx(typeof(CoordTransMeasureFragment), typeof(CoordTransMeasureFragment), true, parm, false);
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// The screen refreshes and re-evaluates OK only when the view's Delete returns true.
		/// </summary>
		private async void ItemMenuClick_Delete(object sender, EventArgs e) {
			try {
				var control = this.Instance as CoordTransPointListView;
				if (this.Data != null && control != null) {
					if (await control.Delete(this.Data)) {
						this.ReinitializeControls(control);
						this.EnabledButtonOK = control.IsCalc;
						this.UpdateDisplay();
					}
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// The screen redraws only when the view reports that the height conversion changed
		/// something.
		/// </summary>
		private void ItemMenuClick_HConvert(object sender, EventArgs e) {
			try {
				var control = this.Instance as CoordTransPointListView;
				if (this.Data != null && control != null) {
					if( control.HConvert(this.Data) )
						this.ReinitializeControls(control);
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// A tap toggles the item's checked state instead of opening it. IsCalc is read again
		/// because the set of checked points decides whether OK can be pressed.
		/// </summary>
		protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e) {
			try {
				var control = this.Instance as CoordTransPointListView;
				var item = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
				if (item != null && control != null) {
					control.ChangeCheckedState(item);
					this.ReinitializeControls(this.Instance);
					this.UpdateDisplay();
					this.EnabledButtonOK = control.IsCalc;
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
