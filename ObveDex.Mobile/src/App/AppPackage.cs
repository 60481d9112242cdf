namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Licensed packages: bits of the package value that AppPackageTool reads from the registry
    /// (the low 16 bits hold the app permissions).
    /// </summary>
    [System.Flags]
    public enum AppPackage : uint
    {
        Normal = 0x0001,
        SurveyPackage = 0x0002,
        TSBasic = 0x0004,
        GNSSBasic = 0x0008,
        GNSS = 0x0010,
        GNSS_R12i = 0x0020,
        GNSS_Ledger = 0x0040,
        FormControl = 0x0080,
        Output = 0x0100,
        BridgeType3 = 0x0200,
    }
}
