/*
 * Wraps one DbPI as a list row: the caller supplies both texts, the record is stored as the row's
 * selection data, and the row gets the Icon_More image and the list-view control type. Item reads
 * the stored data back with an as cast.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路面計画編集(平面線形編集_直線計算)のView
    /// </summary>
    public class ViewIPList : ViewDetail
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="item"></param>
        public ViewIPList(DbPI item, string textMain, string textSub)
            : base(string.Empty, string.Empty)
        {
            // With a null item the texts stay empty and no data is stored, but the icon and
            // control type are still set.
            if (item != null)
            {
                this.TextMain = textMain;
                this.TextSub = textSub;
                this.Item = item;
            }
            ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
            this.ViewControlType = ViewControlType.ListView;
        }

        /// <summary>
        /// 単点を取得・設定
        /// </summary>
        public DbPI Item
        {
            get
            {
                // Null when the stored data is not a DbPI.
                return this.SelectItemData.Data as DbPI;
            }
            set
            {
                this.SetData(value, string.Empty);
            }
        }
    }
}
