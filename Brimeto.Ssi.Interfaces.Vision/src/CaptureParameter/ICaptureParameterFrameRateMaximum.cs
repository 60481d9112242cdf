using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.Video;

namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Maximum frame rate capture parameter.
    /// </summary>
    public interface ICaptureParameterFrameRateMaximum: IVideoCaptureParameter
    {
        /// <summary>
        /// Returns all available frame rates.
        /// </summary>        
        IEnumerable<FrameRate> ListSupportedFrameRates();

        /// <summary>
        /// Returns whether or not the frame rate is supported.
        /// </summary>
        /// <param name="frameRate">The frame rate to check.</param>        
        bool IsSupported(FrameRate frameRate);

        /// <summary>
        /// Sets and returns the maximum frame rate.
        /// </summary>
        FrameRate FrameRateMaximum { get; set; }
    }
}
