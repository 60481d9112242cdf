using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.TotalStation.Corrections;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors
{
    /// <summary>
    /// Data transport object for trunnion axis error.
    /// </summary>
    public class TrunnionAxisError : ITrunnionAxisError
    {
        /// <summary>
        /// See <see cref="ITrunnionAxisError.Angle"/>
        /// </summary>
        public double Angle { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="angle">Horizontal angle offset in radians.</param>
        public TrunnionAxisError(double angle)
        {
            // Unlike the other value objects here, Angle has a public setter, so it can be changed
            // after construction.
            Angle = angle;
        }
    }
}
