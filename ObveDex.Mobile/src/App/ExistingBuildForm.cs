/*
 * Wraps a DbExistingBuildForm record and forwards property reads, writes and database calls to it.
 * The static helpers check the connection and id, call the matching DbExistingBuildForm method,
 * and wrap or unwrap records on the way in or out.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class ExistingBuildForm
    {
        private DbExistingBuildForm existingBuildFormField;

        public ExistingBuildForm()
        {
            existingBuildFormField = new DbExistingBuildForm();
        }

        /// <summary>
        /// Holds the given record by reference; the lookup methods use it to wrap what the database
        /// returns.
        /// </summary>
        internal ExistingBuildForm(DbExistingBuildForm existingBuildForm)
        {
            existingBuildFormField = existingBuildForm;
        }


        public int ExistingBuildFormID
        {
            get { return existingBuildFormField.ExistingBuildFormID; }
        }

        public int XSectionID
        {
            get
            {
                return existingBuildFormField.XSectionID;
            }
            set
            {
                existingBuildFormField.XSectionID = value;
            }
        }

        public string Name
        {
            get { return existingBuildFormField.Name; }
        }

        /// <summary>
        /// Unwraps each item into its record and hands the whole list to
        /// DbExistingBuildForm.AddToDB in a single call; a null connection or list does nothing.
        /// </summary>
        internal static void AddToDB(DBConnection dbConnection, List<ExistingBuildForm> list)
        {
            if ((dbConnection != null) && (list != null))
            {
                List<DbExistingBuildForm> data = new List<DbExistingBuildForm>();
                foreach (ExistingBuildForm item in list)
                {
                    data.Add(item.existingBuildFormField);
                }
                DbExistingBuildForm.AddToDB(dbConnection, data);
            }
        }

        /// <summary>
        /// Returns null for a null connection, an id of zero or less, or no match.
        /// </summary>
        public static ExistingBuildForm SearchDB(DBConnection dbConnection, int id)
        {
            ExistingBuildForm data = null;
            if ((dbConnection != null) && (id > 0))
            {
                DbExistingBuildForm temp = DbExistingBuildForm.SearchDB(dbConnection, id);
                if (temp != null)
                {
                    data = new ExistingBuildForm(temp);
                }
            }
            return data;
        }



        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            if ((dbConnection != null) && (id > 0))
            {
                DbExistingBuildForm.DeleteFromDB(dbConnection, id);
            }
        }

        /// <summary>
        /// The result list is created only when the first record arrives, so an empty result from
        /// the database comes back as null, not as an empty list; callers must check for null.
        /// </summary>
        public static List<ExistingBuildForm> GetExistingBuildFormListFromDB(DBConnection dbConnection, int xsectionID)
        {
            List<ExistingBuildForm> data = null;
            if ((dbConnection != null) && (xsectionID > 0))
            {
                List<DbExistingBuildForm> list = DbExistingBuildForm.GetExistingBuildFormListFromDB(dbConnection, xsectionID);
                if (list != null)
                {
                    foreach (DbExistingBuildForm item in list)
                    {
                        if (data == null)
                        {
                            data = new List<ExistingBuildForm>();
                        }
                        data.Add(new ExistingBuildForm(item));
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// The instance methods pass the connection straight to the record without a check of their
        /// own.
        /// </summary>
        public void UpdateToDB(DBConnection dbConnection)
        {
            existingBuildFormField.UpdateToDB(dbConnection);
        }

        public void DeleteFromDB(DBConnection dbConnection)
        {
            existingBuildFormField.DeleteFromDB(dbConnection);
        }


    }
}
