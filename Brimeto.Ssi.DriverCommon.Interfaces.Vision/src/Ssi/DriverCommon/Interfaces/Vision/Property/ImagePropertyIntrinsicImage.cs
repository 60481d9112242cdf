/*
 * Records a source area, given by its column, row, width and height in pixels, together with an
 * image width and height, as a read-only record tagged with the IntrinsicImage property type.
 */
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
	public class ImagePropertyIntrinsicImage : IImagePropertyIntrinsicImage
	{
		/// <summary>
		/// The parameter order differs from the property order below: the four source values come
		/// first, then the image width and height.
		/// </summary>
		public ImagePropertyIntrinsicImage(int sourceColumnInPixel, int sourceRowInPixel, int sourceWidthInPixel, int sourceHeightInPixel, int imageWidth, int imageHeight)
		{
			SourceColumnInPixel = sourceColumnInPixel;
			SourceRowInPixel = sourceRowInPixel;
			SourceWidthInPixel = sourceWidthInPixel;
			SourceHeightInPixel = sourceHeightInPixel;
			ImageWidth = imageWidth;
			ImageHeight = imageHeight;
		}

		public ImagingPropertyType ImagingPropertyType => ImagingPropertyType.IntrinsicImage;

		public int ImageWidth { get; private set; }

		public int ImageHeight { get; private set; }

		public int SourceColumnInPixel { get; private set; }

		public int SourceRowInPixel { get; private set; }

		public int SourceWidthInPixel { get; private set; }

		public int SourceHeightInPixel { get; private set; }
	}
}
