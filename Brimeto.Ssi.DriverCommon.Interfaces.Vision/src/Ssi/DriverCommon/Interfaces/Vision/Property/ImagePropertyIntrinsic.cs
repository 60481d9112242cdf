/*
 * Holds an image's pixel width and height with its principal distance and principal point, all in
 * pixels, as a read-only record tagged with the Intrinsic property type.
 */
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
	public class ImagePropertyIntrinsic : IImagePropertyIntrinsic
	{
		/// <summary>
		/// Sizes are integers while the principal values are doubles, so the principal point may be
		/// fractional. None of the values is checked against the width or height.
		/// </summary>
		public ImagePropertyIntrinsic(int widthInPixel, int heightInPixel, double principalDistanceInPixel, double principalPointColumnInPixel, double principalPointRowInPixel)
		{
			WidthInPixel = widthInPixel;
			HeightInPixel = heightInPixel;
			PrincipalDistanceInPixel = principalDistanceInPixel;
			PrincipalPointColumnInPixel = principalPointColumnInPixel;
			PrincipalPointRowInPixel = principalPointRowInPixel;
		}

		public ImagingPropertyType ImagingPropertyType => ImagingPropertyType.Intrinsic;

		public int WidthInPixel { get; private set; }

		public int HeightInPixel { get; private set; }

		public double PrincipalDistanceInPixel { get; private set; }

		public double PrincipalPointColumnInPixel { get; private set; }

		public double PrincipalPointRowInPixel { get; private set; }
	}
}
