using System.Collections.Generic;
using System.IO;
using Brimeto.Ssi.Interfaces.Files;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.Interfaces.Vision
{
	/// <summary>
	/// Interface to a panoramic file
	/// for XML versions later than 1.7.4.
	/// </summary>
	public interface IPanoramaFileInfo : IFileInfo
	{
		/// <summary>
		/// Returns panorama index (unique identifier of the panorama in the OIB recording).
		/// </summary>
		int PanoramaId { get; }

		/// <summary>
		/// Returns number of images/captures in the panorama.
		/// </summary>
		int NumberOfCaptures { get; }

		/// <summary>
		/// Returns panoramic thumbnail associated with the panorama.
		/// </summary>
		/// <param name="id">Thumbnail id.</param>
		/// <returns>A thumbnail as a stream.</returns>
		Stream Thumbnail(int id);

		/// <summary>
		/// Returns Capture parameters associated with the request for panorama capture.
		/// </summary>
		/// <returns> List of <see cref="ICaptureParameter"/></returns>
		IEnumerable<ICaptureParameter> PanoramaParameter { get; }
	}
}
