using Brimeto.Ssi.Interfaces.TotalStation.ServoFocusAdvanced;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.ServoFocusAdvanced {
	/// <summary>
	///     Implements a parameter to control the distance for <see cref="FocusMode.ManualDistanceMode" />.
	/// </summary>
	public class ServoFocusDistanceMeters
		: IServoFocusAdvancedParameterDistanceMeters {
		/// <summary>
		///     Stores the backing field for the distance.
		/// </summary>
		private double distanceMeters;

		#region "Constructor"

		/// <summary>
		/// No range check is made; zero or negative distances are stored as given.
		/// </summary>
		public ServoFocusDistanceMeters (double distanceMeters) {
			DistanceMeters = distanceMeters;
		}

		#endregion

		#region "IServoFocusAdvancedParameter Members"

		/// <summary>
		///     Gets the parameter type.
		/// </summary>
		public ServoFocusParameterType Type {
			// Fixed type lets callers identify this parameter without a type test.
			get { return ServoFocusParameterType.DistanceMeters; }
		}

		/// <summary>
		///     Gets or sets the lens distance.
		/// </summary>
		public double DistanceMeters {
			get { return distanceMeters; }
			// Stored in meters as given, with no conversion or validation.
			set { distanceMeters = value; }
		}

		#endregion
	}
}
