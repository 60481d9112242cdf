/*
 * Stores six Edm position and rotation values, passed once to the constructor, and tags the object
 * with the EdmRelativeToTelescope property type so consumers of the shared property interface can
 * pick it out.
 */
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
	public class ImagePropertyExtrinsicEdmRelativeToTelescope : IImagePropertyExtrinsicEdmRelativeToTelescope
	{
		/// <summary>
		/// Values are stored unchecked, and the setters are private, so the values cannot change
		/// after construction.
		/// </summary>
		public ImagePropertyExtrinsicEdmRelativeToTelescope(double edmPositionX, double edmPositionY, double edmPositionZ, double edmRotationX, double edmRotationY, double edmRotationZ)
		{
			EdmPositionX = edmPositionX;
			EdmPositionY = edmPositionY;
			EdmPositionZ = edmPositionZ;
			EdmRotationX = edmRotationX;
			EdmRotationY = edmRotationY;
			EdmRotationZ = edmRotationZ;
		}

		public ImagingPropertyType ImagingPropertyType => ImagingPropertyType.EdmRelativeToTelescope;

		public double EdmPositionX { get; private set; }

		public double EdmPositionY { get; private set; }

		public double EdmPositionZ { get; private set; }

		public double EdmRotationX { get; private set; }

		public double EdmRotationY { get; private set; }

		public double EdmRotationZ { get; private set; }
	}
}
