using System;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Contains the event data for scanning progress.
    /// </summary>
    public class ScanProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Construct an event argument for scanning progress event.
        /// </summary>
        public ScanProgressEventArgs()
        {
            // With no estimate and no progress yet, Estimate is null and PercentageDone is 0.
            Estimate = null;
            PercentageDone = 0;
        }

        /// <summary>
        /// Construct an event argument for scanning progress event.
        /// </summary>
        /// <param name="scanEstimate">Estimate object containing information about the scanning status</param>
        /// <param name="percentage">Volume scanned points from total number of points</param>
        public ScanProgressEventArgs(IScanEstimate scanEstimate, double percentage)
        {
            // Callers without an estimate must use the percentage-only constructor, which stores
            // null on purpose.
            if (scanEstimate == null)
                throw new System.ArgumentNullException("scanEstimate", "Use another constructor.");

            // Percentage is a fraction, not a value out of 100. Both ends are included: 0 and 1
            // pass, 0.25 means a quarter done, and 25 throws.
            if (percentage < 0 || percentage > 1)
                throw new System.ArgumentOutOfRangeException("percentage", "Should be between 0 and 1.");

            // Both checks run before anything is stored, so a rejected argument never yields a
            // half-filled object.
            Estimate = scanEstimate;
            PercentageDone = percentage;
        }

        /// <summary>
        /// Construct an event argument for scanning progress event.
        /// </summary>
        /// <param name="percentage">Volume scanned points from total number of points</param>
        public ScanProgressEventArgs(double percentage)
        {
            // This uses the same inclusive 0 to 1 range as the two-argument constructor, and
            // Estimate stays null.
            if (percentage < 0 || percentage > 1)
                throw new System.ArgumentOutOfRangeException("percentage", "Should be between 0 and 1.");

            Estimate = null;
            PercentageDone = percentage;
        }

        /// <summary>
        /// Gets incoming <see cref="IScanEstimate"/>.
        /// </summary>
        /// <value>Estimate object containing information about the scanning status.</value>
        public IScanEstimate Estimate { get; private set; }

        /// <summary>
        /// Gets the volume percentage of points scanned.
        /// </summary>
        /// <value>Volume scanned from total number of points.</value>
        public double PercentageDone { get; private set; }
    }
}
