using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.Panorama;

namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Panorama resolution parameter
    /// </summary>
    public interface ICaptureParameterPanoramaResolution: IPanoramicCaptureParameter
    {
        /// <summary>
        /// Returns all available panorama resolutions.
        /// </summary>
        /// <returns>All available panorama resolutions</returns>
        IEnumerable<PanoramaResolution> ListSupportedResolutions();

        /// <summary>
        /// Checks if specified panorama resolution is supported.
        /// </summary>        
        bool IsSupported(PanoramaResolution resolution);

        /// <summary>
        /// Sets or returns panorama resolution.
        /// </summary>
        PanoramaResolution Resolution { get; set; }
    }
}
