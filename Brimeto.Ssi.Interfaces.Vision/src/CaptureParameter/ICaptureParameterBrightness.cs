namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Brightness capture parameter
    /// </summary>
    public interface ICaptureParameterBrightness: IGeneralCaptureParameter
    {
        /// <summary>
        /// Returns the supported minimal brightness value.
        /// </summary>        
        int MinBrightness { get; }

        /// <summary>
        /// Returns the supported maximal brightness value.
        /// </summary>                                          
        int MaxBrightness { get; }

        /// <summary>
        /// Sets and returns the brightness.
        /// </summary>        
        int Brightness { get; set; }

    }
}
