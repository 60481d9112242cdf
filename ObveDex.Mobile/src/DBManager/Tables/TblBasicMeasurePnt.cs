/*
 * Maps one row of the BasicMeasurePnt table to an object and handles its saving, reading,
 * searching and deleting. The same pattern as the other table classes applies: static methods
 * forward to inherited generic methods on a throwaway instance, and the overrides supply the
 * parameters, row values, read mapping and generated key. Each row must refer to exactly one
 * raw-data source, either a TSRawData row or a GPSRawData row, and OnSetupDatas enforces this on
 * insert. Setters raise Modified only when a value changes.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
  internal class TblBasicMeasurePnt : BaseTables
  {
    /// <summary>
    /// Key assigned by the database; the INSERT text leaves it out, so it is 0 until written back
    /// or read.
    /// </summary>
    int basicMsrPntIDField; //(type is Integer, primary key)
    /// <summary>
    /// This and the GPS raw ID below are the two mutually exclusive links. A new object has both
    /// null and must have exactly one set before it is inserted.
    /// </summary>
    int? tSRawIDField; //(type is Long Integer)
    int? gPSRawIDField; //(type is Long Integer)
    string noteField; //(type is Text)

    public TblBasicMeasurePnt()
      : base("BasicMeasurePnt", "BasicMsrPntID")
    {
      this.basicMsrPntIDField = 0;
      this.tSRawIDField = null;
      this.gPSRawIDField = null;
      this.noteField = null;
    }

    public int BasicMsrPntID
    {
      get { return this.basicMsrPntIDField; }
      internal set {
        if (this.basicMsrPntIDField != value) {
          this.basicMsrPntIDField = value;
          Modified = true;
        }
      }
    }

    public int? TSRawID
    {
      get { return this.tSRawIDField; }
      set {
        if (this.tSRawIDField != value) {
          this.tSRawIDField = value;
          Modified = true;
        }
      }
    }

    public int? GPSRawID
    {
      get { return this.gPSRawIDField; }
      set {
        if (this.gPSRawIDField != value) {
          this.gPSRawIDField = value;
          Modified = true;
        }
      }
    }

    public string Note
    {
      get { return this.noteField; }
      set {
        if (this.noteField != value) {
          this.noteField = value;
          Modified = true;
        }
      }
    }
    #region CRUD Static Function

    public static bool AddToDB(DBConnection dbConnection, List<TblBasicMeasurePnt> list)
    {
      TblBasicMeasurePnt tbl = new TblBasicMeasurePnt();
      // The key is left out of the column list, so the database generates it and
      // OnSetupLastIndentity stores it in each list item.
      string insertCM = "INSERT INTO BasicMeasurePnt (TSRawID, GPSRawID, Note) VALUES (@TSRawID, @GPSRawID, @Note)";
      return tbl.AddToDB(dbConnection, list, insertCM);
    }

    public static bool CopyToDB(DBConnection dbConnection, List<TblBasicMeasurePnt> list)
    {
      TblBasicMeasurePnt tbl = new TblBasicMeasurePnt();
      // Passes the key-difference function and this class's static add and delete methods to the
      // base copy routine.
      return tbl.CopyToDB(dbConnection, list, CalcDiffID, TblBasicMeasurePnt.AddToDB, TblBasicMeasurePnt.DeleteFromDB);
    }

    private static int CalcDiffID(TblBasicMeasurePnt item, int id)
    {
      // For example, key 8 against id 3 gives 5; a negative result means the key lies below id.
      return item.BasicMsrPntID - id;
    }

    public static TblBasicMeasurePnt ReadFromDB(DBConnection dbConnection, int basicMsrPntID)
    {
      TblBasicMeasurePnt tbl = new TblBasicMeasurePnt();
      return tbl.ReadFromDB<TblBasicMeasurePnt>(dbConnection, basicMsrPntID);
    }

    public static List<TblBasicMeasurePnt> SearchDB(DBConnection dbConnection)
    {
      TblBasicMeasurePnt tbl = new TblBasicMeasurePnt();
      return tbl.SearchDB<TblBasicMeasurePnt>(dbConnection, null, tbl.GetOrderCommandUp());
    }

    public static List<TblBasicMeasurePnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
    {
      TblBasicMeasurePnt tbl = new TblBasicMeasurePnt();
      return tbl.SearchDB<TblBasicMeasurePnt>(dbConnection, searchCondition, orderCondition);
    }

    /// <summary>
    /// Unlike the two-argument overload, this one takes a complete command text instead of a
    /// condition and an order.
    /// </summary>
    public static List<TblBasicMeasurePnt> SearchDB(DBConnection dbConnection, string commandText)
    {
      TblBasicMeasurePnt tbl = new TblBasicMeasurePnt();
      return tbl.SearchDB<TblBasicMeasurePnt>(dbConnection, commandText);
    }

    public static int Count(DBConnection dbConnection, string searchCondition)
    {
      TblBasicMeasurePnt tbl = new TblBasicMeasurePnt();
      return tbl.Count<TblBasicMeasurePnt>(dbConnection, searchCondition);
    }

    public static bool DeleteFromDB(DBConnection dbConnection, int basicMsrPntID)
    {
      TblBasicMeasurePnt tbl = new TblBasicMeasurePnt();
      return tbl.DeleteFromDB<TblBasicMeasurePnt>(dbConnection, basicMsrPntID);
    }
    public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
    {
      TblBasicMeasurePnt tbl = new TblBasicMeasurePnt();
      return tbl.DeleteFromDB<TblBasicMeasurePnt>(dbConnection, searchCondition);
    }

    public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
    {
      TblBasicMeasurePnt tbl = new TblBasicMeasurePnt();
      return tbl.GetPrimarykeyList<TblBasicMeasurePnt>(dbConnection, searchCondition, desc);
    }

    #endregion
    #region CRUD Non-Static Function

    public bool UpdateToDB(DBConnection dbConnection)
    {
      // The update does not check the one-of-two rule, so a row can be changed to hold both links
      // or neither.
      string updateCM = "UPDATE BasicMeasurePnt"
        + " SET TSRawID = @TSRawID, GPSRawID = @GPSRawID, Note = @Note WHERE BasicMsrPntID = @BasicMsrPntID";
      return this.UpdateToDB(dbConnection, updateCM);
    }

    public bool AddToDB(DBConnection dbConnection)
    {
      if (dbConnection != null) {
        List<TblBasicMeasurePnt> list = new List<TblBasicMeasurePnt>(1);
        list.Add(this);
        return AddToDB(dbConnection, list);
      }
      return false;
    }

    public bool DeleteFromDB(DBConnection dbConnection)
    {
      // A key of 0 or less means the object was never saved, so nothing is deleted and false is
      // returned.
      if ((dbConnection != null) && (this.basicMsrPntIDField > 0)) {
        bool result = DeleteFromDB(dbConnection, this.basicMsrPntIDField);
        // Sets Modified after the delete call whatever its outcome.
        Modified = true;
        return result;
      }
      return false;
    }
    #endregion
    #region BaseTables

    protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
    {
      // @BasicMsrPntID is only needed by the UPDATE's WHERE clause, so it is declared only for
      // updates.
      if (isUpdate) {
        SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BasicMsrPntID", SqlTool.DBItemType.Int);
      }
      // The two link columns and Note are declared with the extra true argument that the nullable
      // columns of this class use.
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TSRawID", SqlTool.DBItemType.Int, true);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GPSRawID", SqlTool.DBItemType.Int, true);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String, true);
    }

    protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
    {
      // Reads the values from the converted input item, not from this instance, which the static
      // methods create empty.
      TblBasicMeasurePnt tbl = TConverter<T, TblBasicMeasurePnt>(input);
      if (isUpdate) {
        SqlTool.SetObject(sqlCommand, "@BasicMsrPntID", tbl.basicMsrPntIDField);
      }
      else {
        // On insert, equal HasValue flags mean both links are set or both are null. For example,
        // TSRawID 5 with GPSRawID null gives true against false and passes, while both null gives
        // false against false and throws before any value is bound.
        if (tbl.tSRawIDField.HasValue == tbl.gPSRawIDField.HasValue) {
          throw new System.ArgumentOutOfRangeException();
        }
      }
      SqlTool.SetObject(sqlCommand, "@TSRawID", tbl.tSRawIDField);
      SqlTool.SetObject(sqlCommand, "@GPSRawID", tbl.gPSRawIDField);
      SqlTool.SetObject(sqlCommand, "@Note", tbl.noteField);
    }

    internal override void OnReadFromDB(DbDataReader reader)
    {
      Modified = false;
      this.basicMsrPntIDField = SqlTool.GetInt(reader, KeyName, "BasicMsrPntID");
      // Both links are read with the null-aware getter, so a NULL column becomes null rather than
      // a number.
      this.tSRawIDField = SqlTool.GetIntNull(reader, KeyName, "TSRawID");
      this.gPSRawIDField = SqlTool.GetIntNull(reader, KeyName, "GPSRawID");
      this.noteField = SqlTool.GetString(reader, KeyName, "Note");
    }

    protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
    {
      TblBasicMeasurePnt tbl = TConverter<T, TblBasicMeasurePnt>(input);
      // Copies the generated key into the inserted item so the caller's object learns its
      // BasicMsrPntID.
      tbl.basicMsrPntIDField = GetLastIndentity(dbConnection);
    }

    #endregion
    #region Create Table

    internal static string GetCreateTable(DBConnection.DataBaseType type)
    {
      List<SqlCreate> columns = new List<SqlCreate>();
      SqlCreate.AddPrimaryKey(ref columns, "BasicMsrPntID", SqlTool.DBItemType.Int);
      // The two link columns are declared with two true flags, unlike Note, and get foreign keys
      // to TSRawData and GPSRawData below.
      SqlCreate.AddItem(ref columns, "TSRawID", SqlTool.DBItemType.Int, true, true);
      SqlCreate.AddItem(ref columns, "GPSRawID", SqlTool.DBItemType.Int, true, true);
      SqlCreate.AddItem(ref columns, "Note", SqlTool.DBItemType.String, true);
      SqlCreate.AddConstraint(ref columns, "TSRawID", "TSRawData");
      SqlCreate.AddConstraint(ref columns, "GPSRawID", "GPSRawData");
      return SqlCreate.GetCreateTable("BasicMeasurePnt", columns);
    }

    #endregion
  }
}
