namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of ICameraImagePropertyLens.
    /// </summary>
    public class CameraImagePropertyLens : ICameraImagePropertyLens
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CameraImagePropertyLens" /> class with the specified lens model and id.
        /// </summary>
        /// <param name="lensModel">The actual lens model.</param>
        /// <param name="lensId">The actual lens id.</param>
        public CameraImagePropertyLens(string lensModel, string lensId)
        {
            // Either string may be null or empty; no check is made here.
            LensId = lensId;
            // Note the constructor takes the model first but the id is assigned first; the order
            // of the arguments matters to callers.
            LensModel = lensModel;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag identifying this property as Lens.
            get { return ImagingPropertyType.Lens; }
        }

        /// <summary>
        /// Gets the lens model name.
        /// </summary>
        /// <value>
        /// The lens model.
        /// </value>
        public string LensModel { get; private set; }

        /// <summary>
        /// Gets the ID of the lens.
        /// </summary>
        /// <value>
        /// The lens ID.
        /// </value>
        public string LensId { get; private set; }
    }
}
