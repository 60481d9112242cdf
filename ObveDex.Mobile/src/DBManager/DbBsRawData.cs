/*
 * Wraps a single backsight-reading row and exposes its measurement fields through the
 * ITSMsrDistDetail properties, which read and write that row directly. The static helpers read
 * rows by ID, station or point through the table layer and wrap each one, or hand a list of rows
 * to the table layer in one batch. Deleting by ID loads the reading first and then uses the
 * instance delete. In a single transaction, the instance delete removes the row and, when a
 * PointID is set, removes the point-name row if no other row still refers to it.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;

using ObveDex.Mobile.Common;

using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
   /// <summary>
   /// Wraps one backsight reading row; the measurement properties read and write that row.
   /// </summary>
   public class DbBSRawData : ITSMsrDistDetail
   {
      /// <summary>
      /// All the properties read and write this row, so changes reach the database only through
      /// AddToDB or UpdateToDB.
      /// </summary>
      private TblBSRawData tblBSRawDataField;

      public DbBSRawData()
      {
         tblBSRawDataField = new TblBSRawData();
      }

      /// <summary>
      /// The row is kept as passed in, not copied, so the wrapper and the search result share it.
      /// </summary>
      internal DbBSRawData(TblBSRawData tblBSRawData)
      {
         tblBSRawDataField = tblBSRawData;
      }

      public int BSRawID
      {
         get
         {
            return tblBSRawDataField.BSRawID;
         }
         // The setter is internal, so only code in this assembly can change the reading's key.
         internal set
         {
            tblBSRawDataField.BSRawID = value;
         }
      }

      /// <summary>
      /// A null PointID is reported as 0, so 0 means no point is linked.
      /// </summary>
      public int PointID
      {
         // For example, a row with a null PointID reads as 0. Setting 0 stores 0 as a real value,
         // not null, so the delete below then passes 0 to the point-name cleanup.
         get 
         {
            if (!tblBSRawDataField.PointID.HasValue)
            {
               return 0 ;      
            }
            return tblBSRawDataField.PointID.Value; 
         }
         set 
         { 
            tblBSRawDataField.PointID = value;        
         }
      }

      public Distance SD
      {
         get
         {
            return tblBSRawDataField.SD;
         }
         set
         {
            tblBSRawDataField.SD = value;
         }
      }

      public Angle HA
      {
         get
         {
            return tblBSRawDataField.HA;
         }
         set
         {
            tblBSRawDataField.HA = value;
         }
      }

      public Angle VA
      {
         get
         {
            return tblBSRawDataField.VA;
         }
         set
         {
            tblBSRawDataField.VA = value;
         }
      }

      public Distance Ht
      {
         get
         {
            return tblBSRawDataField.Ht;
         }
         set
         {
            tblBSRawDataField.Ht = value;
         }
      }

      public Distance PrismConst
      {
         get
         {
            return tblBSRawDataField.PrismConst;
         }
         set
         {
            tblBSRawDataField.PrismConst = value;
         }
      }

      public Temperature Temperature
      {
         get
         {
            return tblBSRawDataField.Temperature;
         }
         set
         {
            tblBSRawDataField.Temperature = value;
         }
      }

      public Pressure Pressure
      {
         get
         {
            return tblBSRawDataField.Pressure;
         }

         set
         {
            tblBSRawDataField.Pressure = value;
         }
      }

      public double? PPM
      {
         get
         {
            // Passes null through, so a reading with no PPM value reads as null, not 0.
            return tblBSRawDataField.PPM;
         }
         set
         {
            tblBSRawDataField.PPM = value;
         }
      }

      public DateTime MsrDate
      {
         get
         {
            return tblBSRawDataField.MsrDate;
         }
         set
         {
            tblBSRawDataField.MsrDate = value;
         }
      }

      public int StationID
      {
         get
         {
            return tblBSRawDataField.StationID;
         }
         set
         {
            tblBSRawDataField.StationID = value;
         }
      }

      public int Accuracy
      {
         get
         {
            return tblBSRawDataField.Accuracy;
         }
         set
         {
            tblBSRawDataField.Accuracy = value;
         }
      }

      public int TargetType
      {
         get
         {
            return tblBSRawDataField.TargetType;
         }
         set
         {
            tblBSRawDataField.TargetType = value;
         }
      }

      /// <summary>
      /// Hands all the rows to the table layer as one batch; a null list throws.
      /// </summary>
      public static void AddToDB(DBConnection dbConnection, List<DbBSRawData> list)
      {  
         List<TblBSRawData> tbls = new List<TblBSRawData>(list.Count);
         foreach (DbBSRawData dbBP in list)
         {
            // The wrappers' own row objects are passed, not copies, so any change the table layer
            // makes to them shows through the wrappers.
            tbls.Add(dbBP.tblBSRawDataField);
         }
         TblBSRawData.AddToDB(dbConnection, tbls);
      }

      /// <summary>
      /// Returns null when no reading has this ID.
      /// </summary>
      public static DbBSRawData SearchDB(DBConnection dbConnection, int id)
      {
         DbBSRawData dbBasicMeasurePnt = null;
         TblBSRawData tblBasicMeasurePnt = TblBSRawData.ReadFromDB(dbConnection, id);
         if (tblBasicMeasurePnt != null)
         {
            dbBasicMeasurePnt = new DbBSRawData(tblBasicMeasurePnt);
         }
         return dbBasicMeasurePnt;
      }
      
      /// <summary>
      /// Unlike the BasicMeasurePnt search, no sort column is passed here.
      /// </summary>
      internal static List<DbBSRawData>  SearchDB(DBConnection dbConnection, string searchCondition)
      {
         List<DbBSRawData> dbBasicMeasurePntList = null ;
         // The rows come from the table layer's own search, so unlike the BenchMark search, no
         // join with the point-name table is made.
         List<TblBSRawData> tblBasicMeasurePntList = TblBSRawData.SearchDB(dbConnection, searchCondition, null);

         // A null result from the table layer is returned as null; an empty list would give an
         // empty list.
         if (tblBasicMeasurePntList != null)
         {
            dbBasicMeasurePntList = new List<DbBSRawData>(tblBasicMeasurePntList.Count);
            foreach (TblBSRawData tblBasicMessurePnt in tblBasicMeasurePntList)
            {
               dbBasicMeasurePntList.Add(new DbBSRawData(tblBasicMessurePnt));
            }
         }
         return dbBasicMeasurePntList;
      }


      public static List<DbBSRawData> SearchDbByStationID(DBConnection dbConnection, int stationID)
      {
         // Builds an equality condition on the StationID column with the same helper that the
         // BenchMark data-source search uses.
         return SearchDB(dbConnection,SqlHelper.MakeID("StationID", stationID)) ;
      }

      public static List<DbBSRawData> SearchDbByPointID(DBConnection dbConnection, int pointID)
      {
         return SearchDB(dbConnection, SqlHelper.CommandPointID(pointID)) ;
      }

      /// <summary>
      /// Loads the row first so the instance delete can also clean up its point name; an unknown ID
      /// does nothing.
      /// </summary>
      public static void DeleteFromDB(DBConnection dbConnection, int id)
      {
         // Loading the row first gives the instance delete the PointID it needs for the point-name
         // cleanup.
         DbBSRawData dbBsRaw = DbBSRawData.SearchDB(dbConnection, id);
         if (dbBsRaw != null)
         {
            dbBsRaw.DeleteFromDB(dbConnection);
         }
      }
      
      public bool ReadFromDB(DBConnection dbConnection, int id)
      {
         // On failure the current row is kept, so a wrapper that fails to read still holds its
         // earlier data.
         TblBSRawData tblBSRawData = TblBSRawData.ReadFromDB(dbConnection, id);
         if (tblBSRawData != null)
         {
            tblBSRawDataField = tblBSRawData;
            return true;
         }
         return false;
      }

      public void AddToDB(DBConnection dbConnection)
      {
         // Runs without a transaction, unlike DeleteFromDB.
         tblBSRawDataField.AddToDB(dbConnection);
      }

      public void UpdateToDB(DBConnection dbConnection)
      {
         tblBSRawDataField.UpdateToDB(dbConnection);
      }

      /// <summary>
      /// The reading and its point name, if no other row uses it, are removed in one transaction;
      /// on any exception the transaction is rolled back and the exception rethrown.
      /// </summary>
      public void DeleteFromDB(DBConnection dbConnection)
      {
         // BeginTransaction runs before the try, so an exception from starting the transaction
         // propagates without a rollback call.
         dbConnection.BeginTransaction();
         try
         {
            if (tblBSRawDataField.DeleteFromDB(dbConnection) && tblBSRawDataField.PointID.HasValue)
            {
               // Runs only when a row was really deleted and PointID is set, since
               // .Value throws when it is null.
               DbPointNameControl.DeleteFromDbIfNoRef(dbConnection, tblBSRawDataField.PointID.Value);
            }
            // The point-name cleanup and the reading delete are committed together.
            dbConnection.CommitTransaction();
         }
         catch
         {
            dbConnection.RollBackTransaction();
            throw;
         }         
      }
   }
}
