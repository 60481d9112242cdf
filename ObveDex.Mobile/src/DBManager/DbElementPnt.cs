/*
 * Ties an element point (成果点) row to its coordinate row and its point-name/point-type row, and
 * provides searching, inserting, updating and deleting for that three-table set. Every list search
 * ends in SearchDB(string). It builds one joined SELECT, composed from table constants for SQLight
 * and written as literal SQL otherwise, and selects fewer coordinate columns when the database
 * version is 205 or lower. readFunction then turns each row into an object. On insert an element's
 * ID is set to its coordinate's CoordID, so lookups and joins match ElementPntID against CoordID.
 * Deletes go through DeleteFromDB(string, bool), which removes element rows before handing each
 * coordinate to DelCoordinate.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 成果点クラス
    /// ※データベースの作成・保存・検索・更新・削除はこのクラスで行います。
    /// </summary>
    public class DbElementPnt : DbCoordBase
    {
        /// <summary>
        /// 成果点テーブル
        /// </summary>
        private TblElementPnt tblElementPntField;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public DbElementPnt()
        {
            // Starts with an empty element row; its ID is filled from the coordinate's CoordID
            // when AddToDB runs.
            this.tblElementPntField = new TblElementPnt();
        }

        /// <summary>
        /// 点名・点種別テーブル制御コンストラクタ
        /// </summary>
        /// <param name="pointCtrl">点名・点種別テーブル制御</param>
        public DbElementPnt(DbPointNameControl pointCtrl)
            : base(pointCtrl)
        {
            // Same empty element row, while the base class is built over the given point-name
            // control.
            this.tblElementPntField = new TblElementPnt();
        }

        /// <summary>
        /// 座標テーブル制御コンストラクタ
        /// </summary>
        /// <param name="coord">座標テーブル制御</param>
        public DbElementPnt(DbCoordBase coord)
            : base(coord.dbPointCtrlField, coord.tblCoordinateField)
        {
            // Builds over the point-name control and coordinate table taken from an existing
            // coordinate object, adding an empty element row so that point can be saved as an
            // element point.
            this.tblElementPntField = new TblElementPnt();
        }

        /// <summary>
        /// コンストラクタ
        /// ※DBManagerクラス内から使用
        /// </summary>
        /// <param name="dbPointCtrl">点名・点種別テーブル制御</param>
        /// <param name="tblCoordinate">座標テーブル</param>
        /// <param name="tblElementPnt">成果点テーブル</param>
        internal DbElementPnt(DbPointNameControl dbPointCtrl, TblCoordinate tblCoordinate, TblElementPnt tblElementPnt)
            : base(dbPointCtrl, tblCoordinate)
        {
            // Keeps the given row object as is; SearchDB(int) and readFunction use this
            // constructor after all three tables have been read.
            this.tblElementPntField = tblElementPnt;
        }

        /// <summary>
        /// 成果点ID
        /// </summary>
        public int ElementPntID
        {
            get { return tblElementPntField.ElementPntID; }
            // Internal setter; AddToDB passes the current value to AddCoordinate and then
            // overwrites it with the resulting CoordID.
            internal set { tblElementPntField.ElementPntID = value; }
        }

        /// <summary>
        /// 平面線形ID
        /// </summary>
        public int HorizontalID
        {
            get { return this.tblElementPntField.HorizontalID; }
            // The name, code and point-ID searches and deletes below all restrict their conditions
            // to this alignment ID.
            set { this.tblElementPntField.HorizontalID = value; }
		}

        /// <summary>
        /// 起点からの累積距離
        /// </summary>
        public Distance _CumulativeDist { get; set; }

        #region 静的メソッド

        /// <summary>
        /// データベースへ登録
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="list">成果点リスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbElementPnt> list)
        {
            // Each point is inserted through the instance AddToDB, so every point gets its own
            // coordinate row and CoordID before its element row; an empty list writes nothing.
            foreach (DbElementPnt db in list)
            {
                db.AddToDB(dbConnection);
            }
        }

        /// <summary>
        /// データベースから成果点をID指定して取得
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">成果点ID</param>
        /// <returns>成果点</returns>
        public static DbElementPnt SearchDB(DBConnection dbConnection, int id)
        {
            // Stays null unless all three rows (element, coordinate, point name) are found, so a
            // partial record is never returned.
            DbElementPnt elementPnt = null;

            //成果点の取得
            TblElementPnt tblElementPnt = TblElementPnt.ReadFromDB(dbConnection, id);
            if (tblElementPnt != null)
            {
                //座標点の取得
                TblCoordinate tblCoordinate = TblCoordinate.ReadFromDB(dbConnection, tblElementPnt.ElementPntID);
                if (tblCoordinate != null)
                {
                    //点名・点種別テーブルの取得
                    DbPointNameControl dbPointNameCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoordinate.PointID);
                    if (dbPointNameCtrl != null)
                    {
                        elementPnt = new DbElementPnt(dbPointNameCtrl, tblCoordinate, tblElementPnt);
                    }
                }
            }
            return elementPnt;
        }

        /// <summary>
        /// データベースから指定の名称の成果点を取得
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="name">名称</param>
        /// <returns>成果点リスト</returns>
        public static List<DbElementPnt> SearchDbByName(DBConnection dbConnection, int horizontalID, string name)
        {
            // Each search wrapper builds a WHERE fragment without the keyword and hands it to
            // SearchDB(string); the result follows that method's rules, including null when no row
            // is read.
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdName = SqlHelper.CommandPointName(name);                      //名称指定コマンド
            // The true argument asks CommandLink to join the alignment and name fragments with
            // AND.
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdName, true); //論理積結合
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから指定の地物コードの成果点を取得
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="code">地物コード</param>
        /// <returns>成果点リスト</returns>
        public static List<DbElementPnt> SearchDbByCode(DBConnection dbConnection, int horizontalID, string code)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            // Same AND pattern as the name search, with the feature code fragment in place of the
            // name.
            string cmdCode = SqlHelper.CommandFCode(code);                          //地物コード指定コマンド
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdCode, true); //論理積結合
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから指定の名称、地物コードの成果点を取得（論理積結合）
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="name">名称</param>
        /// <param name="code">地物コード</param>
        /// <returns>成果点リスト</returns>
        public static List<DbElementPnt> SearchDbByNameAndCode(DBConnection dbConnection, int horizontalID, string name, string code)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdName = SqlHelper.CommandPointName(name);                      //名称指定コマンド
            string cmdCode = SqlHelper.CommandFCode(code);                          //地物コード指定コマンド
            // Three fragments joined with AND, so alignment, name and code must all match.
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdName,
                cmdCode, true); //論理積結合
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから指定の名称、地物コードの成果点を取得（論理和結合）
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="name">名称</param>
        /// <param name="code">地物コード</param>
        /// <returns>成果点リスト</returns>
        public static List<DbElementPnt> SearchDbByNameOrCode(DBConnection dbConnection, int horizontalID, string name, string code)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdName = SqlHelper.CommandPointName(name);                      //名称指定コマンド
            string cmdCode = SqlHelper.CommandFCode(code);                          //地物コード指定コマンド
            // false asks CommandLink for OR; how the alignment fragment is grouped against name
            // and code is decided inside CommandLink.
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdName,
                cmdCode, false); //論理和結合
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから指定の点IDの成果点を取得
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="pointID">点ID</param>
        /// <returns>成果点リスト</returns>
        public static List<DbElementPnt> SearchDbByPointID(DBConnection dbConnection, int horizontalID, int pointID)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            // Same AND pattern, with the point ID fragment from CommandPointID.
            string cmdPointID = SqlHelper.CommandPointID(pointID);                 //点ID指定コマンド
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdPointID, true);  ///論理積結合
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから指定の点ID、地物コードの成果点を取得（論理積結合）
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="pointID">点ID</param>
        /// <param name="code">地物コード</param>
        /// <returns>成果点リスト</returns>
        public static List<DbElementPnt> SearchDbByPointIDAndCode(DBConnection dbConnection, int horizontalID, int pointID, string code)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdPointID = SqlHelper.CommandPointID(pointID);                 //点ID指定コマンド
            string cmdCode = SqlHelper.CommandFCode(code);                          //地物コード指定コマンド
            // Alignment, point ID and code joined with AND.
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdPointID,
                cmdCode, true); //論理積結合
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから指定の点ID、地物コードの成果点を取得（論理和結合）
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="pointID">点ID</param>
        /// <param name="code">地物コード</param>
        /// <returns>成果点リスト</returns>
        public static List<DbElementPnt> SearchDbByPointIDOrCode(DBConnection dbConnection, int horizontalID, int pointID, string code)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdPointID = SqlHelper.CommandPointID(pointID);                 //点ID指定コマンド
            string cmdCode = SqlHelper.CommandFCode(code);                          //地物コード指定コマンド
            // Same three fragments, joined with false (OR) by CommandLink.
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdPointID,
                cmdCode, false); //論理和結合
            return SearchDB(dbConnection, searchCondition);
        }
        /// <summary>
        ///  始点/終点の生成元で検索
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="dataSource">始点/終点の生成元</param>
        /// <returns>検索結果</returns>
        public static List<DbElementPnt> SearchDbByDataSource(DBConnection dbConnection, DataSource dataSource)
        {
            // The only search here that does not restrict to an alignment: it matches every
            // element point whose coordinate DataSource column equals the enum's integer value,
            // across all alignments.
            return SearchDB(dbConnection, SqlHelper.MakeID(TblCoordinate.strDataSource, (int)dataSource));
        }
        /// <summary>
        /// データベースから指定の成果点を削除
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">成果点ID</param>
        /// <returns>結果(true:削除完了、false:失敗)</returns> 
        public static bool DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Condition is ElementPntID = id, and coordinate cleanup is always requested
            // (autoCoordDelete true).
            return DeleteFromDB(dbConnection, SqlHelper.MakeID(TblElementPnt.strElementPntID, id), true);
        }

        /// <summary>
        /// データベースから指定の成果点を削除
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">成果点ID</param>
        /// <param name="autoCoordDelete">座標DB一括削除フラグ</param>
        /// <returns>結果(true:削除完了、false:失敗)</returns> 
        public static bool DeleteFromDB(DBConnection dbConnection, int id, bool autoCoordDelete)
        {
            // Same single-ID condition, with the caller choosing whether DelCoordinate may also
            // remove the coordinate.
            return DeleteFromDB(dbConnection, SqlHelper.MakeID(TblElementPnt.strElementPntID, id), autoCoordDelete);
        }

        /// <summary>
        ///  成果点を削除し、なおかつ起終点に存在する要素がある場合は、要素も削除
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">成果点ID</param>
        /// <returns>結果(true:削除完了、false:失敗)</returns>
        public static bool DeleteRelatedDataFromDB(DBConnection dbConnection, int id)
        {
            // Elements (要素) that start or end at this point are collected and deleted before the
            // point itself; with id 12 the condition reads "<start column> = 12 OR <end column> =
            // 12", since {1} is used twice in the format string.
            List<int> deletedGmElementIDList = null;

            // 成果点を起点/終点に持つ要素を削除する
            deletedGmElementIDList = TblGmElement.GetPrimarykeyList(
                    dbConnection, string.Format("{0} = {1} OR {2} = {1}",
                      TblGmElement.strStartPntID, id, TblGmElement.strEndPntID), true);
            // A null key list means no element touches the point; the point itself is still
            // deleted afterwards.
            if (deletedGmElementIDList != null)
            {
                foreach (int elementId in deletedGmElementIDList)
                {
                    // Removes only the element row. The return value of this method comes from the
                    // point deletion alone, not from these element deletions.
                    DbGmElement.DeleteFromDB(dbConnection, elementId);
                }
            }
            // 対象の成果点を削除する
            return DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        ///　指定の名称の成果点を削除
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="name">名称</param>
        /// <returns>結果(true:削除完了、false:失敗)</returns>
        public static bool DeleteFromDbByName(DBConnection dbConnection, int horizontalID, string name)
        {
            // Delete wrappers build the same conditions as their search counterparts and always
            // pass true for autoCoordDelete.
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdName = SqlHelper.CommandPointName(name);                      //名称指定コマンド
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdName, true); //論理積結合
            // Returns true when at least one matched point's coordinate step reported success.
            return DeleteFromDB(dbConnection, searchCondition, true);
        }
        /// <summary>
        ///　指定の地物コードの成果点を削除
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="code">地物コード</param>
        /// <returns>結果(true:削除完了、false:失敗)</returns>
        public static bool DeleteFromDbByCode(DBConnection dbConnection, int horizontalID, string code)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdCode = SqlHelper.CommandFCode(code);                          //地物コード指定コマンド
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdCode, true); //論理積結合
            // Alignment AND feature code; every matching element point is deleted.
            return DeleteFromDB(dbConnection, searchCondition, true);
        }
        /// <summary>
        ///　指定の名称、地物コードの成果点を削除（論理積結合）
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="name">名称</param>
        /// <param name="code">地物コード</param>
        /// <returns>結果(true:削除完了、false:失敗)</returns>
        public static bool DeleteFromDbByNameAndCode(DBConnection dbConnection, int horizontalID, string name, string code)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdName = SqlHelper.CommandPointName(name);                      //名称指定コマンド
            string cmdCode = SqlHelper.CommandFCode(code);                          //地物コード指定コマンド
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdName,
                cmdCode, true); //論理積結合
            // Alignment, name and code joined with AND before deleting.
            return DeleteFromDB(dbConnection, searchCondition, true);
        }
        /// <summary>
        ///　指定の名称、地物コードの成果点を削除（論理和結合）
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="name">名称</param>
        /// <param name="code">地物コード</param>
        /// <returns>結果(true:削除完了、false:失敗)</returns>
        public static bool DeleteFromDbByNameOrCode(DBConnection dbConnection, int horizontalID, string name, string code)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdName = SqlHelper.CommandPointName(name);                      //名称指定コマンド
            string cmdCode = SqlHelper.CommandFCode(code);                          //地物コード指定コマンド
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdName,
                cmdCode, false); //論理和結合
            // OR variant of the name/code delete; grouping with the alignment fragment is left to
            // CommandLink.
            return DeleteFromDB(dbConnection, searchCondition, true);
        }
        /// <summary>
        ///　指定の点IDの成果点を削除
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="pointID">点ID</param>
        /// <returns>結果(true:削除完了、false:失敗)</returns>
        public static bool DeleteFromDbByPointID(DBConnection dbConnection, int horizontalID, int pointID)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdPointID = SqlHelper.CommandPointID(pointID);                 //点ID指定コマンド
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdPointID, true);  ///論理積結合
            // Alignment AND point ID condition, then delete with coordinate cleanup.
            return DeleteFromDB(dbConnection, searchCondition, true);
        }
        /// <summary>
        ///　指定の点ID、地物コードの成果点を削除（論理積結合）
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="pointID">点ID</param>
        /// <param name="code">地物コード</param>
        /// <returns>結果(true:削除完了、false:失敗)</returns>
        public static bool DeleteFromDbByPointIDAndCode(DBConnection dbConnection, int horizontalID, int pointID, string code)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdPointID = SqlHelper.CommandPointID(pointID);                 //点ID指定コマンド
            string cmdCode = SqlHelper.CommandFCode(code);                          //地物コード指定コマンド
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdPointID,
                cmdCode, true); //論理積結合
            // Alignment, point ID and code joined with AND before deleting.
            return DeleteFromDB(dbConnection, searchCondition, true);
        }
        /// <summary>
        ///　指定の点ID、地物コードの成果点を削除（論理和結合）
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="pointID">点ID</param>
        /// <param name="code">地物コード</param>
        /// <returns>結果(true:削除完了、false:失敗)</returns>
        public static bool DeleteFromDbByPointIDOrCode(DBConnection dbConnection, int horizontalID, int pointID, string code)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdPointID = SqlHelper.CommandPointID(pointID);                 //点ID指定コマンド
            string cmdCode = SqlHelper.CommandFCode(code);                          //地物コード指定コマンド
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdPointID,
                cmdCode, false); //論理和結合
            // OR variant of the point ID/code delete.
            return DeleteFromDB(dbConnection, searchCondition, true);
        }
        /// <summary>
        ///　平面線形から成果点一覧を取得
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <returns>成果点リスト</returns>
        public static List<DbElementPnt> GetElementPntListFromDB(DBConnection dbConnection, int horizontalID)
        {
            // Alignment filter only: every element point of that alignment, ordered by
            // ElementPntID through the query's ORDER BY, not by distance.
            return SearchDB(dbConnection, SqlHelper.CommandHorizontalID(horizontalID));
        }

        /// <summary>
        /// 起点から累計距離による比較関数。
        /// </summary>
        /// <param name="lhs">比較対象のDbElementPnt</param>
        /// <param name="rhs">比較対象のDbElementPnt</param>
        /// <returns>比較結果。</returns>
        public static Int32 CompareByCumulativeDist(DbElementPnt lhs, DbElementPnt rhs)
        {
            // null値を考慮した比較。
            if (lhs == null)
            {
                // A null left side sorts before any point, and two nulls compare equal, so null
                // entries gather at the front of a sorted list.
                if (rhs != null)
                {
                    return -1;
                }
                return 0;
            }
            else if(rhs == null)
            {
                // _CumulativeDist is not read or written by any database method here, so it has to
                // be set on both points before this comparison is used.
                return 1;
            }
            //値の比較。
            // ・==とCompareToで結果が異なる場合があるので==では比較しない。
            if (lhs._CumulativeDist < rhs._CumulativeDist)
            {
                // The smaller cumulative distance sorts first, using the Distance type's < and >
                // operators.
                return -1;
            }
            else if (lhs._CumulativeDist > rhs._CumulativeDist)
            {
                // Equal distances fall through to an ID tie-break by subtraction: IDs 7 and 3 give
                // 4, so the point with ID 3 sorts first, and equal IDs give 0.
                return 1;
            }
            else
            {
                //差が求まるのでこちらで比較処理。
                return (lhs.ElementPntID - rhs.ElementPntID);
            }
        }

        /// <summary>
        /// データベースから成果点を検索
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <param name="searchCondition">検索条件（「WHERE」は書かない）省略可</param>
        /// <returns>成果点リスト</returns>
        internal static List<DbElementPnt> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            // Stays null when the connection is null or readFunction never runs, so callers get
            // null rather than an empty list.
            List<DbElementPnt> elementPntList = null;
            //DBが存在するか
            if (dbConnection != null)
            {                
                //コマンド
                string command = GetSqlCommand(dbConnection, searchCondition);
                //テーブルの読み込み
                BaseTables.ReadFromDB(dbConnection, command, readFunction, ref elementPntList);
            }
            // Rows arrive ordered by ElementPntID; sort with CompareByCumulativeDist when distance
            // order is needed.
            return elementPntList;
        }

        /// <summary>
        /// Called by BaseTables.ReadFromDB with the reader positioned on a row of the joined query;
        /// all three table objects read from that same row, which is why the SELECT carries columns
        /// from all three tables.
        /// </summary>
        private static void readFunction(DbDataReader reader, ref List<DbElementPnt> list)
        {
            TblPointNameControl tblPointNameCtrl = new TblPointNameControl();
            tblPointNameCtrl.OnReadFromDB(reader);
            TblCoordinate tblCoordinate = new TblCoordinate();
            tblCoordinate.OnReadFromDB(reader);
            TblElementPnt tblElementPnt = new TblElementPnt();
            tblElementPnt.OnReadFromDB(reader);
            // The list is created only when the first row arrives, so it remains null when the
            // query returns no rows.
            if (list == null)
            {
                list = new List<DbElementPnt>();
            }
            // The point-name row is wrapped in a new DbPointNameControl; the new point object
            // holds all three row objects.
            list.Add(new DbElementPnt(new DbPointNameControl(tblPointNameCtrl), tblCoordinate, tblElementPnt));
        }



        /// <summary>
        /// SQLコマンドを作成
        /// </summary>
        /// <param name="dbConnection">データベースに接続</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>SQLコマンド</returns>
        private static string GetSqlCommand(DBConnection dbConnection, string searchCondition)
        {
            // Requires a non-null connection, because DBType is read directly; SearchDB checks
            // this before calling.
            string command;

            // SQLight uses the query composed from table-name constants; every other database type
            // uses the literal SQL text below.
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                command = GetCommand(dbConnection, searchCondition);
            }
            else
            {
                // Only null omits the WHERE clause; any other value, including an empty string, is
                // placed after WHERE.
                if (searchCondition == null)
                {
                    // At version 205 or lower, RecordedFunction and RecDate are left out of the
                    // column list; later versions select them around Note.
                    if (dbConnection.GetDatabaseVersion() <= 205)
                    {
                        // Nested inner joins: coordinate to point name by PointID, then to the
                        // element by CoordID = ElementPntID, so a row appears only when all three
                        // records exist.
                        command =
                            "SELECT ElementPnt.ElementPntID, ElementPnt.HorizontalID, Coordinate.CoordID, Coordinate.PointID, " +
                            "Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.Note, " +
                            "PointNameControl.PointName, PointNameControl.FCode " +
                            "FROM ElementPnt " +
                            "INNER JOIN (Coordinate " +
                            "INNER JOIN PointNameControl " +
                            "ON PointNameControl.PointID = Coordinate.PointID) " +
                            "ON Coordinate.CoordID = ElementPnt.ElementPntID " +
                            "ORDER BY ElementPnt.ElementPntID";
                    }
                    else //Ver1.000.00
                    {
                        // Same join and ordering, selecting RecordedFunction after DataSource and
                        // RecDate after Note.
                        command =
                            "SELECT ElementPnt.ElementPntID, ElementPnt.HorizontalID, Coordinate.CoordID, Coordinate.PointID, " +
                            "Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.RecordedFunction, " +
                            "Coordinate.Note, Coordinate.RecDate, PointNameControl.PointName, PointNameControl.FCode " +
                            "FROM ElementPnt " +
                            "INNER JOIN (Coordinate " +
                            "INNER JOIN PointNameControl " +
                            "ON PointNameControl.PointID = Coordinate.PointID) " +
                            "ON Coordinate.CoordID = ElementPnt.ElementPntID " +
                            "ORDER BY ElementPnt.ElementPntID";
                    }
                }
                else
                {
                    // Same version split as above, with the caller's condition inserted after
                    // WHERE and rows still ordered by ElementPntID.
                    if (dbConnection.GetDatabaseVersion() <= 205)
                    {
                        command =
                            "SELECT ElementPnt.ElementPntID, ElementPnt.HorizontalID, Coordinate.CoordID, Coordinate.PointID, " +
                            "Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.Note, " +
                            "PointNameControl.PointName, PointNameControl.FCode " +
                            "FROM ElementPnt " +
                            "INNER JOIN (Coordinate " +
                            "INNER JOIN PointNameControl " +
                            "ON PointNameControl.PointID = Coordinate.PointID) " +
                            "ON Coordinate.CoordID = ElementPnt.ElementPntID " +
                            "WHERE " + searchCondition + " " +
                            "ORDER BY ElementPnt.ElementPntID";
                    }
                    else //Ver1.000.00
                    {
                        // Newer-version column list with the WHERE condition.
                        command =
                            "SELECT ElementPnt.ElementPntID, ElementPnt.HorizontalID, Coordinate.CoordID, Coordinate.PointID, " +
                            "Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.RecordedFunction, " +
                            "Coordinate.Note, Coordinate.RecDate, PointNameControl.PointName, PointNameControl.FCode " +
                            "FROM ElementPnt " +
                            "INNER JOIN (Coordinate " +
                            "INNER JOIN PointNameControl " +
                            "ON PointNameControl.PointID = Coordinate.PointID) " +
                            "ON Coordinate.CoordID = ElementPnt.ElementPntID " +
                            "WHERE " + searchCondition + " " +
                            "ORDER BY ElementPnt.ElementPntID";
                    }
                }
            }
            // Exactly one of the branches above assigns command, so it is always set here.
            return command;
        }

        /// <summary>
        /// 検索用コマンド
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        /// <param name="searchCondition">検索条件（「WHERE」は書かない）</param>
        /// <returns>コマンド</returns>
        private static string GetCommand(DBConnection dbConnection, string searchCondition)
        {
            // Returns an empty string for a null connection.
            string command = String.Empty;
            if (dbConnection != null)
            {
                string cmdMain = GetCommandMain(dbConnection);  ///検索コマンド前半部分
                if (searchCondition == null)
                {
                    // With a main part M and no condition, the result is "M ORDER BY <element
                    // table>.<element ID column>"; as in GetSqlCommand, only null omits WHERE.
                    command = string.Format("{0} ORDER BY {1}.{2}",
                        cmdMain, TblElementPnt.strTableName, TblElementPnt.strElementPntID);
                }
                else
                {
                    // The condition goes between WHERE and ORDER BY, so it must not contain its
                    // own WHERE or ORDER BY.
                    command = string.Format("{0} WHERE {1} ORDER BY {2}.{3}",
                        cmdMain, searchCondition, TblElementPnt.strTableName, TblElementPnt.strElementPntID);
                }
            }
            return command;
        }

        /// <summary>
        /// 検索用コマンド (検索条件は除く)
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        /// <returns>コマンド</returns>
        private static string GetCommandMain(DBConnection dbConnection)
        {
            // Empty string for a null connection.
            string command = String.Empty;
            if (dbConnection != null)
            {
                // The head ends with a comma, as do the coordinate fragments in GetCommandCommon,
                // so the pieces join into one column list whose last entries, PointName and FCode,
                // carry no trailing comma.
                string cmdHead = string.Format("SELECT {0}.{1}, {0}.{2},",
                                TblElementPnt.strTableName, TblElementPnt.strElementPntID, TblElementPnt.strHorizontalID);
            
                // The head is handed to GetCommandCommon, which places it in front of the
                // coordinate and point-name columns.
                string cmdCommon = GetCommandCommon(dbConnection, cmdHead);
                // FROM clause: (element INNER JOIN coordinate ON CoordID = ElementPntID) INNER
                // JOIN point name ON PointID, joining the same three tables on the same keys as
                // the literal SQL in GetSqlCommand.
                string cmdPnt = string.Format("FROM ({0} INNER JOIN {1} ON {1}.{2} = {0}.{3}) "
                    + "INNER JOIN {4} ON {1}.{5} = {4}.{6}",
                    TblElementPnt.strTableName, TblCoordinate.strTableName, TblCoordinate.strCoordID,
                    TblElementPnt.strElementPntID, TblPointNameControl.strTableName, TblCoordinate.strPointID,
                    TblPointNameControl.strPointID);

                // Column list and FROM clause joined by a space; WHERE and ORDER BY are added by
                // GetCommand.
                command = string.Format("{0} {1}", cmdCommon, cmdPnt);
            }
            return command;
        }

        /// <summary>
        /// 検索用コマンド (ヘッド部や検索条件は除く)
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        /// <param name="strHead">ヘッド部</param>
        /// <returns>コマンド</returns>
        private static string GetCommandCommon(DBConnection dbConnection, string strHead)
        {
            // Coordinate columns selected at every version: CoordID, PointID, N, E, Z, PointType
            // and DataSource, ending with a comma for the fragment that follows.
            string cmdCommon = string.Format("{0}.{1}, {0}.{2}, {0}.{3}, {0}.{4}, {0}.{5}, {0}.{6}, {0}.{7},",
                TblCoordinate.strTableName, TblCoordinate.strCoordID,
                TblCoordinate.strPointID, TblCoordinate.strN, TblCoordinate.strE, TblCoordinate.strZ,
                TblCoordinate.strPointType, TblCoordinate.strDataSource);
            //バージョン205より後のデータベース用
            string cmdPt = string.Format("{0}.{1}, {0}.{2}, {0}.{3},",
                TblCoordinate.strTableName, TblCoordinate.strRecordedFunction,
                TblCoordinate.strNote, TblCoordinate.strRecDate);
            //バージョン205以前のデータベース用
            string cmdPt205 = string.Format("{0}.{1},",
                TblCoordinate.strTableName, TblCoordinate.strNote);
            //点名・地物コード
            string cmdPtName = string.Format("{0}.{1}, {0}.{2}",
                TblPointNameControl.strTableName, TblPointNameControl.strPointName, TblPointNameControl.strFCode);

            // All fragments are built before this check; with a null connection they are discarded
            // and an empty string is returned.
            if (dbConnection != null)
            {
                // The version only decides the middle fragment. At 205 or lower the list runs
                // "..., DataSource, Note, PointName, FCode"; later it runs "..., DataSource,
                // RecordedFunction, Note, RecDate, PointName, FCode".
                if (dbConnection.GetDatabaseVersion() <= 205)
                {
                    return string.Format("{0} {1} {2} {3}", strHead, cmdCommon, cmdPt205, cmdPtName);
                }
                else //Ver1.000.00
                {
                    return string.Format("{0} {1} {2} {3}", strHead, cmdCommon, cmdPt, cmdPtName);
                }
            }
            // Reached only for a null connection.
            return string.Empty;
        }

        /// <summary>
        /// データベースから成果点を削除
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        /// <param name="searchCondition">検索条件（「WHERE」は書かない）</param>
        /// <param name="autoCoordDelete">座標DB一括削除フラグ</param>
        /// <returns>結果(true:削除完了、false:失敗)</returns> 
        internal static bool DeleteFromDB(DBConnection dbConnection, string searchCondition, bool autoCoordDelete)
        {
            //削除データ取得用コマンド
            string cmdDel = GetDelCommand(dbConnection, TblElementPnt.strTableName, TblElementPnt.strElementPntID, searchCondition);
            // この後で座標削除を行うのでpublic DeleteFromDBを使用して点IDを取得しない。
            List<DbCoordBase.DeleteParams> deleteParams = BaseTables.GetCoordDeleteParams(dbConnection, cmdDel, TblElementPnt.strTableName, TblElementPnt.strElementPntID);
            // ret starts false and is OR-ed with each coordinate result, so it is true if any
            // single coordinate step succeeds, and false when no rows match.
            bool ret = false;
            // A null parameter list means there is nothing to delete, and the method returns
            // false.
            if (deleteParams != null)
            {
                foreach (DbCoordBase.DeleteParams dp in deleteParams)
                {
                    // The element row is removed by coordID, which equals its ElementPntID; the
                    // coordinate step runs only when that removal reports success.
                    if (TblElementPnt.DeleteFromDB(dbConnection, dp.coordID))   //成果点テーブルから削除
                    {
                        /****＜座標テーブル＞***/
                        ret |= DelCoordinate(dbConnection, dp, autoCoordDelete, App.SurveyCoordinate.PointType.ElementPoint);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// データベースから読込
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        /// <param name="id">ID</param>
        /// <returns>結果(true:読込完了、false:失敗)</returns>
        public override bool ReadFromDB(DBConnection dbConnection, int id)
        {
            //成果点
            TblElementPnt tblElementPnt = TblElementPnt.ReadFromDB(dbConnection, id);
            // Same three-step chain as SearchDB(int); the fields change only when all three reads
            // succeed, so on false the object keeps its previous rows.
            if (tblElementPnt != null)
            {
                //座標
                TblCoordinate tblCoordinate = TblCoordinate.ReadFromDB(dbConnection, tblElementPnt.ElementPntID);
                if (tblCoordinate != null)
                {
                    // 制御点テーブル
                    DbPointNameControl dbPointNameCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoordinate.PointID);
                    if (dbPointNameCtrl != null)
                    {
                        // メンバー変数一括更新
                        this.dbPointCtrlField = dbPointNameCtrl;
                        this.tblCoordinateField = tblCoordinate;
                        this.tblElementPntField = tblElementPnt;
                        // All three fields are replaced together, keeping element, coordinate and
                        // point name consistent with one another.
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// データベースへ登録
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        public override void AddToDB(DBConnection dbConnection)
        {
            // Writes the coordinate (and its point name/type) first with App.SurveyCoordinate.PointType.ElementPoint, so
            // that a CoordID exists for the next line to copy.
            base.AddCoordinate(dbConnection, App.SurveyCoordinate.PointType.ElementPoint, this.tblElementPntField.ElementPntID);
            // Copies the new CoordID into the element ID; the joins (CoordID = ElementPntID) and
            // single-ID lookups depend on this shared value.
            this.tblElementPntField.ElementPntID = this.tblCoordinateField.CoordID;
            // The element row is inserted last, once its ID is known.
            this.tblElementPntField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データベースを更新
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        public override void UpdateToDB(DBConnection dbConnection)
        {
            try
            {
                // Point name, coordinate and element updates run in one transaction, so a failure
                // in any of them leaves none applied.
                dbConnection.BeginTransaction();
                // 点名・点種別の更新
                this.dbPointCtrlField.UpdateToDB(dbConnection);
                // 座標テーブルの更新
                if (this.tblCoordinateField.PointID != this.dbPointCtrlField.PointID)
                {
                    // Points the coordinate at the control's PointID as it stands after the
                    // control's update, keeping the coordinate-to-point-name join in step.
                    this.tblCoordinateField.PointID = this.dbPointCtrlField.PointID;
                }
                this.tblCoordinateField.UpdateToDB(dbConnection);
                // 点テーブルの更新
                this.tblElementPntField.UpdateToDB(dbConnection);

                dbConnection.CommitTransaction();
            }
            catch
            {
                // Any exception rolls the transaction back and is rethrown by the bare throw with
                // its original stack trace.
                dbConnection.RollBackTransaction();
                throw ;
            }
        }

        /// <summary>
        /// データベースから削除
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        public override void DeleteFromDB(DBConnection dbConnection)
        {
            // Deletes this element point by its ID with autoCoordDelete true, so its coordinate is
            // also passed to DelCoordinate.
            DbElementPnt.DeleteFromDB(dbConnection, this.ElementPntID);
            // Clears only the ElementPoint bit on this object's in-memory coordinate, leaving
            // other type bits set; the database is not written again here.
            base.tblCoordinateField.PointType &= ~App.SurveyCoordinate.PointType.ElementPoint;    //成果点の削除
        }

        #endregion

    }
}
