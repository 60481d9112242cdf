namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Coordinate reference systems of a job by their CrsID.
    /// </summary>
    public static class CRSKind
    {
        /// <summary>
        /// The first CRS of the imported XML file, the one the road refers to; it is stored first.
        /// </summary>
        public const int TargetCrs = 1;
    }
}
