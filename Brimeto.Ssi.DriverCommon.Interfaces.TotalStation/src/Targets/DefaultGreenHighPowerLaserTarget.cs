namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default GreenHighPowerLaserTarget.
    /// </summary>
    public class DefaultGreenHighPowerLaserTarget : DefaultTargetBase, IGreenHighPowerLaserTarget
    {
        /// <summary>
        /// Backing field for <see cref="LaserMode"/>.
        /// </summary>
        private GreenHighPowerLaserMode _laserMode;

        /// <summary>
        /// Backing field for <see cref="Distance"/>.
        /// </summary>
        private double _distance;

        /// <summary>
        /// Backing field for <see cref="State"/>.
        /// </summary>
        private GreenHighPowerLaserState _state;

        /// <summary>
        /// Initializes new instance of <see cref="DefaultGreenHighPowerLaserTarget"/>.
        /// </summary>
        /// <param name="mode">Laser Mode.</param>
        /// <param name="distance">Distance.</param>
        public DefaultGreenHighPowerLaserTarget(GreenHighPowerLaserMode mode, double distance)
            : base(TargetType.GreenHighPowerLaser)
        {
            // Neither mode nor distance is validated. Any enum value and any double, including a
            // negative one, is accepted.
            LaserMode = mode;
            Distance = distance;
        }

        #region IGreenHighPowerLaserTarget

        /// <summary>
        /// Sets state of green high power laser.
        /// </summary>
        /// <param name="state">New state.</param>
        public void SetState(GreenHighPowerLaserState state)
        {
            // State can only be changed through SetState. Until it is called, State keeps the
            // enum's default value.
            State = state;
        }

        /// <summary>
        /// Gets or sets laser mode.
        /// </summary>
        public GreenHighPowerLaserMode LaserMode
        {
            get
            {
                return _laserMode;
            }

            set
            {
                _laserMode = value;
            }
        }

        /// <summary>
        /// Gets or sets distance in meter.
        /// </summary>
        public double Distance
        {
            get
            {
                return _distance;
            }

            set
            {
                _distance = value;
            }
        }

        /// <summary>
        /// Gets state of green high power laser.
        /// </summary>
        public GreenHighPowerLaserState State
        {
            get
            {
                return _state;
            }

            private set
            {
                _state = value;
            }
        }

        #endregion
    }
}
