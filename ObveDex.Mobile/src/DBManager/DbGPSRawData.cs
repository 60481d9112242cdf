/*
 * Gives callers a typed view of one GPS observation row and the database operations on it. Every
 * property reads or writes the matching member of a single TblGPSRawData object held in a field,
 * so the wrapper keeps no values of its own and each change lands in that object at once. Static
 * methods turn table-layer search results into wrappers, or unwrap a wrapper list for one batch
 * insert. Instance methods hand the held object to the table layer. Deleting runs in a transaction
 * and, once the row is gone, also tries to remove the point-name record for its PointID.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// GPS観測結果情報
    /// </summary>
    public class DbGPSRawData : IDbRawBaseProp
    {
        /// <summary>
        /// TBL_GPS_RawDataへの参照
        /// </summary>
        private TblGPSRawData tblGPSRawDataField;

        /// <summary>
        /// 標準コンストラクタ
        /// </summary>
        public DbGPSRawData()
        {
            // Starts from a fresh table object so every property can be read or set right away;
            // ReadFromDB may later swap it for a loaded one.
            this.tblGPSRawDataField = new TblGPSRawData();
        }

        /// <summary>
        /// DBマネージャで使用するコンストラクタ
        /// </summary>
        /// <param name="tblGPSRawData">TBL_GPS_RawDataへの参照</param>
        internal DbGPSRawData(TblGPSRawData tblGPSRawData)
        {
            // Keeps the given table object itself rather than a copy, so the wrapper and whoever
            // passed it share one row; a null argument would make every later property access
            // throw NullReferenceException.
            this.tblGPSRawDataField = tblGPSRawData;
        }

        /// <summary>
        /// id
        /// </summary>
        public int GPSRawID
        {
            get
            {
                // Reads straight from the held table object with no cached copy, so after
                // ReadFromDB swaps that object every property returns the newly loaded values.
                return this.tblGPSRawDataField.GPSRawID;
            }

            internal set
            {
                // The setter is internal, so code outside this assembly can read the id but not
                // assign it; public callers get an id only through the table object, for example
                // after SearchDB or ReadFromDB.
                this.tblGPSRawDataField.GPSRawID = value;
            }
        }

        /// <summary>
        /// 点名ID
        /// </summary>
        public int PointID
        {
            get
            {
                return this.tblGPSRawDataField.PointID;
            }

            set
            {
                // DeleteFromDB uses this value to pick the point-name record it tries to remove,
                // so changing PointID before a delete changes which point name is tried.
                this.tblGPSRawDataField.PointID = value;
            }
        }

        /// <summary>
        /// 緯度
        /// </summary>
        public Angle Latitude
        {
            get
            {
                return this.tblGPSRawDataField.Latitude;
            }

            set
            {
                // Angle and Distance values go in and come out exactly as given; no unit
                // conversion or range check is made at this layer.
                this.tblGPSRawDataField.Latitude = value;
            }
        }

        /// <summary>
        /// 経度
        /// </summary>
        public Angle Longitude
        {
            get
            {
                return this.tblGPSRawDataField.Longitude;
            }

            set
            {
                this.tblGPSRawDataField.Longitude = value;
            }
        }

        /// <summary>
        /// WGS楕円高
        /// </summary>
        public Distance WgsHgt
        {
            get
            {
                return this.tblGPSRawDataField.WgsHgt;
            }

            set
            {
                this.tblGPSRawDataField.WgsHgt = value;
            }
        }

        /// <summary>
        /// 受信衛星数
        /// </summary>
        public int? NumSatellite
        {
            get
            {
                // Nullable counts pass through as they are, so null stays distinct from a count of
                // 0.
                return this.tblGPSRawDataField.NumSatellite;
            }

            set
            {
                this.tblGPSRawDataField.NumSatellite = value;
            }
        }

        /// <summary>
        /// 観測日時
        /// </summary>
        public DateTime MsrDate
        {
            get
            {
                return this.tblGPSRawDataField.MsrDate;
            }

            set
            {
                // MsrDate is a plain DateTime, so a new wrapper holds whatever value the fresh
                // table object starts with until this is set.
                this.tblGPSRawDataField.MsrDate = value;
            }
        }

        /// <summary>
        /// 補正値ID
        /// </summary>
        public int? CoordID
        {
            get
            {
                return this.tblGPSRawDataField.CoordID;
            }

            set
            {
                // CoordID is the column SearchDbByCoordID filters on, so changing it and updating
                // moves the row into a different correction-value search result.
                this.tblGPSRawDataField.CoordID = value;
            }
        }

        /// <summary>
        /// アンテナID
        /// </summary>
        public int AntennaID
        {
            get
            {
                return this.tblGPSRawDataField.AntennaID;
            }

            set
            {
                this.tblGPSRawDataField.AntennaID = value;
            }
        }

        /// <summary>
        /// アンテナ高
        /// </summary>
        public Distance AntennaHeight
        {
            get
            {
                return this.tblGPSRawDataField.AntennaHeight;
            }

            set
            {
                this.tblGPSRawDataField.AntennaHeight = value;
            }
        }

        /// <summary>
        /// アンテナ総合高
        /// </summary>
        public Distance AntennaTotalHeight
        {
            get
            {
                return this.tblGPSRawDataField.AntennaTotalHeight;
            }

            set
            {
                // Stored independently of AntennaHeight; nothing here derives one height from the
                // other, so callers must keep the two consistent themselves.
                this.tblGPSRawDataField.AntennaTotalHeight = value;
            }
        }

        /// <summary>
        /// RMS値
        /// </summary>
        public double? RMS
        {
            get
            {
                return this.tblGPSRawDataField.RMS;
            }

            set
            {
                this.tblGPSRawDataField.RMS = value;
            }
        }

        /// <summary>
        /// Position DOP
        /// </summary>
        public double? PDOP
        {
            get
            {
                return this.tblGPSRawDataField.PDOP;
            }

            set
            {
                // PDOP, HDOP and VDOP are separate nullable doubles; none is computed from the
                // others here.
                this.tblGPSRawDataField.PDOP = value;
            }
        }

        /// <summary>
        /// Horizon DOP
        /// </summary>
        public double? HDOP
        {
            get
            {
                return this.tblGPSRawDataField.HDOP;
            }

            set
            {
                this.tblGPSRawDataField.HDOP = value;
            }
        }

        /// <summary>
        /// Vertical DOP
        /// </summary>
        public double? VDOP
        {
            get
            {
                return this.tblGPSRawDataField.VDOP;
            }

            set
            {
                this.tblGPSRawDataField.VDOP = value;
            }
        }

        /// <summary>
        /// 測定エポック数
        /// </summary>
        public int? EpocNum
        {
            get
            {
                return this.tblGPSRawDataField.EpocNum;
            }

            set
            {
                this.tblGPSRawDataField.EpocNum = value;
            }
        }

        /// <summary>
        /// 測定衛星数（GPS）
        /// </summary>
        public int? SatelliteG
        {
            get
            {
                return this.tblGPSRawDataField.SatelliteG;
            }

            set
            {
                // The per-system counts SatelliteG, SatelliteJ, SatelliteR and SatelliteE are not
                // summed into NumSatellite by this class; each is set and read on its own.
                this.tblGPSRawDataField.SatelliteG = value;
            }
        }

        /// <summary>
        /// 測定衛星数（準天頂）
        /// </summary>
        public int? SatelliteJ
        {
            get
            {
                return this.tblGPSRawDataField.SatelliteJ;
            }

            set
            {
                this.tblGPSRawDataField.SatelliteJ = value;
            }
        }

        /// <summary>
        /// 測定衛星数（GLONASS）
        /// </summary>
        public int? SatelliteR
        {
            get
            {
                return this.tblGPSRawDataField.SatelliteR;
            }

            set
            {
                this.tblGPSRawDataField.SatelliteR = value;
            }
        }

        /// <summary>
        /// 測定衛星数（Galileo）
        /// </summary>
        public int? SatelliteE
        {
            get
            {
                return this.tblGPSRawDataField.SatelliteE;
            }

            set
            {
                this.tblGPSRawDataField.SatelliteE = value;
            }
        }

        /// <summary>
        /// 受信機ID
        /// </summary>
        public int? ReceiverID
        {
            get
            {
                return this.tblGPSRawDataField.ReceiverID;
            }

            set
            {
                // The nullable value is cast to int before storing, so assigning null throws
                // InvalidOperationException; only non-null values can be written, although the
                // getter still returns int?.
                this.tblGPSRawDataField.ReceiverID = (int)value;
            }
        }

        /// <summary>
        /// 受信機名
        /// </summary>
        public string ReceiverName
        {
            get
            {
                return this.tblGPSRawDataField.ReceiverName;
            }

            set
            {
                this.tblGPSRawDataField.ReceiverName = value;
            }
        }

        /// <summary>
        /// 仰角マスク角
        /// </summary>
        public int? ElevationMask
        {
            get
            {
                return this.tblGPSRawDataField.ElevationMask;
            }

            set
            {
                // Same cast as ReceiverID: assigning null throws InvalidOperationException instead
                // of clearing the value.
                this.tblGPSRawDataField.ElevationMask = (int)value;
            }
        }

        /// <summary>
        /// 規定衛星数
        /// </summary>
        public int? MinSVs
        {
            get
            {
                return this.tblGPSRawDataField.MinSVs;
            }

            set
            {
                // Same cast as ReceiverID: a null assignment throws, so set MinSVs only with a
                // real count.
                this.tblGPSRawDataField.MinSVs = (int)value;
            }
        }

        /// <summary>
        /// L5 利用
        /// </summary>
        public bool EnableL5
        {
            get
            {
                return this.tblGPSRawDataField.EnableL5;
            }

            set
            {
                this.tblGPSRawDataField.EnableL5 = value;
            }
        }

        /// <summary>
        /// 測位方法
        /// </summary>
        public int GNSSType
        {
            get
            {
                return this.tblGPSRawDataField.GNSSType;
            }

            set
            {
                this.tblGPSRawDataField.GNSSType = value;
            }
        }

        /// <summary>
        /// 基準局点ID
        /// </summary>
        public int? RTKBaseID
        {
            get
            {
                return this.tblGPSRawDataField.RTKBaseID;
            }

            set
            {
                // Same cast as ReceiverID: assigning null throws InvalidOperationException rather
                // than leaving the row without a base-station id.
                this.tblGPSRawDataField.RTKBaseID = (int)value;
            }
        }

        /// <summary>
        /// VCVxx
        /// </summary>
        public double? VCVxx
        {
            get
            {
                // The six VCV members xx, xy, xz, yy, yz and zz are independent nullable doubles;
                // no symmetry or consistency between them is enforced in this class.
                return this.tblGPSRawDataField.VCVxx;
            }

            set
            {
                this.tblGPSRawDataField.VCVxx = value;
            }
        }

        /// <summary>
        /// VCVxy
        /// </summary>
        public double? VCVxy
        {
            get
            {
                return this.tblGPSRawDataField.VCVxy;
            }

            set
            {
                this.tblGPSRawDataField.VCVxy = value;
            }
        }

        /// <summary>
        /// VCVxz
        /// </summary>
        public double? VCVxz
        {
            get
            {
                return this.tblGPSRawDataField.VCVxz;
            }

            set
            {
                this.tblGPSRawDataField.VCVxz = value;
            }
        }
        /// <summary>
        /// VCVyy
        /// </summary>
        public double? VCVyy
        {
            get
            {
                return this.tblGPSRawDataField.VCVyy;
            }

            set
            {
                this.tblGPSRawDataField.VCVyy = value;
            }
        }
        /// <summary>
        /// VCVyz
        /// </summary>
        public double? VCVyz
        {
            get
            {
                return this.tblGPSRawDataField.VCVyz;
            }

            set
            {
                this.tblGPSRawDataField.VCVyz = value;
            }
        }
        /// <summary>
        /// VCVzz
        /// </summary>
        public double? VCVzz
        {
            get
            {
                return this.tblGPSRawDataField.VCVzz;
            }

            set
            {
                this.tblGPSRawDataField.VCVzz = value;
            }
        }
        /// <summary>
        /// AlignmentStatus
        /// </summary>
        public int AlignmentStatus
        {
            get
            {
                return this.tblGPSRawDataField.AlignmentStatus;
            }

            set
            {
                this.tblGPSRawDataField.AlignmentStatus = value;
            }
        }

        /// <summary>
        ///VelocityHeading
        /// </summary>
        public double? VelocityHeading
        {
            get
            {
                return this.tblGPSRawDataField.VelocityHeading;
            }

            set
            {
                this.tblGPSRawDataField.VelocityHeading = value;
            }
        }
        /// <summary>
        /// VelocityHorizontal
        /// </summary>
        public double? VelocityHorizontal
        {
            get
            {
                return this.tblGPSRawDataField.VelocityHorizontal;
            }

            set
            {
                this.tblGPSRawDataField.VelocityHorizontal = value;
            }
        }
        /// <summary>
        /// VelocityVertical
        /// </summary>
        public double? VelocityVertical
        {
            get
            {
                return this.tblGPSRawDataField.VelocityVertical;
            }

            set
            {
                this.tblGPSRawDataField.VelocityVertical = value;
            }
        }

        /// <summary>
        /// MotionState
        /// </summary>
        public int MotionState
        {
            get
            {
                return this.tblGPSRawDataField.MotionState;
            }

            set
            {
                this.tblGPSRawDataField.MotionState = value;
            }
        }

        /// <summary>
        /// TiltPitch
        /// </summary>
        public double? TiltPitch
        {
            get
            {
                return this.tblGPSRawDataField.TiltPitch;
            }

            set
            {
                // The tilt angles and their precisions are plain nullable doubles, not Angle
                // values, so they are stored and returned with no Angle handling.
                this.tblGPSRawDataField.TiltPitch = value;
            }
        }

        /// <summary>
        /// TiltRoll
        /// </summary>
        public double? TiltRoll
        {
            get
            {
                return this.tblGPSRawDataField.TiltRoll;
            }

            set
            {
                this.tblGPSRawDataField.TiltRoll = value;
            }
        }

        /// <summary>
        /// TiltYaw
        /// </summary>
        public double? TiltYaw
        {
            get
            {
                return this.tblGPSRawDataField.TiltYaw;
            }

            set
            {
                this.tblGPSRawDataField.TiltYaw = value;
            }
        }

        /// <summary>
        /// TiltPitchPrecision
        /// </summary>
        public double? TiltPitchPrecision
        {
            get
            {
                return this.tblGPSRawDataField.TiltPitchPrecision;
            }

            set
            {
                this.tblGPSRawDataField.TiltPitchPrecision = value;
            }
        }

        /// <summary>
        /// TiltRollPrecision
        /// </summary>
        public double? TiltRollPrecision
        {
            get
            {
                return this.tblGPSRawDataField.TiltRollPrecision;
            }

            set
            {
                this.tblGPSRawDataField.TiltRollPrecision = value;
            }
        }

        /// <summary>
        /// TiltYawPrecision
        /// </summary>
        public double? TiltYawPrecision
        {
            get
            {
                return this.tblGPSRawDataField.TiltYawPrecision;
            }

            set
            {
                this.tblGPSRawDataField.TiltYawPrecision = value;
            }
        }

        /// <summary>
        /// GroundLatitude
        /// </summary>
        public Angle GroundLatitude
        {
            get
            {
                return this.tblGPSRawDataField.GroundLatitude;
            }

            set
            {
                // The Ground position is kept apart from Latitude, Longitude and WgsHgt; nothing
                // here derives one set from the other.
                this.tblGPSRawDataField.GroundLatitude = value;
            }
        }

        /// <summary>
        /// GroundLongitude
        /// </summary>
        public Angle GroundLongitude
        {
            get
            {
                return this.tblGPSRawDataField.GroundLongitude;
            }

            set
            {
                this.tblGPSRawDataField.GroundLongitude = value;
            }
        }

        /// <summary>
        /// GroundWgsHgt
        /// </summary>
        public Distance GroundWgsHgt
        {
            get
            {
                return this.tblGPSRawDataField.GroundWgsHgt;
            }

            set
            {
                this.tblGPSRawDataField.GroundWgsHgt = value;
            }
        }

        /// <summary>
        /// PointType
        /// </summary>
        public int  PointType
        {
            get
            {
                return this.tblGPSRawDataField.PointType;
            }

            set
            {
                this.tblGPSRawDataField.PointType = value;
            }
        }

        /// <summary>
        /// StationID
        /// </summary>
        public int StationID
        {
            get
            {
                // A null StationID in the table object reads as 0, so an unset station and station
                // 0 look the same to callers; for example, a table object whose StationID is null
                // makes this getter return 0.
                if (this.tblGPSRawDataField.StationID.HasValue)
                {
                    return this.tblGPSRawDataField.StationID.Value;
                }
                else
                {
                    return 0;
                }
            }

            set
            {
                // The int is widened to int?, so after any assignment the table object holds a
                // value, never null; assigning 0 stores 0, which reads back the same as the null
                // case.
                this.tblGPSRawDataField.StationID = value;
            }
        }

        /// <summary>
        /// レコードを追加する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="list">レコード一覧</param>
        public static void AddToDB(DBConnection dbConnection, List<DbGPSRawData> list)
        {
            // Unwraps the wrappers in list order and hands the whole batch to
            // TblGPSRawData.AddToDB in one call; a null list throws NullReferenceException at
            // list.Count, and an empty list still reaches the table layer with zero items.
            List<TblGPSRawData> tblList = new List<TblGPSRawData>(list.Count);
            if (null != tblList)
            {
                foreach (DbGPSRawData i in list)
                {
                    // The wrapper's held object itself is added, not a copy, so the batch works on
                    // the same instances the wrappers read from.
                    tblList.Add(i.tblGPSRawDataField);
                }

                TblGPSRawData.AddToDB(dbConnection, tblList);
            }
        }

        /// <summary>
        /// レコードを検索する
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">id</param>
        /// <returns>レコード</returns>
        public static DbGPSRawData SearchDB(DBConnection dbConnection, int id)
        {
            DbGPSRawData res = null;
            // Yields null when the table layer returns no object for the id, so callers must check
            // the result before using it.
            TblGPSRawData tbl = TblGPSRawData.ReadFromDB(dbConnection, id);
            if (null != tbl)
            {
                res = new DbGPSRawData(tbl);
            }

            return res;
        }

        /// <summary>
        /// レコードを検索する
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>検索結果</returns>
        internal static List<DbGPSRawData> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbGPSRawData> res = null;
            // The condition string goes to the table layer with null as its third argument. A null
            // from the table layer stays null here, while an empty result becomes an empty list,
            // so callers must handle both.
            List<TblGPSRawData> tbl = TblGPSRawData.SearchDB(dbConnection, searchCondition, null);
            if (null != tbl)
            {
                res = new List<DbGPSRawData>(tbl.Count);

                foreach (TblGPSRawData i in tbl)
                {
                    // Each table object is wrapped without copying, in the order the table layer
                    // returned them.
                    res.Add(new DbGPSRawData(i));
                }
            }

            return res;
        }

        /// <summary>
        /// レコードを削除する
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">id</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Looks the row up first so the delete goes through the instance method, which adds
            // the transaction and the point-name cleanup; an id with no row does nothing and
            // raises no error.
            DbGPSRawData tmp = SearchDB(dbConnection, id);
            if (null != tmp)
            {
                tmp.DeleteFromDB(dbConnection);
            }
        }

        /// <summary>
        /// 補正値IDでレコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="coordID">補正値ID</param>
        /// <returns>検索結果</returns>
        public static List<DbGPSRawData> SearchDbByCoordID(DBConnection dbConnection, int? coordID)
        {
            // Builds the condition with SqlHelper.MakeID on the CoordID column and reuses the
            // internal string search, so the same null and empty-list rules apply.
            return SearchDB(dbConnection, SqlHelper.MakeID("CoordID", coordID));
        }

        /// <summary>
        /// 点名IDでレコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="pointID">点名ID</param>
        /// <returns>検索結果</returns>
        public static List<DbGPSRawData> SearchDbByPointID(DBConnection dbConnection, int pointID)
        {
            // Same path as SearchDbByCoordID, with the condition built by
            // SqlHelper.CommandPointID.
            return SearchDB(dbConnection, SqlHelper.CommandPointID(pointID));
        }

        /// <summary>
        /// レコードを読み込む
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">id</param>
        /// <returns>true:成功、false:失敗</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblGPSRawData tbl = TblGPSRawData.ReadFromDB(dbConnection, id);
            if (null != tbl)
            {
                // On success the held object is replaced, so values set earlier on this wrapper
                // are discarded; on failure the old object and its values stay and false is
                // returned.
                this.tblGPSRawDataField = tbl;
                return true;
            }

            return false;
        }

        /// <summary>
        /// レコードを追加する
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void AddToDB(DBConnection dbConnection)
        {
            // Hands the held object to the table layer; no transaction is opened here, unlike
            // DeleteFromDB.
            this.tblGPSRawDataField.AddToDB(dbConnection);
        }

        /// <summary>
        /// レコードを更新する
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            this.tblGPSRawDataField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// レコードを削除する
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            // The transaction spans the raw-row delete and the point-name delete, so both commit
            // or both roll back together.
            dbConnection.BeginTransaction();
            try
            {
                // The point-name cleanup runs only when the table layer reports that the row was
                // deleted; a false result skips it but still commits.
                if (this.tblGPSRawDataField.DeleteFromDB(dbConnection))
                {
                    // DeleteFromDbIfNoRef catches SqlException from the point-name delete and
                    // passes it to SqlTool.CatchDeleteException, so such an error does not by
                    // itself reach the catch block below.
                    DbPointNameControl.DeleteFromDbIfNoRef(dbConnection, this.tblGPSRawDataField.PointID);
                }

                dbConnection.CommitTransaction();
            }
            catch
            {
                // Any exception that does get here undoes the raw-row delete as well, and the bare
                // throw rethrows it unchanged with its stack trace.
                dbConnection.RollBackTransaction();
                throw;
            }
        }
    }
}
