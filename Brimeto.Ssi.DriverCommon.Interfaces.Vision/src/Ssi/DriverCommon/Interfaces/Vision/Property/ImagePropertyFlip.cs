/*
 * Wraps one FlipType value in an immutable object tagged as the Flip imaging property, so it can
 * be passed around like the other image properties.
 */
using Brimeto.Ssi.Interfaces.Vision.Property;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
	public class ImagePropertyFlip : IImagePropertyFlip
	{
		public ImagePropertyFlip(FlipType flipType)
		{
			FlipType = flipType;
		}

		public ImagingPropertyType ImagingPropertyType => ImagingPropertyType.Flip;

		public FlipType FlipType { get; private set; }
	}
}
