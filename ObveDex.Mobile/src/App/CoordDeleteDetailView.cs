/*
 * Detail screen for one coordinate from the deletion list. GetData takes the entry at the
 * requested index from the logic data's CoordList and wraps it in a CoordinateAllList view object.
 * CoordDetailTool then turns that object into rows, which replace the contents of the caller's
 * list.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標番号の番号選択
    /// </summary>
    public class CoordDeleteDetailView : BaseDetailView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">番号確認ロジックデータクラス</param>
        public CoordDeleteDetailView(DataEditCoordDetailLogic data) : base(data.DataCenter, data)
        {
            Initialize();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.MainMenu_Job_Coordinate;
            LayoutType = Common.LayoutType.Setting;
        }
        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="data">ロジックデータ</param>
        /// <param name="index">リストインデックス</param>
        /// <param name="viewList">リストビューインスタンス</param>
        /// <returns>処理結果(true=正常終了,false=異常終了)</returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // ロジックデータ取得
            DataEditCoordDetailLogic coordData = data as DataEditCoordDetailLogic;
            // Only DataEditCoordDetailLogic data is handled. Any other logic type returns false
            // and leaves viewList untouched.
            if (coordData != null)
            {
                // データ取得
                DbCheckCoordinate coord = Util.Find(coordData.CoordList, index);
                // When no coordinate is found at the index, false is returned, again without
                // touching viewList.
                if (coord != null)
                {
                    // ビューデータに変換
                    BaseViewObject viewObject = Convert(coord);

                    // When viewList is null, the lookup still counts as success and true is
                    // returned without building any rows.
                    if (viewList != null)
                    {
                        // リストビューのデータ変更
                        viewList.Clear();
                        // Rows are built in a fresh list, which SetViewCoordDetail clears and
                        // fills. They are then copied into the caller's list, which was cleared
                        // just before.
                        List<BaseViewObject> viewObjects = new List<BaseViewObject>();
                        CoordDetailTool coordDetailTool = new CoordDetailTool(data.DataCenter);
                        coordDetailTool.SetViewCoordDetail(viewObject, ref viewObjects);
                        viewList.AddRange(viewObjects);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// ビューデータに変換
        /// </summary>
        /// <param name="dbCheckCoordinate">チェック付座標データ</param>
        /// <returns>ビューデータ</returns>
        private static BaseViewObject Convert(DbCheckCoordinate dbCheckCoordinate)
        {
            // Returns null for a null input, or for an entry that is not also a DbCoordinate.
            // Otherwise the check flag, the coordinate, its data source and its point type are
            // copied into a new CoordinateAllList. That object becomes the view object's selection
            // data, with its ToString as the display text.
            if (dbCheckCoordinate != null)
            {
                BaseCoordSelectListView.CoordinateAllList listItem = new BaseCoordSelectListView.CoordinateAllList();
                DbCoordinate dbCoordinate = dbCheckCoordinate as DbCoordinate;

                if (dbCoordinate != null)
                {
                    listItem.Checked = dbCheckCoordinate.IsChecked;
                    listItem.CoordBase = dbCoordinate;
                    listItem.DataSource = dbCoordinate.DataSource;
                    listItem.PointType = dbCoordinate.PointType;
                    return new BaseViewObject()
                    {
                        SelectItemData = new SelectItemData(listItem, listItem.ToString())
                    };
                }
            }
            return null;
        }
    }
}
