// Stand-in for the Brimeto SDK's vision interfaces that Brimeto.Ssi.Interfaces.Vision names and lacks; compiled into its
// assembly. Written from their callers and from the Brimeto.Ssi.DriverCommon.Interfaces.Vision classes that
// implement them.
using Brimeto.Contracts.SpatialImaging;

namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>A parameter of an image capture.</summary>
    public interface IImageCaptureParameter : ICaptureParameter
    {
    }

    /// <summary>A parameter of a panorama capture.</summary>
    public interface IPanoramicCaptureParameter : ICaptureParameter
    {
    }

    /// <summary>A parameter of a video stream.</summary>
    public interface IVideoCaptureParameter : ICaptureParameter
    {
    }

    /// <summary>A parameter that holds for images, panoramas and video alike.</summary>
    public interface IGeneralCaptureParameter : IImageCaptureParameter, IPanoramicCaptureParameter, IVideoCaptureParameter
    {
    }
}

namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>An exposure the camera chooses by itself.</summary>
    public interface IExposureAutomatic : IExposure
    {
    }
}

namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>The camera's interior orientation, in pixels.</summary>
    public interface IImagePropertyIntrinsic : IImagingProperty
    {
        int WidthInPixel { get; }

        int HeightInPixel { get; }

        double PrincipalDistanceInPixel { get; }

        double PrincipalPointColumnInPixel { get; }

        double PrincipalPointRowInPixel { get; }
    }

    /// <summary>The lens distortion of the camera.</summary>
    public interface IImagePropertyIntrinsicDistortion : IImagingProperty
    {
        LensType Lens { get; }

        double AngularMagnification { get; }

        double Symmetric2 { get; }

        double Symmetric4 { get; }

        double Symmetric6 { get; }

        double Symmetric8 { get; }

        double AsymmetricRow { get; }

        double AsymmetricCol { get; }
    }

    /// <summary>Where the image lies on the sensor, and its size.</summary>
    public interface IImagePropertyIntrinsicImage : IImagingProperty
    {
        int ImageWidth { get; }

        int ImageHeight { get; }

        int SourceColumnInPixel { get; }

        int SourceRowInPixel { get; }

        int SourceWidthInPixel { get; }

        int SourceHeightInPixel { get; }
    }

    public interface IImagePropertyCameraSpecs : IImagingProperty
    {
        double PixelSize { get; }
    }

    /// <summary>The camera's position and rotation relative to the telescope.</summary>
    public interface IImagePropertyExtrinsicCameraRelativeToTelescope : IImagingProperty
    {
        double CameraPositionX { get; }

        double CameraPositionY { get; }

        double CameraPositionZ { get; }

        double CameraRotationX { get; }

        double CameraRotationY { get; }

        double CameraRotationZ { get; }

        double HorizontalTrackerOffset { get; }

        double VerticalTrackerOffset { get; }
    }

    /// <summary>The telescope's position and rotation relative to the instrument.</summary>
    public interface IImagePropertyExtrinsicTelescopeRelativeToInstrument : IImagingProperty
    {
        double PositionX { get; }

        double PositionY { get; }

        double PositionZ { get; }

        double RotationX { get; }

        double RotationY { get; }

        double RotationZ { get; }

        double Trunnion { get; }
    }

    /// <summary>The distance meter's position and rotation relative to the telescope.</summary>
    public interface IImagePropertyExtrinsicEdmRelativeToTelescope : IImagingProperty
    {
        double EdmPositionX { get; }

        double EdmPositionY { get; }

        double EdmPositionZ { get; }

        double EdmRotationX { get; }

        double EdmRotationY { get; }

        double EdmRotationZ { get; }
    }
}
