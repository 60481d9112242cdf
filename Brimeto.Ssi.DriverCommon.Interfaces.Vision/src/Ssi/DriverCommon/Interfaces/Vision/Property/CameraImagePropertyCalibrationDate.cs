namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using System;
    
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of ICameraImagePropertyCalibrationDate, containing the time and date of the calibration.
    /// </summary>
    public class CameraImagePropertyCalibrationDate : ICameraImagePropertyCalibrationDate
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CameraImagePropertyCalibrationDate" /> class with the specified calibration date.
        /// </summary>
        /// <param name="calibrationDate">the new calibration date.</param>
        public CameraImagePropertyCalibrationDate(DateTime calibrationDate)
        {
            // The DateTime is kept as given, including its Kind, so no time zone conversion
            // happens here.
            CalibrationDate = calibrationDate;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag identifying this property as CalibrationDate for type-based lookup.
            get { return ImagingPropertyType.CalibrationDate; }
        }

        /// <summary>
        /// Gets the time and date of the calibration
        /// </summary>
        /// <value>
        /// The calibration date.
        /// </value>
        public DateTime CalibrationDate { get; private set; }       
    }
}
