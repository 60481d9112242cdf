namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of ICameraImagePropertyCalibration.
    /// </summary>
    public class CameraImagePropertyCalibration : ICameraImagePropertyCalibration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CameraImagePropertyCalibration" /> class with the specified horizontal and vertical angle
        /// </summary>
        /// <param name="ha">The new horizontal angle.</param>
        /// <param name="va">The new vertical angle.</param>
        public CameraImagePropertyCalibration(double ha, double va)
        {
            // Angles are stored unchanged with no range check or unit conversion, so callers must
            // pass them in the unit consumers expect.
            HorizontalAngle = ha;
            // Both angles are read-only after construction, so a new calibration needs a new
            // instance.
            VerticalAngle = va;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag identifying this property as Calibration when read through the common
            // interface.
            get { return ImagingPropertyType.Calibration; }
        }

        /// <summary>
        /// Gets the horizontal orientation angle.
        /// </summary>
        /// <value>
        /// The horizontal angle.
        /// </value>
        public double HorizontalAngle { get; private set; }

        /// <summary>
        /// Gets the vertical orientation angle.
        /// </summary>
        /// <value>
        /// The vertical angle.
        /// </value>
        public double VerticalAngle { get; private set; }
    }
}
