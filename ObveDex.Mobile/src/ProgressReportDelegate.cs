namespace ObveDex.Mobile
{
    /// <summary>
    /// Reports how far a long import or export has got: the percentage done and the percentage
    /// the current step will reach.
    /// </summary>
    public delegate void ProgressReportDelegate(int percentProgress, int percentNext);
}
