/*
 * Pairs one TblComposedPnt row with a linked template point or cross point object, and passes
 * position data such as LocationType, ComponentType and CPCode through to that object, checking
 * the template point first. The TemplatePnt and CrossPnt setters keep the row's TemplatePntID and
 * CrossPntID in step with the attached object and allow only one of the two at a time. List
 * searches run two inner-join queries, one against TemplatePnt and one against CrossPnt, collect
 * both kinds of point in one list and sort it with CompareByPosition; the WithoutCrossPnt variants
 * run only the template query. Deletion removes rows in other tables that are selected by the
 * point's ID before it removes the composed point row.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 構成点を表すデータベースオブジェクトのクラス。
    /// <para>出来形で構成点が使用されている場合、全て当クラスを使用します。（2017.03.28・i-Construction対応）</para>
    /// </summary>
    public class DbComposedPnt
    {
        #region メンバ変数

        /// <summary>
        /// 構成点を表すデータベースオブジェクト。
        /// </summary>
        private TblComposedPnt tblComposedPntField = null;

        /// <summary>
        /// テンプレート点を表すデータベースオブジェクト。
        /// </summary>
        private DbTemplatePnt dbTemplatePntField = null;

        /// <summary>
        /// 十字点を表すデータベースオブジェクト。
        /// </summary>
        private DbCrossPnt dbCrossPntField = null;
        #endregion

        #region [public] --------> コンストラクタ

        /// <summary>
        /// 構造体を初期化します。
        /// </summary>
        public DbComposedPnt()
        {
            dbTemplatePntField = null;
            // A new point starts with an empty row and with neither a template point nor a cross
            // point attached.
            tblComposedPntField = new TblComposedPnt();
        }

        /// <summary>
        /// 指定されたテンプレート点クラスと十字点クラス、構成点テーブルでコンストラクタを初期化する。
        /// </summary>
        /// <param name="dbTemplatePnt">テンプレート点クラス</param>
        /// <param name="dbCrossPnt">十字点クラス</param>
        /// <param name="tblComposedPnt">構成点テーブル</param>
        internal DbComposedPnt(DbTemplatePnt dbTemplatePnt, DbCrossPnt dbCrossPnt, TblComposedPnt tblComposedPnt)
        {
            // The row's TemplatePntID and CrossPntID are not checked against the two objects here.
            // The callers in this class pass at most one of the two objects.
            dbTemplatePntField = dbTemplatePnt;
            dbCrossPntField = dbCrossPnt;
            tblComposedPntField = tblComposedPnt;
        }
        #endregion

        #region --------> プロパティ 

        /// <summary>
        /// 構成点IDが取得されます。
        /// </summary>
        public int ComposedPntID
        {
            get { return tblComposedPntField.ComposedPntID; }
            internal set { tblComposedPntField.ComposedPntID = value; }
        }

        /// <summary>
        /// 出来形IDが取得・設定されます。
        /// </summary>
        public int BuildFormID
        {
            get { return tblComposedPntField.BuildFormID; }
            set { tblComposedPntField.BuildFormID = value; }
        }

        /// <summary>
        /// テンプレート点が取得・設定されます。
        /// テンプレート点を設定する場合、十字点は自動で外されます。
        /// </summary>
        public DbTemplatePnt TemplatePnt
        {
            get { return dbTemplatePntField; }
            set 
            { 
                // Assigning a template point copies its TemplatePntID into the row and drops any
                // cross point from both the object and the row. For example, a point linked to
                // cross point 12 that is given template point 5 ends with TemplatePntID 5 and
                // CrossPntID null. Assigning null clears only the template link and leaves any
                // cross link as it was.
                dbTemplatePntField = value;
                if (dbTemplatePntField == null)
                {
                    tblComposedPntField.TemplatePntID = null;
                }
                else
                {
                    tblComposedPntField.TemplatePntID = dbTemplatePntField.TemplatePntID;
                    dbCrossPntField = null;
                    tblComposedPntField.CrossPntID = null;
                }
            }
        }

        /// <summary>
        /// Null が入っている場合もあります。（2017.03.28・i-Construction対応）
        /// </summary>
        public int? CrossPntID
        {
            // Read-only from outside. Within this class it is set by the CrossPnt and TemplatePnt
            // setters, by Copy and by the reads from the database.
            get { return tblComposedPntField.CrossPntID; }
        }

        /// <summary>
        /// 施工箇所の有無が取得・設定されます。
        /// <para>true:在り, false:無し, null:管理しない</para>
        /// </summary>
        /// <remarks>2008年3月20日、（X_Y対応、コミット箇所の出来形計算用）</remarks>
        public bool? Existence
        {
            get { return tblComposedPntField.Existence; }
            set { tblComposedPntField.Existence = value; }
        }

        /// <summary>
        /// 斜面種別が取得・設定されます。
        /// </summary>
        public SlopeType SlopeType
        {
            get { return tblComposedPntField.SlopeType; }
            set { tblComposedPntField.SlopeType = value; }
        }

        /// <summary>
        /// 基線からの平面位置が取得・設定されます。
        /// </summary>
        public Distance CLOffset
        {
            get { return tblComposedPntField.CLOffset; }
            set { tblComposedPntField.CLOffset = value; }
        }

        /// <summary>
        /// 高さが取得・設定されます。
        /// </summary>
        public Distance H
        {
            get { return tblComposedPntField.H; }
            set { tblComposedPntField.H = value; }
        }

        /// <summary>
        /// true:コントロールのターゲット计算管理点、false:計算管理点ではない
        /// </summary>
        public bool? Controled
        {
            get { return tblComposedPntField.Controled; }
            set { tblComposedPntField.Controled = value; }
        }

        /// <summary>
        /// テンプレート点IDが取得されます。
        /// </summary>
        public int? TemplatePntID
        {
            get { return tblComposedPntField.TemplatePntID; }
        }

        /// <summary>
        /// テンプレートIDが取得されます。
        /// テンプレート点が持つのではなく、ここで持ちます。
        /// </summary>
        public int TemplateID
        {
            get 
            { 
                // Returns 0 when no template point is attached, and this includes points that
                // carry only a cross point.
                if(dbTemplatePntField != null)
                {
                    return dbTemplatePntField.TemplateID;
                }
                return 0;
            }
        }

        /// <summary>
        /// 十字点が取得・設定されます。
        /// 十字点を設定する場合、テンプレート点は自動で外されます。
        /// </summary>
        public DbCrossPnt CrossPnt
        {
            get { return dbCrossPntField; }
            set 
            { 
                // This works like the TemplatePnt setter in reverse: a non-null cross point writes
                // its CrossPntID to the row and drops the template link from both the object and
                // the row, while null clears only the cross link.
                dbCrossPntField = value;
                if(dbCrossPntField == null)
                {
                    tblComposedPntField.CrossPntID = null;
                }
                else
                {
                    tblComposedPntField.CrossPntID = dbCrossPntField.CrossPntID;
                    dbTemplatePntField = null;
                    tblComposedPntField.TemplatePntID = null;
                }
            }
        }

        /// <summary>
        /// 図面上の位置情報が取得・設定されます。
        /// </summary>
        public LocationType LocationType
        {
            get 
            {
                // The template point takes precedence over the cross point, and with neither
                // attached the point reports LocationType.Unknown.
                if (dbTemplatePntField == null)
                {
                    if (dbCrossPntField == null)
                    {
                        return LocationType.Unknown;
                    }
                    else
                    {
                        return dbCrossPntField.LocationType;
                    }
                }
                else
                {
                    return dbTemplatePntField.LocationType;
                }
            }
            set
            {
                // With neither point attached, the value is dropped without error, so the getter
                // still returns Unknown afterwards.
                if (dbTemplatePntField != null)
                {
                    dbTemplatePntField.LocationType = value;
                }
                else if (dbCrossPntField != null)
                {
                    dbCrossPntField.LocationType = value;
                }
            }
        }

        /// <summary>
        /// 追加するテンプレート点の番号を取得。
        /// </summary>
        public int LocationNumber
        {
            get 
            {
                // -1 marks a point without a template point, and CompareByPosition relies on a
                // negative value here to tell template points from the others.
                if (dbTemplatePntField != null)
                {
                    return dbTemplatePntField.LocationNumber;
                }
                return -1;
            }
        }

        /// <summary>
        /// 補助点番号を取得。
        /// </summary>
        public int InnerPntNumber
        {
            get
            {
                // -1 when no cross point is attached, which CompareByPosition then treats as
                // having no inner position.
                if (dbCrossPntField != null)
                {
                    return dbCrossPntField.InnerPntNumber;
                }
                return -1;
            }
        }

        /// <summary>
        /// コンポーネント種別が取得・設定されます。
        /// </summary>
        public ComponentType? ComponentType
        {
            get
            {
                // Uses the same precedence as LocationType: the template point first, then the
                // cross point, and null when neither is attached.
                if (dbTemplatePntField == null)
                {
                    if (dbCrossPntField == null)
                    {
                        return null;
                    }
                    else
                    {
                        return dbCrossPntField.ComponentType;
                    }
                }
                else
                {
                    return dbTemplatePntField.ComponentType;
                }
            }
            set
            {
                // When neither point is attached, the assigned value is lost without error.
                if ( dbTemplatePntField != null )
                {
                    dbTemplatePntField.ComponentType = value;
                }
                else if ( dbCrossPntField != null )
                {
                    dbCrossPntField.ComponentType = value;
                }
            }
        }

        /// <summary>
        /// CPコードが取得・設定されます。
        /// </summary>
        public string CPCode
        {
            get
            {
                // Resolved the same way as ComponentType, so a point with no linked object has a
                // null CPCode and ignores any value assigned to it.
                if (dbTemplatePntField == null)
                {
                    if (dbCrossPntField == null)
                    {
                        return null;
                    }
                    else
                    {
                        return dbCrossPntField.CPCode;
                    }
                }
                else
                {
                    return dbTemplatePntField.CPCode;
                }
            }
            set
            {
                if ( dbTemplatePntField != null )
                {
                    dbTemplatePntField.CPCode = value;
                }
                else if ( dbCrossPntField != null )
                {
                    dbCrossPntField.CPCode = value;
                }
            }
        }
        /// <summary>
        /// 属性をSecriesPntで取得します。
        /// </summary>
        public bool SeriesPnt
        {
            get
            {
                // True exactly when a template point is attached. A point with only a cross point,
                // or with neither, gives false.
                return (dbTemplatePntField != null);
            }
        }
        #endregion

        #region --------> 一対多の関係がある子テーブルのレコード削除および読み込み関連 

        /// <summary>
        /// 指定されたリストのレコードをテーブルに追加。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="list">レコードリスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbComposedPnt> list)
        {
            // A null list throws here at list.Count. Only the composed point rows are passed on,
            // so the linked template and cross points are not inserted by this call.
            List<TblComposedPnt> tblList = new List<TblComposedPnt>(list.Count);
            
            foreach (DbComposedPnt dbComposedPnt in list)
            {
                tblList.Add(dbComposedPnt.tblComposedPntField);
            }
            TblComposedPnt.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// オブジェクトを指定されたIDで指定テーブルを検索。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">検索するID</param>
        /// <returns>検索結果のオブジェクト</returns>
        public static DbComposedPnt SearchDB(DBConnection dbConnection, int id)
        {
            DbComposedPnt composedpnt = null;

            // A missing row gives null. When a row names both a template point and a cross point,
            // the template point wins and the row's CrossPntID is cleared in memory, so a later
            // DeleteFromDB on this object leaves that cross point row in place.
            TblComposedPnt tblComposedPnt = TblComposedPnt.ReadFromDB(dbConnection, id);
            if (tblComposedPnt != null)
            {
                DbTemplatePnt dbTemplatePnt = null;
                DbCrossPnt dbCrossPnt = null;
                if (tblComposedPnt.TemplatePntID != null)
                {
                    dbTemplatePnt = DbTemplatePnt.SearchDB(dbConnection, (int) (tblComposedPnt.TemplatePntID));
                    tblComposedPnt.CrossPntID = null;
                }
                else if(tblComposedPnt.CrossPntID != null)
                {
                    // Either lookup can return null if the linked row is missing. The point is
                    // still built, with no linked object, while the ID stays in its row.
                    dbCrossPnt = DbCrossPnt.SearchDB(dbConnection, (int)(tblComposedPnt.CrossPntID));
                }
                composedpnt = new DbComposedPnt(dbTemplatePnt, dbCrossPnt, tblComposedPnt);
            }
            return composedpnt;
        }

        /// <summary>
        /// オブジェクトを指定どおりに指定テーブルを検索。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="buildFormID">出来形ID</param>
        /// <param name="cpCode">CPCode</param>
        /// <returns>検索結果のオブジェクト</returns>
        public static DbComposedPnt SearchDbByCPCode(DBConnection dbConnection, int buildFormID, string cpCode)
        {
            // The code is passed through SqlHelper.ConvertSpecialChar before it goes between the
            // quotes of the condition. The search covers both template-linked and cross-linked
            // points of the form.
            List<DbComposedPnt> list =
                SearchDB(dbConnection,
                    string.Format("BuildFormID={0} AND CPCode = '{1}'", buildFormID, SqlHelper.ConvertSpecialChar(cpCode)));
            // More than one match for the same form and code is raised as an ArgumentException.
            // Zero matches, or a null list, are handed to SqlTool.GetListHead.
            if (list != null && list.Count > 1)
            {
                throw new ArgumentException(string.Format("Two or more same codes exist. code = {0} ", cpCode));
            }
            return SqlTool.GetListHead( list );
        }

        /// <summary>
        /// 指定されたIDレコードをテーブルから削除。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">削除するID</param>
        /// <returns>削除できない場合はfalseを返す。</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int id)
        {
            // The point is loaded first so that the instance DeleteFromDB can also remove its
            // cross point row. An ID with no row returns false without deleting anything.
            DbComposedPnt dbComposedPnt = SearchDB(dbConnection, id);
            return ((dbComposedPnt != null) && (dbComposedPnt.DeleteFromDB(dbConnection)));
        }

        /// <summary>
        /// 構成点IDを指定して関連データと共に削除。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">削除するオブジェクトのID</param>
        /// <param name="deleteRaw">生観測点を削除</param>
        /// <returns>削除成功。削除する必要がないオブジェクトは、失敗とはしません。</returns>
        /// <remarks>2008年9月18日、構成点関係(ComposedPnt,FormControlMeasurePnt,SoItemInfo)を削除のときに使う。</remarks>
        public static bool DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteRaw)
        {
            #region [ComposedPntID]
            // The rows selected by this ID in other tables are removed before the composed point
            // itself. The first step removes the FormCtrlTargetPnt rows whose ComposedPntID
            // matches, each one by its primary key.
            string targetID = SqlHelper.MakeID("ComposedPntID", id);
            List<int> list = TblFormCtrlTargetPnt.GetPrimarykeyList(dbConnection, targetID, true);
            if (null != list)
            {
                foreach (int primkey in list)
                {
                    TblFormCtrlTargetPnt.DeleteFromDB(dbConnection, primkey);
                }
            }
            #endregion

            #region [TargetPointID]
            targetID = SqlHelper.MakeID("TargetPointID", id);
            // Next come the FormControlMeasurePnt rows whose TargetPointID equals this ID. Each is
            // removed together with its own related data, and deleteRaw is handed on to that
            // removal.
            list = TblFormControlMeasurePnt.GetPrimarykeyList(dbConnection, targetID, true);
            if (null != list)
            {
                foreach (int primkey in list)
                {
                    DbFormControlMeasurePnt.DeleteRelatedDataFromDB(dbConnection, primkey, deleteRaw);
                }
            }
            #endregion

            #region [SoItemInfo]
            // The result of this call is ignored, so a point with no SoItemInfo row still goes on
            // to be deleted.
            DbSoItemInfo.DeleteFromDB(dbConnection, id);
            #endregion

            // The return value comes only from this last step, because the earlier deletions
            // report nothing back.
            return DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 指定されたIDのリストを取得。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="buildFormID">親になるレコードのID</param>
        /// <returns></returns>
        public static List<DbComposedPnt> GetComposedPntListFromDB(DBConnection dbConnection, int buildFormID)
        {
            // Returns both template-linked and cross-linked points of the form, sorted by
            // CompareByPosition.
            return SearchDB( dbConnection, SqlHelper.MakeID( "BuildFormID", buildFormID ) );
        }

        /// <summary>
        /// 指定されたIDのリストを十字点との結合なしで取得します。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="buildFormID">出来形ID</param>
        /// <returns>指定されたIDのリスト</returns>
        public static List<DbComposedPnt> GetComposedPntListFromDbWithoutCrossPnt(DBConnection dbConnection, int buildFormID)
        {
            // Only points joined to a template point row come back, because the query is an inner
            // join on TemplatePnt.
            return SearchDbWithoutCrossPnt(dbConnection, SqlHelper.MakeID("BuildFormID", buildFormID));
        }

        /// <summary>
        /// 指定された出来形IDを持つ構成点センターリストを取得。
        /// </summary>
        /// <param name="dbConnection">データベース接続データベース接続</param>
        /// <param name="buildFormID">構成点の親になる出来形ID</param>
        /// <returns>構成点センターリスト</returns>
        public static DbComposedPnt GetCenterComposedPntFromDB(DBConnection dbConnection, int buildFormID)
        {
            // The condition pairs the form ID with the numeric Center value, and the sorted list
            // is handed to SqlTool.GetListHead.
            string sqlCommand = GetSearchCommand(buildFormID, (int)LocationType.Center);
            return SqlTool.GetListHead( SearchDB(dbConnection, sqlCommand) );
        }

        /// <summary>
        /// 検索コマンドを作る。
        /// </summary>
        /// <param name="buildFormID">出来形ID</param>
        /// <param name="locationtype">LocationType</param>
        /// <returns>検索コマンド</returns>
        private static string GetSearchCommand(int buildFormID, int locationtype)
        {
            // Callers pass the LocationType enum cast to int, so the column is matched on its
            // stored number. The two conditions are then joined by SqlHelper.CommandLink.
            string conditionBuildFormID = SqlHelper.MakeID( "BuildFormID", buildFormID );
            string conditionLocationType = SqlHelper.MakeID("LocationType", locationtype);
            return SqlHelper.CommandLink(conditionBuildFormID, conditionLocationType, true);
        }

        /// <summary>
        /// 指定された出来形IDを持つ構成点左リストを取得。
        /// </summary>
        /// <param name="dbConnection">データベース接続データベース接続</param>
        /// <param name="buildFormID">構成点の親になる出来形ID</param>
        /// <returns>構成点左リスト</returns>
        public static List<DbComposedPnt> GetLeftComposedPntListFromDB(DBConnection dbConnection, int buildFormID)
        {
            string sqlCommand = GetSearchCommand(buildFormID, (int)LocationType.Left);
            List<DbComposedPnt> list = SearchDB(dbConnection, sqlCommand);
            if (list != null)
            {
                // CompareByPosition sorts left points with positive position keys in descending
                // key order. Reversing the list here therefore gives the caller ascending key
                // order, while any points that fell back to CLOffset end up with the larger
                // offsets first.
                list.Reverse();
            }
            return list;
        }

        /// <summary>
        /// 指定された出来形IDを持つ構成点左リストを十字点との結合なしで取得します。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="buildFormID">出来形ID</param>
        /// <returns>指定された出来形IDを持つ構成点左リスト</returns>
        public static List<DbComposedPnt> GetLeftComposedPntListFromDbWithoutCrossPnt(DBConnection dbConnection, int buildFormID)
        {
            string sqlCommand = GetSearchCommand(buildFormID, (int)LocationType.Left);
            List<DbComposedPnt> list = SearchDbWithoutCrossPnt(dbConnection, sqlCommand);
            if (list != null)
            {
                // The same reversal as in GetLeftComposedPntListFromDB, applied to template-linked
                // points only.
                list.Reverse();
            }
            return list;
        }

        /// <summary>
        /// 指定された出来形IDを持つ構成点右リストを取得。
        /// </summary>
        /// <param name="dbConnection">データベース接続データベース接続</param>
        /// <param name="buildFormID">構成点の親になる出来形ID</param>
        /// <returns>構成点右リスト</returns>
        public static List<DbComposedPnt> GetRightComposedPntListFromDB(DBConnection dbConnection, int buildFormID)
        {
            string sqlCommand = GetSearchCommand(buildFormID, (int)LocationType.Right);
            // Right points are returned in the comparer's order, with no reversal.
            return SearchDB(dbConnection, sqlCommand);
        }

        /// <summary>
        /// 指定された出来形IDを持つ構成点右リストを十字点との結合なしで取得します。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="buildFormID">出来形ID</param>
        /// <returns>指定された出来形IDを持つ構成点右リスト</returns>
        public static List<DbComposedPnt> GetRightComposedPntListFromDbWithoutCrossPnt(DBConnection dbConnection, int buildFormID)
        {
            string sqlCommand = GetSearchCommand(buildFormID, (int)LocationType.Right);
            return SearchDbWithoutCrossPnt(dbConnection, sqlCommand);
        }
        #endregion

        #region --------> メソッド 

        /// <summary>
        /// 構成点クラスのディープコピーです。
        /// </summary>
        /// <param name="fromCP">コピー元となるオブジェクト。</param>
        /// <returns>ディープコピーされたオブジェクト。</returns>
        public static DbComposedPnt Copy(DbComposedPnt fromCP)
        {
            DbComposedPnt toCP = new DbComposedPnt();
            if (fromCP == null)
            {
                // A null source gives a new empty point rather than null.
                return toCP;
            }

            #region [Template点とCross点]
            // New objects are made instead of sharing the source's ones, so editing the copy
            // leaves the source alone; the fields are set directly, and the row's IDs are then
            // taken from the new objects.
            if (fromCP.dbCrossPntField != null)
            {
                toCP.dbCrossPntField = new DbCrossPnt();
                toCP.CrossPnt.ComponentType = fromCP.CrossPnt.ComponentType;
                toCP.CrossPnt.CPCode = fromCP.CrossPnt.CPCode;
                toCP.CrossPnt.InnerPntNumber = fromCP.CrossPnt.InnerPntNumber;
                toCP.CrossPnt.LocationType = fromCP.CrossPnt.LocationType;
                // CrossPntID has an internal setter, so the copy keeps the source's ID and,
                // through the next line, refers to the same cross point row.
                toCP.CrossPnt.CrossPntID = fromCP.CrossPnt.CrossPntID;
                toCP.tblComposedPntField.CrossPntID = toCP.dbCrossPntField.CrossPntID;
            }
            // Because fields are assigned here instead of going through the TemplatePnt and
            // CrossPnt setters, this block does not clear the cross link set above. A source that
            // holds both links therefore keeps both in the copy.
            if (fromCP.dbTemplatePntField != null)
            {
                toCP.dbTemplatePntField = new DbTemplatePnt();
                toCP.TemplatePnt.ComponentType = fromCP.TemplatePnt.ComponentType;
                toCP.TemplatePnt.CPCode = fromCP.TemplatePnt.CPCode;
                toCP.TemplatePnt.LocationNumber = fromCP.TemplatePnt.LocationNumber;
                toCP.TemplatePnt.LocationType = fromCP.TemplatePnt.LocationType;
                toCP.TemplatePnt.TemplateID = fromCP.TemplatePnt.TemplateID;
                toCP.TemplatePnt.TemplatePntID = fromCP.TemplatePnt.TemplatePntID;
                toCP.tblComposedPntField.TemplatePntID = toCP.dbTemplatePntField.TemplatePntID;
            }
            #endregion

            #region [構成点]
            // The composed point ID is copied too, so the copy carries the same key as the source
            // rather than being a new record.
            toCP.ComposedPntID = fromCP.ComposedPntID;
            toCP.BuildFormID = fromCP.BuildFormID;
            toCP.Existence = fromCP.Existence;
            toCP.SlopeType = fromCP.SlopeType;
            toCP.CLOffset = fromCP.CLOffset;
            toCP.H = fromCP.H;
            toCP.Controled = fromCP.Controled;
            #endregion

            return toCP;
        }
        #endregion

        #region -------->  staticメンバ

        /// <summary>
        /// 構成点の第1比較メソッド 
        /// </summary>
        /// <param name="lhs">比較対象1</param>
        /// <param name="rhs">比較対象2</param>
        /// <returns>大きい場合は1、小さい場合は-1、同じ場合は0を返す。</returns>
        public static int CompareByPosition(DbComposedPnt lhs, DbComposedPnt rhs)
        {
            //LocationTypeが違う場合
            if (lhs.LocationType != rhs.LocationType)
            {
                // Points on different sides are ordered by the difference of their LocationType
                // values, so the enum's numeric order decides which side comes first.
                return lhs.LocationType - rhs.LocationType;
            }

            // Position key: a template point with LocationNumber n gets 2n, a cross point with
            // InnerPntNumber n gets 2n+1, and a point with neither gets -1. For example, template
            // 3 gives 6 and cross 3 gives 7, so that cross point sorts just after template 3 and
            // before template 4, which gives 8.
            int lhsLocation = lhs.LocationNumber >= 0 ? (lhs.LocationNumber * 2) : (lhs.InnerPntNumber >= 0 ? lhs.InnerPntNumber * 2 + 1 : -1);
            int rhsLocation = rhs.LocationNumber >= 0 ? (rhs.LocationNumber * 2) : (rhs.InnerPntNumber >= 0 ? rhs.InnerPntNumber * 2 + 1 : -1);
            // Only the case where both keys are positive uses this branch. A template point with
            // LocationNumber 0 has key 0, so it falls through to the CLOffset comparison, as does
            // any pair in which either key is not positive.
            if (lhsLocation > 0 && rhsLocation > 0)
            {
                if ( lhsLocation != rhsLocation )
                {
                    // Left points are ordered the other way: keys in descending order, and equal
                    // keys by descending ComposedPntID.
                    if (lhs.LocationType != LocationType.Left)
                    {
                        return lhsLocation - rhsLocation;
                    }
                    else
                    {
                        return rhsLocation - lhsLocation;
                    }
                }
                else
                {
                    if (lhs.LocationType != LocationType.Left)
                    {
                        return lhs.ComposedPntID - rhs.ComposedPntID;
                    }
                    else
                    {
                        return rhs.ComposedPntID - lhs.ComposedPntID;
                    }
                }
            }

            // Compares the CLOffset values as doubles with the smaller first, and equal offsets
            // fall back to ascending ComposedPntID.
            if ( lhs.CLOffset != rhs.CLOffset )
            {
                return (double)lhs.CLOffset < (double)rhs.CLOffset ? -1 : 1;
            }

            return lhs.ComposedPntID - rhs.ComposedPntID;
        }

        /// <summary>
        /// 指定されたコマンドを使用して指定テーブルを検索。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="searchCondition">検索コマンド</param>
        /// <returns>検索結果のリスト</returns>
        internal static List<DbComposedPnt> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            // The cross point join query is prepared first. Template-linked points are read into
            // the list, and only if that read reports true are cross-linked points appended to the
            // same list, followed by one sort over both sets. A false first read skips the cross
            // point query and returns whatever the list holds.
            string sqlCommand = GetSqlCommand(dbConnection, searchCondition);
            List<DbComposedPnt> list = null;
            if (SearchDbWithoutCrossPntNoSort(dbConnection, searchCondition, ref list))
            {
                
                // The list is passed by ref, so readFunction adds to the template points already
                // read, or creates the list if none came back.
                BaseTables.ReadFromDB(dbConnection, sqlCommand, readFunction, ref list);
                if (list != null)
                {
                    list.Sort(CompareByPosition);
                }
            }
            return list;

        }

        /// <summary>
        /// 交差点を指定のテーブルから読み込む。
        /// </summary>
        /// <param name="reader">データベース・リーダ</param>
        /// <param name="list">リスト</param>
        private static void readFunction(System.Data.Common.DbDataReader reader, ref List<DbComposedPnt> list)
        {
            // Each joined row is read twice from the same reader, once into the composed point
            // columns and once into the cross point columns. The point built from it has no
            // template point.
            TblComposedPnt tblComposedPnt = new TblComposedPnt();
            tblComposedPnt.OnReadFromDB(reader);

            TblCrossPnt tblCrossPnt = new TblCrossPnt();
            tblCrossPnt.OnReadFromDB(reader);
            DbCrossPnt dbCrossPnt = new DbCrossPnt(tblCrossPnt);

            // readFunction creates the list only on its first row, so a query with no rows leaves
            // the list as it was.
            if (null == list)
            {
                list = new List<DbComposedPnt>();
            }

            list.Add(new DbComposedPnt(null, dbCrossPnt, tblComposedPnt));
        }

        /// <summary>
        /// 指定の文字列で表したものを返します。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="searchCondition">検索コマンド</param>
        /// <returns>指定の文字列で表したもの</returns>
        private static string GetSqlCommand(DBConnection dbConnection, string searchCondition)
        {
            if (searchCondition == null)
            {
                // The inner join returns only composed points whose CrossPntID matches a cross
                // point row. With a null condition, no WHERE clause is added.
                return "SELECT *"
                    + " FROM ComposedPnt INNER JOIN CrossPnt"
                    + " ON ComposedPnt.CrossPntID=CrossPnt.CrossPntID";
            }
            // The condition text is appended unchanged after WHERE.
            return "SELECT *"
                + " FROM ComposedPnt INNER JOIN CrossPnt"
                + " ON ComposedPnt.CrossPntID=CrossPnt.CrossPntID"
                + " WHERE " + searchCondition;
        }

        /// <summary>
        /// 指定されたコマンドを使用して指定テーブルを検索。
        /// <para>十字点との結合なしで検索を行います。</para>
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="searchCondition">検索コマンド</param>
        /// <returns>検索結果のリスト</returns>
        internal static List<DbComposedPnt> SearchDbWithoutCrossPnt(DBConnection dbConnection, string searchCondition)
        {
            List<DbComposedPnt> list = null;
            // The sort runs only when the read reports true and a list was produced. Otherwise the
            // list is returned as it is, which may be null.
            if (SearchDbWithoutCrossPntNoSort(dbConnection, searchCondition, ref list) && list != null)
            {
                list.Sort(CompareByPosition);
            }
            return list;
        }

        /// <summary>
        /// 指定されたコマンドを使用して指定テーブルを検索。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="searchCondition">検索コマンド</param>
        /// <param name="list">リスト</param>
        /// <returns>ソートはしていません、ソートするのは上位の関数の役目です。</returns>
        private static bool SearchDbWithoutCrossPntNoSort(DBConnection dbConnection, string searchCondition, ref List<DbComposedPnt> list)
        {
            // Sorting is left to the callers, so that SearchDB can append cross points before a
            // single sort over everything.
            string sqlCommand = _GetSqlCommand(dbConnection, searchCondition);
            return BaseTables.ReadFromDB(dbConnection, sqlCommand, _readFunction, ref list);
        }

        /// <summary>
        /// 指定されたコマンドを使用して指定テーブルを検索。
        /// </summary>
        /// <param name="reader">データベース・リーダ</param>
        /// <param name="list">検索された追加リスト</param>
        private static void _readFunction(System.Data.Common.DbDataReader reader, ref List<DbComposedPnt> list)
        {
            // As in readFunction, one joined row fills both the composed point and the template
            // point, and the resulting point has no cross point.
            TblComposedPnt tblComposedPnt = new TblComposedPnt();
            tblComposedPnt.OnReadFromDB(reader);

            TblTemplatePnt tblTemplatePnt = new TblTemplatePnt();
            tblTemplatePnt.OnReadFromDB(reader);
            DbTemplatePnt templatePnt = new DbTemplatePnt(tblTemplatePnt);

            if (null == list)
            {
                list = new List<DbComposedPnt>();
            }
            list.Add(new DbComposedPnt(templatePnt, null, tblComposedPnt));
        }

        /// <summary>
        /// 指定されたコマンドを使用して指定テーブルを検索する場合に使用します。
        /// 検索するテーブルと検索方式を決定します。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="searchCondition">検索コマンド</param>
        /// <returns>生成されたコマンド</returns>
        private static string _GetSqlCommand(DBConnection dbConnection, string searchCondition)
        {
            if (searchCondition == null)
            {
                // The inner join returns only composed points whose TemplatePntID matches a
                // template point row. With a null condition, no WHERE clause is added.
                return "SELECT *"
                    + " FROM ComposedPnt INNER JOIN TemplatePnt"
                    + " ON ComposedPnt.TemplatePntID=TemplatePnt.TemplatePntID";
            }
            return "SELECT *"
                + " FROM ComposedPnt INNER JOIN TemplatePnt"
                + " ON ComposedPnt.TemplatePntID=TemplatePnt.TemplatePntID"
                + " WHERE " + searchCondition;
        }

        #endregion

        #region --------> レコード単体の削除および読み込み関連 

        /// <summary>
        /// 指定されたIDをテーブルから読み込む。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">検索するID</param>
        /// <returns>読み込めた場合、true</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblComposedPnt tblComposedPnt = TblComposedPnt.ReadFromDB(dbConnection, id);
            if (tblComposedPnt != null)
            {
                tblComposedPntField = tblComposedPnt;
                // Both linked objects are cleared before the reload so that links from the earlier
                // row do not remain. As in SearchDB by ID, a template link takes precedence and
                // the cross ID is dropped in memory. When no row is found, everything stays as it
                // was.
                dbTemplatePntField = null;
                dbCrossPntField = null;
                if (tblComposedPnt.TemplatePntID != null)
                {
                    dbTemplatePntField = DbTemplatePnt.SearchDB(dbConnection, (int) (tblComposedPnt.TemplatePntID));
                    tblComposedPnt.CrossPntID = null;
                }
                else if (tblComposedPnt.CrossPntID != null)
                {
                    dbCrossPntField = DbCrossPnt.SearchDB(dbConnection, (int)(tblComposedPnt.CrossPntID));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// レコードをテーブルに追加。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        public void AddToDB(DBConnection dbConnection)
        {
            // Only the composed point row is inserted, so the linked template or cross point is
            // not saved here.
            tblComposedPntField.AddToDB(dbConnection);
        }

        /// <summary>
        /// 指定されたレコードを、指定テーブル更新。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // Only the composed point row is updated. Changes made through LocationType,
            // ComponentType or CPCode live in the linked object and are not written by this call.
            tblComposedPntField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// 指定されたレコードをテーブルから削除。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <returns>削除できない場合はfalseを返す。</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            //CrossPntはnullを認めたので不要だが注意してコードは残す。
            if (tblComposedPntField.CrossPntID.HasValue)
            {
                // The cross point row is deleted first whenever the row holds a CrossPntID, and
                // the result of that deletion is ignored. The return value reflects only the
                // composed point row.
                DbCrossPnt.DeleteFromDB(dbConnection, tblComposedPntField.CrossPntID.Value);
            }
            return tblComposedPntField.DeleteFromDB(dbConnection);
        }

        #endregion
    }
}
