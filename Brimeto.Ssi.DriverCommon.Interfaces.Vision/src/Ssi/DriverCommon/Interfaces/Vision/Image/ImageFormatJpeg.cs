/*
 * JPEG image format with a quality value limited to the range 0 to 1.
 */
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Image
{
	public class ImageFormatJpeg : IImageFormatJpeg
	{
		/// <summary>
		/// The default quality is stored without the 0 to 1 check the setter applies.
		/// </summary>
		public ImageFormatJpeg(double defaultQuality)
		{
			_quality = defaultQuality;
		}

		double _quality;

		public double Quality {
			get { return _quality; }
			// Inclusive range: 0 and 1 are accepted, while -0.1 or 1.5 throw ArgumentException.
			set {
				if(value < 0d)
					throw new System.ArgumentException("Quality must not be smaller than 0.");
				if(value > 1d)
					throw new System.ArgumentException("Quality must not be bigger than 1.");
				
				_quality = value;
			}
		}

		public ImageFormatType FormatType
		{
			get { return ImageFormatType.Jpeg; }
		}
	}
}
