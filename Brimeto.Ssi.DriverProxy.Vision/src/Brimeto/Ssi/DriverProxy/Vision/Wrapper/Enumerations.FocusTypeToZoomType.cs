namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper
{
    /// <summary>Supported focus types.</summary>
    public enum FocusTypeProxy
    {
        /// <summary>Automatic focus.</summary>
        FT_Automatic,
        /// <summary>Focus set to the defined distance.</summary>
        FT_Distance
    };

    /// <summary>Supported frame decoder types.</summary>
    public enum FrameDecoderTypeProxy
    {
        /// <summary>
        /// FDT_UNKNOWN is 0, so it is the default value of an unset field of this type.
        /// </summary>
        FDT_UNKNOWN,
        FDT_H264,
        FDT_JPEG
    };

    /// <summary>Supported frame rates in frames per second.</summary>
    public enum FrameRateProxy
    {
        /// <summary>
        /// Each value equals its frames per second, so a cast gives the rate, e.g. (int)FR_Fps15 is
        /// 15. The values have gaps, so stepping by one leaves the defined set, and
        /// default(FrameRateProxy) is 0, which names no member.
        /// </summary>
        FR_Fps01 = 1,
        FR_Fps03 = 3,
        FR_Fps05 = 5,
        FR_Fps10 = 10,
        FR_Fps15 = 15,
        FR_Fps20 = 20,
        FR_Fps25 = 25
    };

    /// <summary>Different supported Image format types.</summary>
    public enum ImageFormatTypeProxy
    {
        /// <summary>jpeg.</summary>
        IFT_Jpeg,
        /// <summary>bitmap.</summary>
        IFT_Bmp,
        /// <summary>rgba (32 bit per pixel, no header information).</summary>
        IFT_RgbaPixels32NoHeader,
        /// <summary>RGB tiff.</summary>
        IFT_RGB_Tiff,
        /// <summary>raw.</summary>
        IFT_Raw,
        /// <summary>H264</summary>
        IFT_H264
    };

    /// <summary>Different supported Imaging property types.</summary>
    public enum ImagingPropertyTypeProxy
    {
        /// <summary>Instrument serial number</summary>
        IPT_SerialNumber = 0,
        /// <summary>Camera ID</summary>
        IPT_CameraID,
        /// <summary>Scope and image orientation</summary>
        IPT_Orientation,
        /// <summary>Calibration date</summary>
        IPT_CalibrationDate,
        /// <summary>Camera calibration data</summary>
        IPT_Calibration,
        /// <summary>Lens type</summary>
        IPT_Lens,
        /// <summary>
        /// Members after IPT_SerialNumber count up from 0 in order, so IPT_JpegSettings is 6.
        /// Inserting or reordering a member shifts every later value, which changes any stored or
        /// passed number.
        /// </summary>
        IPT_JpegSettings,
        /// <summary>Current camera aperture</summary>
        IPT_Aperture,
        /// <summary>Current camera exposure</summary>
        IPT_Exposure,
        /// <summary>
        /// IPT_Flip is 9 by position, and it moves if any member above it is added or removed.
        /// </summary>
        IPT_Flip,
        /// <summary>White balance</summary>
        IPT_WhiteBalance,
        /// <summary>Exposure compensation</summary>
        IPT_ExposureCompensation,
        /// <summary>Camera intrinsic calibration parameters</summary>
        IPT_Intrinsic,
        /// <summary>Distortion correction</summary>
        IPT_Distortion,
        /// <summary>Intrinsic calibration parameters for the currently displayed image</summary>
        IPT_IntrinsicImage,
        /// <summary>Camera specs</summary>
        IPT_CameraSpecs,
        /// <summary>Camera rotation relative to telescope</summary>
        IPT_CameraRelativeToTelescope,
        /// <summary>Telescope rotation relative to instrument</summary>
        IPT_TelescopeRelativeToInstrument,
        /// <summary>EDM rotation relative to telescope</summary>
        IPT_EdmRelativeToTelescope,
        /// <summary>Slope distance</summary>
        IPT_SlopeDistance,
        /// <summary>Camera digital zoom step</summary>
        IPT_DigitalZoomStep,
        /// <summary>Camera optical zoom step</summary>
        IPT_OpticalZoomStep
    };

    /// <summary>Different supported state of panorama camera</summary>
    public enum PanoramaStateProxy
    {
        /// <summary>no panorama running</summary>
        Panorama_NotRunning,
        /// <summary>Panorama running</summary>
        Panorama_Running
    };

    /// <summary>Different supported strategies for panorama path</summary>
    public enum PathStrategyTypeProxy
    {
        /// <summary>Speed</summary>
        PST_Speed,
        /// <summary>Quality</summary>
        PST_Quality
    };

    /// <summary>This enum defines the currently supported camera resolution modes.</summary>
    public enum ResolutionProxy
    {
        /// <summary>Resolution - 5 MP.</summary>
        R_FiveMP,
        /// <summary>Resolution - QXGA.</summary>	
        R_QXGA,
        /// <summary>Resolution - XGA.</summary>	
        R_XGA,
        /// <summary>Resolution - XGA 4TH.</summary>	
        R_XGA4TH,
        /// <summary>Resolution - XGA 16TH.</summary>	
        R_XGA16TH,
        /// <summary>Resolution - WVGA752x480 (752x480)</summary>	
        R_WVGA752x480,
        /// <summary>Resolution - WVGA4TH376x240 (376x240)</summary>
        R_WVGA4TH376x240,
        /// <summary>Resolution - WVGA16TH184x120 (184x120)</summary>
        R_WVGA16TH184x120,
        /// <summary>Resolution - VGA</summary>	
        R_VGA,
        /// <summary>Resolution - QQVGA160x120</summary>
        R_QQVGA160x120,
        /// <summary>Resolution - QVGA320x240</summary>
        R_QVGA320x240,
        /// <summary>Resolution - HD 1280x720</summary>
        R_HD_1280_720,
        /// <summary>Resolution - FULLHD 1920x1080</summary>
        R_FULLHD_1920_1080
    };

    /// <summary>Supported white balance types</summary>
    public enum WhiteBalanceTypeProxy
    {
        /// <summary>automatic</summary>
        WBT_Automatic,
        /// <summary>daylight</summary>
        WBT_Daylight,
        /// <summary>light bulb</summary>
        WBT_LightBulb,
        /// <summary>neon</summary>
        WBT_Neon,
        /// <summary>cloudy</summary>
        WBT_Cloudy,
        /// <summary>simple automatic</summary>
        WBT_AutomaticSimple
    };

    /// <summary>Supported zoom types</summary>
    public enum ZoomTypeProxy
    {
        /// <summary>incremental zoom</summary>
        ZT_Incremental,
        /// <summary>variable zoom</summary>
        ZT_Variable
    };
}
