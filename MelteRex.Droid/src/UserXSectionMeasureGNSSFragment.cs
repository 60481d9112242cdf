/*
 * GNSS measuring screen opened from the user cross-section selection, sharing GlobalData's GNSS
 * control and stakeout logic with its view. OK copies the measured raw GNSS data into
 * GlobalData.SelectData and finishes with Key_XSectionUserMeasureGNSSFragment. The selection
 * screen then rebuilds the section from that shared data. The options menu can open the
 * cross-section span selection.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid {
	/// <summary>
	/// 道路選択（GNSS計測）
	/// </summary>
	internal class UserXSectionMeasureGNSSFragment : BaseMeasureGNSSFragment {
//------------------------------------------------------------------------------
//  method
//------------------------------------------------------------------------------
		protected override BaseView OnCreateInstance(DataCenter dataCenter) {
			return new UserXSectionMeasureGNSSView(dataCenter, GlobalData.GNSSControl, GlobalData.StakeoutRoadPointLogic);
		}

		/// （計測済みデータを保存する）
		protected override void OnButtonOKClicked(object sender, EventArgs e) {
			try {
				// The base OK handling runs first; the result is returned only when both the view
				// and the shared SelectData exist.
				base.OnButtonOKClicked(sender, e);

				SelectData selectData = GlobalData.SelectData;
				UserXSectionMeasureGNSSView instance = Instance as UserXSectionMeasureGNSSView;
				if (null != instance && null != selectData) {
					// Copied into the shared SelectData before Finish, because the receiving
					// screen reads GNSSRawData from there rather than from the result parcel.
					selectData.GNSSRawData.Copy(instance.GNSSRawDataMeasured);
					// 結果をBaseXsectionSelectViewへ戻す
					ParcelableData data = new ParcelableData();
					data.ID = ParcelableDataKey.Key_XSectionUserMeasureGNSSFragment;
					Finish(data);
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
				// XSECTION_SPAN is only the seed, taken from the SurveyRoadRefMeasureGNSSView
				// enum; the span screen opens only when GetMenuItem succeeds and reports that
				// item.
				SurveyRoadRefMeasureGNSSView.OptionMenuItem item = SurveyRoadRefMeasureGNSSView.OptionMenuItem.XSECTION_SPAN;
				if (SelectItemData.GetMenuItem(sender, ref item) &&
					SurveyRoadRefMeasureGNSSView.OptionMenuItem.XSECTION_SPAN == item) {
					StartFragmentEx(typeof(XSectionSpanSelectFragment));
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
