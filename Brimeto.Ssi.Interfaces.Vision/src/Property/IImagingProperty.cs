namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Common interface for all imaging properties.
    /// </summary>
    public interface IImagingProperty
    {
        /// <summary>
        /// Returns the type of the property.
        /// </summary>
        ImagingPropertyType ImagingPropertyType { get; }
    }
}
