// Stand-in for the Brimeto SDK core (Brimeto.Ssi.DriverCommon.Interfaces.Utilities.Frame), which can't be had:
// written from the callers in Brimeto.Ssi.DriverCommon.Interfaces.Vision, with only the members they use.
using Brimeto.Ssi.Interfaces.Utilities.Frame;
using Brimeto.Ssi.Interfaces.Utilities.Types;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Utilities.Frame
{
    /// <summary>A frame of a given shape, within the azimuth limits the instrument allows.</summary>
    public abstract class FrameBase : IFrame
    {
        protected FrameBase(double minimumAzimuth, double maximumAzimuth)
        {
            MinimumAzimuth = minimumAzimuth;
            MaximumAzimuth = maximumAzimuth;
        }

        public abstract FrameType FrameType { get; }

        public double MinimumAzimuth { get; }

        public double MaximumAzimuth { get; }
    }

    public class FrameRectangular : FrameBase
    {
        public FrameRectangular(double minimumAzimuth, double maximumAzimuth) : base(minimumAzimuth, maximumAzimuth)
        {
        }

        public override FrameType FrameType => FrameType.Rectangular;
    }

    public class FrameRectangularComplementary : FrameBase
    {
        public FrameRectangularComplementary(double minimumAzimuth, double maximumAzimuth) : base(minimumAzimuth, maximumAzimuth)
        {
        }

        public override FrameType FrameType => FrameType.Complementary;
    }

    public class FramePolygonal : FrameBase
    {
        public FramePolygonal(double minimumAzimuth, double maximumAzimuth) : base(minimumAzimuth, maximumAzimuth)
        {
        }

        public override FrameType FrameType => FrameType.Polygonal;
    }

    public class FrameFull : FrameBase
    {
        public FrameFull(double minimumAzimuth, double maximumAzimuth) : base(minimumAzimuth, maximumAzimuth)
        {
        }

        public override FrameType FrameType => FrameType.Full;
    }

    public class FrameRing : FrameBase
    {
        public FrameRing(double minimumAzimuth, double maximumAzimuth) : base(minimumAzimuth, maximumAzimuth)
        {
        }

        public override FrameType FrameType => FrameType.Ring;
    }

    public class FrameDome : FrameBase
    {
        public FrameDome(double minimumAzimuth, double maximumAzimuth) : base(minimumAzimuth, maximumAzimuth)
        {
        }

        public override FrameType FrameType => FrameType.Dome;
    }

    public class FramePlanar : FrameBase
    {
        public FramePlanar(double minimumAzimuth, double maximumAzimuth) : base(minimumAzimuth, maximumAzimuth)
        {
        }

        public override FrameType FrameType => FrameType.Planar;
    }
}
