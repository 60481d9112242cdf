using Brimeto.ContractsProxy.Bridge;

using Brimeto.Ssi.DriverProxy.Vision.Wrapper;

using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Describes the spatial relationship between an outer tribrach of a total station and the instrument origin.
    /// </summary>
    /// <remarks>
    /// The outer tribrach is the visible part of a total station.
    /// </remarks>
    internal class TelescopeRelativeToInstrumentProperty : ImagingPropertyBase, IImagePropertyExtrinsicTelescopeRelativeToInstrument
    {
        /// <summary>
        /// Every position, rotation and trunnion getter forwards to this wrapper, so it decides
        /// which values callers observe.
        /// </summary>
        private readonly ExtrinsicTelescopeRelativeToInstrumentProperty _exProperty;

        /// <summary>
        /// The contract property is fetched from the proxy once, when the wrapper is created, and
        /// the base keeps the proxy itself.
        /// </summary>
        public TelescopeRelativeToInstrumentProperty(IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy proxy) : base(proxy)
        {
            // Unlike the lens, distortion and image classes, this one has no UpdateFromProxy
            // override, so this wrapper is not refreshed along with the base.
            _exProperty = new ExtrinsicTelescopeRelativeToInstrumentProperty(IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy.getContractProperty(proxy));
        }

        /// <summary>
        /// Gets the theodolite position in X-axis. 
        /// </summary>
        /// <remarks>
        /// Distance between the trunnion of the total station and the theodolite origin. This assumes the theodolite is pointing at 90 degrees horizontal and 90 degrees vertical (towards the horizon).
        /// </remarks>
        public double PositionX => _exProperty.PositionX;

        /// <summary>
        /// Gets the theodolite position in Y-axis.
        /// </summary>
        /// <remarks>
        /// Distance between the trunnion of the total station and the theodolite origin. This assumes the theodolite is pointing at 90 degrees horizontal and 90 degrees vertical (towards the horizon).
        /// </remarks>
        public double PositionY => _exProperty.PositionY;

        /// <summary>
        /// Gets the theodolite position in Z-axis.
        /// </summary>
        /// <remarks>
        /// Distance between the trunnion of the total station and the theodolite origin. This assumes the theodolite is pointing at 90 degrees horizontal and 90 degrees vertical (towards the horizon).
        /// </remarks>
        public double PositionZ => _exProperty.PositionZ;

        /// <summary>
        /// Gets the rotation of the theodolite around the local x-axis.
        /// </summary>
        public double RotationX => _exProperty.RotationX;

        /// <summary>
        /// Gets the rotation of the theodolite around the local y-axis.
        /// </summary>
        public double RotationY => _exProperty.RotationY;

        /// <summary>
        /// Gets the rotation of the theodolite around the local z-axis.
        /// </summary>
        public double RotationZ => _exProperty.RotationZ;

        /// <summary>
        /// Gets the trunnion of the theodolite.
        /// </summary>
        public double Trunnion => _exProperty.Trunnion;
    }
}
