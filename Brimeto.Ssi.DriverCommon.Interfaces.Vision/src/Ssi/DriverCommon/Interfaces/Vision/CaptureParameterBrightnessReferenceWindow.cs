using System;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
    /// <summary>
    /// A <see cref="ICaptureParameterBrightnessReferenceWindow"/> implementation.
    /// </summary>
    /// <seealso cref="Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterBrightnessReferenceWindow" />
    public class CaptureParameterBrightnessReferenceWindow : ICaptureParameterBrightnessReferenceWindow
    {
        /// <summary>
        /// These assignments go through the property setters, so any argument outside 0 to 1 throws
        /// here and no object is built.
        /// </summary>
        public CaptureParameterBrightnessReferenceWindow(double normCol, double normRow, double normSize)
        {
            NormalizedCenterColumn = normCol;
            NormalizedCenterRow = normRow;
            NormalizedWindowSize = normSize;
        }

        /// <summary>
        /// Gets the capture parameter type.
        /// </summary>
        public CaptureParameterType Type => CaptureParameterType.BrightnessReferenceWindow;

        double normalizedCenterColumn;
        double normalizedCenterRow;
        double normalizedWindowSize;

        /// <summary>
        /// Gets or sets the normalized center column.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Value must be between 0 and 1.</exception>
        public double NormalizedCenterColumn
        {
            get
            {
                return normalizedCenterColumn;
            }
            set
            {
                // Bounds are inclusive, so 0.0 and 1.0 are accepted. NaN fails both comparisons
                // and is stored without an error.
                if (value < 0.0 || value > 1.0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "Value must be between 0 and 1.");
                }
                normalizedCenterColumn = value;
            }
        }

        /// <summary>
        /// Gets or sets the normalized center row.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Value must be between 0 and 1.</exception>
        public double NormalizedCenterRow
        {
            get
            {
                return normalizedCenterRow;
            }
            set
            {
                if (value < 0.0 || value > 1.0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "Value must be between 0 and 1.");
                }
                normalizedCenterRow = value;
            }
        }

        /// <summary>
        /// Gets or sets the normalized window size.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Value must be between 0 and 1.</exception>
        public double NormalizedWindowSize
        {
            get
            {
                return normalizedWindowSize;
            }
            set
            {
                // Only the size on its own is checked; a window centered near an edge can reach
                // past the image, and no check relates size to center.
                if (value < 0.0 || value > 1.0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "Value must be between 0 and 1.");
                }
                normalizedWindowSize = value;
            }
        }
    }
}
