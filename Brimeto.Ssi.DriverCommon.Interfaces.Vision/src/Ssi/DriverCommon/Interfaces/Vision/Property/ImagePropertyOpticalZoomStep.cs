using System;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    /// <summary>
    /// Driver implementation of IImageOpticalZoomStep
    /// </summary>
    public class ImagePropertyOpticalZoomStep : IImagePropertyOpticalZoomStep
    {
        /// <summary>
        /// Constructor for a Optical Zoom Step property
        /// </summary>
        /// <param name="zoomStep">Zoom step</param>
        public ImagePropertyOpticalZoomStep(int zoomStep)
        {
            // Stored as given; no check ties the step to the zoom range of any instrument, and
            // zero or negative values are kept.
            ZoomStep = zoomStep;
        }

        /// <summary>
        /// Gets the Image Property Payload Type
        /// </summary>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag that matches this class to IImagePropertyOpticalZoomStep for consumers
            // that switch on the type.
            get { return ImagingPropertyType.OpticalZoomStep; }
        }
        /// <summary>
        /// Gets the zoom step that was utilized
        /// </summary>
        public int ZoomStep { get; private set; }
    }
}
