/*
 * Carries six position and rotation values plus a trunnion value as one read-only record tagged
 * with the TelescopeRelativeToInstrument property type, so consumers holding the interface can
 * dispatch on that tag.
 */
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
	public class ImagePropertyExtrinsicTelescopeRelativeToInstrument : IImagePropertyExtrinsicTelescopeRelativeToInstrument
	{
		/// <summary>
		/// Trunnion defaults to 0.0 when omitted. Like the other six values, it is stored as given,
		/// with no range check.
		/// </summary>
		public ImagePropertyExtrinsicTelescopeRelativeToInstrument(double positionX, double positionY, double positionZ, double rotationX, double rotationY, double rotationZ, double trunnion = 0.0)
		{
			PositionX = positionX;
			PositionY = positionY;
			PositionZ = positionZ;
			RotationX = rotationX;
			RotationY = rotationY;
			RotationZ = rotationZ;
			Trunnion = trunnion;
		}

		public ImagingPropertyType ImagingPropertyType => ImagingPropertyType.TelescopeRelativeToInstrument;

		public double PositionX { get; private set; }

		public double PositionY { get; private set; }

		public double PositionZ { get; private set; }

		public double RotationX { get; private set; }

		public double RotationY { get; private set; }

		public double RotationZ { get; private set; }

		public double Trunnion { get; private set; }
	}
}
