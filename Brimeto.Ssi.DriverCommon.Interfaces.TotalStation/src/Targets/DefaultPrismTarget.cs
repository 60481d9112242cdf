namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default Prism target.
    /// </summary>
    public class DefaultPrismTarget : DefaultTargetBase, IPrismTarget
    {
        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrismTarget"/>.
        /// </summary>
        public DefaultPrismTarget()
            : base(TargetType.Prism)
        {
        }

        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrismTarget"/>.
        /// </summary>
        /// <param name="type">Target type.</param>
        internal DefaultPrismTarget(TargetType type)
            : base(type)
        {
        }
    }
}
