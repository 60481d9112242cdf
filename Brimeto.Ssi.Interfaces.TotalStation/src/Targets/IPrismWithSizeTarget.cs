namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Target interface for a prism target with size.
    /// </summary>
    public interface IPrismWithSizeTarget : IPrismAdvancedTarget
    {
        /// <summary>
        /// Gets or sets the target size.
        /// </summary>
        /// <value>Target size
        /// </value>
        double TargetSize { get; set; }
    }
}
