/*
 * Supplies the shared shape of the cross-section edit list screens: a two-entry popup menu, a view
 * list created at initialization, and a reload routine. That routine empties the list and refills
 * it from the abstract GetViewList hook that each subclass implements, so subclasses call
 * ReinitializeListView whenever their data changes.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断データ編集画面のデータの一覧を管理するクラスです。
    /// </summary>
    public abstract class BaseDataEditXSecListView : BaseView
    {
        /// <summary>
        /// ポップアップに表示する情報を取得します。
        /// </summary>
        /// <param name="viewList"></param>
        /// <returns></returns>
        abstract protected bool GetViewList(ref List<BaseViewObject> viewList);

        /// <summary>
        /// Values stored by PopupMenu below; a subclass that needs more entries can declare its own
        /// enum of this name and override PopupMenu.
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>
            ///  明細
            /// </summary>
            Detail,
            /// <summary>
            ///  削除
            /// </summary>
            Delete,
        }

        #region Constructor

        /// <summary>
        /// Initialize is virtual and runs before DataCenter is assigned, so an override must not
        /// read DataCenter.
        /// </summary>
        public BaseDataEditXSecListView(DataCenter dataCenter)
        {
            Initialize();
            this.DataCenter = dataCenter;
        }

        #endregion Constructor

        #region Public Properties

        public DataCenter DataCenter { get; set; }

        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> menu = new List<SelectItemData>();
                SelectItemData.AddMenuItem(AppResources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref menu);
                SelectItemData.AddMenuItem(AppResources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref menu);

                return menu;
            }
        }
        #endregion Public Properties

        #region Public Method

        /// <summary>
        /// データクラスのデータを再読込 しADPに設定
        /// </summary>
        public bool ReinitializeListView()
        {
            // Without a DataCenter nothing is touched and false is returned.
            if (this.DataCenter != null)
            {
                if (ViewList != null)
                {
                    // Existing rows are dropped before GetViewList runs, so if the hook then fails
                    // the list is left empty and false is returned.
                    ViewList.Clear();
                }

                // The hook fills a fresh list, and its rows are appended only when it reports
                // success.
                List<BaseViewObject> viewlist = new List<BaseViewObject>();
                if (GetViewList(ref viewlist))
                {
                    ViewList.AddRange(viewlist);
                    return true;
                }
            }
            return false;
        }

        #endregion Public Method

        #region Private Method

        /// <summary>
        /// 初期化処理
        /// </summary>
        protected virtual void Initialize()
        {
            // Creates the list that ReinitializeListView later clears and refills.
            ViewList = new List<BaseViewObject>();
            this.LayoutType = Common.LayoutType.Normal;
        }
        #endregion Private Method
    }
}
