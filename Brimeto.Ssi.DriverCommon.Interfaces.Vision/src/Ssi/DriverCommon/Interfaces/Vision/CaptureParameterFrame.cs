using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon.Interfaces.Utilities.Frame;
using Brimeto.Ssi.Interfaces.Utilities.Frame;
using Brimeto.Ssi.Interfaces.Utilities.Types;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
    /// <summary>
    /// A <see cref="ICaptureParameterFrame"/> implementation.
    /// </summary>
    /// <seealso cref="Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterFrame" />
    public class CaptureParameterFrame : ICaptureParameterFrame
    {
        private readonly IEnumerable<FrameType> supportedFrameTypes;
        private readonly double minAzimuth;
        private readonly double maxAzimuth;
        public CaptureParameterFrame(IEnumerable<FrameType> supportedFrameTypes, double min, double max)
        {
            // The sequence is kept by reference rather than copied, so a change to the caller's
            // collection changes which frame types are reported and accepted later.
            this.supportedFrameTypes = supportedFrameTypes;
            minAzimuth = min;
            maxAzimuth = max;
        }

        /// <summary>
        /// Lists all supported frame types.
        /// </summary>
        /// <returns>The list of supported frame types.</returns>
        public IEnumerable<FrameType> ListAllFrameTypes()
        {
            return supportedFrameTypes;
        }

        /// <summary>
        /// Creates the frame.
        /// </summary>
        /// <param name="frameType">Type of the frame.</param>
        /// <returns>The <see cref="IFrame"/>.</returns>
        /// <exception cref="System.ArgumentException">Unsupported frame type.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">frameType - null</exception>
        public IFrame CreateFrame(FrameType frameType)
        {
            // The support check comes first, so a type the switch could build is still rejected
            // when it is not in the list; the default branch is reached only for a listed value
            // that has no case.
            if (!ListAllFrameTypes().Contains(frameType))
            {
                throw new ArgumentException("Unsupported frame type.");
            }

            switch (frameType)
            {
                case FrameType.Rectangular:
                    // Every frame type receives the same azimuth limits given to this parameter at
                    // construction.
                    return new FrameRectangular(minAzimuth, maxAzimuth);
                case FrameType.Complementary:
                    return new FrameRectangularComplementary(minAzimuth, maxAzimuth);
                case FrameType.Polygonal:
                    return new FramePolygonal(minAzimuth, maxAzimuth);
                case FrameType.Full:
                    return new FrameFull(minAzimuth, maxAzimuth);
                case FrameType.Ring:
                    return new FrameRing(minAzimuth, maxAzimuth);
                case FrameType.Dome:
                    return new FrameDome(minAzimuth, maxAzimuth);
                case FrameType.Planar:
                    return new FramePlanar(minAzimuth, maxAzimuth);
                default:
                    throw new ArgumentOutOfRangeException("frameType", frameType, null);
            }
        }

        /// <summary>
        /// Sets the frame used by the panoramic images.
        /// </summary>
        public IFrame Frame { get; set; }

        /// <summary>
        /// Gets the capture parameter type.
        /// </summary>
        public CaptureParameterType Type => CaptureParameterType.PanoramicFrameInfo;
    }
}
