using System;
using Brimeto.Ssi.Interfaces.TotalStation.TargetAiming;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.TargetAiming {
	/// <summary>
	///     Parameter to control the lost target follow time for lock-on aiming.
	/// </summary>
	/// <remarks>
	///     The LostTargetFollowTimeMinimum and the LostTargetFollowTimeMaximum must both be specified.
	///     Minimum value must not be bigger than maximum value!
	/// </remarks>
	public class TargetAimingParameterLostTargetFollowTime
		: ITargetAimingParameterLostTargetFollowTime {

		#region Private fields

		/// <summary>
		///     Stores the backing field for the lost target follow time.
		/// </summary>
		private double lostTargetFollowTime;

		/// <summary>
		///     Stores the backing field for the lost target follow time maximum.
		/// </summary>
		private double lostTargetFollowTimeMaximum;

		/// <summary>
		///     Stores the backing field for the lost target follow time minimum.
		/// </summary>
		private double lostTargetFollowTimeMinimum;

		#endregion

		#region Constructors

		/// <summary>
		///     Initializes a new instance of TargetAimingParameterLostTargetFollowTime.
		/// </summary>
		/// <remarks>
		///     Lost target follow time minimum and lost target follow time maximum are set to <paramref name="lostTargetFollowTime" />.
		/// </remarks>
		/// <param name="lostTargetFollowTime">The lost target follow time in seconds.</param>
		public TargetAimingParameterLostTargetFollowTime (double lostTargetFollowTime) {
			// Minimum and maximum are set before the value because the LostTargetFollowTime setter
			// checks against them; while both are still 0, setting the value first would throw for
			// any nonzero time.
			LostTargetFollowTimeMinimum = lostTargetFollowTime;
			LostTargetFollowTimeMaximum = lostTargetFollowTime;
			// With min = max = value the check always passes, e.g. 5 s gives the range 5..5 and
			// value 5.
			LostTargetFollowTime = lostTargetFollowTime;
		}

		/// <summary>
		///     Initializes a new instance of TargetAimingParameterLostTargetFollowTime.
		/// </summary>
		/// <param name="lostTargetFollowTimeMinimum">The minimum value of lost target follow time in seconds.</param>
		/// <param name="lostTargetFollowTimeMaximum">The maximum value of lost target follow time in seconds.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		///     LostTargetFollowTimeMaximum is smaller than LostTargetFollowTimeMinimum or
		///     this is out of the range of LostTargetFollowTimeMinimum and LostTargetFollowTimeMaximum.
		/// </exception>
		public TargetAimingParameterLostTargetFollowTime (double lostTargetFollowTimeMinimum,
			double lostTargetFollowTimeMaximum) {
			// No check here that minimum is at most maximum; if it is larger, setting
			// LostTargetFollowTime below throws because the value cannot be both at most the
			// maximum and at least the minimum.
			LostTargetFollowTimeMinimum = lostTargetFollowTimeMinimum;
			LostTargetFollowTimeMaximum = lostTargetFollowTimeMaximum;
			// The value starts at the minimum, e.g. (2, 10) gives 2 s within 2..10.
			LostTargetFollowTime = lostTargetFollowTimeMinimum;
		}

		#endregion

		#region ITargetAimingParameterLostTargetFollowTime Members

		/// <summary>
		///     Gets or sets the lost target follow time value.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">
		///     LostTargetFollowTime must not exceed the maximum nor be below the minimum values of
		///     LostTargetFollowTimeMinimum and LostTargetFollowTimeMaximum.
		/// </exception>
		public double LostTargetFollowTime {
			get { return lostTargetFollowTime; }
			set {
				// The maximum is checked first, so with an inverted range the error reports the
				// maximum.
				if (value > LostTargetFollowTimeMaximum)
					throw new ArgumentOutOfRangeException ("value", string.Format (
						"Value ({0} s) must not be bigger than LostTargetFollowTimeMaximum maximum ({1} s).", value,
						LostTargetFollowTimeMaximum));
				// Bounds are inclusive: a value equal to the minimum or maximum is accepted.
				if (value < LostTargetFollowTimeMinimum)
					throw new ArgumentOutOfRangeException ("value", string.Format (
						"Value ({0} s) must not be smaller than LostTargetFollowTimeMinimum minimum ({1} s).", value,
						LostTargetFollowTimeMinimum));
				// Only reached when the value lies within [minimum, maximum].
				lostTargetFollowTime = value;
			}
		}

		/// <summary>
		///     Returns the minimum value for lost target follow time control.
		/// </summary>
		public double LostTargetFollowTimeMinimum { get { return lostTargetFollowTimeMinimum; } private set { lostTargetFollowTimeMinimum = value; } }

		/// <summary>
		///     Returns the maximum value for lost target follow time control.
		/// </summary>
		public double LostTargetFollowTimeMaximum { get { return lostTargetFollowTimeMaximum; } private set { lostTargetFollowTimeMaximum = value; } }

		#endregion

		#region Implementation of ITargetAimingParameter

		/// <summary>
		///     Returns the type of this parameter.
		/// </summary>
		public TargetAimingParameterType Type { get { return TargetAimingParameterType.LostTargetFollowTime; } }

		#endregion
	}
}
