namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Question or notice that the XML import hands to its MessageDelegate.
    /// </summary>
    public enum MessageType
    {
        CanNOTUseSchemaVersion4,
        ConfirmImportMsrPnts,
        Exception_DesignData,
    }
}
