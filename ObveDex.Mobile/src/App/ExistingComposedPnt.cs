/*
 * Wraps a DbExistingComposedPnt record, which holds a name, an owning build-form id, a CLOffset
 * and a height H, and forwards property access and database work to it. The static methods look
 * records up by id, by a condition string or by name, and wrap each result. CompareByPosition
 * orders wrapped points by CLOffset, with the ID as a tie-break. The list loader builds its
 * condition text from a build-form id and reuses the string search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class ExistingComposedPnt
    {
        private DbExistingComposedPnt existingComposedPntField;

        public ExistingComposedPnt()
        {
            existingComposedPntField = new DbExistingComposedPnt();
        }

        /// <summary>
        /// Holds the given record by reference, so the CLOffset and H setters change the caller's
        /// record.
        /// </summary>
        internal ExistingComposedPnt(DbExistingComposedPnt existingComposedPnt)
        {
            existingComposedPntField = existingComposedPnt;

        }


        public int ExistingComposedPntID
        {
            get { return existingComposedPntField.ExistingComposedPntID; }
        }

        public int ExistingBuildFormID
        {
            get { return existingComposedPntField.ExistingBuildFormID; }
        }

        public string Name
        {
            get { return existingComposedPntField.Name; }
        }

        public Distance CLOffset
        {
            get
            {
                return existingComposedPntField.CLOffset;
            }
            set
            {
                existingComposedPntField.CLOffset = value;
            }
        }

        public Distance H
        {
            get
            {
                return existingComposedPntField.H;
            }
            set
            {
                existingComposedPntField.H = value;
            }
        }

        /// <summary>
        /// Forwards to the instance AddToDB, which adds the wrapped record.
        /// </summary>
        internal static void AddToDB(DBConnection dbConnection, ExistingComposedPnt existingComposedPnt)
        {
            existingComposedPnt.AddToDB(dbConnection);
        }


        /// <summary>
        /// Unwraps every item and adds them in one DbExistingComposedPnt.AddToDB call; a null
        /// connection or list does nothing.
        /// </summary>
        internal static void AddToDB(DBConnection dbConnection, List<ExistingComposedPnt> list)
        {
            if ((dbConnection != null) && (list != null))
            {
                List<DbExistingComposedPnt> data = new List<DbExistingComposedPnt>(list.Count);
                foreach (ExistingComposedPnt item in list)
                {
                    data.Add(item.existingComposedPntField);
                }
                DbExistingComposedPnt.AddToDB(dbConnection, data);
            }
        }

        public static ExistingComposedPnt SearchDB(DBConnection dbConnection, int id)
        {
            ExistingComposedPnt data = null;
            if ((dbConnection != null) && (id > 0))
            {
                DbExistingComposedPnt temp = DbExistingComposedPnt.SearchDB(dbConnection, id);
                if (temp != null)
                {
                    data = new ExistingComposedPnt(temp);
                }
            }
            return data;
        }

        /// <summary>
        /// searchCondition is passed through unchanged. An empty match set comes back as an empty
        /// list; the result is null only when the connection is null or the database returns null.
        /// </summary>
        public static List<ExistingComposedPnt> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<ExistingComposedPnt> data = null;
            if (dbConnection != null)
            {
                List<DbExistingComposedPnt> temp = DbExistingComposedPnt.SearchDB(dbConnection, searchCondition);
                if (temp != null)
                {
                    data = new List<ExistingComposedPnt>(temp.Count);
                    foreach (DbExistingComposedPnt item in temp)
                    {
                        data.Add(new ExistingComposedPnt(item));
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Returns null when no record with that name exists in the given build form.
        /// </summary>
        public static ExistingComposedPnt SearchDbByName(DBConnection dbConnection, int existingBuildFormID, string name)
        {
            DbExistingComposedPnt ecp = DbExistingComposedPnt.SearchDbByName(dbConnection, existingBuildFormID, name);
            if (ecp == null)
            {
                return null;
            }
            return new ExistingComposedPnt(ecp);
        }

        /// <summary>
        /// Looks the record up first, so an id with no row does nothing; the record that is found
        /// then deletes itself.
        /// </summary>
        internal static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            DbExistingComposedPnt existingComposedPnt = DbExistingComposedPnt.SearchDB(dbConnection, id);
            if (existingComposedPnt != null)
            {
                existingComposedPnt.DeleteFromDB(dbConnection);
            }
        }

        /// <summary>
        /// 位置によるExistingComposedPntのソート用関数
        /// </summary>
        public static int CompareByPosition(ExistingComposedPnt lhs, ExistingComposedPnt rhs)
        {
            // Sorts by CLOffset ascending and breaks ties by ID, so points at the same offset keep
            // a fixed order. For example, offsets 2.0 and 3.5 give -1, while equal offsets with
            // IDs 7 and 4 give 3, placing ID 4 first. If either side is null the result is -1.
            if ((lhs != null) && (rhs != null))
            {
                if (lhs.CLOffset != rhs.CLOffset)
                {
                    // Only the sign is returned, never the size of the gap between offsets.
                    return ((Double)lhs.CLOffset < (Double)rhs.CLOffset) ? -1 : 1;
                }
                else
                {
                    return lhs.ExistingComposedPntID - rhs.ExistingComposedPntID;
                }
            }
            return -1;
        }


        /// <summary>
        /// Builds the filter text from the id, so 12 becomes "ExistingBuildFormID = 12", and uses
        /// the string overload of SearchDB.
        /// </summary>
        public static List<ExistingComposedPnt> GetExistingComposedPntListFromDB(DBConnection dbConnection, int existingBuildFormID)
        {
            return SearchDB(dbConnection, "ExistingBuildFormID = " + existingBuildFormID.ToString());
        }

        internal void AddToDB(DBConnection dbConnection)
        {
            existingComposedPntField.AddToDB(dbConnection);
        }

        internal void UpdateToDB(DBConnection dbConnection)
        {
            existingComposedPntField.UpdateToDB(dbConnection);
        }

        internal void DeleteFromDB(DBConnection dbConnection)
        {
            existingComposedPntField.DeleteFromDB(dbConnection);
        }


    }
}
