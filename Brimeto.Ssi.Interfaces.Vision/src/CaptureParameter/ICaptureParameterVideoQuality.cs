namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Video quality capture parameter.
    /// </summary>
    public interface ICaptureParameterVideoQuality: IVideoCaptureParameter
    {
        /// <summary>
        /// Sets and returns the level quality that can be achieved in video capturing.
        /// </summary>
        double Quality { get; set; }
    }
}
