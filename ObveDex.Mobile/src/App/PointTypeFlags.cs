namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Codes used when the coordinate rows of an observation are read back: rows whose PointType
    /// carries CHECK are left out, and OBSERVATION is the row of the observation itself.
    /// </summary>
    public static class PointTypeFlags
    {
        public const int OBSERVATION = 0;
        public const int CHECK = SurveyCoordinate.PointType.InvisiblePoint;
    }
}
