namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Kind of a remote survey.
    /// </summary>
    public enum RemoteSurvey
    {
        RDM,
    }
}
