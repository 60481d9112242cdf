namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Version of the construction-history XML schema a job was imported from (JobInfo.SchemaVersion)
    /// and is exported with. The number is the version times 100 and must fit in 16 bits
    /// (XmlImportHelper packs it beside the schema type). Below Version400 a job is exported as 2.0;
    /// the MAFF schema follows the 4.x rules, so it sorts after Version410.
    /// </summary>
    public enum SchemaVersion
    {
        Default = 0,
        v1_1_0 = 110,
        Version200 = 200,
        Version400 = 400,
        Version410 = 410,
        VersionMAFF100 = 1100,
        v2_0_0 = Version200,
        v4_0_0 = Version400,
        v4_1_0 = Version410,
        Maff1_0 = VersionMAFF100,
    }
}
