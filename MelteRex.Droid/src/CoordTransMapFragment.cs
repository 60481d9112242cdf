/*
 * The map tab of the coordinate transformation screen. It matches the list tab for OK and Add, but
 * points are chosen by selecting entities on the CAD view. Selecting an entity saves the current
 * viewport to GlobalData.ZoomRange. OnResume sets isDoZoom, so the next paint zooms back to that
 * saved range once. The options menu opens the station resection coordinate settings.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	public class CoordTransMapFragment : BaseSelectMapFragment
    {
		/// <summary>
		/// Returns false to the base map fragment for SaveZoomRange.
		/// </summary>
		protected override bool SaveZoomRange { get { return false; } }

		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter) {
			return new CoordTransPointMapView(GlobalData.DataCenter);
		}

		public override void OnStart() {
			try {
				base.OnStart();
				this.VisibleButtonOK = true;
				this.EnabledButtonOK = false;
				this.VisibleButtonCenter = true;
				this.ButtonCenterCaption = AppResources.CommonCaption_Add;
			} catch (Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}

		public override void OnResume() {
			try {
				base.OnResume();

				var control = this.Instance as CoordTransPointMapView;
				if( control != null ) {
					control.DoCalc();
					control.ReinitializeListView();
					ReinitializeControls(this.Instance);
					this.EnabledButtonOK = control.IsCalc;
					// Arms a single zoom restore, which the next OnCadControlPaint carries out.
					isDoZoom = true;
				}
			} catch (Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}

		/// <summary>
		/// True between a resume and the first paint that follows it.
		/// </summary>
		private bool isDoZoom = false;

		protected override async void OnButtonOKClick(object sender, EventArgs e) {
			try {
				var control = this.Instance as CoordTransPointMapView;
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
				parm.Int = 1;
				this.StartFragmentEx(typeof(CoordTransCoordSelectFragment), parm);
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		protected override void OnOptionsItemSelected(object sender, EventArgs e) {
			try {
				base.OnOptionsItemSelected(sender, e);

				var item = BaseStationResectionPointView.OptionMenuItem.ChangeCoordinateInfo;
				if (SelectItemData.GetMenuItem(sender, ref item)) {
					switch (item) {
						case BaseStationResectionPointView.OptionMenuItem.ChangeCoordinateInfo: this.StartFragmentEx(typeof(StationResectionPointSettingsFragment)); break;
						// Help is recognised here but does nothing.
						case BaseStationResectionPointView.OptionMenuItem.Help: break;
					}
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// The viewport is saved before the selection changes, so that returning to this tab
		/// restores the same view. OK is re-evaluated from IsCalc after the selection is applied.
		/// </summary>
		protected override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me) {
			try {
				base.OnCadControlEntitySelected(entList, me);

				var control = this.Instance as CoordTransPointMapView;
				if (control != null) {
					var cadCtl = GetCadControl(this.CadControlImageView, control.CadControlType);
					GlobalData.ZoomRange = cadCtl.GetCurrentViewport();
					control.SetEntitySelected(entList, me);
					this.ReinitializeControls(this.Instance);
					this.UpdateDisplay();
					this.EnabledButtonOK = control.IsCalc;
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// The base paint runs on the UI thread. The zoom runs only when it is armed, and it uses
		/// the first two entries of GlobalData.ZoomRange. The flag is cleared even when no range is
		/// saved, so only the first paint after a resume can zoom.
		/// </summary>
		protected override void OnCadControlPaint(object sender, EventArgs e) {
			if (this.Activity != null) {
				this.Activity.RunOnUiThread(() => {
					base.OnCadControlPaint(sender, e);
				});
			}

			var control = this.Instance as CoordTransPointMapView;
			var cadCtl = control == null ? null : GetCadControl(this.CadControlImageView, control.CadControlType);
			if (control == null || cadCtl == null)
				return;

			if (isDoZoom == false)
				return;

			if (GlobalData.ZoomRange != null) {
				if (this.Activity != null) {
					this.Activity.RunOnUiThread(() => {
						cadCtl.ZoomWindow(GlobalData.ZoomRange[0], GlobalData.ZoomRange[1]);
					});
				}
			}

			isDoZoom = false;
		}
	}
}
