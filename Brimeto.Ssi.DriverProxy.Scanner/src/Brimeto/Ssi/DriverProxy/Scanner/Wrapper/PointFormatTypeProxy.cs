/*
 * Point layouts a scan update can carry: coordinates only, with luminance, or with luminance and
 * RGB.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper
{
    public enum PointFormatTypeProxy
    {
        PointFormat_CartesianCoordinates,
        PointFormat_CartesianCoordinatesAndLuminance,
        PointFormat_CartesianCoordinatesLuminanceRGB,
    }
}
