namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Indicates the level of intensity detection that can be achieved in video and image capture.
    /// </summary>
    public enum DynamicRange
    {
        /// <summary>
        /// Level of intensity detection applied in video and image capture.
        /// </summary>
        Low,
        High
    }
}
