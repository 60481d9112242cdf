/*
 * Wraps one DbFormCtrlTarget database record so app-layer code can read and edit a control target
 * through properties, each of which reads or writes straight through to the wrapped record. Static
 * members look records up, or store lists of them, and wrap each record found in a new instance.
 * Instance members act on the single record this object holds. Lookups return null instead of
 * throwing when the connection is null or the id is not positive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// FormCtrlTargetクラス
    /// （現地でのXS基準点情報）
    /// </summary>
    public class FormCtrlTarget
    {
        /// <summary>
        /// The wrapped record that every property and instance method works on; wrappers built from
        /// the same record see each other's changes.
        /// </summary>
        DbFormCtrlTarget formCtrlTargetField;

        /// <summary>
        /// クラスコンストラクタ
        /// </summary>
        public FormCtrlTarget()
        {
            // A new wrapper starts with an empty record of its own, which the instance AddToDB can
            // later store.
            formCtrlTargetField = new DbFormCtrlTarget();
        }

        /// <summary>
        /// クラスコンストラクタ
        /// </summary>
        /// <param name="formCtrlTarget">値を引き継ぐFormCtrlTargetクラスのインスタンス</param>
        internal FormCtrlTarget(DbFormCtrlTarget formCtrlTarget)
        {
            // The record is kept by reference, so setters on this wrapper also change the caller's
            // record.
            this.formCtrlTargetField = formCtrlTarget;
        }

        /// <summary>
        /// There is no setter, so the ID changes only when a different record is wrapped, as ReadDB
        /// does.
        /// </summary>
        public int FormCtrlTargetID
        {
            get { return formCtrlTargetField.FormCtrlTargetID; }
        }
        public int BuildFormID
        {
            get { return formCtrlTargetField.BuildFormID; }
            set { formCtrlTargetField.BuildFormID = value; }
        }

        public FormCtrlWorkType WorkType
        {
            get { return formCtrlTargetField.WorkType; }
            set { formCtrlTargetField.WorkType = value; }
        }

        public FormCtrlItemType ControlItem
        {
            get { return formCtrlTargetField.ControlItem; }
            set { formCtrlTargetField.ControlItem = value; }
        }

        public FormCtrlPntType TargetPntType
        {
            get { return formCtrlTargetField.TargetPntType; }
            set { formCtrlTargetField.TargetPntType = value; }
        }

        public int ComposedPntID1
        {
            get { return formCtrlTargetField.ComposedPntID1; }
            set { formCtrlTargetField.ComposedPntID1 = value; }
        }

        public int ComposedPntID2
        {
            get { return formCtrlTargetField.ComposedPntID2; }
            set { formCtrlTargetField.ComposedPntID2 = value; }
        }

        public string TargetScope
        {
            get { return formCtrlTargetField.TargetScope; }
            set { formCtrlTargetField.TargetScope = value; }
        }

        public string TargetRegio
        {
            get { return formCtrlTargetField.TargetRegio; }
            set { formCtrlTargetField.TargetRegio = value; }
        }

        /// <summary>
        /// Unlike the other IDs this one can hold null.
        /// </summary>
        public int? XSectionsID
        {
            get { return formCtrlTargetField.XSectionsID; }
            set { formCtrlTargetField.XSectionsID = value; }
        }

        /// <summary>
        /// Unwraps each item into its record and stores them all in one call to the database layer;
        /// a null connection or list makes this do nothing.
        /// </summary>
        internal static void AddToDB(DBConnection dbConnection, List<FormCtrlTarget> list)
        {
            if (dbConnection != null && list != null)
            {
                List<DbFormCtrlTarget> dbList = new List<DbFormCtrlTarget>(list.Count);
                foreach (FormCtrlTarget appFormCtrlTarget in list)
                {
                    dbList.Add(appFormCtrlTarget.formCtrlTargetField);
                }
                DbFormCtrlTarget.AddToDB(dbConnection, dbList);
            }
        }

        /// <summary>
        /// Returns null when the connection is null, the id is zero or negative, or no record has
        /// that id.
        /// </summary>
        public static FormCtrlTarget SearchDB(DBConnection dbConnection, int id)
        {
            FormCtrlTarget appFormCtrlTarget = null;
            if (dbConnection != null && id > 0)
            {
                DbFormCtrlTarget dbFormCtrlTarget = DbFormCtrlTarget.SearchDB(dbConnection, id);
                if (dbFormCtrlTarget != null)
                {
                    appFormCtrlTarget = new FormCtrlTarget(dbFormCtrlTarget);
                }
            }
            return appFormCtrlTarget;
        }

        /// <summary>
        /// The result is null, not an empty list, when the connection is null or the database layer
        /// returns null; searchCondition is passed on unchanged.
        /// </summary>
        public static List<FormCtrlTarget> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<FormCtrlTarget> list = null;
            if (dbConnection != null)
            {
                List<DbFormCtrlTarget> dbList = DbFormCtrlTarget.SearchDB(dbConnection, searchCondition);
                if (dbList != null)
                {
                    list = new List<FormCtrlTarget>(dbList.Count);
                    foreach (DbFormCtrlTarget dbFormCtrlTarget in dbList)
                    {
                        list.Add(new FormCtrlTarget(dbFormCtrlTarget));
                    }
                }
            }
            return list;
        }

        internal static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            if (dbConnection != null && id > 0)
            {
                DbFormCtrlTarget.DeleteFromDB(dbConnection, id);
            }
        }

        /// <summary>
        /// Works like the condition search but is keyed by a section set ID, which must be positive
        /// or null is returned.
        /// </summary>
        public static List<FormCtrlTarget> GetFormCtrlTargetListAllFromDB(DBConnection dbConnection, int xsectionsID)
        {
            List<FormCtrlTarget> appFormCtrlTargetList = null;
            if (dbConnection != null && xsectionsID > 0)
            {
                List<DbFormCtrlTarget> list = DbFormCtrlTarget.GetFormCtrlTargetListAllFromDB(dbConnection, xsectionsID);
                if (list != null)
                {
                    appFormCtrlTargetList = new List<FormCtrlTarget>(list.Count);
                    foreach (DbFormCtrlTarget dbFormCtrlTarget in list)
                    {
                        appFormCtrlTargetList.Add(new FormCtrlTarget(dbFormCtrlTarget));
                    }
                }
            }
            return appFormCtrlTargetList;
        }

        /// <summary>
        /// On failure the current record stays in place and false is returned, so the old values
        /// remain usable.
        /// </summary>
        public bool ReadDB(DBConnection dbConnection, int id)
        {
            if (dbConnection != null && id > 0)
            {
                DbFormCtrlTarget dbFormCtrlTarget = DbFormCtrlTarget.SearchDB(dbConnection, id);
                if (dbFormCtrlTarget != null)
                {
                    formCtrlTargetField = dbFormCtrlTarget;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the static methods, these instance methods pass the connection on without
        /// checking it.
        /// </summary>
        internal void AddToDB(DBConnection dbConnection)
        {
            formCtrlTargetField.AddToDB(dbConnection);
        }

        internal void UpdateToDB(DBConnection dbConnection)
        {
            formCtrlTargetField.UpdateToDB(dbConnection);
        }

        internal void DeleteFromDB(DBConnection dbConnection)
        {
            formCtrlTargetField.DeleteFromDB(dbConnection);
        }
    }
}
