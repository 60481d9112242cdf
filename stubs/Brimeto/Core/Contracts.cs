// Stand-in for the Brimeto SDK core (Brimeto.Contracts.SpatialImaging), which can't be had: written from the
// callers in Brimeto.Ssi.DriverCommon.Interfaces.Vision and Brimeto.Ssi.DriverProxy.Vision. The members are those of Brimeto.Ssi.DriverCommon.Interfaces.Vision's Brimeto.Vce.Geometry.OpticLens.LensType,
// which stands above this layer and so can't be named here.
namespace Brimeto.Contracts.SpatialImaging
{
    /// <summary>The projection of a camera's lens.</summary>
    public enum LensType
    {
        Unknown = 0,
        Rectilinear = 1,
        FTheta = 2,
    }
}
