using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
    /// <summary>
    /// A <see cref="ICaptureParameterDynamicRange"/> implementation.
    /// </summary>
    /// <seealso cref="Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterDynamicRange" />
    public class CaptureParameterDynamicRange : ICaptureParameterDynamicRange
    {
        public CaptureParameterDynamicRange(DynamicRange range)
        {
            // Any DynamicRange value is stored as given; unlike the other parameters, there is no
            // list of allowed values to check it against.
            DynamicRange = range;
        }

        /// <summary>
        /// Gets the capture parameter type.
        /// </summary>
        public CaptureParameterType Type => CaptureParameterType.DynamicRange;

        private DynamicRange _DynamicRange;

        /// <summary>
        /// Gets or sets the dynamic range.
        /// </summary>
        public DynamicRange DynamicRange { get => _DynamicRange; set => _DynamicRange = value; }
    }
}
