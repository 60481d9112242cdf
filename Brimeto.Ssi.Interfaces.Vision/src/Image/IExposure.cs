namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// Defines members for image exposure.
    /// </summary>
    public interface IExposure
    {
        /// <summary>
        /// Returns the exposures type.
        /// </summary>     
        ExposureType ExposureType { get; }
    }
}
