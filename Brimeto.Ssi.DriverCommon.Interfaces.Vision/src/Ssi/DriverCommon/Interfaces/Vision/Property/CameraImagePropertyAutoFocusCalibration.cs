namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of ICameraImagePropertyAutoFocusCalibration.
    /// </summary>
    public class CameraImagePropertyAutoFocusCalibration : ICameraImagePropertyAutoFocusCalibration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CameraImagePropertyAutoFocusCalibration" /> class with the specified offsets for both faces
        /// </summary>
        /// <param name="offsetFace1">offset for face 1.</param>
        /// <param name="offsetFace2">offset for face 2.</param>
        public CameraImagePropertyAutoFocusCalibration(double offsetFace1, double offsetFace2)
        {
            // Values are stored as given; both offsets are fixed after construction because the
            // setters are private.
            OffsetFace1 = offsetFace1;
            // Face 2 is kept apart from face 1 so each face keeps its own offset.
            OffsetFace2 = offsetFace2;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag that lets callers cast a generic property to this type.
            get { return ImagingPropertyType.AutoFocusCalibration; }
        }

        /// <summary>
        /// Gets offset for face one
        /// </summary>
        /// <value>
        /// The offset for face one.
        /// </value>       
        public double OffsetFace1 { get; private set; }

        /// <summary>
        /// Gets offset for face two.
        /// </summary>
        /// <value>
        /// The offset for face two.
        /// </value>       
        public double OffsetFace2 { get; private set; }
    }
}
