namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// How a horizontal alignment was entered (stored as Method). The IP methods give intersection
    /// points, by coordinates or by angle and distance; the element methods give the elements
    /// themselves. The other names are the same four methods as other screens and the XML import name
    /// them.
    /// </summary>
    public enum HorizontalMethod
    {
        IPCoord = 0,
        IPAngDist = 1,
        BearingDist = 2,
        Element = 3,
        IP = IPCoord,
        Coord = IPCoord,
        IP_Coord = IPCoord,
        IP_COORDINATE = IPCoord,
        IP_AngDist = IPAngDist,
        IP_ANGLE = IPAngDist,
        Bearing_Dist_Element = BearingDist,
        BEARING = BearingDist,
        IP_AngDist_Element = Element,
        ELEMENT = Element,
    }
}
