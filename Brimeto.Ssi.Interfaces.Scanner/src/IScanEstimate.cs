using Brimeto.Ssi.Interfaces.Utilities.Time;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// A scan estimate object describes the status holding the time estimate, estimated points to be scanned, points yet to be scanned and the number of points already scanned.
    /// </summary>
    public interface IScanEstimate
    {
        /// <summary>
        /// Gets the current estimated time it will take to complete the scan for the current instrument and scan parameter configuration.
        /// </summary>
        ITimeEstimate TimeEstimate { get; }

        /// <summary>
        /// Gets the current estimated number of points that will remain to be scanned once the scan has started.
        /// </summary>
        /// <value>Estimated number of points to be scanned.</value>
        int PointsNumberRemaining { get; }

        /// <summary>
        /// Gets the current number of points already scanned.
        /// </summary>
        int PointsNumberScanned { get; }

        /// <summary>
        /// Gets the current predicted total number of points that will be collected once the scan is finished.
        /// </summary>
        /// <value>Predicted number of points.</value>
        int PointsNumberPredicted { get; }
    }
}
