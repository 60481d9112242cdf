using System;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// What the raw observations of any instrument (total station, GNSS, imported) share: the
    /// point and station they belong to, the coordinate they gave, and when they were measured.
    /// </summary>
    public interface IDbRawBaseProp
    {
        int PointID { get; }
        int StationID { get; }
        int? CoordID { get; }
        DateTime MsrDate { get; }
    }
}
