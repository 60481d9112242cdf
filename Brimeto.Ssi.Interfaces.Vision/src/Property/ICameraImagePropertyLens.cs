namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Lens property of a captured image.
    /// </summary>
    public interface ICameraImagePropertyLens : IImagingProperty
    {
        /// <summary>
        /// Returns the model of the lens.
        /// </summary>
        string LensModel { get; }

        /// <summary>
        /// Returns the id of the lens.
        /// </summary>
        string LensId { get; }
    }
}
