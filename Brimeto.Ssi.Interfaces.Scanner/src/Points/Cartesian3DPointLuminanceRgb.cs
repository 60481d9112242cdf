using Brimeto.Ssi.Interfaces.Utilities.Color;
using Brimeto.Ssi.Interfaces.Utilities.Point;

namespace Brimeto.Ssi.Interfaces.Scanner.Points
{
    /// <summary>
    /// Defines a cartesian point in 3D space together with luminance to be a implicit color-model, and RGB's explicit color-model.
    /// </summary>
    public class Cartesian3DPointLuminanceRgb : Cartesian3DPointAndLuminance, IRGBColorModel
    {
        /// <summary>
        /// Initializes the Cartesian 3D Point combined with luminance and RGB.
        /// </summary>
        /// <param name="x">Cartesian x-coordinate.</param>
        /// <param name="y">Cartesian y-coordinate.</param>
        /// <param name="z">Cartesian z-coordinate.</param>
        /// <param name="luminance">Luminance value.</param>
        /// <param name="red">Red color part.</param>
        /// <param name="green">Green color part.</param>
        /// <param name="blue">Blue color part.</param>
        public Cartesian3DPointLuminanceRgb(double x, double y, double z, byte luminance, byte red, byte green, byte blue) : base(x, y, z, luminance)
        {
            // The base constructor has already stored the coordinates and the luminance. Only the
            // RGB parts are set here, each limited to 0 to 255 by its byte type.
            Red = red;
            Green = green;
            Blue = blue;
        }

        /// <summary>
        /// Initializes the Cartesian 3D Point combined with luminance and RGB.
        /// </summary>
        /// <param name="coordinates">Coordinates object containing cartesian x-, y- and z-coordinates.</param>
        /// <param name="luminance">Luminance value.</param>
        /// <param name="color">Color object containing Red, Green and Blue color parts.</param>
        public Cartesian3DPointLuminanceRgb(ICartesian3DPoint coordinates, byte luminance, IRGBColorModel color) : base(coordinates, luminance)
        {
            // The colour is copied part by part, so later changes to the color object do not reach
            // this point. A null color throws NullReferenceException, but only after the base
            // constructor has run.
            Red = color.Red;
            Green = color.Green;
            Blue = color.Blue;
        }

        /// <summary>
        /// Gets the Red color part - a value from 0 to 255.
        /// </summary>
        public byte Red { get; set; }

        /// <summary>
        /// Gets the Green color part - a value from 0 to 255.
        /// </summary>
        public byte Green { get; set; }

        /// <summary>
        /// Gets the Blue color part - a value from 0 to 255.
        /// </summary>
        public byte Blue { get; set; }
    }
}
