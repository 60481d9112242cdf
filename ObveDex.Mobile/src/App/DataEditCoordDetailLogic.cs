/*
 * Logic data handed to the coordinate detail view. It holds the deletion coordinate list, the view
 * rows and the KnownCoord list, and each is set through its own SetList overload.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using static ObveDex.Mobile.Common.TransCoord;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 番号確認ロジックデータクラス
    /// </summary>
    public class DataEditCoordDetailLogic : BaseLogicData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンタークラス</param>
        public DataEditCoordDetailLogic(DataCenter dataCenter) : base(dataCenter)
        { 

        }

        /// <summary>
        /// 座標削除リスト
        /// </summary>
        public List<DbCheckCoordinate> CoordList { get; private set; }
        /// <summary>
        /// リストビューのリスト
        /// </summary>
        public List<BaseViewObject> ViewList { get; private set; }
        /// <summary>
        /// 当て込みの情報１～４
        /// </summary>
        public List<KnownCoord> TransCoordList { get; private set; }

        /// <summary>
        /// 座標削除リスト情報の格納
        /// </summary>
        /// <param name="coordList">座標削除リスト情報</param>
        public void SetList(List<DbCheckCoordinate> coordList)
        {
            // A null argument is ignored and the previous value is kept. Otherwise a new list is
            // made and the elements are copied, so adding to or removing from the caller's list
            // later does not change CoordList, though both lists share the same element objects.
            if (coordList != null)
            {
                CoordList = new List<DbCheckCoordinate>();
                CoordList.AddRange(coordList);
            }
        }

        /// <summary>
        /// リストビューリスト情報の格納
        /// </summary>
        /// <param name="viewList">リストビューリスト情報</param>
        public void SetList(List<BaseViewObject> viewList)
        {
            // Follows the same copy rule as the coordinate overload. Each property stays null
            // until its SetList is called with a non-null list.
            if (viewList != null)
            {
                ViewList = new List<BaseViewObject>();
                ViewList.AddRange(viewList);
            }
        }

        /// <summary>
        /// 当て込みの情報１～４の格納
        /// </summary>
        /// <param name="transCoordList">当て込みの情報１～４</param>
        public void SetList(List<KnownCoord> transCoordList)
        {
            // The KnownCoord list follows the same rule: a null argument keeps the earlier list,
            // and otherwise a fresh copy of the element references replaces it.
            if (transCoordList != null)
            {
                TransCoordList = new List<KnownCoord>();
                TransCoordList.AddRange(transCoordList);
            }
        }
    }
}
