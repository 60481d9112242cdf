/*
 * Base for an image capture that adds pixel dimensions, an image stream and a format to the
 * property list kept by ImagePropertyCaptureBase, and reports its capture type as Image.
 */
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Image
{
	public abstract class ImageCaptureBase : ImagePropertyCaptureBase, IImageCapture
	{
		protected ImageCaptureBase(int width, int height, IEnumerable<IImagingProperty> cameraProperties) : base(cameraProperties)
		{
			Height = height;
			Width = width;
		}

		public int Width { get; private set; }

		public int Height { get; private set; }

		public abstract System.IO.Stream Stream { get; }

		public abstract ImageFormatType Format { get; }

		/// <summary>
		/// Overrides the PropertiesOnly default of the base class.
		/// </summary>
		public override CaptureType CaptureType
		{
			get { return CaptureType.Image; }
		}
	}
}
