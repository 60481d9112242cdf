using System;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
    /// <summary>
    /// A <see cref="ICaptureParameterBrightness"/> implementation.
    /// </summary>
    /// <seealso cref="Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterBrightness" />
    public class CaptureParameterBrightness : ICaptureParameterBrightness
    {
        /// <summary>
        /// The constructor writes the field directly and skips the range check, so a default
        /// outside the min and max range is kept as given; nothing checks that min is not above max
        /// either.
        /// </summary>
        public CaptureParameterBrightness(int minBrightness, int maxBrightness, int defaultBrightness)
        {
            MinBrightness = minBrightness;
            MaxBrightness = maxBrightness;
            brightness = defaultBrightness;
        }

        /// <summary>
        /// Gets the capture parameter type.
        /// </summary>
        public CaptureParameterType Type => CaptureParameterType.Brightness;

        private int brightness;
        private int minBrightness;
        private int maxBrightness;

        /// <summary>
        /// Gets the minimum brightness.
        /// </summary>
        public int MinBrightness { get { return minBrightness; } private set { minBrightness = value; } }

        /// <summary>
        /// Gets the maximum brightness.
        /// </summary>
        public int MaxBrightness { get { return maxBrightness; } private set { maxBrightness = value; } }

        /// <summary>
        /// Gets or sets the brightness.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The brightness must not be smaller than Min or larger than Max brightness.</exception>
        public int Brightness
        {
            get
            {
                return brightness;
            }
            set
            {
                // Both bounds are inclusive: with min 0 and max 100, the values 0 and 100 are
                // accepted and 101 throws.
                if (value < MinBrightness)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "Brightness must not be smaller than min brightness.");
                }
                if (value > MaxBrightness)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "Brightness must not be greater than max brightness.");
                }
                brightness = value;
            }
        }
    }
}
