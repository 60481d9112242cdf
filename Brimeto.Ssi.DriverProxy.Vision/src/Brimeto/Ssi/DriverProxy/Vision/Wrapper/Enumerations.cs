/*
 * Native-side enumerations that the bridge maps to and from public types, as CaptureTypeProxy is
 * used by CaptureTypeMap.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper
{
    public enum CameraFeatureTypeProxy
    {
        /// <summary>
        /// The first member of each enum is set to 0 and the rest count up by one in order, so
        /// CPT_ImageFormat is 6.
        /// </summary>
        CFT_Image=0,
        CFT_Panorama,
        CFT_Video,
        CFT_Focus,
    }

    public enum CameraInformationProxy
    {
        CI_Default=0,
        CI_Tele,
        CI_Measure,
        CI_Overview,
        CI_Panorama,
        CI_Plummet,
    }

    public enum CaptureParameterTypeProxy
    {
        /// <summary>
        /// Inserting or reordering members changes the numbers of every member that follows.
        /// </summary>
        CPT_Focus=0,
        CPT_WhiteBalance,
        CPT_Brightness,
        CPT_Sharpness,
        CPT_VideoDigitalZoom,
        CPT_OpticalZoom,
        CPT_ImageFormat,
        CPT_Frame,
        CPT_ImageResolution,
        CPT_VideoResolution,
        CPT_FrameRateMaximum,
        CPT_VideoQuality,
        CPT_PanoramaOverlap,
    }

    public enum CaptureTypeProxy
    {
        CT_Image=0,
    }

    public enum EncodingProxy
    {
        E_None=0,
        E_H264,
    }

    public enum ExposureTypeProxy
    {
        ET_Automatic=0,
        ET_Manual,
    }

    public enum FlipTypeProxy
    {
        FT_NotFlipped=0,
        FT_HorizontalAndVertical,
    }

    public enum FocusStateProxy
    {
        FS_Idle=0,
        FS_Focusing,
    }
}
