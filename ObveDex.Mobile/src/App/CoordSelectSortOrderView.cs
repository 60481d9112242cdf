/*
 * Builds the sort-order settings page for survey points from two select controls: a sort basis
 * (coordinate ID or point name) and a direction (New or Old) whose labels follow the basis. The
 * mode flag passed to the constructor picks normal or cumulative-distance labels for both
 * controls. OnInitialzeView loads the stored settings into a SortItemData and pushes them into the
 * controls. WriteParameter copies the controls back and persists them, so it needs OnInitialzeView
 * to have run first. DoWork reapplies the stored filter through CoordSelectSortTypeView.DoWork.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.App.CoordSelectModule;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 測量点並び替え 並び順Viewクラス
    /// </summary>
    public class CoordSelectSortOrderView : BaseReferencePositionView
    {
        /// <summary>
        /// Private, so every instance must come through the constructor that takes a DataCenter and
        /// a mode.
        /// </summary>
        private CoordSelectSortOrderView()
        {
        }

        /// <summary>
        /// mode goes to both nested views: false selects the normal label set and true the
        /// cumulative label set. Initialize runs before DataCenter is assigned, which works because
        /// Initialize does not use it.
        /// </summary>
        public CoordSelectSortOrderView(DataCenter dataCenter, bool mode)
        {
            Initialize(mode);
            DataCenter = dataCenter;
        }

        /// <summary>
        /// 並び替え条件
        /// </summary>
        private SortItemData SortItem
        {
            // Stays null until OnInitialzeView creates it, and WriteParameter dereferences it, so
            // that order of calls is required.
            get;
            set;
        }

        /// <summary>
        /// Kept only so DoWork can hand it to CoordSelectSortTypeView.DoWork.
        /// </summary>
        private DataCenter DataCenter
        {
            get;
            set;
        }

        private void Initialize(bool mode)
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;

            ViewSortType = new View_SortType(mode);
            ViewSortType.TextMain = Mobile.App.Properties.Resources.DataOperationSortTab_Order;// "並び順";
            // Subscribing here makes the direction labels follow whatever basis the user picks.
            ViewSortType.SelectedChanged += OnSortTypeChanged;
            ViewList.Add(ViewSortType);

            ViewSortOrder = new View_SortOrder(mode);
            ViewSortOrder.TextMain = Mobile.App.Properties.Resources.DataOperationSortOrder_Order;// "並び順";
            ViewList.Add(ViewSortOrder);
        }

        /// <summary>
        /// 「順番」選択時、並び替え基準が変わったら並び順を変更する
        /// （View_SortType.SelectedChanged対応するEventHandler関数）
        /// </summary>
        private void OnSortTypeChanged(object sender, EventArgs e)
        {
            try
            {
                // Reinitialize rewrites only the two option texts of the direction control for the
                // new basis. The selected New/Old value is kept.
                ViewSortOrder.Reinitialize(ViewSortType.Item);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 並び替え基準
        /// </summary>
        public View_SortType ViewSortType
        {
            get;
            set;
        }

        /// <summary>
        /// 並び順
        /// </summary>
        public View_SortOrder ViewSortOrder
        {
            get;
            set;
        }

        /// <summary>
        /// 座標種類
        /// </summary>
        public CoordSelectModule.Type SearchPointType
        {
            get;
            set;
        }

        public static string TabName
        {
            get
            {
                return Mobile.App.Properties.Resources.DataOperationSortTab_Order; // "並び順";
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // Each call creates a fresh SortItemData, so unsaved edits from an earlier visit are
            // dropped in favour of the stored values.
            SortItem = new SortItemData();
            SortItem.ReadSortOrder();
            // The order is labelled through its Item setter, which always uses the coordinate-ID
            // wording whatever the stored type is.
            ViewSortOrder.Item = SortItem.SortOrder;
            ViewSortType.Item = SortItem.SortType;
        }

        /// <summary>
        /// 当該データ表示反転
        /// </summary>
        public bool DoWork()
        {
            // The static method reads the sort-type settings again from storage, so it applies
            // what was last written, not unsaved edits on this page.
            return CoordSelectSortTypeView.DoWork(DataCenter);
        }

        /// <summary>
        /// 操作画面にて入力されたパラメータをデータ（ストレージ）に書き込みを行う。
        /// </summary>
        public bool WriteParameter()
        {
            // Values are copied without validation, and the method returns true on every path that
            // reaches the end.
            SortItem.SortOrder = ViewSortOrder.Item;
            SortItem.SortType = ViewSortType.Item;
            SortItem.WriteSortOrder();
            return true;
        }

        /// <summary>
        /// データ取得
        /// </summary>
        public override void OnGetViewData()
        {
        }

        /// <summary>
        ///「並び順」のViewクラス
        /// </summary>
#pragma warning disable 659
        public class View_SortType : ViewObject
        {
            // 並び順表示用フラグ
            private bool m_Mode = false;

            /// <summary>
            /// m_Mode keeps the label set so the Item setter later produces text matching the
            /// options added here. CoordID is added first and PointName second.
            /// </summary>
            public View_SortType(bool mode)
            {
                m_Mode = mode;
                if (mode == false)
                {
                    StackList.Add(new SelectItemData(Sort_Type.CoordID, ToStringNormal(Sort_Type.CoordID)));
                    StackList.Add(new SelectItemData(Sort_Type.PointName, ToStringNormal(Sort_Type.PointName)));
                }
                else
                {
                    StackList.Add(new SelectItemData(Sort_Type.CoordID, ToStringCumulative(Sort_Type.CoordID)));
                    StackList.Add(new SelectItemData(Sort_Type.PointName, ToStringCumulative(Sort_Type.PointName)));
                }
                ViewControlType = Common.ViewControlType.Select;
            }

            public Sort_Type Item
            {
                // Data is cast back to Sort_Type, so it must hold a Sort_Type value. The setter
                // hands SetData the value together with its label for the current mode.
                get { return (Sort_Type)SelectItemData.Data; }
                set { SetData(value, ToString(value, m_Mode)); }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            /// <summary>
            /// Routes to the normal or cumulative label table according to the mode flag.
            /// </summary>
            private static string ToString(Sort_Type sortTyep, bool mode)
            {
                if (mode == false)
                {
                    return ToStringNormal(sortTyep);
                }
                else
                {
                    return ToStringCumulative(sortTyep);
                }
            }

            private static string ToStringNormal(Sort_Type sortTyep)
            {
                switch (sortTyep)
                {
                    case Sort_Type.PointName:
                        return Mobile.App.Properties.Resources.DataOperationSortOrder_PointName; // "測量点名順"
                    case Sort_Type.CoordID:
                    // CoordID and any unlisted value both get the registration-order label.
                    default:
                        return Mobile.App.Properties.Resources.DataOperationSortOrderRecord; // "登録順"
                }
            }
            private static string ToStringCumulative(Sort_Type sortTyep)
            {
                switch (sortTyep)
                {
                    case Sort_Type.PointName:
                        return Mobile.App.Properties.Resources.DataOperationSortOrder_PointName; // "測量点名順"
                    case Sort_Type.CoordID:
                    // In cumulative mode the CoordID basis is shown with the cumulative-distance
                    // label, while PointName keeps the same label as in normal mode.
                    default:
                        return Mobile.App.Properties.Resources.CommonRoad_Cumulative; // "累積距離"
                }
            }
        }
#pragma warning restore 659

        /// <summary>
        ///「順番」 Viewクラス
        /// </summary>
#pragma warning disable 659
        public class View_SortOrder : ViewObject
        {
            // 並び順表示用フラグ
            private bool m_Mode = false;

            public View_SortOrder(bool mode)
            {
                m_Mode = mode;
                // Texts start empty and are filled by the Item setter or Reinitialize. New sits at
                // index 0 and Old at index 1, and Reinitialize relies on those positions.
                StackList.Add(new SelectItemData(Sort_Order.New, string.Empty));
                StackList.Add(new SelectItemData(Sort_Order.Old, string.Empty));
                ViewControlType = Common.ViewControlType.Select;
            }

            public Sort_Order Item
            {
                get { return (Sort_Order)SelectItemData.Data; }
                set { SetData(value, ToString(value, m_Mode)); }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            /// <summary>
            /// The basis is fixed to CoordID here. For example, mode true with Old resolves to the
            /// DataOperationSortOrder_End text.
            /// </summary>
            private static string ToString(Sort_Order order, bool mode)
            {
                if (mode == false)
                {
                    return ToStringNormal(order, Sort_Type.CoordID);
                }
                else
                {
                    return ToStringCumulative(order, Sort_Type.CoordID);
                }
            }

            /// <summary>
            /// A point-name basis yields the FromA text for New and FromZ for Old. Any other basis
            /// yields the New and Old texts.
            /// </summary>
            private static string ToStringNormal(Sort_Order order, Sort_Type sortType)
            {
                switch (sortType)
                {
                    case Sort_Type.PointName:
                        return (order == Sort_Order.New) ? Mobile.App.Properties.Resources.DataOperationSortOrder_FromA : Mobile.App.Properties.Resources.DataOperationSortOrder_FromZ;
                    case Sort_Type.CoordID:
                    default:
                        return (order == Sort_Order.New) ? Mobile.App.Properties.Resources.DataOperationSortOrder_New : Mobile.App.Properties.Resources.DataOperationSortOrder_Old;
                }
            }
            /// <summary>
            /// Same as the normal table, except the coordinate-ID basis uses the Start and End
            /// texts.
            /// </summary>
            private static string ToStringCumulative(Sort_Order order, Sort_Type sortType)
            {
                switch (sortType)
                {
                    case Sort_Type.PointName:
                        return (order == Sort_Order.New) ? Mobile.App.Properties.Resources.DataOperationSortOrder_FromA : Mobile.App.Properties.Resources.DataOperationSortOrder_FromZ;
                    case Sort_Type.CoordID:
                    default:
                        return (order == Sort_Order.New) ? Mobile.App.Properties.Resources.DataOperationSortOrder_Start : Mobile.App.Properties.Resources.DataOperationSortOrder_End;
                }
            }
        
            /// <summary>
            /// Example: with m_Mode false and PointName, index 0 becomes the FromA text and index 1
            /// the FromZ text.
            /// </summary>
            public void Reinitialize(Sort_Type sortType)
            {
                if (m_Mode == true)
                {
                    StackList[0].Text = ToStringCumulative(Sort_Order.New, sortType);
                    StackList[1].Text = ToStringCumulative(Sort_Order.Old, sortType);
                }
                else
                {
                    StackList[0].Text = ToStringNormal(Sort_Order.New, sortType);
                    StackList[1].Text = ToStringNormal(Sort_Order.Old, sortType);
                }
            }
        }
#pragma warning restore 659
    }
}
