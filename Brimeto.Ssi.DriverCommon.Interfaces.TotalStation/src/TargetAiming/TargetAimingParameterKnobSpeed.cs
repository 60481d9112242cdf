using System;
using Brimeto.Ssi.Interfaces.TotalStation.TargetAiming;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.TargetAiming {
	/// <summary>
	///     Parameter to control the knob speed of lock-on aiming.
	/// </summary>
	public class TargetAimingParameterKnobSpeed
		: ITargetAimingParameterKnobSpeed {

		#region Private fields

		/// <summary>
		///     Stores the backing field for the knob speed mode.
		/// </summary>
		private KnobSpeedMode knobSpeedMode;

		#endregion

		#region Constructor

		/// <summary>
		///     Initializes a new instance of TargetAimingParameterKnobSpeed
		/// </summary>
		/// <param name="knobSpeedMode">The knob speed mode.</param>
		public TargetAimingParameterKnobSpeed (KnobSpeedMode knobSpeedMode) {
			// No range check is applied; any KnobSpeedMode value, including undefined enum values,
			// is stored.
			KnobSpeed = knobSpeedMode;
		}

		#endregion

		#region ITargetAimingParameterKnobSpeed Members

		/// <summary>
		///     Gets or sets the knob speed value.
		/// </summary>
		public KnobSpeedMode KnobSpeed { get { return knobSpeedMode; } set { knobSpeedMode = value; } }

		#endregion

		#region ITargetAiming Members

		/// <summary>
		///     Returns the type of this parameter.
		/// </summary>
		public TargetAimingParameterType Type { get { return TargetAimingParameterType.KnobSpeed; } }

		#endregion
	}
}
