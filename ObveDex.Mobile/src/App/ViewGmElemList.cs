/*
 * A list row for one centerline element, with a "more" icon. The row is built as an empty detail
 * item. When an element is given, the texts are set and the element is wrapped with an optional
 * point in ElemData. The Item property stores that wrapper in the base class's selection data and
 * reads it back from there.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路要素一覧表示用のViewクラス
    /// </summary>
    public class ViewGmElemList : ViewDetail
    {
        #region コンストラクタ
        /// <summary>
        /// 道路要素一覧表示用のViewコンストラクタ
        /// </summary>
        /// <param name="item">要素</param>
        /// <param name="textMain">要素種別</param>
        /// <param name="textSub">要素名称</param>
        public ViewGmElemList(DbGmElement item, string textMain, string textSub)
            : base(string.Empty, string.Empty)
        {
            // A null element leaves both texts empty and no Item set. The icon and list-view type
            // are still applied.
            if (item != null)
            {
                TextMain = textMain;
                TextSub = textSub;
                // This overload has no point, so ElemData carries only the element.
                Item = new RoadPlanCenterLineGmElementData.ElemData(item, null);
            }
            ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
            ViewControlType = ViewControlType.ListView;
        }

        /// <summary>
        /// 道路要素一覧表示用のViewコンストラクタ
        /// </summary>
        /// <param name="item">要素</param>
        /// <param name="elemPnt">要素に紐づく点</param>
        /// <param name="textMain">要素種別</param>
        /// <param name="textSub">要素名称</param>
        public ViewGmElemList(DbGmElement item, DbElementPnt elemPnt, string textMain, string textSub)
            : base(string.Empty, string.Empty)
        {
            if (item != null)
            {
                TextMain = textMain;
                TextSub = textSub;
                // Same as the first constructor, except the given point is also kept with the
                // element.
                Item = new RoadPlanCenterLineGmElementData.ElemData(item, elemPnt);
            }
            ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
            ViewControlType = ViewControlType.ListView;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 道路要素データ
        /// </summary>
        public RoadPlanCenterLineGmElementData.ElemData Item
        {
            // The value is read back with an "as" cast, so any other data stored there appears as
            // null.
            get { return SelectItemData.Data as RoadPlanCenterLineGmElementData.ElemData; }
            // The wrapper is stored through SetData with an empty string as the second argument.
            set { SetData(value, string.Empty); }
        }
        #endregion
    }
}
