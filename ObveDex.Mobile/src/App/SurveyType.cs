namespace ObveDex.Mobile.App
{
    /// <summary>
    /// PointType bits of a cross-section backsight point (see XSectionBSPoint).
    /// </summary>
    public enum SurveyType
    {
        Center = 1,
        PreP = 2,
        Width = 4,
        TurningPoint = 16,
        BM = 32,
    }
}
