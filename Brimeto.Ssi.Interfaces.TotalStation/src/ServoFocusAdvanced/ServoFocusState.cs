using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.TotalStation.ServoFocusAdvanced
{
	/// <summary>
    /// List of servo focus states.
    /// </summary>
    public enum ServoFocusState
    {
        /// <summary>
        /// Tacheometer focus state is "focusing".
        /// </summary>
        Focusing,

        /// <summary>
        /// Tacheometer focus state is not moving.
        /// </summary>
        NotMoving
    }

}
