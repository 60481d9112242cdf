namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// File formats that Job > Data I/O > Export writes (ExportHandler picks the context).
    /// </summary>
    public enum ExportFormat
    {
        APA_Coord,
        APA_Raw,
        APA_Tsuikai,
        Bellerio_Raw,
        Carpo_Raw_DEG,
        CSV_Coord,
        CSV_CrossRoadCoord,
        CSV5,
        GNSS_Ledger,
        GSI_Raw,
        GSI8_Raw,
        IntermediatePoint,
        LandXmlEx2,
        Log_HTML,
        OZmap,
        RapcGNSSLedger,
        RXL_Road,
        SDR2x_Coord,
        SDR2x_Raw,
        SDR2x_Raw_DEG,
        SDR33_Coord,
        SDR33_Raw,
        SDR33_Raw_DEG,
        SIMA_Coord,
        SIMA_CoordXSecMeasure,
        SIMA_CrossRaw,
        SIMA_CrossResult,
        SIMA_CrossRoadCoord,
        SIMA_CrossRoadResult,
        SIMA_Road,
        Sokkitext_Raw_DEG,
        XMLMXT,
        XSections
    }

    /// <summary>
    /// File formats that Job > Data I/O > Import reads (ImportHandler picks the context).
    /// </summary>
    public enum ImportFormat
    {
        APA_Coord,
        CSV_Coord,
        CSV_CoordGNSSControl,
        GTFormControl,
        RXL_Road,
        SIMA_Coord,
        SIMA_Road
    }

    /// <summary>
    /// Where a DataStream reads or writes: a file, a serial (Bluetooth) link, or a file sent over the link.
    /// </summary>
    public enum StreamType
    {
        File,
        Serial,
        RemoteFile
    }

    /// <summary>
    /// Bits of a build form's Attributes that mark a change of template: its start (1) and its end (4).
    /// </summary>
    public enum BFAttributes
    {
        xCtr = 1,
        yCtr = 4
    }

    /// <summary>
    /// Usage bits of a coordinate's PointType; NONE is a point that no road element uses.
    /// </summary>
    public static class PointUsage
    {
        public const int NONE = 0;
    }

    /// <summary>
    /// Starts or stops the timer of the screen that shows the import/export message.
    /// </summary>
    public delegate void ProgressTimerEnableDelegate(bool enable);
}
