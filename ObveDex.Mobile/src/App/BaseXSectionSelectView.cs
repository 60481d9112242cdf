/*
 * Lets the user pick a planned-route cross section from a selection field that keeps a history
 * stack of recent choices, and checks that the choice still exists. The outer view builds one
 * View_XSection field, and both the view and the field load their own RoadPlanXSectionData at
 * construction. GetXSection and GetXSectionIndex reload the full section list on every call before
 * looking anything up, so they see the current set of sections. CheckInputData validates the
 * current selection and only then writes the stack, where View_XSection stores section IDs as text
 * and turns them back into list entries when the stack is read.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;
using System.Linq;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// XSection input View
    /// </summary>
    public class BaseXSectionSelectView : BaseReferencePositionView
    {
        /// <summary>
        /// Initialize works from its parameter rather than the DataCenter property, so it can run
        /// before the property is assigned.
        /// </summary>
        public BaseXSectionSelectView(DataCenter dataCenter)
        {
            Initialize(dataCenter);
            this.DataCenter = dataCenter;
            // This data instance is separate from the one the View_XSection field creates;
            // GetXSection and GetXSectionIndex look things up only in this one.
            this.RoadPlanXSectionData = new RoadPlanXSectionData(dataCenter);
        }

        /// <summary>
        /// DataCenter
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// 計画路線X断面データ
        /// </summary>
        private RoadPlanXSectionData RoadPlanXSectionData { get; set; }

        /// <summary>
        /// Initialize Component
        /// </summary>
        private void Initialize(DataCenter dataCenter)
        {
            // Base
            ViewList = new List<BaseViewObject>();

            // 基本設定
            ViewTitle = Properties.Resources.RoadManagerXSection_Select;
            LayoutType = Common.LayoutType.Normal;

            // X断面
            ViewXSection = new View_XSection(dataCenter);
            // The field is fully configured before it joins ViewList; its StackPath setter,
            // assigned below, checks the stack right away and may reset the selection to an empty
            // section.
            ViewXSection.TextMain = Properties.Resources.CommonDetail_XSectionName;
            ViewXSection.ViewControlType = Common.ViewControlType.Select;
            // 詳細 ： ラグナミドロップダウンメニューアイコン
            ViewXSection.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
            // スタックフォルダパス取得
            ViewXSection.StackPath = StackTool.GetStackPath(dataCenter, @"XSection\XSectionControl");
            ViewList.Add(ViewXSection);
        }

        /// <summary>
        /// X断面入力
        /// </summary>
        public View_XSection ViewXSection { get; protected set; }

        /// <summary>
        /// X断面情報の取得
        /// </summary>
        public XSection GetXSection(int index)
        {
            // 計画路線X断面データの再設定
            this.RoadPlanXSectionData.SetXSectionListAll();
            // When GetXSectionMain finds no plan data or no entry at the given position, the
            // result is null.
            return GetXSectionMain(this.DataCenter, this.RoadPlanXSectionData, index);
        }

        /// <summary>
        /// List配列にXSectionが存在するかを返答
        /// </summary>
        public int GetXSectionIndex()
        {
            // 計画路線X断面データの再設定
            this.RoadPlanXSectionData.SetXSectionListAll();
            // Matching is by XSectionID rather than by reference, so the selected item still
            // matches after the list has been rebuilt with new objects.
            return GetXSectionIndexMain(this.DataCenter, this.RoadPlanXSectionData, this.ViewXSection.Item);
        }

        #region private method
        /// <summary>
        /// Resolves plan data through RoadPlanXSectionData.GetInstance, takes the entry at the
        /// given index and converts it with RoadPlanXSectionData.GetXSection; a null at either step
        /// gives null.
        /// </summary>
        private static XSection GetXSectionMain(DataCenter dataCenter, BaseLogicData data, int index)
        {
            RoadPlanXSectionData planData = RoadPlanXSectionData.GetInstance(data);

            if (planData != null)
            {
                XSectionData xSectionData = planData.XSectionList.Find(index);
                if (xSectionData != null)
                {
                    return RoadPlanXSectionData.GetXSection(dataCenter, xSectionData);
                }
            }
            return null;
        }

        /// <summary>
        /// List配列にXSectionが存在するかを返答
        /// </summary>
        /// <param name="dataCenter">dataCenter</param>
        /// <param name="xSection">X断面</param>
        private static int GetXSectionIndexMain(DataCenter dataCenter, BaseLogicData data, XSection xSection)
        {
            RoadPlanXSectionData planData = RoadPlanXSectionData.GetInstance(data);

            // Missing plan data, a missing list, a null section or an ID of 0 or below always give
            // -1. For example, ID 12 returns the position of the entry whose section has ID 12, or
            // -1 if none has it.
            if (planData != null && planData.XSectionList != null && xSection != null && xSection.XSectionID > 0)
            {
                return planData.XSectionList.FindIndex(input => input.XSection.XSectionID == xSection.XSectionID);
            }
            return -1;
        }
        #endregion

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns>成否</returns>
        public bool CheckInputData()
        {
            // X断面の選択確認
            if (this.ViewXSection.Item == null || GetXSectionIndex() == -1)
            {
                // A missing selection and one no longer in the refreshed list get the same
                // warning. Returning here skips WriteStack, so a rejected choice is never
                // recorded, and WriteStack can rely on Item being non-null.
                MesBox.ShowWarning(Properties.Resources.CommonMessage_NoNumber);
                return false;
            }

            // スタックはデータ入力が完了したら
            this.ViewXSection.WriteStack();
            return true;
        }

        #region BaseView

        /// <summary>
        /// Method to call when initializing
        /// </summary>
        public override void OnInitialzeView()
        {
        }

        /// <summary>
        /// Method to call when initializing
        /// </summary>
        public override void OnGetViewData()
        {
        }

        /// <summary>
        /// ： Main Option Item : Default。
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // A new list holding the single road-select entry is built on each read.
                List<SelectItemData> list = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.MainMenu_Job_RoadSelect, OptionMenuItem.RoadSelect, ref list);
                return list;
            }
        }

        /// <summary>
        /// Enumeration of option menu items
        /// </summary>
        public enum OptionMenuItem
        {
            RoadSelect,
            /// <summary>
            /// SELECT_ROAD has the same value as RoadSelect, so either name matches the same menu
            /// choice.
            /// </summary>
            SELECT_ROAD = RoadSelect,
        }

        #endregion //BaseView

        /// <summary>
        ///  View X section class
        /// </summary>
        public class View_XSection : ViewObject
        {
            /// <summary>
            /// Sets only the control type and leaves RoadPlanXSectionData unset.
            /// </summary>
            private View_XSection()
            {
                ViewControlType = Common.ViewControlType.Select;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            public View_XSection(DataCenter dataCenter)
            {
                ViewControlType = Common.ViewControlType.Select;

                // 計画路線X断面データを再設定
                this.RoadPlanXSectionData = new RoadPlanXSectionData(dataCenter);
                // The list is loaded once here; OnGetStackItem resolves stored IDs against this
                // list, not a fresh reload.
                this.RoadPlanXSectionData.SetXSectionListAll();
            }

            /// <summary>
            /// 計画路線X断面データ
            /// </summary>
            private RoadPlanXSectionData RoadPlanXSectionData { get; set; }

            /// <summary>
            /// ： Model association set at the time of value set up。
            /// </summary>
            public XSection Item
            {
                get
                {
                    // Null when nothing is selected or the selected data is not an XSection.
                    return SelectItemData.Data as XSection;
                }
                set
                {
                    // Unlike SetData(XSection), the setter only sets the value and its text (empty
                    // text for null) and leaves StackList as it is.
                    SetData(value, ToString(value));
                }
            }

            public override string StackPath
            {
                get
                {
                    return base.StackPath;
                }
                set
                {
                    // The base assignment comes first because the check below reads StackList for
                    // the new path.
                    base.StackPath = value;

                    SelectItemData selectItemData = StackList.Find(0);
                    if (selectItemData != null)
                    {
                        XSection xSection = selectItemData.Data as XSection;
                        // When the first stacked entry is a section with a nonzero ID, the
                        // selection is reset to a new empty XSection; going through SetData also
                        // reorders the stack as that method does.
                        if (xSection != null && xSection.XSectionID != 0)
                        {
                            SetData(new XSection());
                        }
                    }
                }
            }

            public override void WriteStack()
            {
                // The section is stored as its ID in text form, which OnGetStackItem parses back;
                // Item must be non-null here.
                StackTool.AddStack(this.Item.XSectionID.ToString());
                StackTool.WriteStack();
            }

            public override SelectItemData OnGetStackItem(string item)
            {
                // A stored value that is not an integer, or any exception while resolving it, is
                // swallowed and yields null. For example, "12" becomes a SelectItemData for the
                // section with ID 12, with its name as text, when that ID is in the list loaded at
                // construction.
                try
                {
                    // XSectionID Append Stack Item
                    int xSectionID = int.Parse(item);

                    XSection xSection = FindXSection(this.RoadPlanXSectionData, xSectionID);
                    if (xSection != null)
                    {
                        return new SelectItemData(xSection, xSection.Name);
                    }
                }
                catch
                {
                }
                return null;
            }

            /// <summary>
            /// Find the X section by its ID
            /// </summary>
            private static XSection FindXSection(RoadPlanXSectionData roadPlanXSectionData, int xSectionID)
            {
                if (roadPlanXSectionData.XSectionList != null)
                {
                    // Searches by ID in the list loaded by the constructor; a missing list or an
                    // unknown ID gives null.
                    XSectionData data = roadPlanXSectionData.XSectionList.Find(input => input.XSection.XSectionID == xSectionID);
                    if (data != null)
                    {
                        return data.XSection;
                    }
                }
                return null;
            }

            protected override void OnStackListAdd<T>(T item)
            {
                // Items that are not XSection instances are ignored and never enter StackList.
                XSection xSection = item as XSection;
                if (xSection != null)
                {
                    SelectItemData selectItemData = new SelectItemData(xSection, ToString(xSection));

                    // データを追加
                    this.StackList.Add(selectItemData);
                }
            }

            public override string ToString()
            {
                // Returns the text of the current SelectItemData, which for a section set through
                // SetData is its name.
                return this.SelectItemData.Text;
            }

            private static string ToString(XSection xSection)
            {
                // Null gives an empty string so the item setter can clear the field text.
                if (xSection != null)
                {
                    return xSection.Name;
                }
                return string.Empty;
            }

            /// <summary>
            /// Set data
            /// </summary>
            public void SetData(XSection xSection)
            {
                // Null is ignored. Otherwise the section becomes the selection and moves to the
                // top of the history: any entry with the same ID is removed, then a new entry goes
                // in before the first entry with no Click handler, keeping entries that have one
                // above it, or at 0 when the list is empty. If every entry has a Click handler,
                // FindIndex gives -1 and nothing is inserted.
                if (xSection != null)
                {
                    SetData(xSection, xSection.Name);

                    // 記録しているデータを削除
                    int i = StackList.FindIndex(input =>
                            {
                                XSection temp = input.Data as XSection;
                                if (temp == null)
                                {
                                    return false;
                                }
                                return temp.XSectionID == xSection.XSectionID;
                            });
                    // The bounds check skips removal when FindIndex returned -1 because this ID
                    // was not recorded.
                    if ((0 <= i) && (i < StackList.Count))
                    {
                        StackList.RemoveAt(i);
                    }

                    // 記録しているメニュー項目以外の一番上に追加で記録
                    if (0 < StackList.Count)
                    {
                        // For example, with [menu entry, ID 5, ID 7] and SetData on ID 7, the old
                        // ID 7 entry is removed, the first entry without Click is at 1, and the
                        // result is [menu entry, ID 7, ID 5].
                        i = StackList.FindIndex(input => input.Click == null);
                    }
                    else
                    {
                        i = 0;
                    }
                    if (0 <= i)
                    {
                        SelectItemData selectItemData = new SelectItemData(xSection, xSection.Name);
                        StackList.Insert(i, selectItemData);

                        // 不要な 空データ を削除
                        i = StackList.FindIndex(input =>
                        {
                            XSection temp = input.Data as XSection;
                            if (temp == null)
                            {
                                return false;
                            }
                            return temp.Name == string.Empty;
                        });

                        // An empty-named section found at position 1 or later is removed and a
                        // fresh empty entry is put at position 0, keeping the blank choice at the
                        // very top; one already at 0 stays, and a null Name does not count as
                        // empty.
                        if (1 <= i && i < StackList.Count)
                        {
                            StackList.RemoveAt(i);

                            selectItemData = new SelectItemData(new XSection(), string.Empty);
                            StackList.Insert(0, selectItemData);
                        }
                    }
                }
            }
        }
    }
}
