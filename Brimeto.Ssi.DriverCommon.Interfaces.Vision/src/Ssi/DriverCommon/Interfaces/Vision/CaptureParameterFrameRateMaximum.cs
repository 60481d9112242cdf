using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Video;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
    /// <summary>
    /// A <see cref="ICaptureParameterFrameRateMaximum"/> implementation.
    /// </summary>
    /// <seealso cref="Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterFrameRateMaximum" />
    public class CaptureParameterFrameRateMaximum : ICaptureParameterFrameRateMaximum
    {
        private readonly IEnumerable<FrameRate> supportedFrameRates;
        private FrameRate frameRateMaximum;
        public CaptureParameterFrameRateMaximum(IEnumerable<FrameRate> supportedFrameRates, FrameRate defaultFrameRate)
        {
            // The default rate is stored without the support check the setter applies, so it can
            // lie outside the supported list.
            this.supportedFrameRates = supportedFrameRates;
            frameRateMaximum = defaultFrameRate;
        }

        /// <summary>
        /// Asks the <see cref="IAbstractCamera" /> to list all supported framerates.
        /// </summary>
        /// <returns>
        ///   <see cref="FrameRate">FrameRates</see> that are supported by the <see cref="IAbstractCamera" />
        /// </returns>
        public IEnumerable<FrameRate> ListSupportedFrameRates()
        {
            return supportedFrameRates;
        }

        /// <summary>
        /// Asks the <see cref="IAbstractCamera" /> if a given FrameRate is supported.
        /// </summary>
        /// <param name="frameRate">The frameRate to be checked for.</param>
        /// <returns>
        /// true if the given framerate is supported by the <see cref="IAbstractCamera" />; otherwise false.
        /// </returns>
        public bool IsSupported(FrameRate frameRate)
        {
            // The sequence is enumerated again on every call, which makes each set cost linear
            // time and means a lazy sequence is evaluated each time.
            return ListSupportedFrameRates().Contains(frameRate);
        }

        /// <summary>
        /// Gets or sets the maximum video framerate resulting from the given parameter's reading method.
        /// </summary>
        /// <exception cref="NotSupportedException">Unsupported framerate.</exception>
        public FrameRate FrameRateMaximum
        {
            get
            {
                return frameRateMaximum;
            }
            set
            {
                // This throws NotSupportedException rather than an argument exception, so callers
                // that catch range errors will not catch it.
                if (!IsSupported(value))
                {
                    throw new NotSupportedException("Unsupported framerate.");
                }
                frameRateMaximum = value;
            }
        }
        public CaptureParameterType Type => CaptureParameterType.MaximumFrameRate;
    }
}
