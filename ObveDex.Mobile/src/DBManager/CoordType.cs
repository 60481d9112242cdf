using System;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Bits of a coordinate's point type that the form-control survey and the XML import set. Measured
    /// and Invisible are the measure-point and invisible-point bits of SurveyCoordinate.PointType; the
    /// other two take free bits (8192 is the GNSS control-point bit, 1 << 15 and 1 << 16 other marks).
    /// </summary>
    [Flags]
    public enum CoordType
    {
        Measured = 32,
        Invisible = 128,
        NotValidCenter = 1 << 17,
        NonConformingCRS = 1 << 14,
    }
}
