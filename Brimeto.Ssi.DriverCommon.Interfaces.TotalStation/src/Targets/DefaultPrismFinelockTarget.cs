namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default Finelock Prism target.
    /// </summary>
    public class DefaultPrismFinelockTarget : DefaultPrismTarget, IPrismFinelockTarget
    {
        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrismFinelockTarget"/>.
        /// </summary>
        public DefaultPrismFinelockTarget()
            : base(TargetType.PrismFinelock)
        {
        }
    }
}
