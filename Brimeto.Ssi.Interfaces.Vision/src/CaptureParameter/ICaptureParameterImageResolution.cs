using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Image resolution capture parameter.
    /// </summary>
    public interface ICaptureParameterImageResolution: IImageCaptureParameter, IPanoramicCaptureParameter
    {
        /// <summary>
        /// Returns the all available resolutions.
        /// </summary>
        /// <returns>Returns all available resolutions.</returns>
        IEnumerable<Resolution> ListSupportedResolutions();

        /// <summary>
        /// Returns whether or not the resolution type is supported.
        /// </summary>
        /// <param name="imageResolution">Resolution to check.</param>
        /// <returns>Returns True when the resolution type is supported.</returns>
        bool IsSupported(Resolution imageResolution);

        /// <summary>
        /// Sets and returns the Image Resolution.
        /// </summary>        
        Resolution Resolution { get; set; }

    }
}
