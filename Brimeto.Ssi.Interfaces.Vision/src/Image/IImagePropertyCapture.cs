using System;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// Defines members for the captured image properties.
    /// <para>Permits to access properties and metadata like calibration properties and settings but not the raw image.</para>
    /// </summary>
    public interface IImagePropertyCapture : ICapture
    {
        /// <summary>
        /// Returns the timestamp when the image was captured.
        /// </summary>
        DateTime TimeStamp { get; }

        /// <summary>
        /// Returns true if the property type is available.
        /// </summary>
        /// <param name="type">The property type to check.</param>
        /// <returns>True if the property type is available.</returns>
        bool HasProperty(ImagingPropertyType type);

        /// <summary>
        /// Returns true if the property type is available.
        /// </summary>
        /// <typeparam name="TImagingProperty">The type of the property.</typeparam>
        /// <param name="type">The property type to check.</param>
        /// <returns>True if the property type is available.</returns>
        bool HasProperty<TImagingProperty>(ImagingPropertyType<TImagingProperty> type)
            where TImagingProperty : IImagingProperty;

        /// <summary>
        /// Returns the property of the specified type.
        /// </summary>
        /// <param name="type">The property type to return.</param>
        /// <returns>The property of the specified type.</returns>
        IImagingProperty GetProperty(ImagingPropertyType type);

        /// <summary>
        /// Returns the property of the specified type.
        /// </summary>
        /// <typeparam name="TImagingProperty">The type of the property.</typeparam>
        /// <param name="type">The property type to return.</param>
        /// <returns>The property of the specified type.</returns>
        TImagingProperty GetProperty<TImagingProperty>(ImagingPropertyType<TImagingProperty> type)
            where TImagingProperty : class, IImagingProperty;
    }
}
