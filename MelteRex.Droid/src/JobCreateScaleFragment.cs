/*
 * Job-creation step for choosing a map scale. The view comes from JobLogic, a tapped row becomes
 * the selected scale, and OK writes the scale to the data center. The flow then continues to road
 * selection when horizontal alignment data exists; otherwise the module closes.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using static Android.Widget.AdapterView;

namespace MelteRex.Droid {
	public class JobCreateScaleFragment : BaseFragment {
		#region method
		protected override BaseView OnCreateInstance(DataCenter dataCenter) {
			// Back-key handling is set to None before the view is returned.
			BackKeyMode = BackKeyType.None;
			return GlobalData.JobLogic.GetJobCreateScaleView();
		}

		public override void OnStart() {
			base.OnStart();
			VisibleButtonOK = true;
		}

		protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e) {
			try {
				JobCreateScaleView instance = Instance as JobCreateScaleView;
				BaseViewObject selData = CustomFragmentAdapter.GetItem(sender, e);
				if(null != selData && null != instance) {
					instance.SelectedScaleItem = selData;
					// Controls are rebuilt from the view so the new selection is shown.
					ReinitializeControls(Instance);
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		protected override void OnButtonOKClick(object sender, EventArgs e) {
			try {
				JobCreateScaleView instance = Instance as JobCreateScaleView;
				instance.WriteMapScale(GlobalData.DataCenter);

				//線形データがある場合は道路選択へ進む
				if(GlobalData.DataCenter.Horizontal.HorizontalID >= 0) {
					StartFragment(typeof(RoadSelectFragment), new ParcelableData(false));
				}
				else {
					if(null != Activity) {
						// Module closing is posted to the UI thread and skipped when no Activity
						// is attached.
						Activity.RunOnUiThread(() => {
							//ジオメトリ情報がない場合は、ジョブ作成のみでこのページは終了
							FinishModule();
						});
					}
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		#endregion
	}
}
