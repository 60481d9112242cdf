using System;

namespace Brimeto.Ssi.Interfaces.Vision.Image
{
	/// <summary>
	/// Description of ImageUpdateEventArgs.
	/// </summary>
	public class ImageUpdateEventArgs : EventArgs
	{
		/// <summary>
		/// Wraps a finished still capture for image update handlers.
		/// </summary>
		public ImageUpdateEventArgs(IImageCapture image)
		{
			Image = image;
		}
		public IImageCapture Image { get; private set; }
	}

	/// <summary>
	/// Fixed set of named image sizes; the private constructor means only the static instances
	/// below exist, so they can be compared by reference.
	/// </summary>
	public class Resolution
	{
		private readonly string _name;

		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>The width.</value>
		public int Width { get; private set; }

		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>The height.</value>
		public int Height { get; private set; }

		/// <summary>
		/// Private so callers must pick one of the predefined resolutions.
		/// </summary>
		private Resolution(string name, int width, int height)
		{
			_name = name;
			Width = width;
			Height = height;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="Brimeto.Ssi.Interfaces.Vision.Image.Resolution"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current <see cref="Brimeto.Ssi.Interfaces.Vision.Image.Resolution"/>.
		/// </returns>
		public override string ToString()
		{
			// Example: EightMP3296x2472 prints as "8 MP 3296 x 2472".
			return string.Format("{0} {1} x {2}", _name, Width, Height);
		}

		/// <summary>
		/// Definition of the 8 megapixel resolution
		/// </summary>
		public static readonly Resolution EightMP3296x2472 = new Resolution("8 MP", 3296, 2472);

		/// <summary>
		/// Definition of the 5 megapixel resolution
		/// </summary>
		public static readonly Resolution FiveMP2592x1944 = new Resolution("5 MP", 2592, 1944);

		/// <summary>
		/// Definition of the qxga resolution
		/// </summary>
		public static readonly Resolution QXGA2048x1536 = new Resolution("QXGA", 2048, 1536);

		/// <summary>
		/// Definition of the xga resolution
		/// </summary>
		public static readonly Resolution XGA1024x768 = new Resolution("XGA", 1024, 768);

		/// <summary>
		/// A quarter of the XGA pixel count: each side halved, 1024x768 becomes 512x384.
		/// </summary>
		public static readonly Resolution XGA4TH512x384 = new Resolution("XGA 1/4", 512, 384);

		/// <summary>
		/// A sixteenth of the XGA pixel count: each side quartered, 1024x768 becomes 256x192.
		/// </summary>
		public static readonly Resolution XGA16TH256x192 = new Resolution("XGA 1/16", 256, 192);

		/// <summary>
		/// Definition of the wvga resolution
		/// </summary>
		public static readonly Resolution WVGA752x480 = new Resolution("WVGA", 752, 480);

		/// <summary>
		/// A quarter of the WVGA pixel count: 752x480 halved on each side gives 376x240.
		/// </summary>
		public static readonly Resolution WVGA4TH376x240 = new Resolution("WVGA 1/4", 376, 240);

		/// <summary>
		/// Named as a sixteenth of WVGA, but the width is 184, not 752/4 = 188.
		/// </summary>
		public static readonly Resolution WVGA16TH184x120 = new Resolution("WVGA 1/16", 184, 120);

		/// <summary>
		/// Definition of vga resolution
		/// </summary>
		public static readonly Resolution VGA640x480 = new Resolution("VGA", 640, 480);

		/// <summary>
		/// A quarter of the VGA pixel count: 640x480 halved on each side.
		/// </summary>
		public static readonly Resolution QVGA320x240 = new Resolution("QVGA", 320, 240);

		/// <summary>
		/// A sixteenth of the VGA pixel count: 640x480 quartered on each side.
		/// </summary>
		public static readonly Resolution QQVGA160x120 = new Resolution("QQVGA", 160, 120);
	}
}
