using System;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Contains the event data for estimating scanning status.
    /// </summary>
    public class ScanStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Construct an event argument for estimating scanning status event.
        /// </summary>
        public ScanStatusEventArgs()
        {
            // These defaults match the progress event: no estimate and zero progress.
            Estimate = null;
            PercentageDone = 0;
        }

        /// <summary>
        /// Construct an event argument for estimating scanning status event.
        /// </summary>
        /// <param name="scanEstimate">Estimate object containing information about the scanning status.</param>
        /// <param name="percentage">Volume scanned points from total number of points</param>
        public ScanStatusEventArgs(IScanEstimate scanEstimate, double percentage)
        {
            // A null estimate is rejected here. The percentage-only constructor is the way to
            // report progress without one.
            if (scanEstimate == null)
                throw new System.ArgumentNullException("scanEstimate", "Use another constructor");

            // The value must be a fraction from 0 to 1 with both ends allowed. For example, 0.5 is
            // half done, while 50 throws ArgumentOutOfRangeException.
            if (percentage < 0 || percentage > 1)
                throw new System.ArgumentOutOfRangeException("percentage", "Should be between 0 and 1");

            // Values are assigned only after both checks pass.
            Estimate = scanEstimate;
            PercentageDone = percentage;
        }

        /// <summary>
        /// Construct an event argument for estimating scanning status event.
        /// </summary>
        /// <param name="percentage">Volume scanned points from total number of points</param>
        public ScanStatusEventArgs(double percentage)
        {
            // The range rule is the same as in the two-argument constructor, and Estimate is left
            // null.
            if (percentage < 0 || percentage > 1)
                throw new System.ArgumentOutOfRangeException("percentage", "Should be between 0 and 1");

            Estimate = null;
            PercentageDone = percentage;
        }

        /// <summary>
        /// Gets incoming <see cref="IScanEstimate"/>.
        /// </summary>
        /// <value>Estimate object containing information about the scanning status.</value>
        public IScanEstimate Estimate { get; private set; }

        /// <summary>
        /// Gets volume percentage of points scanned.
        /// </summary>
        /// <value>Volume scanned points from total number of points.</value>
        public double PercentageDone { get; private set; }
    }
}
