namespace ObveDex.Mobile.App
{
    /// <summary>
    /// What the cross-section manager is doing.
    /// </summary>
    public enum XSectionManageType
    {
        None,
        New,
        Edit,
        Next,
        ESurveyBegin,
        NORMAL,
        Unregister,
        AddXSec = New,
        EditXSec = Edit,
    }
}
