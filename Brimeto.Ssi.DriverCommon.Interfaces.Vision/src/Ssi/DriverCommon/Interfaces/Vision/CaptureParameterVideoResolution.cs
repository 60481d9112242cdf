/*
 * Holds the video resolution together with the resolutions offered for it; IsSupported tests a
 * candidate against that list, while the Resolution property keeps the current value.
 */
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
	public class CaptureParameterVideoResolution : ICaptureParameterVideoResolution
	{
		/// <summary>
		/// Kept as the given sequence, not copied, so ListSupportedResolutions and IsSupported see
		/// it as it stands at each call, and Contains enumerates it again every time.
		/// </summary>
		private readonly IEnumerable<Resolution> supportedResolutions;
		private Resolution resolution;

		public CaptureParameterVideoResolution(IEnumerable<Resolution> supportedResolutions, Resolution defaultResolution)
		{
			this.supportedResolutions = supportedResolutions;
			Resolution = defaultResolution;
		}

		public CaptureParameterType Type => CaptureParameterType.VideoResolution;

		public IEnumerable<Resolution> ListSupportedResolutions()
		{
			return supportedResolutions;
		}

		public bool IsSupported(Resolution videoResolution)
		{
			return ListSupportedResolutions().Contains(videoResolution);
		}

        public Resolution Resolution
        {
	        get => resolution;
	        set => resolution = value;
        }
	}
}
