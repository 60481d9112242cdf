/*
 * Wraps one TemplatePnt record (TblTemplatePnt), which places a point on a template by side
 * (LocationType), position number and CP code, and passes reads, inserts, updates and deletes to
 * it. Every list query goes through the internal string-condition SearchDB. That method always
 * passes the same TemplateID, LocationType, LocationNumber column list to TblTemplatePnt.SearchDB.
 * The single-point lookups reduce the resulting list to one object with SqlTool.GetListHead.
 * MakeCPCode builds CP code strings from a side letter, a template number and a position number.
 * DeleteRelatedDataFromDB deletes the related ComposedPnt data through DbComposedPnt before
 * deleting the template point itself.
 */
using System;
using System.Data.SqlClient;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// テンプレートエレメント(DM_TemplateElement)の出来形計測用合成点データ
    /// </summary>
    public class DbTemplatePnt
	{

        #region フィールド

        /// <summary>
        /// テーブルの基底クラス
        /// </summary>
        private TblTemplatePnt tblTemplatePntField;

        #endregion

		#region プロパティ

        /// <summary>
        /// TemplatePntID を取得
        /// </summary>
        public int TemplatePntID
        {
            get { return tblTemplatePntField.TemplatePntID; }

            // The setter is internal, so code outside this assembly cannot reassign the key.
            internal set
            {
                tblTemplatePntField.TemplatePntID = value;
            }
        }

        /// <summary>
        /// TemplateIDを取得、設定
        /// </summary>
        public int TemplateID
        {
            get
            {
                return tblTemplatePntField.TemplateID;
            }

            set
            {
                tblTemplatePntField.TemplateID = value;
            }
        }

        /// <summary>
        /// LocationType を取得、設定
        /// </summary>
        public LocationType LocationType
        {
            get
            {
                return tblTemplatePntField.LocationType;
            }
            set
            {
                tblTemplatePntField.LocationType = value;
            }
        }


        /// <summary>
        /// LocationNumber を取得、設定
        /// </summary>
        public int LocationNumber
        {
            get
            {
                return tblTemplatePntField.LocationNumber;
            }
            set
            {
                tblTemplatePntField.LocationNumber = value;
            }
        }

        /// <summary>
        /// ComponentType を取得、設定
        /// </summary>
        public ComponentType? ComponentType
        {
            get
            {
                // Nullable, so a point may carry no ComponentType; null passes through in both
                // directions.
                return tblTemplatePntField.ComponentType;
            }
            set
            {
                tblTemplatePntField.ComponentType = value;
            }
        }

        /// <summary>
        /// CPCode を取得、設定
        /// </summary>
        public string CPCode
        {
            get
            {
                return tblTemplatePntField.CPCode;
            }
            set
            {
                tblTemplatePntField.CPCode = value;
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DbTemplatePnt()
        {
            // Starts from a fresh empty record, so the properties can be set before AddToDB.
            tblTemplatePntField = new TblTemplatePnt();
        }

        /// <summary>
        /// publicにしないコンストラクタ
        /// </summary>
        /// <param name="tblTemplatePnt"></param>
        internal DbTemplatePnt(TblTemplatePnt tblTemplatePnt)
        {
            // Keeps the given record without copying it. The argument must not be null, because
            // every member dereferences the field.
            tblTemplatePntField = tblTemplatePnt;
        }

      	#endregion

        #region その他のメソッド

        /// <summary>
        /// リスト内データの一括追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        public static void AddToDB(DBConnection dbConnection, System.Collections.Generic.List<DbTemplatePnt> list)
        {
            // Collects the wrapped record objects themselves, in list order, for one bulk insert.
            // A null list throws at list.Count.
            System.Collections.Generic.List<TblTemplatePnt> tblList = new System.Collections.Generic.List<TblTemplatePnt>(list.Count);
            foreach (DbTemplatePnt dbTemplatePnt in list)
            {
                tblList.Add(dbTemplatePnt.tblTemplatePntField);
            }
            TblTemplatePnt.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// データの検索
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">　検索id</param>
        /// <returns></returns>
        public static DbTemplatePnt SearchDB(DBConnection dbConnection, int id)
        {
            DbTemplatePnt dbTemplatePnt = null;
            // Returns null when no row has this id.
            TblTemplatePnt tblTemplatePnt = TblTemplatePnt.ReadFromDB(dbConnection, id);
            if (tblTemplatePnt != null)
            {
                dbTemplatePnt = new DbTemplatePnt(tblTemplatePnt);
            }
            return dbTemplatePnt;
        }

        /// <summary>
        /// データの検索
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件(SQLのWhere句に書く文)</param>
        /// <returns></returns>
        internal static System.Collections.Generic.List<DbTemplatePnt> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            System.Collections.Generic.List<DbTemplatePnt> dbTemplatePntList = null;
            // Every list lookup in this class passes through here, so all of them share the
            // TemplateID, LocationType, LocationNumber column list given as the third argument. A
            // null table result is returned as null.
            System.Collections.Generic.List<TblTemplatePnt> tblTemplatePntList = TblTemplatePnt.SearchDB(dbConnection, searchCondition, "TemplateID, LocationType, LocationNumber");
            if (tblTemplatePntList != null)
            {
                dbTemplatePntList = new System.Collections.Generic.List<DbTemplatePnt>(tblTemplatePntList.Count);
                foreach (TblTemplatePnt tblTemplatePnt in tblTemplatePntList)
                {
                    // Each record is wrapped without copying, in the order the table class
                    // returned them.
                    dbTemplatePntList.Add(new DbTemplatePnt(tblTemplatePnt));
                }
            }
            return dbTemplatePntList;
        }

        /// <summary>
        /// TemplateID, LocationType, LocationNumber で検索する
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="templateID"></param>
        /// <param name="locationType"></param>
        /// <param name="locationNumber"></param>
        /// <returns></returns>
        public static DbTemplatePnt SearchDbByLocation(DBConnection dbConnection, int templateID, LocationType locationType, int locationNumber)
        {
            // Three equality conditions are joined by SqlHelper.CommandLink. The enum is cast to
            // int for the LocationType column.
            string cmdID = SqlHelper.MakeID("TemplateID", templateID);
            string cmdLocation = SqlHelper.MakeID("LocationType", (int)locationType);
            string cmdNumber = SqlHelper.MakeID("LocationNumber", locationNumber);
            string condition = SqlHelper.CommandLink(cmdID, cmdLocation, cmdNumber, true);
            // The matching list, which may be null, is reduced to a single DbTemplatePnt by
            // SqlTool.GetListHead.
            return SqlTool.GetListHead<DbTemplatePnt>(SearchDB(dbConnection, condition));
        }

        /// <summary>
        /// TemplateID, CPCode で検索する
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="templateID"></param>
        /// <param name="cpCode"></param>
        /// <returns></returns>
        public static DbTemplatePnt SearchDbByCPCode(DBConnection dbConnection, int templateID, string cpCode)
        {
            // The condition is built by hand, with cpCode passed through
            // SqlHelper.ConvertSpecialChar before it is quoted. For example, templateID 4 and
            // cpCode L2n3 give TemplateID = 4 AND CPCode = 'L2n3', as long as the conversion
            // leaves that code unchanged.
            return SqlTool.GetListHead<DbTemplatePnt>(SearchDB(dbConnection, "TemplateID = " + templateID.ToString()
                + " AND CPCode = '" + SqlHelper.ConvertSpecialChar(cpCode) + "'"));
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">削除対象のPrimaryKey</param>
        public static bool DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Deletes only the template point row, without touching the ComposedPnt data that
            // DeleteRelatedDataFromDB removes.
            return TblTemplatePnt.DeleteFromDB(dbConnection, id);
        }


        /// <summary>
        /// DataRow削除(TemplatePntIDで紐づく合成点情報を削除)
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">削除対象のPrimaryKey</param>
        /// <param name="deleteRaw"></param>
        /// <returns></returns>
        public static bool DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteRaw)
        {
            System.Collections.Generic.List<int> intList;

            // TemplatePntIDで紐づくComposedPntIDを元に合成点情報を削除
            string str = SqlHelper.MakeID("TemplatePntID", id);
            // Finds the ComposedPnt keys whose TemplatePntID equals id. The list may be null, in
            // which case the cascade is skipped.
            intList = TblComposedPnt.GetPrimarykeyList(dbConnection, str);
            if (intList != null)
            {
                foreach (int lst in intList)
                {
                    // Each composed point goes through DbComposedPnt.DeleteRelatedDataFromDB with
                    // deleteRaw passed on unchanged, so that flag governs what the cascade
                    // removes. The per-point results are ignored.
                    DbComposedPnt.DeleteRelatedDataFromDB(dbConnection, lst, deleteRaw);
                }
            }

            // The template point row is deleted last, after its composed points, and only this
            // delete decides the returned bool.
            return DeleteFromDB(dbConnection, id);
        }

        /// <summary> 
        /// テンプレートエレメント(DM_TemplateElement)の出来形計測用合成点データ一覧をDBから取得
        /// </summary>
		/// <param name="templateID">テンプレートマスタ(DM_Template)の番号</param>
        /// <returns>テンプレートエレメント(DM_TemplateElement)の出来形計測用合成点データ番号の一覧</returns>
        public static System.Collections.Generic.List<DbTemplatePnt> GetTemplatePntListFromDB(DBConnection dbConnection, int templateID)
        {
            // Returns every point of one template, on both sides and the center, as a list that
            // may be null.
            return SearchDB(dbConnection, SqlHelper.MakeID("TemplateID", templateID));
        }

        /// <summary>
        /// 左側断面の全ポイントをINDEXにより順序を付けて取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="templateID"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<DbTemplatePnt> GetLeftTemplatePntListFromDB(DBConnection dbConnection, int templateID)
        {
            // The left and right getters share GetSearchCommand and differ only in the
            // LocationType value. Both return whole lists that may be null.
            string condition = GetSearchCommand(templateID, (int)LocationType.Left);
            return SearchDB(dbConnection, condition);
        }

        /// <summary>
        /// Builds the TemplateID-and-LocationType condition used by the left, right and center
        /// getters. locationtype arrives already cast to int.
        /// </summary>
        private static string GetSearchCommand(int templateID, int locationtype)
        {
            string cmdID = SqlHelper.MakeID("TemplateID", templateID);
            string cmdLocation = SqlHelper.MakeID("LocationType", locationtype);
            return SqlHelper.CommandLink(cmdID, cmdLocation, true);
        }

        /// <summary>
        /// 右側断面の全ポイントをINDEXにより順序を付けて取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="templateID"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<DbTemplatePnt> GetRightTemplatePntListFromDB(DBConnection dbConnection, int templateID)
        {
            string condition = GetSearchCommand(templateID, (int)LocationType.Right);
            return SearchDB(dbConnection, condition);
        }

        /// <summary>
        /// 中心断面のTemplatePntを取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="templateID"></param>
        /// <returns></returns>
        public static DbTemplatePnt GetCenterTemplatePntFromDB(DBConnection dbConnection, int templateID)
        {
            string condition = GetSearchCommand(templateID, (int)LocationType.Center);
            // Unlike the left and right getters, this one reduces the matches to a single point
            // with GetListHead.
            return SqlTool.GetListHead<DbTemplatePnt>(SearchDB(dbConnection, condition));
        }

        /// <summary>
        /// CPCodeの作成
        /// </summary>
        /// <param name="template"></param>
        /// <param name="locationType"></param>
        /// <param name="locationNumber"></param>
        /// <returns></returns>
        public static string MakeCPCode(DbBuildFormTemplate template, LocationType locationType, int locationNumber )
        {
            // Any LocationType other than Center, Left or Right leaves the letter as '?'.
            string type = "?";
            switch (locationType)
            {
                case LocationType.Center:
                    type = "F";
                    break;
                case LocationType.Left:
                    type = "L";
                    break;
                case LocationType.Right:
                    type = "R";
                    break;
            }

            // The format is side letter, template number, the letter n, then position. For
            // example, Left with template.Number 2 and position 3 gives L2n3. template must not be
            // null.
            return string.Format("{0}{1}n{2}", type, template.Number, locationNumber);
        }

        /// <summary>
        /// CPCodeの作成(テンプレート番号は1)
        /// </summary>
        /// <param name="locationType"></param>
        /// <param name="locationNumber"></param>
        /// <returns></returns>
        public static string MakeCPCode(LocationType locationType, int locationNumber)
        {
            // As in the other overload, an unlisted LocationType leaves '?'.
            string type = "?";
            switch (locationType)
            {
                case LocationType.Center:
                    type = "F";
                    break;
                case LocationType.Left:
                    type = "L";
                    break;
                case LocationType.Right:
                    type = "R";
                    break;
            }

            // Uses the same format with the template number fixed to 1. For example, Center with
            // position 5 gives F1n5, matching the other overload for a template whose Number
            // formats as 1.
            return string.Format("{0}{1}n{2}", type, "1", locationNumber);
        }


        /// <summary>
        /// Id探して見つけたらtblにいれる
        /// </summary>
        /// <param name="dbConnection"></param>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            // On a miss, the current record is kept and false is returned.
            TblTemplatePnt tbl = TblTemplatePnt.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblTemplatePntField = tbl;
                return true;
            }

            return false;
        }

        /// <summary>
        /// DataRow追加
        /// </summary>
        /// <param name="dbConnection"></param>
        public void AddToDB(DBConnection dbConnection)
        {
            // Inserts the wrapped record with the values currently set through the properties.
            tblTemplatePntField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dbConnection"></param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // Passes the wrapped record, with any property changes, to the table update.
            tblTemplatePntField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection"></param>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // Deletes this point's own row only, without the ComposedPnt cascade performed by
            // DeleteRelatedDataFromDB.
            return tblTemplatePntField.DeleteFromDB(dbConnection);
        }

        #endregion
	}
}
