namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Dynamic range capture parameter.
    /// </summary>
    public interface ICaptureParameterDynamicRange: IImageCaptureParameter
    {
        /// <summary>
        /// Sets and returns the level of intensity detection that can be achieved in image capturing.
        /// </summary>
        DynamicRange DynamicRange { get; set; }
    }
}
