namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// Table and column names of the DefinitionList (registry) and RTKBaseData tables, as their
    /// CREATE TABLE, INSERT, UPDATE and SELECT texts and parameters (@ + name) use them.
    /// </summary>
    internal static class TblKeyNames
    {
        internal const string AntennaHeight = "AntennaHeight";
        internal const string AntennaID = "AntennaID";
        internal const string AntennaTotalHeight = "AntennaTotalHeight";
        internal const string DefinitionList = "DefinitionList";
        internal const string ElevationMask = "ElevationMask";
        internal const string EnableL5 = "EnableL5";
        internal const string FloatData = "FloatData";
        internal const string GeoidH = "GeoidH";
        internal const string GeoidName = "GeoidName";
        internal const string IntData = "IntData";
        internal const string Latitude = "Latitude";
        internal const string LocalX = "LocalX";
        internal const string LocalY = "LocalY";
        internal const string LocalZ = "LocalZ";
        internal const string Longitude = "Longitude";
        internal const string MinSVs = "MinSVs";
        internal const string MsrDate = "MsrDate";
        internal const string No = "No";
        internal const string PointName = "PointName";
        internal const string RTKBaseData = "RTKBaseData";
        internal const string RTKBaseID = "RTKBaseID";
        /// <summary>Key column of the RTKBaseData table: it is RTKBaseID.</summary>
        internal const string RTKBaseDataID = RTKBaseID;
        internal const string ReceiverID = "ReceiverID";
        internal const string ReceiverName = "ReceiverName";
        internal const string StrData = "StrData";
        internal const string Term = "Term";
        internal const string WgsHgt = "WgsHgt";
        internal const string X = "X";
        internal const string Y = "Y";
        internal const string Z = "Z";
    }
}
