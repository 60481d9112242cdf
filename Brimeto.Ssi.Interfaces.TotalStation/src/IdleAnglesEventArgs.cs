using System;

namespace Brimeto.Ssi.Interfaces.TotalStation
{
    /// <summary>
    /// Event args for the <see cref="ISsiIdleAngles.IdleLocatingFinished"/> Event.
    /// </summary>
    public class IdleAnglesEventArgs : EventArgs
    {
        private SphericalAngles _angles;

        /// <summary>
        /// Initializes a new instance of the <see cref="IdleAnglesEventArgs"/> class.
        /// </summary>
        /// <param name="angles">Idle angles for total station.</param>
        public IdleAnglesEventArgs(SphericalAngles angles)
        {
            // The angles are stored as given and the private setter stops later changes by
            // handlers.
            Angles = angles;
        }

        /// <summary>
        /// Gets the spherical angles.
        /// </summary>
        public SphericalAngles Angles
        {
            get
            {
                return _angles;
            }

            private set
            {
                _angles = value;
            }
        }
    }
}
