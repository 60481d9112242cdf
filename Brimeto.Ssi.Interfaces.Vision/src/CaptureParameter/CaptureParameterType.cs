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

        /// <summary>
        /// Other names of the parameter types above, as their callers write them.
        /// </summary>
        CaptureParameterBrightness = Brightness,
        CaptureParameterFrame = Frame,
        PanoramicFrameInfo = Frame,
        CT_ImageResolution = ImageResolution,
        CT_WhiteBalance = WhiteBalance,
        DigitalZoomVideo = VideoDigitalZoom,
        MaximumFrameRate = FrameRateMaximum,
    }
}
