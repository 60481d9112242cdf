using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
    /// <summary>
    /// A <see cref="ICaptureParameterImageResolution"/> implementation.
    /// </summary>
    /// <seealso cref="Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterImageResolution" />
    public class CaptureParameterImageResolution : ICaptureParameterImageResolution
    {
        private readonly IEnumerable<Resolution> supportedResolutions;
        private Resolution imageResolution;

        public CaptureParameterImageResolution(IEnumerable<Resolution> supportedResolutions, Resolution defaultResolution)
        {
            this.supportedResolutions = supportedResolutions;
            // Neither the constructor nor the setter checks the value against the supported list;
            // IsSupported has to be called separately to check it.
            Resolution = defaultResolution;
        }


        /// <summary>
        /// Asks the <see cref="IAbstractCamera" /> to list all supported resolutions.
        /// </summary>
        /// <returns>
        ///   <see cref="Resolution">Resolutions</see> that are supported by the <see cref="IAbstractCamera" />.
        /// </returns>
        public IEnumerable<Resolution> ListSupportedResolutions()
        {
            return supportedResolutions;
        }

        /// <summary>
        /// Asks the <see cref="IAbstractCamera" /> if a given resolution is supported.
        /// </summary>
        /// <param name="imageResolution">The resolution to be checked for.</param>
        /// <returns>
        ///   true if the given resolution is supported by the <see cref="IAbstractCamera" />; otherwise false.
        /// </returns>
        public bool IsSupported(Resolution imageResolution)
        {
            // Contains relies on how Resolution defines equality, so two resolutions with the same
            // size count as supported only if equality compares their values.
            return ListSupportedResolutions().Contains(imageResolution);
        }

        /// <summary>
        /// Gets or sets the image resolution resulting from the given parameter's reading method.
        /// </summary>
        public Resolution Resolution
        {
            get { return imageResolution; }
            set
            {
                imageResolution = value;
            }
        }

        public CaptureParameterType Type => CaptureParameterType.ImageResolution;
    }
}
