using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Utilities.Frame;
using Brimeto.Ssi.Interfaces.Utilities.Types;

namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Frame capture parameter
    /// </summary>
    public interface ICaptureParameterFrame: IPanoramicCaptureParameter
    {
        /// <summary>
        /// Returns all available frame types.
        /// </summary>        
        IEnumerable<FrameType> ListAllFrameTypes();

        /// <summary>
        /// Creates a frame type.
        /// </summary>
        /// <param name="frameType">The frame type.</param>  
        /// <returns>Returns the frame in a specific ICR.</returns> 
        IFrame CreateFrame(FrameType frameType);

        /// <summary>
        /// Sets and returns the frame.
        /// </summary>  
        IFrame Frame { get; set; }

    }
}
