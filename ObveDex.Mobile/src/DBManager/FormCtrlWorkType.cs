namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Earthwork a form-control target belongs to (stored as WorkType).
    /// </summary>
    public enum FormCtrlWorkType
    {
        RE_FillWork,
        RE_CutWork,
    }
}
