namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of ICameraImagePropertyOrientation.
    /// </summary>
    public class CameraImagePropertyOrientation : ICameraImagePropertyOrientation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CameraImagePropertyOrientation" /> class with the specified orientation.
        /// </summary>
        /// <param name="orientation">The new orientation.</param>
        public CameraImagePropertyOrientation(string orientation)
        {
            // Kept as free text; no set of allowed values is enforced here.
            Orientation = orientation;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag identifying this property as Orientation.
            get { return ImagingPropertyType.Orientation; }
        }

        /// <summary>
        /// Gets the camera orientation.
        /// </summary>
        /// <value>
        /// The orientation.
        /// </value>
        public string Orientation { get; private set; }
    }
}
