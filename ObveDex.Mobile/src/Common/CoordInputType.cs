namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// How a coordinate was given: plane (grid) coordinates, latitude and longitude, or as typed input.
    /// </summary>
    public enum CoordInputType
    {
        Coordinate = 0,
        LatiLong,
        Input,
        Grid = Coordinate,
        Plane = Coordinate,
    }
}
