namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Kind of work a job surveys (JobInfo.StructureType), read from the structure category of the XML
    /// file.
    /// </summary>
    public enum StructureType
    {
        Road,
        River,
        Pavior,
        PaviorRiver,
        LayingUnderground,
        Others,
    }
}
