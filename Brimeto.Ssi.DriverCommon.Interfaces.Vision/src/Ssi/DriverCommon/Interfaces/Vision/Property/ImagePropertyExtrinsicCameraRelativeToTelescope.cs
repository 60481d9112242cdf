/*
 * Holds one fixed set of camera position, rotation and tracker offset values and reports itself as
 * the CameraRelativeToTelescope imaging property, so code that receives it through the property
 * interface can read ImagingPropertyType to learn its kind before reading the values.
 */
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
	public class ImagePropertyExtrinsicCameraRelativeToTelescope : IImagePropertyExtrinsicCameraRelativeToTelescope
	{
		/// <summary>
		/// Callers that leave out the two tracker offsets get 0.0 for each. No argument is checked
		/// or converted, so each value is stored exactly as passed.
		/// </summary>
		public ImagePropertyExtrinsicCameraRelativeToTelescope(double cameraPositionX, double cameraPositionY, double cameraPositionZ, double cameraRotationX, double cameraRotationY, double cameraRotationZ, double horizontalTrackerOffset = 0.0, double verticalTrackerOffset = 0.0)
		{
			CameraPositionX = cameraPositionX;
			CameraPositionY = cameraPositionY;
			CameraPositionZ = cameraPositionZ;
			CameraRotationX = cameraRotationX;
			CameraRotationY = cameraRotationY;
			CameraRotationZ = cameraRotationZ;
			HorizontalTrackerOffset = horizontalTrackerOffset;
			VerticalTrackerOffset = verticalTrackerOffset;
		}

		public ImagingPropertyType ImagingPropertyType => ImagingPropertyType.CameraRelativeToTelescope;

		public double CameraPositionX { get; private set; }

		public double CameraPositionY { get; private set; }

		public double CameraPositionZ { get; private set; }

		public double CameraRotationX { get; private set; }

		public double CameraRotationY { get; private set; }

		public double CameraRotationZ { get; private set; }

		public double HorizontalTrackerOffset { get; private set; }

		public double VerticalTrackerOffset { get; private set; }
	}
}
