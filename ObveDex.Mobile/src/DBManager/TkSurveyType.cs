namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Kind of a traverse-survey station (stored as SurveyType).
    /// </summary>
    public enum TkSurveyType
    {
        Traverse,
        Radial,
        Brder,
    }
}
