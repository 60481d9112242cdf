/*
 * Stands in for a device that never connects. Initialize and CheckConnect return false, so Connect
 * with a new port always disconnects and returns false. Distance start, stop and reset report
 * failure, while SetHAngle reports success without changing the offset or raising AngleChanged.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Communications.TSControlDR {
	/// <summary>
	/// 機器のNullObjectです。
	/// TSRemoteクラスのメソッドは実現しないで、
	/// このクラスが返します。
	/// </summary>
	class TSRemoteDummy : TSRemoteBase {
		public TSRemoteDummy() : base() {

		}

		protected override bool Initialize() {
			return false;
		}

		protected override bool CheckConnect() {
			return false;
		}

		public override bool SetHAngle(Angle ha) {
			return true;
		}

        public override bool MeasureStartDist(TsMsrMode msrMode)
        {
            return false;
        }

        public override bool MeasureStopDist()
        {
            return false;
        }

        public override bool MeasureResetDist()
        {
            return false;
        }
    }
}
