/*
 * Groups a LensType with an angular magnification, four symmetric coefficients and row and column
 * asymmetric coefficients into one read-only record tagged with the Distortion property type.
 */
using Brimeto.Contracts.SpatialImaging;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
	public class ImagePropertyIntrinsicDistortion : IImagePropertyIntrinsicDistortion
	{
		/// <summary>
		/// All eight values are stored as passed. The class applies no distortion itself and does
		/// not check that the coefficients suit the given lens type.
		/// </summary>
		public ImagePropertyIntrinsicDistortion(LensType lens, double angularMagnification, double symmetric2, double symmetric4, double symmetric6, double symmetric8, double asymmetricRow, double asymmetricCol)
		{
			Lens = lens;
			AngularMagnification = angularMagnification;
			Symmetric2 = symmetric2;
			Symmetric4 = symmetric4;
			Symmetric6 = symmetric6;
			Symmetric8 = symmetric8;
			AsymmetricRow = asymmetricRow;
			AsymmetricCol = asymmetricCol;
		}

		public ImagingPropertyType ImagingPropertyType => ImagingPropertyType.Distortion;

		public LensType Lens { get; private set; }

		public double AngularMagnification { get; private set; }

		public double Symmetric2 { get; private set; }

		public double Symmetric4 { get; private set; }

		public double Symmetric6 { get; private set; }

		public double Symmetric8 { get; private set; }

		public double AsymmetricRow { get; private set; }

		public double AsymmetricCol { get; private set; }
	}
}
