/*
 * Manages roads in the job database: creating a road with its alignment and horizontal rows,
 * checking a proposed name, renaming and deleting. Name checks go through SearchDbByName, which
 * loads every alignment and matches names regardless of case, so "Road1" and "ROAD1" count as the
 * same road. Create links the horizontal row to the alignment by giving it the alignment's ID, and
 * Edit relies on that link when it looks the horizontal up. Create makes the new road the current
 * selection in DataCenter, and Delete resets that selection when it removes the current road.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路線管理クラス
    /// </summary>
    public class RoadManager
    {
        /// <summary>
        /// 表示タイプ
        /// </summary>
        public enum RoadNameCompareType
        {
            /// <summary>
            /// 成功
            /// </summary>
            Success = 0,
            /// <summary>
            /// 存在
            /// </summary>
            Exsit = 1,
            /// <summary>
            /// 同じ名称
            /// </summary>
            SameName = 2,
            /// <summary>
            /// エラー
            /// </summary>
            Error = 3,
        }

        /// <summary>
        /// 作成
        /// </summary>
        /// <param name="dataCenter">データ</param>
        /// <param name="roadName">路線名称</param>
        /// <param name="intervalMain">中心線線形</param>
        /// <param name="method">横断方法</param>
        /// <returns></returns>
        public static RoadNameCompareType Create
                      ( DataCenter dataCenter, string roadName
                      , Distance intervalMain, HorizontalMethod method )
        {
            // Error covers a missing data center, a missing connection or an empty name; Create
            // never returns SameName.
            if( null != dataCenter && null != dataCenter.DBConnection && false == string.IsNullOrEmpty( roadName ) )
            {
                // Any stored road whose name matches regardless of case makes this return Exsit; a
                // null lookup result counts as no match.
                DbAlignment item = Common.Util.Find( SearchDbByName( dataCenter.DBConnection, roadName ), 0 );

                if( null == item )
                {
                    var dbAlignment = new DbAlignment();
                    dbAlignment.Name = roadName;
                    // The alignment is stored first because its AlignmentID, read after AddToDB,
                    // becomes the horizontal's ID.
                    dbAlignment.AddToDB( dataCenter.DBConnection );

                    var dbHorizontal            = new DbHorizontal();
                    // In four-point display style the main interval is fixed at 1.0 and the
                    // caller's interval goes only to IntervalSub. For example, intervalMain 20
                    // gives IntervalMain 1.0 and IntervalSub 20, while any other style gives 20
                    // for both.
                    dbHorizontal.IntervalMain   = dataCenter.PointDspStyle == PointDspStyle.FourPointDsp ? (Distance)1.0 : intervalMain;
                    dbHorizontal.IntervalSub    = intervalMain;
                    dbHorizontal.Name           = dbAlignment.Name;
                    dbHorizontal.HorizontalID   = dbAlignment.AlignmentID;
                    // The horizontal starts as Undone, with zero start, end, cumulative distance
                    // and length, so it has no geometry yet.
                    dbHorizontal.InputStat      = InputStat.Undone;
                    dbHorizontal.StartStationNO = 0;
                    dbHorizontal.StartAddDist   = (Distance)0.0;
                    dbHorizontal.CumulativeDist = (Distance)0.0;
                    dbHorizontal.Length         = (Distance)0.0;
                    dbHorizontal.EndStationNO   = 0;
                    dbHorizontal.EndAddDist     = (Distance)0.0;
                    dbHorizontal.Method         = method;

                    dbHorizontal.AddToDB( dataCenter.DBConnection );

                    // 路線、横断選択
                    dataCenter.Horizontal             = dbHorizontal;
                    dataCenter.Horizontal.HorizontalID = dbAlignment.AlignmentID;
                    XSectType newTemplate             = new XSectType();
                    // The new road becomes the current selection together with an empty
                    // cross-section template.
                    RoadSelect.SetSelectRoad( ref dataCenter, dbAlignment, dbHorizontal, newTemplate );

                    return RoadNameCompareType.Success;
                }

                return RoadNameCompareType.Exsit;
            }

            return RoadNameCompareType.Error;
        }

        /// <summary>
        /// 指定路線名称に該当路線情報を検索
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="roadName">路線名称</param>
        /// <returns>路線情報リスト</returns>
        private static List<DbAlignment> SearchDbByName( DBConnection dbConnection, string roadName )
        {
            if( null != dbConnection && false == string.IsNullOrEmpty( roadName ) )
            {
                var list = DbAlignment.GetAlignmentListFromDB( dbConnection );
                if( null != list )
                {
                    // Names are compared in upper case, so case alone never makes two names
                    // distinct; an empty list, not null, is returned when nothing matches.
                    return list.FindAll( input => input.Name.ToUpper() == roadName.ToUpper() );
                }
            }
            // Null is returned for a missing connection, an empty name or a null alignment list.
            return null;
        }

        /// <summary>
        /// 指定路線属性と指定文字が同じではないか確認
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="alignment">路線情報</param>
        /// <param name="roadName">路線名称</param>
        /// <returns>判定結果</returns>
        public static RoadNameCompareType IsSamaRoad( DataCenter dataCenter, DbAlignment alignment, string roadName )
        {
            // The same name as now, compared exactly, gives SameName; a name no stored road uses
            // gives Success; a name already stored gives Exsit. For example, renaming "Road1" to
            // "road2" while "ROAD2" is stored gives Exsit.
            if( null != dataCenter && null != alignment && false == string.IsNullOrEmpty( roadName ) )
            {
                if( alignment.Name != roadName )
                {
                    var result = SearchDbByName( dataCenter.DBConnection, roadName );
                    var findItem = Common.Util.Find( result, 0 );

                    if( null == findItem )
                    {
                        return RoadNameCompareType.Success;
                    }

                    return RoadNameCompareType.Exsit;
                }

                return RoadNameCompareType.SameName;
            }

            return RoadNameCompareType.Error;
        }

        /// <summary>
        /// 上書き
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="alignment">路線情報</param>
        /// <param name="roadName">路線名称</param>
        /// <returns>判定結果</returns>
        public static bool Edit( DataCenter dataCenter, DbAlignment alignment, string roadName )
        {
            // The alignment rename is written before the horizontal lookup, so a false result can
            // still follow a stored rename when no horizontal row matches.
            if( null != dataCenter && null != alignment )
            {
                alignment.Name = roadName;
                alignment.UpdateToDB( dataCenter.DBConnection );

                // The horizontal row is found by the alignment's ID because Create gives both rows
                // the same ID.
                var horizontal = DbHorizontal.SearchDB( dataCenter.DBConnection, alignment.AlignmentID );
                if( null != horizontal )
                {
                    horizontal.Name = alignment.Name;
                    // The in-memory current horizontal is renamed only when it is the road being
                    // edited.
                    if( null != dataCenter.Horizontal && dataCenter.Horizontal.HorizontalID == alignment.AlignmentID )
                    {
                        dataCenter.Horizontal.Name = alignment.Name;
                    }
                    horizontal.UpdateToDB( dataCenter.DBConnection );
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="alignment">路線情報</param>
        /// <returns>判定結果</returns>
        public static bool Delete( DataCenter dataCenter, DbAlignment alignment )
        {
            try
            {
                // When the current road is deleted, its in-memory selection is reset to ID 0, the
                // road coordinates and CAD layer are rebuilt and the cross-section template is
                // cleared, all before the database rows are removed.
                if( alignment.AlignmentID == dataCenter.Horizontal.HorizontalID )
                {
                    dataCenter.Horizontal.HorizontalID = 0;
                    dataCenter.CoordinateControlList.InitialRoadCoordinate( dataCenter.DBConnection, dataCenter.Horizontal );
                    dataCenter.CoordinateControlList.OnCreateCadLayer( null, EventArgs.Empty );
                    if( null != dataCenter.XSectType )
                    {
                        dataCenter.XSectType.Clear();
                    }
                }

                // The alignment and its related rows are removed in one transaction; any exception
                // in this method is caught, rolls the transaction back and returns false.
                dataCenter.DBConnection.BeginTransaction();
                DbAlignment.DeleteRelatedDataFromDB( dataCenter.DBConnection, alignment.AlignmentID, true, true );
                dataCenter.DBConnection.CommitTransaction();
                return true;
            }
            catch
            {
                dataCenter.DBConnection.RollBackTransaction();
            }
            return false;
        }
    }
}
