/*
 * Wraps one row of the element (要素) table and forwards every property to that row object. Static
 * helpers search, insert and delete element rows by alignment, name, or start and end point ID.
 * Every list search builds a WHERE fragment and goes through SearchDB(string), which wraps each
 * TblGmElement in a DbGmElement and returns null when nothing is read. CreateLineElement turns a
 * stored row into the StraightLine, CurveLine or ClothoidCurveLine object used in calculations.
 * DbElementPnt.DeleteRelatedDataFromDB uses DeleteFromDB(int) to remove elements whose start or
 * end point is being deleted.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using ObveDex.Mobile.DBManager.Tables;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 要素テーブルクラス
    /// ※データベースの作成・保存・検索・更新・削除はこのクラスで行います。
    /// </summary>
    public class DbGmElement
    {
        /// <summary>
        /// 要素テーブル
        /// </summary>
        private TblGmElement tblGmElementField;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public DbGmElement()
        {
            // Starts with a fresh row; values are set through the properties before AddToDB.
            this.tblGmElementField = new TblGmElement();
        }
       
        /// <summary>
        /// コンストラクタ
        /// ※DBManagerクラス内から使用
        /// </summary>
        /// <param name="tblGmElement">要素テーブル</param>
        internal DbGmElement(TblGmElement tblGmElement)
        {
            // Keeps the given row object as is; the search methods use this after reading.
            this.tblGmElementField = tblGmElement;
        }

        /// <summary>
        /// 要素ID
        /// </summary>
        public int GmElementID
        {
            get { return this.tblGmElementField.GmElementID; }
            // Settable only inside the assembly; SearchDB and ReadFromDB take it from the row that
            // was read.
            internal set { this.tblGmElementField.GmElementID = value; }
        }

        /// <summary>
        /// 平面線形ID
        /// </summary>
        public int HorizontalID
        {
            get { return this.tblGmElementField.HorizontalID; }
            // Every list search below restricts its condition to this alignment ID.
            set { this.tblGmElementField.HorizontalID = value; }
        }

        /// <summary>
        /// 要素名
        /// </summary>
        public string ElementName
        {
            get { return this.tblGmElementField.ElementName; }
            set { this.tblGmElementField.ElementName = value; }
        }

        /// <summary>
        /// 開始点ID
        /// </summary>
        public int StartPntID
        {
            get { return this.tblGmElementField.StartPntID; }
            // Holds an element point ID; DbElementPnt.DeleteRelatedDataFromDB matches this column
            // against the point being deleted.
            set { this.tblGmElementField.StartPntID = value; }
        }

        /// <summary>
        /// 終了点ID
        /// </summary>
        public int EndPntID
        {
            get { return this.tblGmElementField.EndPntID; }
            // Also matched by DbElementPnt.DeleteRelatedDataFromDB, through an OR with the start
            // point column.
            set { this.tblGmElementField.EndPntID = value; }
        }

        /// <summary>
        /// 累加距離
        /// </summary>
        public Distance CumulativeDist
        {
            get { return this.tblGmElementField.CumulativeDist; }
            // Used by CompareByCumulativeDist and copied into the line element by
            // CreateLineElement.
            set { this.tblGmElementField.CumulativeDist = value; }
        }

        /// <summary>
        /// PIの主キー
        /// </summary>
        public int? PI_ID
        {
            get { return this.tblGmElementField.PI_ID; }
            // Nullable; no method in this class reads it.
            set { this.tblGmElementField.PI_ID = value; }
        }

        /// <summary>
        /// 線形要素名
        /// </summary>
        public LineElementType LineType
        {
            get { return this.tblGmElementField.LineType; }
            // Chooses which class CreateLineElement builds; any unlisted value makes it return
            // null.
            set { this.tblGmElementField.LineType = value; }
        }

        /// <summary>
        /// 線形名
        /// </summary>
        public string LineName
        {
            get { return this.tblGmElementField.LineName; }
            set { this.tblGmElementField.LineName = value; }
        }

        /// <summary>
        /// 方向
        /// </summary>
        public DirectionType? Direction
        {
            get { return this.tblGmElementField.Direction; }
            // Nullable; CreateLineElement reads .Value for curves and clothoids, which throws
            // InvalidOperationException when no direction is stored.
            set { this.tblGmElementField.Direction = value; }
        }

        /// <summary>
        /// R１
        /// </summary>
        public Distance R1
        {
            get { return this.tblGmElementField.R1; }
            // Used as the radius of a circular curve and as the start radius of a clothoid;
            // ignored for straight lines.
            set { this.tblGmElementField.R1 = value; }
        }

        /// <summary>
        /// R２
        /// </summary>
        public Distance R2
        {
            get { return this.tblGmElementField.R2; }
            // Read only for clothoids, as the end radius.
            set { this.tblGmElementField.R2 = value; }
        }

        /// <summary>
        /// A
        /// </summary>
        public double? A
        {
            get { return this.tblGmElementField.A; }
            // Read with .Value only for clothoids, so it must be set for that type.
            set { this.tblGmElementField.A = value; }
        }

        /// <summary>
        /// 長さ
        /// </summary>
        public Distance Length
        {
            get { return this.tblGmElementField.Length; }
            // Copied into the line element for every line type.
            set { this.tblGmElementField.Length = value; }
        }

        /// <summary>
        /// 長さ出力
        /// </summary>
        public Boolean LengthExport
        {
            get { return this.tblGmElementField.LengthExport; }
            set { this.tblGmElementField.LengthExport = value; }
        }

        /// <summary>
        /// 切線方向角
        /// </summary>
        public Angle TangentAngle
        {
            get { return this.tblGmElementField.TangentAngle; }
            // Copied to TangentLineAngle for every line type.
            set { this.tblGmElementField.TangentAngle = value; }
        }

        /// <summary>
        /// 切線方向角 入力フラグ
        /// </summary>
        public Boolean TangentAngleInputed
        {
            get { return this.tblGmElementField.TangentAngleInputed; }
            set { this.tblGmElementField.TangentAngleInputed = value; }
        }

        #region 静的メソッド

        /// <summary>
        /// データベースへ登録
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="list">要素リスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbGmElement> list)
        {
            // Collects the row objects and inserts them in one TblGmElement.AddToDB call, with
            // capacity sized to the input; an empty input passes an empty list on.
            List<TblGmElement> tblGmElementList = new List<TblGmElement>(list.Count);
            foreach (DbGmElement db in list)
            {
                tblGmElementList.Add(db.tblGmElementField);
            }
            TblGmElement.AddToDB(dbConnection, tblGmElementList);
        }

        /// <summary>
        /// データベースから要素をID指定して取得
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">要素ID</param>
        /// <returns>要素</returns>
        public static DbGmElement SearchDB(DBConnection dbConnection, int id)
        {
            // Null unless a row with this ID exists.
            DbGmElement gmElement = null;

            //要素の取得
            TblGmElement tblGmElement = TblGmElement.ReadFromDB(dbConnection, id);
            if (tblGmElement != null)
            {
                gmElement = new DbGmElement(tblGmElement);
            }
            return gmElement;
        }

        /// <summary>
        /// データベースから要素を検索
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <param name="searchCondition">検索条件（「WHERE」は書かない）省略可</param>
        /// <returns>要素リスト</returns>
        internal static List<DbGmElement> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            // Stays null when the table search returns null.
            List<DbGmElement> gmElementList = null;

            //要素の取得
            List<TblGmElement> tblGmElementList = TblGmElement.SearchDB(dbConnection, searchCondition, TblGmElement.strCumulativeDist);
            // A null table list gives null, not an empty list; otherwise each row is wrapped in
            // input order.
            if (tblGmElementList != null)
            {
                gmElementList = new List<DbGmElement>(tblGmElementList.Count);
                foreach (TblGmElement tblGmElement in tblGmElementList)
                {
                    gmElementList.Add(new DbGmElement(tblGmElement));
                }
            }
            return gmElementList;
        }

        /// <summary>
        /// データベースから指定の要素名を取得
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="name">要素名</param>
        /// <returns>要素リスト</returns>
        public static List<DbGmElement> SearchDbByName(DBConnection dbConnection, int horizontalID, string name)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            // The element-name condition uses MakeString on the element name column, not the
            // point-name helper used for element points.
            string cmdName = SqlHelper.MakeString(TblGmElement.strElementName, name);                        //要素名指定コマンド
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdName, true); //論理積結合
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから指定の開始点IDの要素を取得
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="startPntID">開始点ID</param>
        /// <returns>要素リスト</returns>
        public static List<DbGmElement> SearchDbByStartPntID(DBConnection dbConnection, int horizontalID, int startPntID)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdStartPntID = SqlHelper.MakeID(TblGmElement.strStartPntID, startPntID);           //開始点ID指定コマンド
            // Alignment AND start point ID.
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdStartPntID, true); //論理積結合
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから指定の終了点IDの要素を取得
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="endPntID">終了点ID</param>
        /// <returns>要素リスト</returns>
        public static List<DbGmElement> SearchDbByEndPntID(DBConnection dbConnection, int horizontalID, int endPntID)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            // Condition on the end point ID column, joined with the alignment by AND.
            string cmdStartPntID = SqlHelper.MakeID(TblGmElement.strEndPntID, endPntID);             //終了点ID指定コマンド
            string searchCondition = SqlHelper.CommandLink(cmdHorizontalID, cmdStartPntID, true); //論理積結合
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから指定の開始点ID、終了点IDの要素を取得
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <param name="startPntID">開始点ID</param>
        /// <param name="endPntID">終了点ID</param>
        /// <returns>要素リスト</returns>
        public static List<DbGmElement> SearchDbByStartPntIDAndEndPntID(DBConnection dbConnection, int horizontalID, int startPntID, int endPntID)
        {
            string cmdHorizontalID = SqlHelper.CommandHorizontalID(horizontalID);   //平面線形ID指定コマンド
            string cmdStartPntID = SqlHelper.MakeID(TblGmElement.strStartPntID, startPntID);           //開始点ID指定コマンド
            string cmdEndPntID = SqlHelper.MakeID(TblGmElement.strEndPntID, endPntID);               //終了点ID指定コマンド
            // Links are nested as (alignment AND start) AND end, so all three must match.
            string searchCondition = SqlHelper.CommandLink(SqlHelper.CommandLink(cmdHorizontalID, cmdStartPntID, true),
                cmdEndPntID, true); //論理積結合
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        ///　平面線形から要素一覧を取得
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="horizontalID">平面線形ID</param>
        /// <returns>要素リスト</returns>
        public static List<DbGmElement> GetGmElementListFromDB(DBConnection dbConnection, int horizontalID)
        {
            // Alignment filter only: every element of that alignment.
            return SearchDB(dbConnection, SqlHelper.CommandHorizontalID(horizontalID));
        }

        /// <summary>
        /// データベースから指定の要素を削除
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">要素ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Removes only the element row; its start and end points stay in place.
            TblGmElement.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 起点から累計距離による比較関数。
        /// </summary>
        /// <param name="lhs">比較対象のDbGmElement</param>
        /// <param name="rhs">比較対象のDbGmElement</param>
        /// <returns>比較結果。</returns>
        public static Int32 CompareByCumulativeDist(DbGmElement lhs, DbGmElement rhs)
        {
            // null値を考慮した比較。
            if (lhs == null)
            {
                // A null left side sorts before any element, and two nulls compare equal.
                if (rhs != null)
                {
                    return -1;
                }
                return 0;
            }
            else if (rhs == null)
            {
                return 1;
            }
            //値の比較。
            // ・==とCompareToで結果が異なる場合があるので==では比較しない。
            if (lhs.CumulativeDist < rhs.CumulativeDist)
            {
                // The smaller cumulative distance sorts first, using Distance's < and > operators.
                return -1;
            }
            else if (lhs.CumulativeDist > rhs.CumulativeDist)
            {
                return 1;
            }
            else
            {
                // Equal distances are ordered by GmElementID through explicit comparisons, so only
                // -1, 0 or 1 is returned, with 0 only when distance and ID both match.
                if (lhs.GmElementID < rhs.GmElementID)
                {
                    return -1;
                }
                else if (lhs.GmElementID > rhs.GmElementID)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 該当のLineElementのサブクラスのインスタンスを生成して返す。
        /// </summary>
        /// <returns>LineElementのサブクラスのインスタンス(LineElement).</returns>
        public LineElement CreateLineElement()
        {
            // Each case copies length, cumulative distance and tangent angle; curves add direction
            // and radius, and clothoids add direction, start and end radius and A.
            switch (this.LineType)
            {
                case LineElementType.StraightLine:
                    // A straight line needs no direction or radius, so nullable fields are not
                    // touched.
                    return new StraightLine()
                    {
                        Length = this.Length,
                        CumulativeDist = this.CumulativeDist,
                        TangentLineAngle = this.TangentAngle
                    };
                case LineElementType.CurveLine:
                    // Direction.Value throws InvalidOperationException when the stored direction
                    // is null.
                    return new CurveLine()
                    {
                        Length = this.Length,
                        CumulativeDist = this.CumulativeDist,
                        TangentLineAngle = this.TangentAngle,
                        Direction = this.Direction.Value,
                        Radius = this.R1,
                    };
                case LineElementType.ClothoidCurveLine:
                    // A clothoid needs both Direction and A stored; either .Value throws
                    // InvalidOperationException when null.
                    return new ClothoidCurveLine()
                    {
                        Length = this.Length,
                        CumulativeDist = this.CumulativeDist,
                        TangentLineAngle = this.TangentAngle,
                        Direction = this.Direction.Value,
                        StartRadius = this.R1,
                        A = this.A.Value,
                        EndRadius = this.R2
                    };
                default:
                    // Any other LineType yields null, so callers must handle a missing line
                    // element.
                    return null;
            }
        }

        /// <summary>
        /// データベースから読込
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        /// <param name="id">ID</param>
        /// <returns>結果(true:読込完了、false:失敗)</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            //要素
            TblGmElement tblGmElement = TblGmElement.ReadFromDB(dbConnection, id);

            // The row is replaced only when one is found; on false the object keeps its old data.
            if (tblGmElement != null)
            {
                //要素の更新
                this.tblGmElementField = tblGmElement;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 要素をデータベースへ登録
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        public void AddToDB(DBConnection dbConnection)
        {
            // Inserts the held row as it stands.
            this.tblGmElementField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データベースの要素を更新
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // Writes the held row's current values back.
            this.tblGmElementField.UpdateToDB(dbConnection);
        }


        /// <summary>
        /// 要素データベースから削除
        /// </summary>
        /// <param name="dbConnection">データベースへの接続</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            // Deletes the held row only; the element points it refers to stay in place.
            this.tblGmElementField.DeleteFromDB(dbConnection);
        }

        #endregion
    }
}
