namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default LongRange Prism target.
    /// </summary>
    public class DefaultPrismLongRangeTarget : DefaultPrismTarget, IPrismLongRangeTarget
    {
        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrismLongRangeTarget"/>.
        /// </summary>
        public DefaultPrismLongRangeTarget()
            : base(TargetType.PrismLongRange)
        {
        }
    }
}
