using System;
using Brimeto.Ssi.Interfaces.Utilities.Time;
using Brimeto.Ssi.Interfaces.Vision.Panorama;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Panorama
{
    /// <summary>
    /// Driver Implementation of IPanoramaEstimate
    /// </summary>
    public class PanoramaEstimate : IPanoramaEstimate
    {
        /// <summary>
        /// Constructor for the panorama estimate that contains
        /// the number of images completed and their estimated duration
        /// to completion.
        /// </summary>
        /// <param name="completed">Number of completed images</param>
        /// <param name="total">Number of total images</param>
        /// <param name="timeEstimate">Amount of time that remains
        /// for the completion of the panoramic operation</param>
        public PanoramaEstimate(int completed, int total, ITimeEstimate timeEstimate)
        {
            // Values are stored as given; no check keeps completed within 0..total or either count
            // non-negative.
            ImagesCompleted = completed;
            ImagesTotal = total;
            // May be null; nothing here requires a time estimate.
            TimeEstimate = timeEstimate;
        }

        /// <summary>
        /// Number of images completed for the panorama
        /// </summary>
        public int ImagesCompleted { get; private set; }

        /// <summary>
        /// Number of images expected to be collected
        /// </summary>
        public int ImagesTotal { get; private set; }

        /// <summary>
        /// Amount of time to complete the remainder of the
        /// panorama image collection
        /// </summary>
        public ITimeEstimate TimeEstimate { get; private set; }

        /// <summary>
        /// Progress of the panoramic operation as a percentage
        /// </summary>
        public int Progress
        {
            get
            {
                // Guards against division by zero when no images are planned, reporting 0% instead
                // of throwing.
                if (ImagesTotal == 0)
                    return 0;

                // Integer math multiplies before dividing so the result is not truncated to 0
                // early: 3 of 8 gives 300 / 8 = 37. A very large ImagesCompleted can overflow the
                // multiplication.
                return 100 * ImagesCompleted / ImagesTotal;
            }
        }
    }
}
