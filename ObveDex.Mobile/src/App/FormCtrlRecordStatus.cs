namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Result of recording a form-control point.
    /// </summary>
    public enum FormCtrlRecordStatus
    {
        OK = 0,
        ERROR_INVALIDPARAM,
        ERROR_INVALID_TEXTCODE,
        ERROR_CANOVERWRITE,
        ERROR_USEDIN_OTHERFORMCTLR,
        ERROR_USEDIN_OTHERFUNCTION,
        ERROR_DATABASE_UNEXPECTED,
    }
}
