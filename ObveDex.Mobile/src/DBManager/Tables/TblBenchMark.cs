/*
 * Maps the BenchMark table, which links a coordinate key to a class name, and handles its saving,
 * reading, searching and deleting. Unlike the tables that generate their keys, the caller supplies
 * BenchMarkID. It is written in the INSERT, bound for both insert and update, and never replaced
 * after an insert, because OnSetupLastIndentity does nothing here. The create-table text makes
 * BenchMarkID a foreign key to CoordID in Coordinate, so a row can only exist for a coordinate
 * that already exists. Static methods forward to inherited generic methods on a throwaway
 * instance, and setters raise Modified only on a real change.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;


namespace ObveDex.Mobile.DBManager.Tables
{
  internal class TblBenchMark : BaseTables
  {
    #region 列名
    /// <summary>
    /// Names of the table and its columns for use outside the class. The constructor and the SQL
    /// strings below still spell these out as literals, so a rename has to change both.
    /// </summary>
    internal const string TableName = "BenchMark";
    internal const string BenchMarkIdFieldName = "BenchMarkID";
    internal const string ClassNameFieldName = "ClassName";
    #endregion

    int benchMarkIDField; //(type is Integer, primary key)
    string classNameField; //(type is Text)

    public TblBenchMark()
      : base("BenchMark", "BenchMarkID")
    {
      this.benchMarkIDField = 0;
      this.classNameField = null;
    }

    /// <summary>
    /// The setter is public, unlike the generated keys of the other tables, because the caller must
    /// choose the key before inserting.
    /// </summary>
    public int BenchMarkID
    {
      get { return this.benchMarkIDField; }
      set {
        if (this.benchMarkIDField != value) {
          this.benchMarkIDField = value;
          Modified = true;
        }
      }
    }

    public string ClassName
    {
      get { return this.classNameField; }
      set {
        if (this.classNameField != value) {
          this.classNameField = value;
          Modified = true;
        }
      }
    }
    #region CRUD Static Function

    public static bool AddToDB(DBConnection dbConnection, List<TblBenchMark> list)
    {
      TblBenchMark tbl = new TblBenchMark();
      // The key is part of the column list, so each list item must carry a BenchMarkID that
      // matches an existing CoordID and is not already used.
      String insertCM = "INSERT INTO BenchMark (BenchMarkID, ClassName) VALUES (@BenchMarkID, @ClassName)";
      return tbl.AddToDB(dbConnection, list, insertCM);
    }

    public static TblBenchMark ReadFromDB(DBConnection dbConnection, int benchMarkID)
    {
      TblBenchMark tbl = new TblBenchMark();
      return tbl.ReadFromDB<TblBenchMark>(dbConnection, benchMarkID);
    }

    public static List<TblBenchMark> SearchDB(DBConnection dbConnection)
    {
      TblBenchMark tbl = new TblBenchMark();
      return tbl.SearchDB<TblBenchMark>(dbConnection, null, tbl.GetOrderCommandUp());
    }

    public static List<TblBenchMark> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
    {
      TblBenchMark tbl = new TblBenchMark();
      return tbl.SearchDB<TblBenchMark>(dbConnection, searchCondition, orderCondition);
    }

    public static int Count(DBConnection dbConnection, string searchCondition)
    {
      TblBenchMark tbl = new TblBenchMark();
      return tbl.Count<TblBenchMark>(dbConnection, searchCondition);
    }

    public static bool DeleteFromDB(DBConnection dbConnection, int benchMarkID)
    {
      TblBenchMark tbl = new TblBenchMark();
      return tbl.DeleteFromDB<TblBenchMark>(dbConnection, benchMarkID);
    }
    public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
    {
      TblBenchMark tbl = new TblBenchMark();
      return tbl.DeleteFromDB<TblBenchMark>(dbConnection, searchCondition);
    }

    public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
    {
      TblBenchMark tbl = new TblBenchMark();
      return tbl.GetPrimarykeyList<TblBenchMark>(dbConnection, searchCondition, desc);
    }

    #endregion
    #region CRUD Non-Static Function

    /// <summary>
    /// Only ClassName can change; BenchMarkID picks the row and is never updated.
    /// </summary>
    public bool UpdateToDB(DBConnection dbConnection)
    {
      string updateCM = "UPDATE BenchMark"
        + " SET ClassName = @ClassName WHERE BenchMarkID = @BenchMarkID";
      return this.UpdateToDB(dbConnection, updateCM);
    }

    public bool AddToDB(DBConnection dbConnection)
    {
      if (dbConnection != null) {
        List<TblBenchMark> list = new List<TblBenchMark>(1);
        list.Add(this);
        return AddToDB(dbConnection, list);
      }
      return false;
    }

    public bool DeleteFromDB(DBConnection dbConnection)
    {
      // Needs a positive key; an object still holding the default 0 is not deleted and false comes
      // back.
      if ((dbConnection != null) && (this.benchMarkIDField > 0)) {
        bool result = DeleteFromDB(dbConnection, this.benchMarkIDField);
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
      // Declared with no isUpdate check, because the INSERT and the UPDATE both refer to
      // @BenchMarkID.
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BenchMarkID", SqlTool.DBItemType.Int);
      SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ClassName", SqlTool.DBItemType.String, true);
    }

    protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
    {
      // Values come from the converted input item, which for the static AddToDB is a list item,
      // not this empty instance.
      TblBenchMark tbl = TConverter<T, TblBenchMark>(input);
      SqlTool.SetObject(sqlCommand, "@BenchMarkID", tbl.benchMarkIDField);
      SqlTool.SetObject(sqlCommand, "@ClassName", tbl.classNameField);
    }

    internal override void OnReadFromDB(DbDataReader reader)
    {
      // Clears Modified first so a freshly read object counts as unchanged.
      Modified = false;
      this.benchMarkIDField = SqlTool.GetInt(reader, KeyName, "BenchMarkID");
      this.classNameField = SqlTool.GetString(reader, KeyName, "ClassName");
    }

    /// <summary>
    /// Left empty on purpose: the key is given by the caller, so nothing is read back after an
    /// insert and the caller's BenchMarkID stays as set.
    /// </summary>
    protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
    {
    }

    #endregion
    #region Create Table

    internal static string GetCreateTable(DBConnection.DataBaseType type)
    {
      List<SqlCreate> columns = new List<SqlCreate>();
      // The key column is declared with an extra false argument that the other two tables do not
      // pass.
      SqlCreate.AddPrimaryKey(ref columns, "BenchMarkID", SqlTool.DBItemType.Int, false);
      SqlCreate.AddItem(ref columns, "ClassName", SqlTool.DBItemType.String, true);
      // Ties BenchMarkID to CoordID in Coordinate, so the key of a bench mark is the key of its
      // coordinate row.
      SqlCreate.AddConstraint(ref columns, "BenchMarkID", "Coordinate", "CoordID");
      return SqlCreate.GetCreateTable("BenchMark", columns);
    }

    #endregion
  }
}
