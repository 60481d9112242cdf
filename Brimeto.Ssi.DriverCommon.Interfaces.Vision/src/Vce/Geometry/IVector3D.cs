/*
 * Read-only X, Y, Z components, shared by vectors, spinors and dual spinors so that common static
 * helpers work on all three.
 */
namespace Brimeto.Vce.Geometry
{
    public interface IVector3D
    {
        double X { get; }

        double Y { get; }

        double Z { get; }
    }
}
