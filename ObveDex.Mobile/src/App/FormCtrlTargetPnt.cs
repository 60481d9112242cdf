/*
 * Wraps a DbFormCtrlTargetPnt record, which links a form-control target, a build form and a
 * composed point by their ids, and forwards property access and database work to it. The static
 * methods check the connection and id, call the matching DbFormCtrlTargetPnt method, and wrap each
 * record returned. The instance methods act on the one wrapped record. ReadFromDB is the only
 * member that swaps the wrapped record after construction.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class FormCtrlTargetPnt
    {

        private DbFormCtrlTargetPnt formCtrlTargetPntField;

        public FormCtrlTargetPnt()
        {
            formCtrlTargetPntField = new DbFormCtrlTargetPnt();
        }

        /// <summary>
        /// Holds the given record by reference, so changes made through the setters change the
        /// caller's record.
        /// </summary>
        internal FormCtrlTargetPnt(DbFormCtrlTargetPnt formCtrlTargetPnt)
        {
            formCtrlTargetPntField = formCtrlTargetPnt;

        }


        public int FormCtrlTargetPntID
        {
            get { return formCtrlTargetPntField.FormCtrlTargetPntID; }
        }

        /// <summary>
        /// The setters only change the record in memory; nothing reaches the database until AddToDB
        /// or UpdateToDB is called.
        /// </summary>
        public int FormCtrlTargetID
        {
            get
            {
                return formCtrlTargetPntField.FormCtrlTargetID;
            }
            set
            {
                formCtrlTargetPntField.FormCtrlTargetID = value;
            }
        }

        public int BuildFormID
        {
            get
            {
                return formCtrlTargetPntField.BuildFormID;
            }
            set
            {
                formCtrlTargetPntField.BuildFormID = value;
            }
        }

        public int ComposedPntID
        {
            get
            {
                return formCtrlTargetPntField.ComposedPntID;
            }
            set
            {
                formCtrlTargetPntField.ComposedPntID = value;
            }
        }

        /// <summary>
        /// Unwraps each item and adds them all in one DbFormCtrlTargetPnt.AddToDB call; a null
        /// connection or list does nothing.
        /// </summary>
        public static void AddToDB(DBConnection dbConnection, List<FormCtrlTargetPnt> list)
        {
            if ((dbConnection != null) && (list != null))
            {
                List<DbFormCtrlTargetPnt> data = new List<DbFormCtrlTargetPnt>(list.Count);
                foreach (FormCtrlTargetPnt item in list)
                {
                    data.Add(item.formCtrlTargetPntField);
                }
                DbFormCtrlTargetPnt.AddToDB(dbConnection, data);
            }
        }

        /// <summary>
        /// Returns null for a null connection, an id of zero or less, or no match.
        /// </summary>
        public static FormCtrlTargetPnt SearchDB(DBConnection dbConnection, int id)
        {
            FormCtrlTargetPnt data = null;
            if ((dbConnection != null) && (id > 0))
            {
                DbFormCtrlTargetPnt temp = DbFormCtrlTargetPnt.SearchDB(dbConnection, id);
                if (temp != null)
                {
                    data = new FormCtrlTargetPnt(temp);
                }
            }
            return data;
        }

        /// <summary>
        /// searchCondition is passed through unchanged; an empty match set gives an empty list, not
        /// null.
        /// </summary>
        internal static List<FormCtrlTargetPnt> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<FormCtrlTargetPnt> data = null;
            if (dbConnection != null)
            {
                List<DbFormCtrlTargetPnt> temp = DbFormCtrlTargetPnt.SearchDB(dbConnection, searchCondition);
                if (temp != null)
                {
                    data = new List<FormCtrlTargetPnt>(temp.Count);
                    foreach (DbFormCtrlTargetPnt item in temp)
                    {
                        data.Add(new FormCtrlTargetPnt(item));
                    }
                }
            }

            return data;
        }

        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            if ((dbConnection != null) && (id > 0))
            {
                DbFormCtrlTargetPnt.DeleteFromDB(dbConnection, id);
            }
        }

        /// <summary>
        /// Fetches the points of one form-control target. Returns null when the guard fails or the
        /// database returns null, and an empty list when none are found.
        /// </summary>
        public static List<FormCtrlTargetPnt> GetFormCtrlTargetPntListFromDB(DBConnection dbConnection, int formCntrlTargetID)
        {
            List<FormCtrlTargetPnt> data = null;
            if ((dbConnection != null) && (formCntrlTargetID > 0))
            {
                List<DbFormCtrlTargetPnt> list = DbFormCtrlTargetPnt.GetFormCtrlTargetPntListFromDB(dbConnection, formCntrlTargetID);
                if (list != null)
                {
                    data = new List<FormCtrlTargetPnt>(list.Count);
                    foreach (DbFormCtrlTargetPnt item in list)
                    {
                        data.Add(new FormCtrlTargetPnt(item));
                    }
                }
            }
            return data;
        }


        /// <summary>
        /// Works the same way as the target lookup above, but filters on the build form id.
        /// </summary>
        public static List<FormCtrlTargetPnt> GetFormCtrlTargetPntListBuildFormIDFromDB(DBConnection dbConnection, int buildFormID)
        {
            List<FormCtrlTargetPnt> data = null;
            if ((dbConnection != null) && (buildFormID > 0))
            {
                List<DbFormCtrlTargetPnt> list = DbFormCtrlTargetPnt.GetFormCtrlTargetPntListBuildFormIDFromDB(dbConnection, buildFormID);
                if (list != null)
                {
                    data = new List<FormCtrlTargetPnt>(list.Count);
                    foreach (DbFormCtrlTargetPnt item in list)
                    {
                        data.Add(new FormCtrlTargetPnt(item));
                    }
                }
            }
            return data;
        }



        /// <summary>
        /// On success, replaces the wrapped record with the one found for id and returns true. On a
        /// null connection, an id of zero or less, or no match, it returns false and keeps the
        /// current record.
        /// </summary>
        internal bool ReadFromDB(DBConnection dbConnection, int id)
        {
            if ((dbConnection != null) && (id > 0))
            {
                DbFormCtrlTargetPnt data = DbFormCtrlTargetPnt.SearchDB(dbConnection, id);
                if (data != null)
                {
                    this.formCtrlTargetPntField = data;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The instance database methods pass the connection to the wrapped record without checking
        /// it.
        /// </summary>
        public void AddToDB(DBConnection dbConnection)
        {
            formCtrlTargetPntField.AddToDB(dbConnection);
        }

        public void UpdateToDB(DBConnection dbConnection)
        {
            formCtrlTargetPntField.UpdateToDB(dbConnection);
        }

        public void DeleteFromDB(DBConnection dbConnection)
        {
            formCtrlTargetPntField.DeleteFromDB(dbConnection);
        }
    }
}
