using Brimeto.Ssi.Interfaces.Utilities.Color;
using Brimeto.Ssi.Interfaces.Utilities.Point;

namespace Brimeto.Ssi.Interfaces.Scanner.Points
{
    /// <summary>
    /// Defines a cartesian point in 3D space together with luminance to be a implicit color-model.
    /// </summary>
    public class Cartesian3DPointAndLuminance : Cartesian3DPoint, IOneByteLuminance
    {
        /// <summary>
        /// Initializes the Cartesian 3D Point to include luminance.
        /// </summary>
        /// <param name="x">Cartesian x-coordinate.</param>
        /// <param name="y">Cartesian y-coordinate.</param>
        /// <param name="z">Cartesian z-coordinate.</param>
        /// <param name="luminance">Luminance value.</param>
        public Cartesian3DPointAndLuminance(double x, double y, double z, byte luminance) : base(x, y, z)
        {
            // Luminance is a byte, so it always lies in 0 to 255. The private setter fixes the
            // value at construction, unlike the public colour setters on the RGB subclass.
            Luminance = luminance;
        }

        /// <summary>
        /// Initializes the Cartesian 3D Point to include luminance.
        /// </summary>
        /// <param name="coordinates">Coordinates object containing cartesian x-, y- and z-coordinates.</param>
        /// <param name="luminance">Luminance value.</param>
        public Cartesian3DPointAndLuminance(ICartesian3DPoint coordinates, byte luminance) : base(coordinates)
        {
            // The base constructor takes its x, y and z from the coordinates object before this
            // body runs; only the luminance is kept here.
            Luminance = luminance;
        }

        /// <summary>
        /// Gets the Luminance value.
        /// </summary>
        /// <value>Luminance value.</value>
        public byte Luminance { get; private set; }
    }
}
