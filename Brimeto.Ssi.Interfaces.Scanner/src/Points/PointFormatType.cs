namespace Brimeto.Ssi.Interfaces.Scanner.Points
{
    /// <summary>
    /// Figure out the type of point which are available.
    /// </summary>
    public enum PointFormatType
    {
        /// <summary>
        /// Point with 3D cartesian coordinates.
        /// </summary>
        CartesianCoordinates,

        /// <summary>
        /// Point with 3D cartesian coordinates and color provided by a color-model using one value for luminance.
        /// </summary>
        CartesianCoordinatesAndLuminance,

        /// <summary>
        /// Point with 3D cartesian coordinates and color provided by the RGB color-model.
        /// </summary>
        CartesianCoordinatesLuminanceRGB
    }
}
