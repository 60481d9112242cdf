// Stand-in for the Brimeto SDK core (Brimeto.Ssi.Interfaces.Utilities and .Files), which can't be
// had: written from the callers in the Brimeto.Ssi.* projects and ObveDex.Mobile, with only the members they use.
using System;

namespace Brimeto.Ssi.Interfaces.Utilities.Point
{
    /// <summary>A point of a point cloud.</summary>
    public interface I3DPoint
    {
    }

    public interface ICartesian3DPoint : I3DPoint
    {
        double X { get; }

        double Y { get; }

        double Z { get; }
    }

    public class Cartesian3DPoint : ICartesian3DPoint
    {
        public Cartesian3DPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Cartesian3DPoint(ICartesian3DPoint coordinates)
            : this(coordinates.X, coordinates.Y, coordinates.Z)
        {
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }
    }

    /// <summary>A point given by its angles and slope distance from the instrument.</summary>
    public class Spherical3DPoint : I3DPoint
    {
        public Spherical3DPoint(double horizontalAngle, double verticalAngle, double slopeDistance)
        {
            HorizontalAngle = horizontalAngle;
            VerticalAngle = verticalAngle;
            SlopeDistance = slopeDistance;
        }

        public double HorizontalAngle { get; }

        public double VerticalAngle { get; }

        public double SlopeDistance { get; }
    }
}

namespace Brimeto.Ssi.Interfaces.Utilities.Color
{
    public interface IOneByteLuminance
    {
        byte Luminance { get; }
    }

    public interface IRGBColorModel
    {
        byte Red { get; }

        byte Green { get; }

        byte Blue { get; }
    }
}

namespace Brimeto.Ssi.Interfaces.Utilities.Types
{
    /// <summary>The shapes of the area a scan or a panorama covers.</summary>
    public enum FrameType
    {
        Rectangular,
        Complementary,
        Polygonal,
        Full,
        Ring,
        Dome,
        Planar,
    }
}

namespace Brimeto.Ssi.Interfaces.Utilities.Frame
{
    using Brimeto.Ssi.Interfaces.Utilities.Types;

    /// <summary>The area a scan or a panorama covers.</summary>
    public interface IFrame
    {
        FrameType FrameType { get; }
    }
}

namespace Brimeto.Ssi.Interfaces.Utilities.Time
{
    /// <summary>How long an operation has run and will run.</summary>
    public interface ITimeEstimate
    {
        TimeSpan TimeElapsed { get; }

        TimeSpan TimeRemaining { get; }

        TimeSpan PredictedDuration { get; }
    }
}

namespace Brimeto.Ssi.Interfaces.Files
{
    /// <summary>A file that an instrument keeps, such as a scan or a panorama.</summary>
    public interface IFileInfo
    {
    }
}
