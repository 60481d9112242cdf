/*
 * Maps one row of the BSRawData table to an object, and does its inserts, updates, reads, searches
 * and deletes. Each public static method builds a throwaway instance and forwards to an inherited
 * generic method. The overrides in the BaseTables region then supply that table's parameters, the
 * values of the row being written, the mapping of a read row to fields, and the generated key.
 * Property setters raise Modified only when the value really changes, and reading a row clears it
 * again. GetCreateTable builds the CREATE TABLE text from the same column list, and its foreign
 * keys tie each row to a Station and a PointNameControl.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
  /// <summary>
  /// 距離測定原始データテーブル
  /// </summary>
  internal class TblBSRawData : BaseTables
  {
    /// <summary>
    /// Key assigned by the database, since the insert text leaves this column out; it stays 0 until
    /// an insert writes it back or a row is read.
    /// </summary>
    int bSRawIDField; //(type is Integer, primary key)
    /// <summary>
    /// Nullable, so a row need not point at a PointNameControl entry; the constructor starts it as
    /// null.
    /// </summary>
    int? pointIDField; //(type is Long Integer)(null)
    /// <summary>
    /// The unit-typed fields start at their type's DataEmpty value rather than zero, so an unset
    /// measurement can be told apart from a measured zero.
    /// </summary>
    Distance sDField; //(type is Double)
    Angle hAField; //(type is Double)
    Angle vAField; //(type is Double)
    Distance htField; //(type is Double)
    Distance prismConstField; //(type is Double)
    Temperature temperatureField; //(type is Double)
    Pressure pressureField; //(type is Double)
    /// <summary>
    /// Plain nullable double rather than a unit type; it is read back with GetDoubleNull, so a NULL
    /// column comes back as null.
    /// </summary>
    double? ppmField; //(type is Double)
    DateTime msrDateField; //(type is DateTime)
    int stationIDField; //(type is Long Integer)
    int accuracyField; //(type is Integer)
    int targetTypeField; //(type is Integer)

    /// <summary>
    /// Passes the table name and key column to the base class, which the inherited CRUD helpers use
    /// for this table.
    /// </summary>
    public TblBSRawData()
      : base("BSRawData", "BSRawID")
    {
      this.bSRawIDField = 0;
      this.pointIDField = null;
      this.sDField = Distance.DataEmpty;
      this.hAField = Angle.DataEmpty;
      this.vAField = Angle.DataEmpty;
      this.htField = Distance.DataEmpty;
      this.prismConstField = Distance.DataEmpty;
      this.temperatureField = Temperature.DataEmpty;
      this.pressureField = Pressure.DataEmpty;
      this.ppmField = null;
      // new DateTime() is DateTime.MinValue, so a row that was never given a date is saved with
      // that value.
      this.msrDateField = new DateTime();
      this.stationIDField = 0;
      this.accuracyField = 0;
      this.targetTypeField = 0;
    }

    public int BSRawID
    {
      get { return this.bSRawIDField; }
      // The setter is internal so outside callers cannot move the key. Setting the current value
      // again leaves Modified untouched.
      internal set {
        if (this.bSRawIDField != value) {
          this.bSRawIDField = value;
          Modified = true;
        }
      }
    }

    public int? PointID
    {
      get { return this.pointIDField; }
      set {
        // Comparing nullable ints: null against null counts as equal, so only a real change to or
        // from null raises Modified.
        if (this.pointIDField != value) {
          this.pointIDField = value;
          Modified = true;
        }
      }
    }

    public Distance SD
    {
      get { return this.sDField; }
      set {
        // The change test uses the unit type's != operator, so what counts as equal depends on
        // that type.
        if (this.sDField != value) {
          this.sDField = value;
          Modified = true;
        }
      }
    }

    public Angle HA
    {
      get { return this.hAField; }
      set {
        if (this.hAField != value) {
          this.hAField = value;
          Modified = true;
        }
      }
    }

    public Angle VA
    {
      get { return this.vAField; }
      set {
        if (this.vAField != value) {
          this.vAField = value;
          Modified = true;
        }
      }
    }

    public Distance Ht
    {
      get { return this.htField; }
      set {
        if (this.htField != value) {
          this.htField = value;
          Modified = true;
        }
      }
    }

    public Distance PrismConst
    {
      get { return this.prismConstField; }
      set {
        if (this.prismConstField != value) {
          this.prismConstField = value;
          Modified = true;
        }
      }
    }

    public Temperature Temperature
    {
      get { return this.temperatureField; }
      set {
        if (this.temperatureField != value) {
          this.temperatureField = value;
          Modified = true;
        }
      }
    }

    public Pressure Pressure
    {
      get { return this.pressureField; }
      set {
        if (this.pressureField != value) {
          this.pressureField = value;
          Modified = true;
        }
      }
    }

    public double? PPM
    {
      get { return this.ppmField; }
      set {
        if (this.ppmField != value) {
          this.ppmField = value;
          Modified = true;
        }
      }
    }

    public DateTime MsrDate
    {
      get { return this.msrDateField; }
      set {
        if (this.msrDateField != value) {
          this.msrDateField = value;
          Modified = true;
        }
      }
    }

    public int StationID
    {
      get { return this.stationIDField; }
      set {
        if (this.stationIDField != value) {
          this.stationIDField = value;
          Modified = true;
        }
      }
    }

    public int Accuracy
    {
      get { return this.accuracyField; }
      set {
        if (this.accuracyField != value) {
          this.accuracyField = value;
          Modified = true;
        }
      }
    }

    public int TargetType
    {
      get { return this.targetTypeField; }
      set {
        if (this.targetTypeField != value) {
          this.targetTypeField = value;
          Modified = true;
        }
      }
    }
    #region CRUD Static Function

    /// <summary>
    /// Inserts every item in the list using one INSERT text. BSRawID is not in the column list, so
    /// the database assigns the key, and OnSetupLastIndentity copies it back into each item. The
    /// throwaway instance only supplies the command; the values come from the list items through
    /// OnSetupDatas.
    /// </summary>
    public static bool AddToDB(DBConnection dbConnection, List<TblBSRawData> list)
    {
      TblBSRawData tbl = new TblBSRawData();
      string insertCM = "INSERT INTO BSRawData (PointID, SD, HA, VA, Ht, PrismConst"
        + ", Temperature, Pressure, PPM, MsrDate, StationID, Accuracy, TargetType) VALUES (@PointID"
        + ", @SD, @HA, @VA, @Ht, @PrismConst, @Temperature, @Pressure, @PPM, @MsrDate, @StationID"
        + ", @Accuracy, @TargetType)";
      return tbl.AddToDB(dbConnection, list, insertCM);
    }

    public static bool CopyToDB(DBConnection dbConnection, List<TblBSRawData> list)
    {
      TblBSRawData tbl = new TblBSRawData();
      // Hands the base class this table's key-difference function and its static add and delete
      // methods as delegates, so the shared copy routine can work on this table without knowing
      // its columns.
      return tbl.CopyToDB(dbConnection, list, CalcDiffID, TblBSRawData.AddToDB, TblBSRawData.DeleteFromDB);
    }

    /// <summary>
    /// Returns how far the item's key lies from a given id, for example item key 15 against id 10
    /// gives 5, and against 20 gives -5.
    /// </summary>
    private static int CalcDiffID(TblBSRawData item, int id)
    {
      return item.BSRawID - id;
    }

    public static TblBSRawData ReadFromDB(DBConnection dbConnection, int bsRawID)
    {
      TblBSRawData tbl = new TblBSRawData();
      return tbl.ReadFromDB<TblBSRawData>(dbConnection, bsRawID);
    }

    public static List<TblBSRawData> SearchDB(DBConnection dbConnection)
    {
      TblBSRawData tbl = new TblBSRawData();
      // A null condition selects every row. The order comes from GetOrderCommandUp, the base
      // class's ascending order.
      return tbl.SearchDB<TblBSRawData>(dbConnection, null, tbl.GetOrderCommandUp());
    }

    public static List<TblBSRawData> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
    {
      TblBSRawData tbl = new TblBSRawData();
      return tbl.SearchDB<TblBSRawData>(dbConnection, searchCondition, orderCondition);
    }

    public static int Count(DBConnection dbConnection, string searchCondition)
    {
      TblBSRawData tbl = new TblBSRawData();
      return tbl.Count<TblBSRawData>(dbConnection, searchCondition);
    }

    /// <summary>
    /// Deletes the one row whose key is bsRawID. The string overload below deletes every row
    /// matching a condition and returns an int instead of a bool.
    /// </summary>
    public static bool DeleteFromDB(DBConnection dbConnection, int bsRawID)
    {
      TblBSRawData tbl = new TblBSRawData();
      return tbl.DeleteFromDB<TblBSRawData>(dbConnection, bsRawID);
    }
    public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
    {
      TblBSRawData tbl = new TblBSRawData();
      return tbl.DeleteFromDB<TblBSRawData>(dbConnection, searchCondition);
    }

    /// <summary>
    /// Returns the key values of the rows matching searchCondition; desc picks descending order.
    /// </summary>
    public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
    {
      TblBSRawData tbl = new TblBSRawData();
      return tbl.GetPrimarykeyList<TblBSRawData>(dbConnection, searchCondition, desc);
    }

    #endregion
    #region CRUD Non-Static Function

    /// <summary>
    /// Writes every column except the key back to the row named by this object's BSRawID. The
    /// parameter names must match those set up in OnSetupParameters and OnSetupDatas.
    /// </summary>
    public bool UpdateToDB(DBConnection dbConnection)
    {
      string updateCM = "UPDATE BSRawData"
          + " SET PointID = @PointID, SD = @SD, HA = @HA, VA = @VA, Ht = @Ht, PrismConst = @PrismConst"
          + ", Temperature = @Temperature, Pressure = @Pressure, PPM = @PPM, MsrDate = @MsrDate"
          + ", StationID = @StationID, Accuracy = @Accuracy, TargetType = @TargetType WHERE BSRawID = @BSRawID";
      return this.UpdateToDB(dbConnection, updateCM);
    }

    public bool AddToDB(DBConnection dbConnection)
    {
      // A null connection returns false without touching the database. Otherwise this object goes
      // in as a one-item list, so its BSRawID is filled in from the generated key.
      if (dbConnection != null) {
        List<TblBSRawData> list = new List<TblBSRawData>(1);
        list.Add(this);
        return AddToDB(dbConnection, list);
      }
      return false;
    }

    public bool DeleteFromDB(DBConnection dbConnection)
    {
      // Only an object with a positive key can be deleted. A new object still has 0, so the call
      // returns false with no query.
      if ((dbConnection != null) && (this.bSRawIDField > 0)) {
        bool result = DeleteFromDB(dbConnection, this.bSRawIDField);
        // Marks the object as modified after the delete call, whatever the delete returned.
        Modified = true;
        return result;
      }
      return false;
    }
    #endregion
    #region BaseTables

    protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
    {
      // @BSRawID is only declared for updates, because the INSERT text has no key column and the
      // UPDATE text uses it in its WHERE clause.
      if (isUpdate) {
        SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BSRawID", SqlTool.DBItemType.Int);
      }
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PointID", SqlTool.DBItemType.Int);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SD", SqlTool.DBItemType.Double, true);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HA", SqlTool.DBItemType.Double, true);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VA", SqlTool.DBItemType.Double, true);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Ht", SqlTool.DBItemType.Double, true);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PrismConst", SqlTool.DBItemType.Double, true);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Temperature", SqlTool.DBItemType.Double, true);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Pressure", SqlTool.DBItemType.Double, true);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PPM", SqlTool.DBItemType.Double, true);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MsrDate", SqlTool.DBItemType.DateTime);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationID", SqlTool.DBItemType.Int);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Accuracy", SqlTool.DBItemType.Int);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TargetType", SqlTool.DBItemType.Int);
    }

    protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
    {
      // Values are taken from input, converted with TConverter, and not from this instance. This
      // matters because the static methods call this on a throwaway object while the row data sits
      // in the list items.
      TblBSRawData tbl = TConverter<T, TblBSRawData>(input);
      if (isUpdate) {
        SqlTool.SetObject(sqlCommand, "@BSRawID", tbl.bSRawIDField);
      }
      SqlTool.SetObject(sqlCommand, "@PointID", tbl.pointIDField);
      SqlTool.SetDistance(sqlCommand, "@SD", tbl.sDField);
      SqlTool.SetAngle(sqlCommand, "@HA", tbl.hAField);
      SqlTool.SetAngle(sqlCommand, "@VA", tbl.vAField);
      SqlTool.SetDistance(sqlCommand, "@Ht", tbl.htField);
      SqlTool.SetDistance(sqlCommand, "@PrismConst", tbl.prismConstField);
      SqlTool.SetTemperature(sqlCommand, "@Temperature", tbl.temperatureField);
      SqlTool.SetPressure(sqlCommand, "@Pressure", tbl.pressureField);
      SqlTool.SetObject(sqlCommand, "@PPM", tbl.ppmField);
      SqlTool.SetDateTime(sqlCommand, "@MsrDate", tbl.msrDateField);
      SqlTool.SetObject(sqlCommand, "@StationID", tbl.stationIDField);
      SqlTool.SetObject(sqlCommand, "@Accuracy", tbl.accuracyField);
      SqlTool.SetObject(sqlCommand, "@TargetType", tbl.targetTypeField);
    }

    internal override void OnReadFromDB(DbDataReader reader)
    {
      // Clears Modified before the fields are set directly, so an object just read from a row
      // starts out unchanged.
      Modified = false;
      this.bSRawIDField = SqlTool.GetInt(reader, KeyName, "BSRawID");
      this.pointIDField = SqlTool.GetInt(reader, KeyName, "PointID");
      this.sDField = SqlTool.GetDistance(reader, KeyName, "SD");
      this.hAField = SqlTool.GetAngle(reader, KeyName, "HA");
      this.vAField = SqlTool.GetAngle(reader, KeyName, "VA");
      this.htField = SqlTool.GetDistance(reader, KeyName, "Ht");
      this.prismConstField = SqlTool.GetDistance(reader, KeyName, "PrismConst");
      this.temperatureField = SqlTool.GetTemperature(reader, KeyName, "Temperature");
      this.pressureField = SqlTool.GetPressure(reader, KeyName, "Pressure");
      // Only PPM is read with a null-aware getter; the other columns use the plain or unit-typed
      // getters.
      this.ppmField = SqlTool.GetDoubleNull(reader, KeyName, "PPM");
      this.msrDateField = SqlTool.GetDateTime(reader, KeyName, "MsrDate");
      this.stationIDField = SqlTool.GetInt(reader, KeyName, "StationID");
      this.accuracyField = SqlTool.GetInt(reader, KeyName, "Accuracy");
      this.targetTypeField = SqlTool.GetInt(reader, KeyName, "TargetType");
    }

    protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
    {
      // Writes the key just generated into the object that was inserted, not into this instance,
      // so callers see the new BSRawID on their own objects after AddToDB.
      TblBSRawData tbl = TConverter<T, TblBSRawData>(input);
      tbl.bSRawIDField = GetLastIndentity(dbConnection);
    }

    #endregion
    #region Create Table

    internal static string GetCreateTable(DBConnection.DataBaseType type)
    {
      List<SqlCreate> columns = new List<SqlCreate>();
      // The key column is declared first. The type argument is not consulted while building the
      // list.
      SqlCreate.AddPrimaryKey(ref columns, "BSRawID", SqlTool.DBItemType.Int);
      SqlCreate.AddItem(ref columns, "PointID", SqlTool.DBItemType.Int);
      SqlCreate.AddItem(ref columns, "SD", SqlTool.DBItemType.Double, true);
      SqlCreate.AddItem(ref columns, "HA", SqlTool.DBItemType.Double, true);
      SqlCreate.AddItem(ref columns, "VA", SqlTool.DBItemType.Double, true);
      SqlCreate.AddItem(ref columns, "Ht", SqlTool.DBItemType.Double, true);
      SqlCreate.AddItem(ref columns, "PrismConst", SqlTool.DBItemType.Double, true);
      SqlCreate.AddItem(ref columns, "Temperature", SqlTool.DBItemType.Double, true);
      SqlCreate.AddItem(ref columns, "Pressure", SqlTool.DBItemType.Double, true);
      SqlCreate.AddItem(ref columns, "PPM", SqlTool.DBItemType.Double, true);
      SqlCreate.AddItem(ref columns, "MsrDate", SqlTool.DBItemType.DateTime);
      SqlCreate.AddItem(ref columns, "StationID", SqlTool.DBItemType.Int);
      SqlCreate.AddItem(ref columns, "Accuracy", SqlTool.DBItemType.Int);
      SqlCreate.AddItem(ref columns, "TargetType", SqlTool.DBItemType.Int);
      // ON DELETE CASCADE means deleting a Station row also removes the BSRawData rows that point
      // to it.
      SqlCreate.AddConstraint(ref columns, "StationID", "Station", "StationID", "ON DELETE CASCADE");
      // PointID gets a plain foreign key to PointNameControl with no delete action named.
      SqlCreate.AddConstraint(ref columns, "PointID", "PointNameControl");
      return SqlCreate.GetCreateTable("BSRawData", columns);
    }

    #endregion
  }
}
