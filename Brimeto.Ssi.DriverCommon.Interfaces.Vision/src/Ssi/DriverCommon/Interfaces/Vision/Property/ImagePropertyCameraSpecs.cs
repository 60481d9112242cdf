namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of IImagePropertyCameraSpecs.
    /// </summary>
    public class ImagePropertyCameraSpecs : IImagePropertyCameraSpecs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImagePropertyCameraSpecs" /> class with the specified pixel size.
        /// </summary>
        /// <param name="pixelSize">the new pixel size.</param>
        public ImagePropertyCameraSpecs(double pixelSize)
        {
            // No unit or range is enforced; the value is stored as passed.
            PixelSize = pixelSize;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag identifying this property as CameraSpecs.
            get { return ImagingPropertyType.CameraSpecs; }
        }

        /// <summary>
        /// Gets the actual pixel size.
        /// </summary>
        /// <value>
        /// The pixel size.
        /// </value>
        public double PixelSize { get; private set; }      
    }
}
