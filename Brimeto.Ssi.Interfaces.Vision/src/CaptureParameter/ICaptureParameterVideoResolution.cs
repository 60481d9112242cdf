using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Video resolution capture parameter.
    /// </summary>
    public interface ICaptureParameterVideoResolution: IVideoCaptureParameter
    {
        /// <summary>
        /// Returns the all available resolutions.
        /// </summary>
        IEnumerable<Resolution> ListSupportedResolutions();

        /// <summary>
        /// Returns whether or not the resolution type is supported.
        /// </summary>
        /// <param name="videoResolution">Resolution to check.</param>
        /// <returns>Returns True when the resolution type is supported.</returns>
        bool IsSupported(Resolution videoResolution);

        /// <summary>
        /// Sets and returns the Video Resolution.
        /// </summary>        
        Resolution Resolution { get; set; }
    }
}
