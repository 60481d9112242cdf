using System;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.Interfaces.Vision.Panorama
{
	/// <summary>
	/// Description of PanoramaUpdateEventArgs.
	/// </summary>
	public class PanoramaUpdateEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor that initializes the class with the provided parameters.
		/// </summary>
		public PanoramaUpdateEventArgs(ICapture capture, int index)
		{
			// Records which image of the panorama this capture belongs to, letting handlers report
			// progress.
			ImageIndex = index;
			Capture = capture;
		}

		/// <summary>
		/// Property holding the index of the processed image
		/// </summary>
		public int ImageIndex { get; private set; }

		/// <summary>		
		/// Property holding the capture of the processed image
		/// </summary>
		public ICapture Capture { get; private set; }
	}

	/// <summary>
	/// EventArgs for PanoramaStateChanged event
	/// </summary>
	public class PanoramaStateChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor that initializes the class with the provided parameter.
		/// </summary>
		public PanoramaStateChangedEventArgs(PanoramaState state)
		{
			// Holds the panorama state reached when the event was raised.
			State = state;
		}

		/// <summary>
		/// Read-only to handlers; only the constructor sets it.
		/// </summary>
		public PanoramaState State { get; private set; }
	}

	/// <summary>
	/// EventArgs for Panorama Status Update event
	/// </summary>
	public class PanoramaStatusUpdateEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor that initializes the class with the provided parameter.
		/// </summary>
		public PanoramaStatusUpdateEventArgs(IPanoramaEstimate estimate)
		{
			// Carries the current estimate so listeners can show progress without querying the
			// panorama feature.
			Estimate = estimate;
		}

		public IPanoramaEstimate Estimate { get; private set; }
	}

}
