namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of ICameraImagePropertySerialNumber.
    /// </summary>
    public class CameraImagePropertySerialNumber : ICameraImagePropertySerialNumber
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CameraImagePropertySerialNumber" /> class with the specified serial number.
        /// </summary>
        /// <param name="serialNumber">The new serial number.</param>
        public CameraImagePropertySerialNumber(string serialNumber)
        {
            // The string is stored as given, so null or empty passes through.
            SerialNumber = serialNumber;
        }

        /// <summary>
        /// Gets the camera's serial number.
        /// </summary>
        /// <value>
        /// The serial number.
        /// </value>
        public string SerialNumber { get; private set; }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag identifying this property as SerialNumber.
            get { return ImagingPropertyType.SerialNumber; }
        }
    }
}
