namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default High Power Laser Target.
    /// </summary>
    public class DefaultDirectReflexHighPowerLaserTarget : DefaultDirectReflexTarget, IDirectReflexHighPowerLaserTarget
    {
        /// <summary>
        /// Backing field for <see cref="LaserOffset"/>.
        /// </summary>
        private double _laserOffset;

        /// <summary>
        /// Initializes new instance of <see cref="DefaultDirectReflexHighPowerLaserTarget"/>.
        /// </summary>
        /// <param name="laserOffset">Laser offset.</param>
        public DefaultDirectReflexHighPowerLaserTarget(double laserOffset)
            : base(TargetType.DirectReflexHighPowerLaserTarget)
        {
            // The offset is fixed at construction because the setter is private. Any double is
            // accepted, including zero and negative values.
            LaserOffset = laserOffset;
        }

        #region IDirectReflexHighPowerLaserTarget

        /// <summary>
        /// Gets laser offset.
        /// </summary>
        public double LaserOffset
        {
            get
            {
                return _laserOffset;
            }

            private set
            {
                _laserOffset = value;
            }
        }

        #endregion
    }
}
