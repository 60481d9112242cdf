using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.Panorama;

namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Panorama exposure mode parameter
    /// </summary>
    public interface ICaptureParameterPanoramaExposureMode: IPanoramicCaptureParameter
    {
        /// <summary>
        /// Returns all available panorama exposure modes.
        /// </summary>
        /// <returns>All available panorama exposure modes</returns>
        IEnumerable<PanoramaExposureMode> ListSupportedExposureModes();

        /// <summary>
        /// Checks if specified exposure mode is supported.
        /// </summary>        
        bool IsSupported(PanoramaExposureMode exposureMode);

        /// <summary>
        /// Sets or returns panorama exposure mode.
        /// </summary>
        PanoramaExposureMode ExposureMode { get; set; }

    }
}
