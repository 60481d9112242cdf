namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Sharpness capture parameter.
    /// </summary>
    public interface ICaptureParameterSharpness: IGeneralCaptureParameter
    {
        /// <summary>
        /// Returns the maximum supported sharpness value.
        /// </summary>
        int MaxSharpnessValue { get; }

        /// <summary>
        /// Sets and returns the sharpness modifier.
        /// </summary>
        int SharpnessModifier { get; set; }
    }
}
