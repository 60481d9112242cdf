/*
 * Wraps one coordinate's SO item record so callers can read and change its flags and IDs without
 * touching the record type directly. Every property reads or writes straight through to the
 * wrapped record, but nothing reaches the database until one of the add, update or delete methods
 * is called. CreateSOInfo looks the record up by coordinate ID and inserts a default one when none
 * exists, so the returned wrapper has a stored record either way. The database methods use the
 * DataCenter only for its connection.
 */
namespace ObveDex.Mobile.App
{
    public class CoordSOInfo
    {
        #region フィールド
        private DBManager.DbSoCoordItemInfo m_soCoordItemInfo;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Starts from an empty record that is not yet in the database; AddToDB must be called to
        /// store it.
        /// </summary>
        internal CoordSOInfo()
        {
            m_soCoordItemInfo = new DBManager.DbSoCoordItemInfo();
        }

        public CoordSOInfo(DBManager.DbSoCoordItemInfo dbcdSoInfo)
        {
            m_soCoordItemInfo = dbcdSoInfo;
        }

        /// <summary>
        /// Shares the source's record object instead of copying it, so setting a property on either
        /// wrapper changes both.
        /// </summary>
        public CoordSOInfo(CoordSOInfo cdsoInfo)
        {
            m_soCoordItemInfo = cdsoInfo.m_soCoordItemInfo;
        }

        public static CoordSOInfo CreateSOInfo(DataCenter instance, int coordID)
        {
            var info = DBManager.DbSoCoordItemInfo.SearchDB(instance.DBConnection, coordID);
            if (info == null)
            {
                // Default for a coordinate with no stored record: checked, not measured and with
                // no SO ID, which makes Recorded false.
                info = new DBManager.DbSoCoordItemInfo
                {
                    Checked = true,
                    CoordID = coordID,
                    Measured = false,
                    SO_ID = null
                };
                info.AddToDB(instance.DBConnection);
            }

            return new CoordSOInfo(info);
        }
        #endregion

        #region プロパティ
        public bool Checked
        {
            get { return m_soCoordItemInfo.Checked; }
            set { m_soCoordItemInfo.Checked = value; }
        }

        public bool Measured
        {
            get { return m_soCoordItemInfo.Measured; }
            set { m_soCoordItemInfo.Measured = value; }
        }

        public bool Recorded
        {
            get { return GetRecorded(m_soCoordItemInfo); }
        }

        /// <summary>
        /// True only when SO_ID is positive and Attributes has bit 64 set and bit 128 clear; for
        /// example Attributes 64 gives true, 192 gives false, and a null or zero SO_ID gives false
        /// whatever the bits.
        /// </summary>
        private static bool GetRecorded(DBManager.DbSoCoordItemInfo socoordItemInfo)
        {
            if (socoordItemInfo != null && socoordItemInfo.SO_ID != null && socoordItemInfo.SO_ID > 0)
            {
                return (socoordItemInfo.Attributes & 128) == 0 &&
                        (socoordItemInfo.Attributes & 64) > 0;
            }
            return false;
        }

        public DBManager.DbSoCoordItemInfo SoCoordItemInfo
        {
            get { return m_soCoordItemInfo; }
        }

        public int CoordID
        {
            get { return m_soCoordItemInfo.CoordID; }
            set { m_soCoordItemInfo.CoordID = value; }
        }

        public int? SO_ID
        {
            get { return m_soCoordItemInfo.SO_ID; }
            set { m_soCoordItemInfo.SO_ID = value; }
        }

        public int Attributes
        {
            get { return m_soCoordItemInfo.Attributes; }
            set { m_soCoordItemInfo.Attributes = value; }
        }
        #endregion

        #region 追加、アップデート、削除
        public void AddToDB(DataCenter instance)
        {
            m_soCoordItemInfo.AddToDB(instance.DBConnection);
        }

        public static void UpdateToDB(DataCenter instance, CoordSOInfo soInfo)
        {
            soInfo.m_soCoordItemInfo.UpdateToDB(instance.DBConnection);
        }

        public static void DeleteFromDB(DataCenter instance, CoordSOInfo soInfo)
        {
            soInfo.m_soCoordItemInfo.DeleteFromDB(instance.DBConnection);
        }

        /// <summary>
        /// Deletes by coordinate ID without needing a loaded wrapper.
        /// </summary>
        public static void DeleteFromDB(DataCenter instance, int coordID)
        {
            DBManager.DbSoCoordItemInfo.DeleteFromDB(instance.DBConnection, coordID);
        }

        public void UpdateToDB(DataCenter instance)
        {
            m_soCoordItemInfo.UpdateToDB(instance.DBConnection);
        }

        public void DeleteFromDB(DataCenter instance)
        {
            m_soCoordItemInfo.DeleteFromDB(instance.DBConnection);
        }
        #endregion
    }
}
