/*
 * Supplies a coordinate selection list that searches every point type with the search filter
 * turned off. Row text comes from the base class's shared static formatter, and no option menu
 * entries are given.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標一覧アクセサ
    /// </summary>
    public class CoordSelectNoSearchListView : BaseCoordSelectListView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CoordSelectNoSearchListView(DataCenter dataCenter) :
            base(dataCenter)
        {
            // すべての値を結果とする
            SearchPointType = CoordSelectModule.Type.AllPoint;

            // フィルタ無効
            IsUseSearchFilter = false;
        }

        /// <summary>
        /// 一覧に表示するテキストを取得する
        /// </summary>
        protected override string ToStringCoordinate(CoordinateAllList item, CoordinateResources prm)
        {
            return BaseCoordSelectListView.GetStringCoordinate(item, prm);
        }

        /// <summary>
        /// OptionMenuに表示するデータを返す。
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            // Returning null means this list adds no option menu data; callers get null and not an
            // empty list.
            get { return null; }
        }
    }
}
