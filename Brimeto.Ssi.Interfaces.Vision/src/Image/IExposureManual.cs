namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// Defines members for manual image exposure.
    /// </summary>
    public interface IExposureManual: IExposure
    {
        /// <summary>
        /// Returns the minimum of the expsoure range.
        /// </summary>
        double MinExposureMilliseconds { get; }

        /// <summary>
        /// Returns the maximum of the exposure range.
        /// </summary>
        double MaxExposureMilliseconds { get; }

        /// <summary>
        /// The expoure setting of the image.
        /// </summary>
        double Milliseconds { get; set; }
    }
}
