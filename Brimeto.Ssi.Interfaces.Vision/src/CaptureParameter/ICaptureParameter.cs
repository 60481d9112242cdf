namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Common interface for all parameters.
    /// </summary>
    public interface ICaptureParameter
    {
        /// <summary>
        /// Returns the type.
        /// </summary>            
        CaptureParameterType Type { get; }        
    }
}
