namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default Finelock LongRange Prism target.
    /// </summary>
    public class DefaultPrismFinelockLongRangeTarget : DefaultPrismTarget, IPrismFinelockLongRangeTarget
    {
        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrismFinelockLongRangeTarget"/>.
        /// </summary>
        public DefaultPrismFinelockLongRangeTarget()
            : base(TargetType.PrismFinelockLongrange)
        {
        }
    }
}
