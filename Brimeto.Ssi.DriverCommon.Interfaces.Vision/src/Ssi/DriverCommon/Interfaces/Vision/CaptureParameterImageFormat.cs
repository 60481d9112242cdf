using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
    /// <summary>
    /// A <see cref="ICaptureParameterImageFormat"/> implementation.
    /// </summary>
    /// <seealso cref="Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterImageFormat" />
    public class CaptureParameterImageFormat : ICaptureParameterImageFormat
    {
        private readonly double defaultQuality;
        private readonly IEnumerable<ImageFormatType> supportedFormats;
        public CaptureParameterImageFormat(IEnumerable<ImageFormatType> supportedFormats, double defaultQuality)
        {
            this.supportedFormats = supportedFormats;
            this.defaultQuality = defaultQuality;
            // The first listed format becomes the current one, so an empty list makes First throw
            // InvalidOperationException, and a first entry with no case in CreateImageFormat
            // throws ArgumentException.
            ImageFormat = CreateImageFormat(supportedFormats.First());
        }

        /// <summary>
        /// Asks the <see cref="IAbstractCamera" /> to list all supported <see cref="IImageFormat">ImageFormat implementations</see>.
        /// </summary>
        /// <returns>
        ///   <see cref="IImageFormat">ImageFormat implementations</see> that are supported by the <see cref="IAbstractCamera" />.
        /// </returns>
        public IEnumerable<ImageFormatType> ListSupportedImageFormatTypes()
        {
            return supportedFormats;
        }

        /// <summary>
        /// Asks the <see cref="IAbstractCamera" /> if a given ImageFormat is supported.
        /// </summary>
        /// <param name="imageFormatType">The resolution to be checked for.</param>
        /// <returns>
        ///   true if the given <see cref="IImageFormat">ImageFormat implementations</see> is supported by the <see cref="IAbstractCamera" />;
        /// otherwise false.
        /// </returns>
        public bool IsSupported(ImageFormatType imageFormatType)
        {
            return ListSupportedImageFormatTypes().Contains(imageFormatType);
        }

        /// <summary>
        /// Factory method for creating ImageFormat implementations of the given type.
        /// </summary>
        /// <param name="type">Instance <see cref="ImageFormatType" /> from Core.Interfaces.Vision.Image.</param>
        /// <returns>Instance of <see cref="IImageFormat" /></returns>
        public IImageFormat CreateImageFormat(ImageFormatType type)
        {
            switch (type)
            {
                case ImageFormatType.Jpeg:
                    // Only JPEG takes the quality given to the constructor; the two basic formats
                    // are created from the type alone.
                    return new ImageFormatJpeg(defaultQuality);
                case ImageFormatType.IntFromMm:
                case ImageFormatType.Float:
                    // Both types share one implementation that differs only in the type it stores.
                    return new ImageFormatBasic(type);
                default:
                    throw new ArgumentException("Unsupported Image format type.", nameof(type));
            }
        }

        /// <summary>
        /// Gets or sets the image resolution resulting from the given parameter's reading method.
        /// </summary>
        public IImageFormat ImageFormat { get; set; }

        public CaptureParameterType Type => CaptureParameterType.ImageFormat;
    }
}
