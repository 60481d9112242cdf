namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Types of the capture parameters.
    /// </summary>
    public enum CaptureParameterType
    {
        /// <summary>
        /// Each value names the kind of a capture parameter, matching the Type property that
        /// capture parameter interfaces return.
        /// </summary>
        WhiteBalance,
        Brightness,
        BrightnessReferenceWindow,
        Sharpness,
        DynamicRange,
        VideoDigitalZoom,
        OpticalZoom,
        ImageFormat,
        Frame,
        PanoramaResolution,
        PanoramaOverlap,
        ImageResolution,
        VideoResolution,
        VideoQuality,
        FrameRateMaximum,
        PanoramaExposureMode,
    }
}
