/*
 * Loads, searches, stores and deletes survey benchmarks, each made of three linked rows: a
 * point-name row, a coordinate row held by the base class, and a BenchMark row whose ID equals the
 * coordinate's CoordID. The public search and delete helpers only turn a name, code, point ID or
 * data source into a condition string through SqlHelper. Searches then go through the internal
 * SearchDB, which builds a joined SELECT suited to the database type and schema version and turns
 * each result row into an object through readFunction. Deletes go through the internal
 * DeleteFromDB, which removes BenchMark rows and then hands each coordinate to the shared
 * coordinate code. On the instance side, AddToDB must store the coordinate before the BenchMark
 * row, while UpdateToDB saves all three rows in a single transaction.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;

using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
   // 基準点
   public class DbBenchMark : DbCoordBase
   {
      /// <summary>
      /// Holds the BenchMark row; its BenchMarkID is the same value as the coordinate's CoordID.
      /// </summary>
      private TblBenchMark tblBenchMarkField;
      
      /// <summary>
      /// Starts with an empty BenchMark row; the point-name and coordinate state come from the base
      /// class's default constructor.
      /// </summary>
      public DbBenchMark()
         : base()
      {
         tblBenchMarkField = new TblBenchMark();
      }

      /// <summary>
      /// Uses the given point-name control with a new, empty BenchMark row, so BenchMarkID and
      /// ClassName start at their defaults until set or stored.
      /// </summary>
      public DbBenchMark(DbPointNameControl pointCtrl) : base(pointCtrl)
      {
         tblBenchMarkField = new TblBenchMark();
      }

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public DbBenchMark(DbCoordBase coord)
         : base(coord.dbPointCtrlField, coord.tblCoordinateField)
      {
         // Only the point-name control and coordinate row are taken from coord; the BenchMark row
         // is always new and empty, whatever kind of coordinate object coord is.
         tblBenchMarkField = new TblBenchMark();
      }

      /// <summary>
      /// Puts together parts already read from the database, used when a search loads a row.
      /// </summary>
      internal DbBenchMark(DbPointNameControl dbPointCtrl, TblCoordinate tblCoordinate, TblBenchMark tblBenchMark)
         : base(dbPointCtrl, tblCoordinate)
      {
         // The row object is kept as passed in, not copied, so property setters on this wrapper
         // write straight into the row the search produced.
         tblBenchMarkField = tblBenchMark;
      }

      /// <summary>
      /// The setter is internal because AddToDB overwrites this value with the stored coordinate's
      /// CoordID; any value set before AddToDB does not survive it.
      /// </summary>
      public int BenchMarkID
      {
         get
         {
            return tblBenchMarkField.BenchMarkID;
         }
         internal set
         {
            tblBenchMarkField.BenchMarkID = value;
         }
      }

      /// <summary>
      /// Only changes the in-memory row; the new class name reaches the database through AddToDB or
      /// UpdateToDB.
      /// </summary>
      public String ClassName
      {
         get
         {
            return tblBenchMarkField.ClassName;
         }
         set
         {
            tblBenchMarkField.ClassName = value;
         }
      }

      /// <summary>
      /// A null list is ignored; each item is added on its own, with no shared transaction.
      /// </summary>
      public static void AddToDB(DBConnection dbConnection, List<DbBenchMark> list)
      {
         if (list != null)
         {
            foreach (DbBenchMark dbBM in list)
            {
               // If one item throws, the loop stops there, and the items before it stay stored.
               dbBM.AddToDB(dbConnection);
            }
         } 
      }

      /// <summary>
      /// Returns null unless the BenchMark row, its coordinate and its point-name row all exist.
      /// </summary>
      public static DbBenchMark SearchDB(DBConnection dbConnection, int id)
      {
         DbBenchMark dbBenchMark = null;
         // The BenchMark row is read first, since its ID is the key used for the coordinate lookup
         // below.
         TblBenchMark tblBenchMark = TblBenchMark.ReadFromDB(dbConnection, id);
         if (tblBenchMark != null)
         {
            // BenchMarkID is used as the coordinate ID because AddToDB copies the CoordID into it.
            TblCoordinate tblCoordinate = TblCoordinate.ReadFromDB(dbConnection, tblBenchMark.BenchMarkID);
            if (tblCoordinate != null)
            {
               // The point-name row is found through the coordinate's PointID, so a benchmark
               // whose point-name row is gone is treated as not found.
               DbPointNameControl dbPointCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoordinate.PointID);
               if (dbPointCtrl != null)
               {
                  // The three rows are held directly through the internal constructor, so no
                  // further database read is needed.
                  dbBenchMark = new DbBenchMark(dbPointCtrl, tblCoordinate, tblBenchMark);
               }
            }
         }
         return dbBenchMark;
      }

      public static List<DbBenchMark> SearchDbByName(DBConnection dbConnection, string name) 
      {
         // Goes through the list-returning SearchDB, so a name with no matches gives null, not an
         // empty list.
         return SearchDB(dbConnection,SqlHelper.CommandPointName(name)) ;
      }

      public static List<DbBenchMark> SearchDbByCode(DBConnection dbConnection, string code) 
      {
         return SearchDB(dbConnection,SqlHelper.CommandFCode(code)) ;
      }

      public static List<DbBenchMark> SearchDbByNameAndCode(DBConnection dbConnection, string name, string code)
      {
         // The And and Or versions differ only in this flag: true here, false in
         // SearchDbByNameOrCode.
         string searchCondition = SqlHelper.CommandPointName_FCode(name, code, true);
         return SearchDB(dbConnection, searchCondition);
      }

      public static List<DbBenchMark> SearchDbByNameOrCode(DBConnection dbConnection, string name, string code)
      {
         string searchCondition = SqlHelper.CommandPointName_FCode(name, code, false);
         return SearchDB(dbConnection, searchCondition);
      }

      public static List<DbBenchMark> SearchDbByPointID(DBConnection dbConnection, int pointID)
      {
         return SearchDB(dbConnection, SqlHelper.CommandPointID(pointID)) ;
      }

      public static List<DbBenchMark> SearchDbByPointIDAndCode(DBConnection dbConnection, int pointID, string code)
      {
         // The point-ID and code conditions are built separately, then joined by CommandLink; the
         // And and Or versions differ only in its last flag.
         string strPointID = SqlHelper.CommandPointID(pointID) ;
         string strCode = SqlHelper.CommandFCode(code) ;
         string command = SqlHelper.CommandLink(strPointID, strCode, true);
         return SearchDB(dbConnection, command);
      }

      public static List<DbBenchMark> SearchDbByPointIDOrCode(DBConnection dbConnection, int pointID, string code)
      {
         string strPointID = SqlHelper.CommandPointID(pointID) ;
         string strCode = SqlHelper.CommandFCode(code) ;
         string command = SqlHelper.CommandLink(strPointID, strCode, false);
         return SearchDB(dbConnection, command);
      }

      /// <summary>
      /// The enum's int value is matched against the DataSource column.
      /// </summary>
      public static List<DbBenchMark> SearchDbByDataSource(DBConnection dbConnection, DataSource dataSource)
      {
         // The enum is cast to its underlying int; for example, a member whose value is 2 becomes
         // the condition MakeID builds for DataSource and 2.
         int ds = (int) dataSource ;
         string command = SqlHelper.MakeID("DataSource", ds);
         return SearchDB(dbConnection, command);
      }

      /// <summary>
      /// This overload always deletes the coordinate as well where that is allowed.
      /// </summary>
      public static bool DeleteFromDB(DBConnection dbConnection, int id)
      {
         return DeleteFromDB(dbConnection, id, true);
      }

      /// <summary>
      /// Turns the ID into a condition on the BenchMarkID column, so single-row deletes take the
      /// same path as the name and code deletes.
      /// </summary>
      public static bool DeleteFromDB(DBConnection dbConnection, int id, bool autoCoordDelete)
      {
         return DeleteFromDB(dbConnection, SqlHelper.MakeID("BenchMarkID", id), autoCoordDelete);
      }

      public static bool DeleteFromDbByName(DBConnection dbConnection, string name)
      {
         // Every name, code and point-ID delete passes true here, so the (id, autoCoordDelete)
         // overload is the only public way to keep the coordinate.
         return DeleteFromDB(dbConnection, SqlHelper.CommandPointName(name), true) ;
      }

      public static bool DeleteFromDbByCode(DBConnection dbConnection, string code)
      {
         return DeleteFromDB(dbConnection, SqlHelper.CommandFCode(code), true);
      }

      public static bool DeleteFromDbByNameAndCode(DBConnection dbConnection, string name, string code)
      {
         string command = SqlHelper.CommandPointName_FCode(name, code, true);
         return DeleteFromDB(dbConnection, command, true);
      }

      public static bool DeleteFromDbByNameOrCode(DBConnection dbConnection, string name, string code)
      {
         string command = SqlHelper.CommandPointName_FCode(name, code, false);
         return DeleteFromDB(dbConnection, command, true);
      }

      public static bool DeleteFromDbByPointID(DBConnection dbConnection, int pointID)
      {
         return DeleteFromDB(dbConnection, SqlHelper.CommandPointID(pointID), true);
      }

      public static bool DeleteFromDbByPointIDAndCode(DBConnection dbConnection, int pointID, string code)
      {
         // Built in the same way as SearchDbByPointIDAndCode, so a delete removes exactly what
         // that search would return.
         string pntID = SqlHelper.CommandPointID(pointID);
         string fCode = SqlHelper.CommandFCode(code);
         string sqlCommand = SqlHelper.CommandLink(pntID, fCode, true);
         return DeleteFromDB(dbConnection, sqlCommand, true);
      }

      public static bool DeleteFromDbByPointIDOrCode(DBConnection dbConnection, int pointID, string code)
      {
         string pntID = SqlHelper.CommandPointID(pointID);
         string fCode = SqlHelper.CommandFCode(code);
         string sqlCommand = SqlHelper.CommandLink(pntID, fCode, false);
         return DeleteFromDB(dbConnection, sqlCommand, true);
      }

      public static List<DbBenchMark> GetBenchMarkListFromDB(DBConnection dbConnection)
      {
         // A null condition leaves out the WHERE clause, so every BenchMark row that has both a
         // coordinate and a point-name row is returned.
         return SearchDB(dbConnection, null);
      }

      /// <summary>
      /// Returns null, not an empty list, when the connection is null or no rows are read, since
      /// the list is only created on the first row.
      /// </summary>
      internal static List<DbBenchMark> SearchDB(DBConnection dbConnection, string searchCondition)
      {
         // Stays null unless readFunction is called at least once.
         List<DbBenchMark> dbBenchMarkList = null;
         // A null connection skips the query and returns null, the same result as a search with no
         // matches.
         if (dbConnection != null)
         {
            string commandText = GetSqlCommand(dbConnection, searchCondition);
            // readFunction is passed as a callback, and the list is passed by ref, so the list
            // that readFunction creates on the first row comes back here.
            BaseTables.ReadFromDB(dbConnection, commandText, readFunction, ref dbBenchMarkList);
         }

         return dbBenchMarkList;
      }

      /// <summary>
      /// The three row objects read the same reader row, one after another, each taking its own
      /// columns.
      /// </summary>
      private static void readFunction(DbDataReader reader, ref List<DbBenchMark> list)
      {
         // All three row objects read from the joined query, so the point name and code come from
         // this one row, with no separate point-name lookup as in SearchDB(int).
         TblPointNameControl tblPointCtrl = new TblPointNameControl();
         tblPointCtrl.OnReadFromDB(reader);

         TblCoordinate tblCoordinate = new TblCoordinate();
         tblCoordinate.OnReadFromDB(reader);

         TblBenchMark tblBenchMark = new TblBenchMark();
         tblBenchMark.OnReadFromDB(reader);

         // The list is created lazily here, which is why callers can get null when there are no
         // rows.
         if (list == null)
         {
            // Created on the first row, so an empty result leaves the caller's list null.
            list = new List<DbBenchMark>();
         }
         // Builds the wrapper with the point-name, coordinate and BenchMark parts of one joined
         // row.
         list.Add(new DbBenchMark(new DbPointNameControl(tblPointCtrl), tblCoordinate, tblBenchMark));
      }

      /// <summary>
      /// データベースＡＰＩと検索キーから使用するコマンドを取得する。
      /// </summary>
      /// <param name="dbConnection">データベースＡＰＩ</param>
      /// <param name="searchCondition">検索キー</param>
      /// <returns>コマンド</returns>
      private static string GetSqlCommand(DBConnection dbConnection, string searchCondition)
      {
         // SQLite uses a flat join built by GetCommand; other databases use the nested join
         // written out below.
         if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
         {
            // For SQLite the condition is added by GetCommand, which also handles a null condition
            // by leaving out the WHERE clause.
            return GetCommand(dbConnection, searchCondition);
         }
         else
         {
            // The four strings below differ only in the two version-dependent Coordinate columns
            // and in the WHERE clause, so a column change must be made in all four.
            if (searchCondition == null)
            {
               // At schema version 205 and below the Coordinate table has no RecordedFunction or
               // RecDate columns, so they are left out of the SELECT.
               if (dbConnection.GetDatabaseVersion() <= 205)
               {
                  // BenchMark is inner-joined to a parenthesised Coordinate-to-PointNameControl
                  // join, on CoordID = BenchMarkID and then on PointID. A BenchMark row with no
                  // matching coordinate or point-name row is left out of the result.
                  return "SELECT "
                       + TblBenchMark.TableName + "."
                       + TblBenchMark.BenchMarkIdFieldName + ", "
                       + TblBenchMark.TableName + "."
                       + TblBenchMark.ClassNameFieldName + ", "

                       + TblCoordinate.TableName + "."
                       + TblCoordinate.CoordIDFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointIDFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.NFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.EFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.ZFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointTypeFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.DataSourceFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.NoteFieldName + ", "

                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.PointNameFieldName + ", "
                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.FCodeFieldName

                       + " FROM " + TblBenchMark.TableName

                       + " INNER JOIN (" + TblCoordinate.TableName

                       + " INNER JOIN " + TblPointNameControl.TableName + " ON "
                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.PointIDFieldName + " = "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointIDFieldName + ")"

                       + " ON " + TblCoordinate.TableName + "."
                       + TblCoordinate.CoordIDFieldName + " = " + TblBenchMark.TableName + "."
                       + TblBenchMark.BenchMarkIdFieldName;
               }
               else
               {
                  // Same as the query above, except that RecordedFunction follows DataSource and
                  // RecDate follows Note.
                  return "SELECT "
                       + TblBenchMark.TableName + "."
                       + TblBenchMark.BenchMarkIdFieldName + ", "
                       + TblBenchMark.TableName + "."
                       + TblBenchMark.ClassNameFieldName + ", "

                       + TblCoordinate.TableName + "."
                       + TblCoordinate.CoordIDFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointIDFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.NFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.EFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.ZFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointTypeFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.DataSourceFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.RecordedFunctionFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.NoteFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.RecDateFieldName + ", "

                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.PointNameFieldName + ", "
                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.FCodeFieldName

                       + " FROM " + TblBenchMark.TableName

                       + " INNER JOIN (" + TblCoordinate.TableName

                       + " INNER JOIN " + TblPointNameControl.TableName + " ON "
                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.PointIDFieldName + " = "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointIDFieldName + ")"

                       + " ON " + TblCoordinate.TableName + "."
                       + TblCoordinate.CoordIDFieldName + " = " + TblBenchMark.TableName + "."
                       + TblBenchMark.BenchMarkIdFieldName;
               }
            }
            else
            {
               // Same version split as above, with the caller's condition added as a WHERE clause.
               if (dbConnection.GetDatabaseVersion() <= 205)
               {
                  // The condition is added as is after the join, so it can refer to columns of any
                  // of the three joined tables.
                  return "SELECT "
                       + TblBenchMark.TableName + "."
                       + TblBenchMark.BenchMarkIdFieldName + ", "
                       + TblBenchMark.TableName + "."
                       + TblBenchMark.ClassNameFieldName + ", "

                       + TblCoordinate.TableName + "."
                       + TblCoordinate.CoordIDFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointIDFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.NFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.EFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.ZFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointTypeFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.DataSourceFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.NoteFieldName + ", "

                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.PointNameFieldName + ", "
                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.FCodeFieldName

                       + " FROM " + TblBenchMark.TableName

                       + " INNER JOIN (" + TblCoordinate.TableName

                       + " INNER JOIN " + TblPointNameControl.TableName + " ON "
                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.PointIDFieldName + " = "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointIDFieldName + ")"

                       + " ON " + TblCoordinate.TableName + "."
                       + TblCoordinate.CoordIDFieldName + " = " + TblBenchMark.TableName + "."
                       + TblBenchMark.BenchMarkIdFieldName

                       + " WHERE " + searchCondition;
               }
               else
               {
                  // The condition string is added as raw SQL, so callers must build it with
                  // SqlHelper.
                  return "SELECT "
                       + TblBenchMark.TableName + "."
                       + TblBenchMark.BenchMarkIdFieldName + ", "
                       + TblBenchMark.TableName + "."
                       + TblBenchMark.ClassNameFieldName + ", "

                       + TblCoordinate.TableName + "."
                       + TblCoordinate.CoordIDFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointIDFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.NFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.EFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.ZFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointTypeFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.DataSourceFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.RecordedFunctionFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.NoteFieldName + ", "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.RecDateFieldName + ", "

                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.PointNameFieldName + ", "
                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.FCodeFieldName

                       + " FROM " + TblBenchMark.TableName

                       + " INNER JOIN (" + TblCoordinate.TableName

                       + " INNER JOIN " + TblPointNameControl.TableName + " ON "
                       + TblPointNameControl.TableName + "."
                       + TblPointNameControl.PointIDFieldName + " = "
                       + TblCoordinate.TableName + "."
                       + TblCoordinate.PointIDFieldName + ")"

                       + " ON " + TblCoordinate.TableName + "."
                       + TblCoordinate.CoordIDFieldName + " = " + TblBenchMark.TableName + "."
                       + TblBenchMark.BenchMarkIdFieldName

                       + " WHERE " + searchCondition;
               }
            }
         }
      }

      /// <summary>
      /// A null condition returns the base query unchanged; a null connection gives an empty
      /// string.
      /// </summary>
      private static string GetCommand(DBConnection dbConnection, string searchCondition)
      {
         if (dbConnection != null)
         {
            // The base query includes the joins; the condition is appended after it.
            string main = GetCommandMain(dbConnection);
            if (searchCondition == null)
            {
               return main;
            }
            else
            {
               // For example, a base query ending in the PointNameControl join plus the condition
               // X gives "<base query> WHERE X".
               return String.Format("{0} WHERE {1}", main, searchCondition);
            }
         }
         else
         {
            return string.Empty;
         }
      }

      /// <summary>
      /// Puts the column list and the join in the same order for all schema versions; only the
      /// column list changes with the version.
      /// </summary>
      private static string GetCommandMain(DBConnection dbConnection)
      {
         if (dbConnection != null)
         {
            //共通部分１
            String commonCommand0 = "SELECT "
                                  + TblBenchMark.TableName + "." + TblBenchMark.BenchMarkIdFieldName + ", "
                                  + TblBenchMark.TableName + "." + TblBenchMark.ClassNameFieldName + ",";
            //共通部分２
            String commonCommand1 = GetCommandCommon(dbConnection, commonCommand0);
            //共通部分３
            String commonCommand2 = "FROM ("
                                  + TblBenchMark.TableName
                                  + " INNER JOIN "
                                  + TblCoordinate.TableName
                                  + " ON "
                                  + TblCoordinate.TableName + "." + TblCoordinate.CoordIDFieldName
                                  + " = "
                                  + TblBenchMark.TableName + "." + TblBenchMark.BenchMarkIdFieldName
                                  + ")"
                                  + " INNER JOIN "
                                  + TblPointNameControl.TableName
                                  + " ON "
                                  + TblCoordinate.TableName + "." + TblCoordinate.PointIDFieldName
                                  + " = "
                                  + TblPointNameControl.TableName + "." + TblPointNameControl.PointIDFieldName;

            // The single space keeps the column list, which has no trailing comma, apart from
            // FROM, for example "... PointNameControl.FCode FROM (BenchMark INNER JOIN ...".
            return String.Format("{0} {1}", commonCommand1, commonCommand2);
         }
         else
         {
            return string.Empty;
         }
      }

      /// <summary>
      /// 基準点検索用の共通部分を取得する。
      /// </summary>
      /// <returns>基準点検索用の共通部分文字列</returns>
      private static string GetCommandCommon(DBConnection dbConnection, string strHead)
      {
         //共通部分１
         //BenchMarkID, ClassName 以降の共通部分
         String commonCommand1X0 = TblCoordinate.TableName + "." + TblCoordinate.CoordIDFieldName      + ", "
                                 + TblCoordinate.TableName + "." + TblCoordinate.PointIDFieldName      + ", "
                                 + TblCoordinate.TableName + "." + TblCoordinate.NFieldName            + ", "
                                 + TblCoordinate.TableName + "." + TblCoordinate.EFieldName            + ", "
                                 + TblCoordinate.TableName + "." + TblCoordinate.ZFieldName            + ", "
                                 + TblCoordinate.TableName + "." + TblCoordinate.PointTypeFieldName    + ", "
                                 + TblCoordinate.TableName + "." + TblCoordinate.DataSourceFieldName   + ",";

         // These columns exist only above schema version 205.
         String commonCommand1X1 = TblCoordinate.TableName + "." + TblCoordinate.RecordedFunctionFieldName  + ", "
                                 + TblCoordinate.TableName + "." + TblCoordinate.NoteFieldName              + ", "
                                 + TblCoordinate.TableName + "." + TblCoordinate.RecDateFieldName           + ",";

         // Version 205 and below keeps only the Note column from this group.
         String commonCommand12X1 = TblCoordinate.TableName + "." + TblCoordinate.NoteFieldName + ",";

         // The point-name group comes last and has no trailing comma, so it sits directly before
         // FROM.
         String commonCommand1X2 = TblPointNameControl.TableName + "." + TblPointNameControl.PointNameFieldName + ", "
                                 + TblPointNameControl.TableName + "." + TblPointNameControl.FCodeFieldName;

         // Stays empty when dbConnection is null, so the caller would get no column list at all.
         String commonCommand = string.Empty;
         // With a null connection the empty string is returned and the header is dropped as well.
         if (dbConnection != null)
         {
            // The header passed in ends with a comma, and each column group also ends with a
            // comma, except the last one.
            if (dbConnection.GetDatabaseVersion() <= 205)
            {
               // For example, the header "SELECT BenchMark.BenchMarkID, BenchMark.ClassName,"
               // followed by the common group, Note and the point-name columns. The extra spaces
               // after the commas are harmless in SQL.
               commonCommand = String.Format(@"{0} {1} {2} {3}",
                                    strHead,
                                    commonCommand1X0,
                                    commonCommand12X1,
                                    commonCommand1X2);
            }
            else
            {
               // Above version 205 the middle group adds RecordedFunction before Note and RecDate
               // after it.
               commonCommand = String.Format(@"{0} {1} {2} {3}",
                                     strHead,
                                     commonCommand1X0,
                                     commonCommand1X1,
                                     commonCommand1X2);
            }
         }

         return commonCommand;
      }

      /// <summary>
      /// First collects the coordinate IDs that match the condition, then deletes the BenchMark
      /// rows in turn.
      /// </summary>
      internal static bool DeleteFromDB(DBConnection dbConnection, string searchCondition, bool autoCoordDelete)
      {
         // The delete command is built from the BenchMark table, its ID column and the condition;
         // it is used only to collect what would be deleted, not run directly.
         string commandText = GetDelCommand(dbConnection, TblBenchMark.TableName,
                                                          TblBenchMark.BenchMarkIdFieldName,
                                                          searchCondition);
         // Each DeleteParams carries a coordID, which identifies both the BenchMark row and its
         // coordinate.
         List<DeleteParams> paramList = BaseTables.GetCoordDeleteParams(dbConnection,
                                                                            commandText,
                                                                            TblBenchMark.TableName,
                                                                            TblBenchMark.BenchMarkIdFieldName);
         // Starts false, so a null list or no matches returns false.
         bool ret = false;
         if (paramList != null)
         {
            foreach(DeleteParams param in paramList)
            {
               // ret |= makes the result true if any DelCoordinate call returned true. A BenchMark
               // delete that succeeds while its DelCoordinate returns false leaves ret unchanged,
               // and a failed BenchMark delete skips the coordinate step.
               if (TblBenchMark.DeleteFromDB(dbConnection, param.coordID))
               {
                  // The BenchMark type value is passed so the shared coordinate code can clear
                  // that type before deciding whether to remove the coordinate.
                  ret |= DelCoordinate(dbConnection, param, autoCoordDelete, App.SurveyCoordinate.PointType.BenchMarkPoint);
               }
            }
         }
         // true means at least one coordinate step reported success, not that every matching row
         // was removed.
         return ret;
      }

      /// <summary>
      /// All three parts must load; the fields are set only after every read has succeeded, so a
      /// failed read leaves the object unchanged.
      /// </summary>
      public override bool ReadFromDB(DBConnection dbConnection, int id)
      {
         TblBenchMark tblBenchMark = TblBenchMark.ReadFromDB(dbConnection, id);
         if (tblBenchMark != null)
         {
            // The BenchMark ID is used as the coordinate ID here, as in the static SearchDB.
            TblCoordinate tblCoordinate = TblCoordinate.ReadFromDB(dbConnection, tblBenchMark.BenchMarkID);
            if (tblCoordinate != null)
            {
               // Unlike readFunction, this looks up the point name with its own query, through the
               // coordinate's PointID.
               DbPointNameControl dbPointCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoordinate.PointID);
               if (dbPointCtrl != null)
               {
                  dbPointCtrlField = dbPointCtrl;
                  tblCoordinateField = tblCoordinate;
                  tblBenchMarkField = tblBenchMark;
                  return true;
               }
            }
         }
         return false;
      }

      /// <summary>
      /// The coordinate must be stored first, because its new CoordID becomes the BenchMarkID.
      /// </summary>
      public override void AddToDB(DBConnection dbConnection)
      {
         //テーブルの属性を変更してデータベースに登録
         AddCoordinate(dbConnection, App.SurveyCoordinate.PointType.BenchMarkPoint, tblBenchMarkField.BenchMarkID);
         // This copy is what lets searches join BenchMark to Coordinate on CoordID.
         tblBenchMarkField.BenchMarkID = tblCoordinateField.CoordID;
         // Written only after BenchMarkID is set; if AddCoordinate throws, no BenchMark row is
         // stored.
         tblBenchMarkField.AddToDB(dbConnection);
      }

      /// <summary>
      /// The point name, coordinate and BenchMark rows are updated in one transaction; any failure
      /// rolls all of them back and is rethrown.
      /// </summary>
      public override void UpdateToDB(DBConnection dbConnection)
      {
         try 
         {
            // BeginTransaction is inside the try, so if it throws, RollBackTransaction is still
            // called before the exception is rethrown.
            dbConnection.BeginTransaction();
            
            // The point-name row is saved first because its PointID is copied into the coordinate
            // below.
            dbPointCtrlField.UpdateToDB(dbConnection);

            // A point-name update can change PointID, so the coordinate is pointed at the current
            // point-name row before it is saved.
            if (tblCoordinateField.PointID != dbPointCtrlField.PointID)
            {
               tblCoordinateField.PointID = dbPointCtrlField.PointID;
            }

            // The coordinate is saved before the BenchMark row, and both keep the same ID, so the
            // order of these two does not change the link.
            tblCoordinateField.UpdateToDB(dbConnection);
            tblBenchMarkField.UpdateToDB(dbConnection);

            // Nothing is kept unless all three updates succeed.
            dbConnection.CommitTransaction();
         }
         catch
         {
            dbConnection.RollBackTransaction();
            // A bare throw rethrows the original exception with its stack trace.
            throw;
         }
      }

      /// <summary>
      /// The BenchMark type bit is cleared in memory only after the delete, so the object still
      /// matches what remains in the database.
      /// </summary>
      public override void DeleteFromDB(DBConnection dbConnection)
      {
         // Goes through the static id overload, so the coordinate is also deleted where
         // DelCoordinate allows it.
         DeleteFromDB(dbConnection, this.BenchMarkID);
         // &= ~ clears only the BenchMark flag; for example, a point that is also flagged as
         // another type keeps that other flag.
         tblCoordinateField.PointType &= ~(App.SurveyCoordinate.PointType.BenchMarkPoint);
      }
   }
}
