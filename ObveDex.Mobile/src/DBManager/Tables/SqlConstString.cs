namespace ObveDex.Mobile.SQLite
{
    /// <summary>
    /// Table, key, column and parameter names of the DefinitionList, PointNameControl and
    /// SoCoordItemInfo tables (and the tables they refer to), shared by their CREATE TABLE texts,
    /// parameters and readers. A parameter is its column name with a leading @. The table classes
    /// that use it name this namespace.
    /// </summary>
    internal static class SqlConstString
    {
        // テーブル名
        internal const string Table_Coordinate = "Coordinate";
        internal const string Table_DefinitionList = "DefinitionList";
        internal const string Table_PointNameControl = "PointNameControl";
        internal const string Table_SoCoordItemInfo = "SoCoordItemInfo";
        internal const string Table_StakeOut = "StakeOut";

        // キー列名
        internal const string Key_CoordID = Field_CoordID;
        internal const string Key_PointID = Field_PointID;
        internal const string Key_Term = Field_Term;

        // 列名
        internal const string Field_Attributes = "Attributes";
        internal const string Field_Checked = "Checked";
        internal const string Field_CoordID = "CoordID";
        internal const string Field_FCode = "FCode";
        internal const string Field_FloatData = "FloatData";
        internal const string Field_IntData = "IntData";
        internal const string Field_Measured = "Measured";
        internal const string Field_PointID = "PointID";
        internal const string Field_PointName = "PointName";
        internal const string Field_SO_ID = "SO_ID";
        internal const string Field_StrData = "StrData";
        internal const string Field_Term = "Term";
        internal const string Field_UserDef = "UserDef";

        // パラメータ名
        internal const string ParaAttributes = "@" + Field_Attributes;
        internal const string ParaChecked = "@" + Field_Checked;
        internal const string ParaCoordID = "@" + Field_CoordID;
        internal const string ParaFCode = "@" + Field_FCode;
        internal const string ParaFloatData = "@" + Field_FloatData;
        internal const string ParaIntData = "@" + Field_IntData;
        internal const string ParaMeasured = "@" + Field_Measured;
        internal const string ParaPointID = "@" + Field_PointID;
        internal const string ParaPointName = "@" + Field_PointName;
        internal const string ParaSO_ID = "@" + Field_SO_ID;
        internal const string ParaStrData = "@" + Field_StrData;
        internal const string ParaTerm = "@" + Field_Term;
        internal const string ParaUserDef = "@" + Field_UserDef;
    }
}
