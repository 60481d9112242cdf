using Brimeto.Ssi.Interfaces.TotalStation.ServoFocusAdvanced;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.ServoFocusAdvanced {
	/// <summary>
	///     Implements a parameter for control of the <see cref="FocusMode" /> of advanced focus (lensecom).
	/// </summary>
	public class ServoFocusParameterFocusMode
		: IServoFocusAdvancedParameterFocusMode {
		/// <summary>
		///     Storage for the focus mode.
		/// </summary>
		private FocusMode _focusMode;

		#region "Constructor"

		/// <summary>
		/// Any FocusMode value is accepted without validation.
		/// </summary>
		public ServoFocusParameterFocusMode (FocusMode focusMode) {
			Mode = focusMode;
		}

		#endregion

		#region "IServoFocusAdvancedParameter Members"

		/// <summary>
		///     Gets or sets the focus mode.
		/// </summary>
		public FocusMode Mode {
			get { return _focusMode; }
			// Plain storage; the parameter only carries the mode and applies nothing itself.
			set { _focusMode = value; }
		}

		/// <summary>
		///     Returns the parameter type.
		/// </summary>
		public ServoFocusParameterType Type {
			get { return ServoFocusParameterType.FocusMode; }
		}

		#endregion
	}
}
