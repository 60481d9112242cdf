/*
 * Wraps one DbIntermediatePnt as a list row for both the main-point and plus-point lists: the
 * point name becomes the main text, the caller's text the sub text, and the point is stored as
 * selection data with its name. The row gets the Icon_More image and the list-view control type.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路面計画編集(平面線形編集_直線計算)のView
    /// </summary>
    public class ViewPrimList : ViewDetail
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="item"></param>
        public ViewPrimList(DbIntermediatePnt item, string textSub) : base(string.Empty, string.Empty)
        {
            // Item is only assigned for a non-null item, since both the main text and the setter
            // read PointCtrl.PointName.
            if (item != null)
            {
                this.TextMain = item.PointCtrl.PointName;
                this.TextSub = textSub;
                this.Item = item;
            }
            ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
            this.ViewControlType = ViewControlType.ListView;
        }

        /// <summary>
        /// 単点を取得・設定
        /// </summary>
        public DbIntermediatePnt Item
        {
            get
            {
                // Null when the stored data is not a DbIntermediatePnt.
                return this.SelectItemData.Data as DbIntermediatePnt;
            }
            set
            {
                this.SetData(value, value.PointCtrl.PointName);
            }
        }
    }
}
