/*
 * Image format that only carries the format type chosen at construction.
 */
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Image
{
	public class ImageFormatBasic : IImageFormat
	{
		ImageFormatType _format;

		public ImageFormatBasic(ImageFormatType format)
		{
			_format = format;
		}

		public ImageFormatType FormatType {
			get { return _format; }
		}
	}
}
