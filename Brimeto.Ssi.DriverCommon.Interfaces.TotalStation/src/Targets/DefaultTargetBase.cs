namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Base class for default targets.
    /// </summary>
    public abstract class DefaultTargetBase : ITarget
    {
        /// <summary>
        /// Backing field for <see cref="TargetType" />.
        /// </summary>
        private TargetType _type;

        /// <summary>
        /// Initializes new instance of <see cref="DefaultTargetBase"/>.
        /// </summary>
        /// <param name="type"><see cref="TargetType" />.</param>
        protected DefaultTargetBase(TargetType type)
        {
            // The type is fixed at construction because the setter is private. Subclasses pass
            // their own TargetType value up the chain.
            TargetType = type;
        }

        #region ITarget

        /// <summary>
        /// Gets <see cref="TargetType" />.
        /// </summary>
        public TargetType TargetType
        {
            get
            {
                return _type;
            }

            private set
            {
                _type = value;
            }
        }

        #endregion
    }
}
