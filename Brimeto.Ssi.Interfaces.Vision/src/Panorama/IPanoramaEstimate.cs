using Brimeto.Ssi.Interfaces.Utilities.Time;

namespace Brimeto.Ssi.Interfaces.Vision.Panorama
{
    /// <summary>
    /// Estimation of time of panorama capturing.
    /// </summary>
    public interface IPanoramaEstimate
    {
        /// <summary>
        /// Returns the progress in percent [0-100]%.
        /// </summary>
        int Progress { get; }

        /// <summary>
        /// Returns the estimation of time information.
        /// </summary>
        ITimeEstimate TimeEstimate { get; }

        /// <summary>
        /// Returns the total number of captures.
        /// </summary>
        int ImagesTotal { get; }

        /// <summary>
        /// Returns the currently completed number of captures.
        /// </summary>
        int ImagesCompleted { get; }
    }
}
