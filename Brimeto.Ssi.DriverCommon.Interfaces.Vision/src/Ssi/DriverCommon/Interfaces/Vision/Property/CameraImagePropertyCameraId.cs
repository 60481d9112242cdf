namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of ICameraImagePropertyCameraId. 
    /// </summary>
    public class CameraImagePropertyCameraId : ICameraImagePropertyCameraId
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CameraImagePropertyCameraId" /> class with the specified id.
        /// </summary>
        /// <param name="id">the new id.</param>
        public CameraImagePropertyCameraId(int id)
        {
            // Any int is accepted, including zero and negative values.
            ID = id;
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>     
        public int ID { get; private set; }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag identifying this property as CameraID.
            get { return ImagingPropertyType.CameraID; }
        }
    }
}
