using System;

namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Calibration date property of a captured image.
    /// </summary>
    public interface ICameraImagePropertyCalibrationDate : IImagingProperty
    {
        /// <summary>
        /// Returns the date of the calibration.
        /// </summary>
        DateTime CalibrationDate { get; }
    }
}
