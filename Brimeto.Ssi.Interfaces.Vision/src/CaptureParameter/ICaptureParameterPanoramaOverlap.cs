namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Panorama overlap parameter
    /// </summary>
    public interface ICaptureParameterPanoramaOverlap: IPanoramicCaptureParameter
    {
        /// <summary>
        /// Sets or gets overlap in percent [0..99].
        /// </summary>            
        int Overlap { get; set; }

        /// <summary>
        /// Gets maximum of overlap in percent [0..99].
        /// </summary>
        int OverlapMaximum { get; }

        /// <summary>
        /// Gets minimum of overlap in percent [0..99].
        /// </summary>
        int OverlapMinimum { get; }
    }
}
