/*
 * TS measuring screen opened from the user cross-section selection, sharing GlobalData's TS
 * control, target settings and stakeout logic with its view. OK runs the view's DoWork and, on
 * success, copies the measured raw TS data into GlobalData.SelectData. It then finishes with
 * Key_XSectionUserMeasureTSFragment so the selection screen rebuilds the section. The options menu
 * can open the cross-section span selection.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid {
	/// <summary>
	/// 道路選択（TS計測）
	/// </summary>
	internal class UserXSectionMeasureTSFragment : BaseMeasureTSFragment {
//------------------------------------------------------------------------------
//  method
//------------------------------------------------------------------------------
		protected override BaseView OnCreateInstance(DataCenter dataCenter) {
			return new UserXSectionMeasureTSView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, GlobalData.StakeoutRoadPointLogic);
		}

		/// （計測済みデータを保存する）
		protected override void OnButtonOKClicked(object sender, EventArgs e) {
			try {
				base.OnButtonOKClicked(sender, e);

				SelectData selectData = GlobalData.SelectData;
				UserXSectionMeasureTSView instance = Instance as UserXSectionMeasureTSView;
				if (null != instance && null != selectData) {
					// Unlike the GNSS screen, nothing is returned unless DoWork succeeds; a false
					// result keeps this screen open.
					if (instance.DoWork()) {
						// The receiving screen reads TSRawData from the shared SelectData, so the
						// copy must happen before Finish.
						selectData.TSRawData.Copy(instance.TSRawDataMeasured);
						// 結果をBaseXsectionSelectViewへ戻す
						ParcelableData data = new ParcelableData();
						data.ID = ParcelableDataKey.Key_XSectionUserMeasureTSFragment;
						Finish(data);
					}
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
            }
		}
		
		/// <summary>
		/// オプションメニュー クリック時処理
		/// </summary>
		protected override void OnOptionsItemSelected(object sender, EventArgs e) {
			try {
				base.OnOptionsItemSelected(sender, e);
				// XSECTION_SPAN is only the seed, taken from the SurveyRoadRefMeasureTSView enum;
				// the span screen opens only when GetMenuItem succeeds and reports that item.
				SurveyRoadRefMeasureTSView.OptionMenuItem item = SurveyRoadRefMeasureTSView.OptionMenuItem.XSECTION_SPAN;
				if (SelectItemData.GetMenuItem(sender, ref item) &&
					SurveyRoadRefMeasureTSView.OptionMenuItem.XSECTION_SPAN == item) {
					StartFragmentEx(typeof(XSectionSpanSelectFragment));
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
