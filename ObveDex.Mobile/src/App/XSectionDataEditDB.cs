/*
 * Fetches the form-data records for the current horizontal's cross-section set and creates missing
 * records along the way. GetXSectionsList finds the first DbXSections for dc.Horizontal or inserts
 * a new one together with a new DbXSectType. It then makes dc.XSectType hold that type, and
 * dc.XSections hold the set when it was empty. GetListDbXSectionFormData then queries
 * DbXSectionFormData by the set ID and the first type ID, so reading can write to the database and
 * changes DataCenter state.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断データ編集画面(データ)
    /// </summary>
    class XSectionDataEditDB
    {
        /// <summary>
        /// 住民中心情報を取得する
        /// </summary>
        /// <param name="dc">共有データ</param>
        /// <returns>住民中心情報リスト</returns>
        public static List<DbXSectionFormData> GetListDbXSectionFormData(DataCenter dc)
        {
            // The out parameter needs dbXSectType, but only dc.XSectType is read afterwards.
            DbXSections dbXSections = null;
            DbXSectType dbXSectType = null;
            List<DbXSectionFormData> xSectionIDList = null;
            // XSectionsIDを取得
            GetXSectionsList(dc, out dbXSections, out dbXSectType);
            if (dbXSections != null)
            {
                int xSectTypeID = 0;
                // After GetXSectionsList, dc.XSectType holds at least the type just found or
                // created, so index 0 supplies that type's ID; 0 is the fallback for an empty
                // list.
                if (dc.XSectType.DbXSectTypeList.Count > 0)
                {
                   xSectTypeID = dc.XSectType.DbXSectTypeList[0].XSectTypeID;
                }
                xSectionIDList = DbXSectionFormData.GetList(dc.DBConnection, dbXSections.XSectionsID, xSectTypeID, false);
            }
            return xSectionIDList;
        }

        /// <summary>
        /// 横断データを取得[DbXSections]
        /// </summary>
        /// <param name="dc">共有データ</param>
        /// <param name="xSections">[DbXSections]</param>
        /// <param name="xSectType">[DbXSectType]</param>
        private static void GetXSectionsList(DataCenter dc, out DbXSections xSections, out DbXSectType xSectType)
        {
            // データベースから横断情報を取得
            List<DbXSections> dbXSectionsList = DbXSections.GetXSectionsListFromDB(dc.DBConnection, dc.Horizontal.HorizontalID);
            // Only the first DbXSections returned for the horizontal is used, and any others are
            // ignored.
            if (dbXSectionsList != null && dbXSectionsList.Count > 0)
            {
                xSections = dbXSectionsList[0];
                // Types follow the same rule: index 0 of the set's types is used, or a fresh type
                // is inserted for the set when it has none.
                List<DbXSectType> xSectTypeList = DbXSectType.GetAllXSectTypeFromDB(dc.DBConnection, xSections.XSectionsID);
                if (xSectTypeList != null && xSectTypeList.Count > 0)
                {
                    // データベースから取ってきたIndex0のDbXSectTypeを使用
                    xSectType = xSectTypeList[0];
                }
                else
                {
                    xSectType = new DbXSectType();
                    xSectType.XSectionsID = xSections.XSectionsID;
                    xSectType.AddToDB(dc.DBConnection);
                }
            }
            else
            {
                // データベースに横断データが無いとき
                xSections = new DbXSections();
                // A new set records the horizontal ID as AlignmentID, and records the vertical ID
                // only when it is positive.
                xSections.AlignmentID = dc.Horizontal.HorizontalID;
                if (dc.Vertical.VerticalID > 0)
                {
                    xSections.VerticalID = dc.Vertical.VerticalID;
                }
                xSections.AddToDB(dc.DBConnection);
                xSectType = new DbXSectType();
                xSectType.XSectionsID = xSections.XSectionsID;
                xSectType.AddToDB(dc.DBConnection);
                
            }

            // Syncs the shared type. A null or empty dc.XSectType is replaced by one holding
            // xSectType, and a different first type ID replaces the list contents with xSectType.
            // A matching ID leaves the list as it is.
            if (dc.XSectType == null || dc.XSectType.DbXSectTypeList.Count == 0)
            {
                XSectType xsTypeQW = new XSectType();
                xsTypeQW.DbXSectTypeList.Add(xSectType);
                dc.XSectType = xsTypeQW;
            }
            else if (dc.XSectType.DbXSectTypeList[0].XSectTypeID != xSectType.XSectTypeID)
            {
                dc.XSectType.DbXSectTypeList.Clear();
                dc.XSectType.DbXSectTypeList.Add(xSectType);
            }
            // dc.XSections is set only when it is empty; an existing value is kept even if it is a
            // different set.
            if (dc.XSections == null)
            {
                dc.XSections = xSections;
            }
        }
    }
}
