using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// White balance capture parameter.
    /// </summary>
    public interface ICaptureParameterWhiteBalance: IGeneralCaptureParameter
    {
        /// <summary>
        /// Returns available white balance types.
        /// </summary>
        IEnumerable<WhiteBalanceType> ListSupportedWhiteBalanceTypes();

        /// <summary>
        /// Returns whether or not the white balance type is supported.
        /// </summary>
        /// <param name="whiteBalanceType">White balance type to check</param>
        /// <returns>Returns True when the white balance type is supported.</returns>
        bool IsSupported(WhiteBalanceType whiteBalanceType);

        /// <summary>
        /// Sets and returns the White Balance type.
        /// </summary>        
        WhiteBalanceType WhiteBalanceType { get; set; }
    }
}
