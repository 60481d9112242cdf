/*
 * Two detail screens that both show a CoordTransPointConvertSettingView. Both are built over the
 * shared GlobalData.DataEditCoordDetailLogic and the TransCoordData.Is3DCalc setting. They differ
 * only in the boolean passed as the view's second argument.
 */
using Android.App;
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.Common.TransCoord;

namespace MelteRex.Droid
{
    public class CoordTransPointConvertSettingFragment : BaseDetailFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter) {
            // Opened from the point list's Detail action, which creates the global edit logic
            // first. It passes false as the second argument.
            return new CoordTransPointConvertSettingView(GlobalData.DataEditCoordDetailLogic, false, GlobalData.DataCenter.TransCoordData.Is3DCalc);
        }

        public override void OnStart() {
            try {
                base.OnStart();
                this.OnVisibleButton();
            }
            catch (Exception e) {
                MesBox.ShowUnexpected(e);
            }
        }
    }

	/// <summary>
	/// The control-point counterpart, which passes true as the second argument. The edit logic must
	/// already be in GlobalData when this screen is created.
	/// </summary>
	public class CoordTransControlDetailFragment : BaseDetailFragment {
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter) {
			return new CoordTransPointConvertSettingView(GlobalData.DataEditCoordDetailLogic, true, GlobalData.DataCenter.TransCoordData.Is3DCalc);
		}

		public override void OnStart() {
			try {
				base.OnStart();
				this.OnVisibleButton();
			} catch (Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}
	}
}
