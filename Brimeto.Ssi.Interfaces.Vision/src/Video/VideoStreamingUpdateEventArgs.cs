/*
 * Event payload carrying one IImagePropertyCapture for a video streaming update; the constructor
 * sets it, and the private setter keeps it unchanged from outside.
 */
using System;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.Interfaces.Vision.Video
{
	/// <summary>
	/// Description of VideoStreamingUpdateEventArgs.
	/// </summary>
	public class VideoStreamingUpdateEventArgs : EventArgs
	{
		public VideoStreamingUpdateEventArgs(IImagePropertyCapture imageCapture)
		{
			Image = imageCapture;
		}

		public IImagePropertyCapture Image { get; private set; }
	}

}
