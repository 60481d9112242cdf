namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default DR-target.
    /// </summary>
    public class DefaultDirectReflexTarget : DefaultTargetBase, IDirectReflexTarget
    {
        /// <summary>
        /// Backing field for <see cref="UseLaserPointer"/>.
        /// </summary>
        private bool _useLaserPointer;

        /// <summary>
        /// Backing field for <see cref="IsLaserSupported"/>.
        /// </summary>
        private bool _isLaserSupported;

        /// <summary>
        /// Initializes new instance of <see cref="DefaultDirectReflexTarget"/>.
        /// </summary>
        public DefaultDirectReflexTarget()
            : this(TargetType.DirectReflex)
        {
        }

        /// <summary>
        /// Initializes new instance of <see cref="DefaultDirectReflexTarget"/>.
        /// </summary>
        internal DefaultDirectReflexTarget(TargetType type)
            : this(type, true)
        {
        }

        /// <summary>
        /// Initializes new instance of <see cref="DefaultDirectReflexTarget"/>.
        /// </summary>
        public DefaultDirectReflexTarget(bool isLaserSupported)
            : this(TargetType.DirectReflex, isLaserSupported)
        {
        }

        /// <summary>
        /// Initializes new instance of <see cref="DefaultDirectReflexTarget"/>.
        /// </summary>
        internal DefaultDirectReflexTarget(TargetType type, bool isLaserSupported)
            : base(type)
        {
            // The public constructors pass TargetType.DirectReflex. The internal ones let derived
            // targets supply their own type. With no flag given, laser support defaults to true.
            IsLaserSupported = isLaserSupported;
        }

        /// <summary>
        /// Gets or sets flag, indicating whether to use the laser pointer or not.
        /// </summary>
        public bool UseLaserPointer
        {
            get
            {
                return _useLaserPointer;
            }

            set
            {
                // The setter does not check IsLaserSupported, so this flag can be true while
                // IsLaserSupported is false.
                _useLaserPointer = value;
            }
        }

        /// <summary>
        /// Gets or sets flag, indicating whether laser is supported or not.
        /// </summary>
        public bool IsLaserSupported
        {
            get
            {
                return _isLaserSupported;
            }

            set
            {
                // This has a public setter, so laser support can change after construction.
                _isLaserSupported = value;
            }
        }
    }
}
